/*
 * Owns the in-game character. Start clones the character prefab, applies the saved skin and finds
 * the touch panel's SetLocation. ChangeLocation turns and moves the character between two hot
 * spots, and LateUpdate plays the fury bonus as timed automatic hits through GameControl. The
 * selection menu sets selectedSkin and calls ChangeCharacter to reskin and store the choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterControl : MonoBehaviour
{

	[System.Serializable]
	public struct s_skin
	{
		public string			name;
		public string			nameSprites;
		public GameObject		art;
		public int				price;
	}
	/// <summary>
	/// Ordered list shared with the selection menu; an index here is also a position in that menu's
	/// unlock flag string.
	/// </summary>
	public List<s_skin>	characterSkins = new List<s_skin>();
	[Tooltip("Index du personnage selectionne")]
	public int			selectedSkin;
	/// <summary>
	/// Last applied skin, so ChangeCharacter reskins only when the selection has changed.
	/// </summary>
	private int			oldSelected;
	public GameObject	character;
	
	[Tooltip("Position du personnage a l'ecran en jeu")]
	public bool			faceRight;

	public string		triggerStrike = string.Empty;

	void Start()
	{
		// ChangeLocation can call Start before Unity does; the load flag keeps setup from running
		// twice and cloning the character again.
		if (load == true)
			return ;
		load = true;
		selectedSkin = Saves.GetValue("CharacterSelect", 0);
		// A saved index past the end is clamped to the last skin: saved 5 with three skins gives
		// 2.
		oldSelected = selectedSkin = (selectedSkin > characterSkins.Count - 1) ? characterSkins.Count - 1 : selectedSkin;
		// The prefab reference is replaced by its clone, parented under this object.
		character = Instantiate(character, character.transform.position, character.transform.rotation) as GameObject;
		character.GetComponent<Animator>().Play("Idle");
		character.GetComponent<ReSkinAnimation>().spriteSheetName = characterSkins[selectedSkin].nameSprites;
		character.GetComponent<ReSkinAnimation>().robeMaterialName = characterSkins[selectedSkin].nameSprites; 
		character.transform.parent = this.gameObject.transform;
		swordTrail = character.GetComponentInChildren<Xft.XWeaponTrail>();
		locate = transform.parent.FindChild("TouchPanel").GetComponent<SetLocation>();
	}
	
	public bool			furyBonus;
	[Tooltip("Delais entre chaque coup")]
	public float		furyDelay = 1f;
	[HideInInspector]
	public int			furyCount;
	[HideInInspector]
	public float		startTime;
	private float		endTime;

	private Xft.XWeaponTrail	swordTrail;
	private SetLocation			locate;
	private bool				load;

	/// <summary>
	/// During fury, one automatic hit fires each time furyDelay seconds have passed since
	/// startTime, on the side opposite to faceRight; once furyCount is zero, the game is reset and
	/// the bonus ends. With furyDelay 1 and furyCount 3, hits come about a second apart and the end
	/// follows on the next frame.
	/// </summary>
	void LateUpdate()
	{
		if (furyBonus == false)
			return ;
		endTime = Time.time;
		if (furyCount > 0 && endTime - furyDelay >= startTime)
		{
			startTime = endTime;
			locate.ScreenPos = (faceRight == true) ? Enums.e_pos.LEFT : Enums.e_pos.RIGHT;
			transform.parent.GetComponent<GameControl>().IsTouched(locate);
			--furyCount;
		}
		else if (furyCount == 0)
		{
			transform.parent.GetComponent<GameControl>().ResetAfterFury();
			GetComponent<EmitParticles>().EmitEffect(Enums.e_pos.NONE, Enums.e_soundCategory.NONE);
			furyBonus = false;
		}
	}
	
	private void ShowTrail(Enums.e_pos direction)
	{
		character.GetComponent<BurstEffect>().EmitEffect(direction, Enums.e_soundCategory.NONE);
	}
	public void EmitParticle(Enums.e_pos direction)
	{
		character.GetComponent<EmitParticles>().EmitEffect(direction, Enums.e_soundCategory.NONE);
	}
	public void PlaySoundEffects(Enums.e_soundCategory category)
	{
		character.GetComponentInChildren<SoundEffect>().PlaySoundEffects(category);
	}
	
	public void ChangeLocation(SetLocation locate, bool trail = true)
	{
		// character evaluates false when unassigned or destroyed, which runs setup first.
		if (character == false)
			Start();
		// Turning happens only when the side changes, and the trail and sound play only on a turn;
		// the position below is updated on every call.
		if (locate.ScreenPos == Enums.e_pos.RIGHT && faceRight == false)
		{
			character.transform.localEulerAngles = Vector3.up * 180;
			if (trail == true)
				ShowTrail(locate.ScreenPos);
			PlaySoundEffects(Enums.e_soundCategory.TRAIL);
			faceRight = true;
		}
		else if (locate.ScreenPos == Enums.e_pos.LEFT && faceRight == true)
		{
			character.transform.localEulerAngles = Vector3.zero;
			if (trail == true)
				ShowTrail(locate.ScreenPos);
			PlaySoundEffects(Enums.e_soundCategory.TRAIL);
			faceRight = false;
		}
		// HotSpot[1] is used for RIGHT and HotSpot[0] for any other side; depth is kept.
		character.transform.position = new Vector3(locate.HotSpot[locate.ScreenPos == Enums.e_pos.RIGHT ? 1 : 0].x, locate.HotSpot[locate.ScreenPos == Enums.e_pos.RIGHT ? 1 : 0].y, character.transform.position.z);
	}
	
	public void	ChangeCharacter()
	{
		if (oldSelected != selectedSkin)
		{
			oldSelected = selectedSkin;
			character.GetComponent<ReSkinAnimation>().spriteSheetName = characterSkins[selectedSkin].nameSprites;
			character.GetComponent<ReSkinAnimation>().robeMaterialName = characterSkins[selectedSkin].nameSprites;
			character.transform.parent = this.gameObject.transform;
			// This only edits the value; ChangeControl.Unload follows it with Saves.Save.
			Saves.EditValue("CharacterSelect", selectedSkin);
		}
	}

	//---------------------
	// ANIMATION

	public void StrikeAnimation()
	{
		character.GetComponent<Animator>().SetTrigger(triggerStrike);
	}

	public void ActiveTrail()
	{
		swordTrail.Activate();
	}
	public bool IsInited()
	{
		return (swordTrail.IsInited());
	}
	public void StopTrail()
	{
		swordTrail.Deactivate();
	}

}
