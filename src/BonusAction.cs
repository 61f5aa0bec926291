/*
 * Drives a pooled bonus object that sits parked at (1000,1000,0) while idle. On pickup it plays
 * the coin sound, detaches and applies its effect: it adds coin to InterfaceControl.score or puts
 * the character into fury mode. theEnd marks whether the object should fly to the tagged
 * destination. The Move coroutine lerps it there while theEnd holds, then parks it again and
 * clears the flag. Reattrib clears theEnd whenever the pool reissues the object.
 */
using System;
using System.Collections;
using UnityEngine;
public class BonusAction : MonoBehaviour
{
	private Transform posEnd;
	public Enums.e_type bonusType;
	[Tooltip("Coin represente les points gagnes en ramassant le bonus si COIN_MODE")]
	public int coin;
	[Tooltip("Count representant le nombre de block pendant lesquels le mode fury est active uniquement en FURY_MODE")]
	public int furyCount;
	[Tooltip("Tag du transform de destination de l'objet s'il doit bouger")]
	public string transformEndBonusTag = string.Empty;
	[Tooltip("Vitesse de mouvement de l'objet")]
	public float speed = 20f;
	private bool theEnd;
	private void Start()
	{
		GameObject end = GameObject.FindGameObjectWithTag(this.transformEndBonusTag);
		// If no object has the tag, posEnd stays null and Move just parks the bonus.
		if (end != null)
		{
			this.posEnd = end.transform;
		}
		base.transform.position = new Vector3(1000f, 1000f, 0f);
	}
	private IEnumerator Move()
	{
		if (this.posEnd && base.transform)
		{
			// The loop ends once every axis is within 0.5 units of the destination, or as soon as
			// theEnd is cleared by MoveBonus(false) or Reattrib.
			while (!this.TestVector3(base.transform.position, this.posEnd.position, 0.5f) && this.theEnd)
			{
				// Each frame covers the fraction deltaTime*speed of the remaining distance. At
				// speed 20 and 60 frames per second that is about one third of it.
				base.transform.position = Vector3.Lerp(base.transform.position, this.posEnd.position, Time.deltaTime * this.speed);
				yield return null;
			}
		}
		base.transform.position = new Vector3(1000f, 1000f, 0f);
		this.theEnd = false;
	}
	public void Reattrib()
	{
		this.theEnd = false;
	}
	private bool TestVector3(Vector3 pos1, Vector3 pos2, float gap)
	{
		// Box test: true when each axis differs by at most gap.
		if (pos1.x >= pos2.x - gap && pos1.x - gap <= pos2.x && pos1.y >= pos2.y - gap && pos1.y - gap <= pos2.y && pos1.z >= pos2.z - gap && pos1.z - gap <= pos2.z)
		{
			return true;
		}
		return false;
	}
	public void Action(CharacterControl character)
	{
		base.GetComponent<SoundEffect>().PlaySoundEffects(Enums.e_soundCategory.COIN);
		base.gameObject.transform.parent = null;
		switch (this.bonusType)
		{
		case Enums.e_type.COIN_MODE:
			this.MoveBonus(true);
			this.AddCoin();
			break;
		case Enums.e_type.FURY_MODE:
			// EnterFuryMode ends with MoveBonus(false), so theEnd is false and the coroutine below
			// parks the fury bonus at once.
			this.EnterFuryMode(character);
			break;
		}
		base.StartCoroutine(this.Move());
	}
	public void MoveBonus(bool isGet = true)
	{
		base.transform.parent = null;
		// true sends the bonus flying to posEnd; false parks it immediately.
		this.theEnd = isGet;
		if (!this.theEnd)
		{
			base.transform.position = new Vector3(1000f, 1000f, 0f);
		}
	}
	private void EnterFuryMode(CharacterControl character)
	{
		character.furyBonus = true;
		character.furyCount = this.furyCount;
		character.startTime = Time.time;
		character.GetComponent<EmitParticles>().EmitEffect(Enums.e_pos.NONE, Enums.e_soundCategory.NONE);
		this.MoveBonus(false);
	}
	private void AddCoin()
	{
		InterfaceControl.score += this.coin;
	}
}
