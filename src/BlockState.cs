/*
 * Holds a block's danger flag, facing and hit points, and carries at most one bonus object at one
 * of two HotSpot offsets. Start picks the bonus side: danger blocks put it opposite their facing,
 * and other blocks choose at random. SetBonus parents and places the bonus, FixedUpdate keeps it
 * on its hotspot, and ActionBonus or OnDestroy release it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class BlockState : MonoBehaviour
{
	[Tooltip("Bloc agressif ou pas")]
	public bool isDanger;
	public bool faceRight;
	[Tooltip("Prefab du bonus")]
	public GameObject inst;
	public bool bonusFaceRight;
	[Tooltip("Point de vie du bloc")]
	public int pdv = 1;
	[Tooltip("Position des bonus 0 : left, 1 : right")]
	public List<Vector2> HotSpot = new List<Vector2>();
	private void Start()
	{
		if (this.isDanger)
		{
			this.bonusFaceRight = !this.faceRight;
		}
		else
		{
			if (UnityEngine.Random.Range(0, 2) == 1)
			{
				this.bonusFaceRight = true;
			}
			else
			{
				this.bonusFaceRight = false;
			}
		}
	}
	private void OnDestroy()
	{
		if (this.inst)
		{
			// An unclaimed bonus is detached and parked at (1000,1000,0) so its pooled object can
			// be reissued.
			this.inst.GetComponent<BonusAction>().MoveBonus(false);
			this.inst = null;
		}
	}
	private void FixedUpdate()
	{
		if (this.inst != null)
		{
			this.inst.transform.position = new Vector3(this.HotSpot[(!this.bonusFaceRight) ? 0 : 1].x + base.gameObject.transform.position.x, this.HotSpot[(!this.bonusFaceRight) ? 0 : 1].y + base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		}
	}
	public void SetBonus(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		// This runs right after Instantiate, before Start has chosen a side, so the bonus is first
		// placed using the current bonusFaceRight. FixedUpdate moves it to the chosen hotspot
		// afterwards.
		obj.transform.position = new Vector3(this.HotSpot[(!this.bonusFaceRight) ? 0 : 1].x + base.gameObject.transform.position.x, this.HotSpot[(!this.bonusFaceRight) ? 0 : 1].y + base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		this.inst = obj;
		this.inst.transform.parent = base.transform;
	}
	public void ActionBonus(CharacterControl character)
	{
		this.inst.GetComponent<BonusAction>().Action(character);
		this.inst = null;
	}
}
