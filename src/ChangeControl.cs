/*
 * Runs the character selection screen: a horizontal strip of in-app crystal packs, playable
 * characters and a coming-soon slot, moved by swipes. Setting change to true makes Update call
 * Load once. Load builds the strip, repositions the camera and reads unlock flags from Saves.
 * FixedUpdate then refreshes the text panel, buttons and positions each physics step.
 * ChangeCharacter either starts a store purchase, applies an unlocked character or spends score to
 * unlock one, and Unload tears everything down, writes score and flags to Saves and sets
 * returnMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeControl : MonoBehaviour
{
	/// <summary>
	/// Found by tag in Start; its characterSkins list supplies the count, names, prices, sprites
	/// and art of every character in the strip.
	/// </summary>
	private CharacterControl	character;
	[Tooltip("BackGround dans le menu de changement de personnage")]
	public GameObject			bkg;
	[Tooltip("GameObject comprenant une zone texte, pour la description")]
	public GameObject			panelText;
	[Tooltip("GameObject permettant de valider la selection")]
	public GameObject			returnButton;
	[Tooltip("GameObject bloquant la selection si l'on ne peut l'effectuer")]
	public GameObject			lockButton;

	[HideInInspector]
	public bool					returnMenu = false;
	
	/// <summary>
	/// One store pack: skuIndex picks an entry of OpenIAB_InApp.GetSkus(), and crystals is the
	/// amount added to InterfaceControl.score once the purchase is consumed.
	/// </summary>
	[System.Serializable]
	public struct				s_inApp
	{
		public int				skuIndex;
		public int				crystals;
		public GameObject		icon;
	}
	/// <summary>
	/// False until Update has called Load for the current opening of the menu; Unload flips it back
	/// so the next opening loads again.
	/// </summary>
	private	bool				awake = false;

	[Tooltip("Placement hauteur artworks")]
	public float				artHeightOffset;
	[Tooltip("Placement heuteur item in app")]
	public float				inAppHeightOffset;

	/// <summary>
	/// Slot shown under posMiddle: negative values are in-app items (-1 is inAppItem[0], -2 is
	/// inAppItem[1]), 0 to listChar.Count - 1 are characters, and listChar.Count is the coming-soon
	/// slot.
	/// </summary>
	private int					currentSelection = 0;
	/// <summary>
	/// Set on mouse down and cleared by GoLeft and GoRight, so one press moves the strip at most
	/// one slot.
	/// </summary>
	private bool				pressed = false;
	private Vector3				beginPress;
	private Vector3				endPress;

	[HideInInspector]
	public bool					change;

	[Tooltip("Icone coming soon")]
	public GameObject			comingSoonIcon;
	[Tooltip("Texte coming soon")]
	public string				textComingSoon;

	void Start ()
	{
		character = GameObject.FindGameObjectWithTag("CharacterController").GetComponent<CharacterControl>();
		
		for (int i = 0; i < inAppItem.Count; i++)
		{
			s_inApp temp = inAppItem[i];
			// Each pack icon is replaced by a hidden clone; because s_inApp is a struct, the list
			// indexer returns a copy, so the edited entry is written back by removing and
			// reinserting it at the same index.
			temp.icon = Instantiate(inAppItem[i].icon, inAppItem[i].icon.transform.position, inAppItem[i].icon.transform.rotation) as GameObject;
			temp.icon.SetActive(false);
			inAppItem.RemoveAt(i);
			inAppItem.Insert(i, temp);
		}
		
		// The coming-soon icon and background are likewise swapped for hidden clones that Load
		// shows and Unload hides.
		comingSoonIcon = Instantiate(comingSoonIcon, comingSoonIcon.transform.position, comingSoonIcon.transform.rotation) as GameObject;
		comingSoonIcon.transform.position = new Vector3(comingSoonIcon.transform.position.x, comingSoonIcon.transform.position.y, comingSoonIcon.transform.position.z);
		comingSoonIcon.SetActive(false);
		
		bkg = Instantiate(bkg, bkg.transform.position, bkg.transform.rotation) as GameObject;
		bkg.SetActive(false);
		// Empty holder paired with the camera by TransformUtils.TransformCpy in Load and Unload.
		standardPosition = new GameObject().transform;
		standardPosition.name = "ChangeCharacter_CameraPostion";
	}

	[Tooltip("Nom des points que donne les bonus, affiché lorsque les personnages ne sont pas achetés")]
	public string bonusName = "Crystals";

	void Update ()
	{
		if (change == false)
			return ;
		// A press followed by a release compares horizontal positions: dragging rightwards calls
		// GoLeft and dragging leftwards calls GoRight, so the strip moves with the finger.
		if (Input.GetMouseButtonDown(0))
		{
			beginPress = Input.mousePosition;
			pressed = true;
		}
		else if (Input.GetMouseButtonUp(0) && pressed == true)
		{
			endPress = Input.mousePosition;
			if (beginPress.x < endPress.x && beginPress.y > Screen.width / 3) //Left
				GoLeft();
			else if (beginPress.x > endPress.x && beginPress.y > Screen.width / 3) //Right
				GoRight();
		}
		// Load runs on the first Update after change becomes true, not at the moment change is
		// set.
		if (awake == false)
		{
			awake = !awake;
			Load();
		}
	}

	/// <summary>
	/// Every physics step either refreshes the open menu or hides its interface objects, so hiding
	/// repeats for as long as the menu is closed.
	/// </summary>
	void FixedUpdate()
	{
		if (change == true)
		{
			UpdatePanelText();
			UpdatePos();
			DisplayMenu();
		}
		else
			HideMenu();
	}

	[Tooltip("Centrage des icones et personnage")]
	public Vector2				posMiddle;
	[Tooltip("Espacement entre chaque Item")]
	public float				widthOffset = 2;
	[Tooltip("Transition entre chaque changement de choix")]
	public float				smoothSpeed = 10;
	
	/// <summary>
	/// Each item eases toward posMiddle.x + widthOffset * (slot - currentSelection). With
	/// widthOffset 2 and currentSelection 1, character 0 targets x -2, character 1 x 0 and
	/// character 2 x 2; in-app item i uses slot -i-1, so inAppItem[0] sits just left of character
	/// 0.
	/// </summary>
	void UpdatePos()
	{
		CheckBuyable();
		Vector3		newPos = new Vector3();
		for (int i = 0; i < listChar.Count; i++)
		{
			newPos = new Vector3(posMiddle.x + (widthOffset * (i - currentSelection)), posMiddle.y, listChar[i].transform.position.z);
			// Lerp covers Time.deltaTime * smoothSpeed of the remaining distance per call; inside
			// FixedUpdate with a 0.02 step and smoothSpeed 10 that is 20 percent, so motion slows
			// as it nears the target.
			listChar[i].transform.position = Vector3.Lerp(listChar[i].transform.position, newPos, Time.deltaTime * smoothSpeed);
			// Art exists only when showArt was set at Load, so listArt may be empty and is indexed
			// only within its count.
			if (i < listArt.Count)
			{
				newPos = new Vector3(newPos.x, newPos.y + artHeightOffset, listArt[i].transform.position.z);
				listArt[i].transform.position = Vector3.Lerp(listArt[i].transform.position, newPos, Time.deltaTime * smoothSpeed);
			}
		}
		// Coming soon takes slot listChar.Count, just after the last character, at the depth of the
		// art while there is art.
		newPos = new Vector3(posMiddle.x + (widthOffset * (listChar.Count - currentSelection)), posMiddle.y + artHeightOffset, (listArt.Count > 0 ? listArt[0] : comingSoonIcon).transform.position.z);

		comingSoonIcon.transform.position = Vector3.Lerp(comingSoonIcon.transform.position, newPos, Time.deltaTime * smoothSpeed);

		for (int i = 0; i < inAppItem.Count; i++)
		{
			if (inAppItem[i].icon)
			{
				newPos = new Vector3(posMiddle.x + (widthOffset * (-i-1 -currentSelection)), posMiddle.y + inAppHeightOffset, inAppItem[i].icon.transform.position.z);
				inAppItem[i].icon.transform.position = Vector3.Lerp(inAppItem[i].icon.transform.position, newPos, Time.deltaTime * smoothSpeed);
			}
		}
	}

	/// <summary>
	/// Characters show their name, plus price and bonusName while their unlock flag is '0'; the
	/// coming-soon slot shows textComingSoon, and in-app slots hide the panel.
	/// </summary>
	void UpdatePanelText()
	{
		if (currentSelection >= 0 && currentSelection < listChar.Count)
		{
			panelText.SetActive(true);
			TextMesh 				panelMesh = panelText.GetComponent<TextMesh>();
			CharacterControl.s_skin	temp = character.characterSkins[currentSelection];
			panelMesh.text = temp.name;
			if (unlockedCharacter[currentSelection] == '0')
				panelText.GetComponent<TextMesh>().text += "\n" + character.characterSkins[currentSelection].price + " " + bonusName;
		}
		else if (currentSelection == listChar.Count)
		{
			panelText.SetActive(true);
			panelText.GetComponent<TextMesh>().text = textComingSoon;
		}
		else
			panelText.SetActive(false);
	}

	[Tooltip("Disparition des personnage non achetee")]
	public float		alphaValue = 0.5f;

	/// <summary>
	/// One character per skin in characterSkins order: '1' means unlocked and '0' locked. It is
	/// read from and written to Saves under UnlockedCharacter.
	/// </summary>
	private string	unlockedCharacter = string.Empty;

	/// <summary>
	/// Rebuilds the flags at exactly characterSkins.Count characters, keeping existing flags,
	/// padding with '0', dropping extra ones and forcing indexUpdate to '1'. Example: stored "10",
	/// four skins and indexUpdate 2 give "1010".
	/// </summary>
	void	UpdateUnlocked(int indexUpdate)
	{
		string	unlockedTemp = string.Empty;
		while(unlockedTemp.Length < character.characterSkins.Count)
		{
			if (unlockedTemp.Length == indexUpdate)
				unlockedTemp += "1";
			else if (unlockedCharacter.Length > unlockedTemp.Length)
				unlockedTemp += unlockedCharacter[unlockedTemp.Length];
			else
				unlockedTemp += "0";
		}
		unlockedCharacter = unlockedTemp;
	}

	private List<GameObject>	listChar = new List<GameObject>();
	private List<GameObject>	listArt = new List<GameObject>();
	[Tooltip("Montrer les artworks derriere les personnages ou non")]
	public bool					showArt = true;
	
	public void Load()
	{
		unlockedCharacter = Saves.GetValue("UnlockedCharacter", string.Empty);
		// Index 0 is forced unlocked, so the first character is always available; with four skins
		// an empty save becomes "1000".
		UpdateUnlocked(0);
		
		// Each opening starts on the first in-app pack, just left of the first character.
		currentSelection = -1;
		Vector3 offset = new Vector3();
		for (int i = 0; i < inAppItem.Count; i++)
			inAppItem[i].icon.SetActive(true);
		comingSoonIcon.SetActive(true);
		bkg.SetActive(true);
		// FuzzyMove is paused while the menu is open; Unload makes the TransformCpy call with the
		// camera and standardPosition swapped, then re-enables FuzzyMove.
		Camera.main.gameObject.GetComponent<FuzzyMove>().enabled = false;
		TransformUtils.TransformCpy(standardPosition, Camera.main.transform);
		TransformUtils.TransformCpy(Camera.main.transform, cameraPosition);
		for (int i = 0; i < character.characterSkins.Count; i++)
		{
			offset = new Vector3(posMiddle.x + (widthOffset * (i - currentSelection)), posMiddle.y, character.character.transform.position.z);
			// Each skin gets a fresh clone of the in-game character, placed directly at its slot,
			// reskinned, with rotation reset and its ClothRenderer child disabled.
			listChar.Add(Instantiate(character.character, offset, character.character.transform.rotation) as GameObject);
			listChar[i].GetComponent<ReSkinAnimation>().spriteSheetName = character.characterSkins[i].nameSprites;
			listChar[i].GetComponent<ReSkinAnimation>().robeMaterialName = character.characterSkins[i].nameSprites;
			listChar[i].transform.localEulerAngles = Vector3.zero;
			listChar[i].GetComponentInChildren<ClothRenderer>().gameObject.SetActive(false);
			if (showArt)
			{
				// Art sits one unit further along z than its character. UpdatePos and Unload index
				// listArt alongside listChar while it holds one art per character.
				offset.z += 1;
				listArt.Add(Instantiate(character.characterSkins[i].art, offset, character.characterSkins[i].art.transform.rotation) as GameObject);
			}
			// Locked characters are faded once, here; a successful purchase ends in Unload, so the
			// fade is never undone while the strip exists.
			ChangeAlpha(i);
		}
	}
	
	/// <summary>
	/// Destroys characters and art in pairs from the front, hides the shared visuals, restores the
	/// camera and persists score and flags with Saves.Save. It then clears change and resets awake
	/// so a later opening reloads.
	/// </summary>
	public void	Unload()
	{
		while (listChar.Count > 0)
		{
			Destroy(listChar[0]);
			listChar.RemoveAt(0);
			if (listArt.Count > 0)
			{
				Destroy(listArt[0]);
				listArt.RemoveAt(0);
			}
		}
		for (int i = 0; i < inAppItem.Count; i++)
			inAppItem[i].icon.SetActive(false);
		comingSoonIcon.SetActive(false);
		bkg.SetActive(false);
		Camera.main.gameObject.GetComponent<FuzzyMove>().enabled = true;
		TransformUtils.TransformCpy(Camera.main.transform, standardPosition);
		Saves.EditValue("NbCoin", InterfaceControl.score);
		Saves.EditValue("UnlockedCharacter", unlockedCharacter);
		Saves.Save();
		returnMenu = true;
		change = false;
		awake = !awake;
	}

	public void GoLeft()
	{
		pressed = false;
		// Moves one slot left, stopping at -inAppItem.Count; with two packs the leftmost reachable
		// slot is -2.
		currentSelection = (currentSelection - 1 < -inAppItem.Count) ? currentSelection : currentSelection - 1;
	}

	public void GoRight()
	{
		pressed = false;
		// Moves one slot right, stopping at listChar.Count, the coming-soon slot.
		currentSelection = (currentSelection + 1 == listChar.Count + 1) ? currentSelection : currentSelection + 1;
	}

	/// <summary>
	/// Shows returnButton on in-app slots (labelled Ok) and on characters that are unlocked (Ok) or
	/// affordable (Buy); the coming-soon slot and unaffordable locked characters get lockButton
	/// instead.
	/// </summary>
	private void CheckBuyable()
	{
		if (currentSelection < character.characterSkins.Count)
		{
			if (currentSelection < 0)
			{
				returnButton.SetActive(true);
				lockButton.SetActive(false);
				if (returnButton.GetComponentInChildren<TextMesh>() != null)
					returnButton.GetComponentInChildren<TextMesh>().text = "Ok";
				return ;
			}
			else if (InterfaceControl.score >= character.characterSkins[currentSelection].price || unlockedCharacter[currentSelection] == '1')
			{
				returnButton.SetActive(true);
				lockButton.SetActive(false);
				if (unlockedCharacter[currentSelection] == '0')
					returnButton.GetComponentInChildren<TextMesh>().text = "Buy";
				else
					returnButton.GetComponentInChildren<TextMesh>().text  = "Ok";
				return ;
			}
		}
		returnButton.SetActive(false);
		lockButton.SetActive(true);
	}
	
	/// <summary>
	/// Sets the material alpha to alphaValue for a locked character that has a Renderer.
	/// </summary>
	private void	ChangeAlpha(int index)
	{
		if (unlockedCharacter[index] == '0' && listChar[index].GetComponent<Renderer>() != null)
		{
			Color temp = listChar[index].renderer.material.color;
			temp = new Color(temp.r, temp.g, temp.b, alphaValue);
			listChar[index].renderer.material.color = temp;
		}
	}
	
	/// <summary>
	/// Deducts the price and unlocks the selected character only when score covers it, and returns
	/// whether that happened.
	/// </summary>
	private bool	BuyCharacter()
	{
		if (InterfaceControl.score >= character.characterSkins[currentSelection].price)
		{
			InterfaceControl.score -= character.characterSkins[currentSelection].price;
			UpdateUnlocked(currentSelection);
			return true;
		}
		return false;
	}
	
	public void	ChangeCharacter()
	{
		// Negative slots start a store purchase for inAppItem[-currentSelection - 1]; the crystals
		// arrive later through PurchaseComplete and ConsumeComplete.
		if (currentSelection < 0)
		{
			List<string> skus = OpenIAB_InApp.GetSkus();
			OpenIAB_InApp.PurchaseProduct(skus[inAppItem[-currentSelection - 1].skuIndex], PurchaseComplete, false);
			return ;
		}
		if (currentSelection >= listChar.Count)
			return ;
		// The choice is applied through CharacterControl.ChangeCharacter, and Unload's Saves.Save
		// persists it.
		if (unlockedCharacter[currentSelection] == '1')
		{
			character.selectedSkin = currentSelection;
			character.ChangeCharacter();
			Unload();
		}
		else if (BuyCharacter() == true)
		{
			MainControl.RecordPurchase(character.characterSkins[currentSelection].name);
			AchievementUnlocker.AchievementCharac(currentSelection - 1); //Pas le premier
			// After a successful buy the flag is '1', so this call takes the unlocked branch and
			// closes the menu.
			ChangeCharacter();
		}
	}

	void	PurchaseComplete(string sku, bool state)
	{
		// A successful purchase is consumed at once; crystals are granted only when consumption
		// succeeds.
		if (state)
			OpenIAB_InApp.ConsumeProduct(sku, ConsumeComplete);
	}
	
	void ConsumeComplete(string sku, bool state)
	{
		if (state == false)
			return ;
		MainControl.RecordPurchase("InApp");
		// Maps the consumed sku back to its index in GetSkus, then to the first inAppItem with
		// that skuIndex, whose crystals are added to score.
		List<string> skus = OpenIAB_InApp.GetSkus();
		int skuIndex = 0;
		for (;skuIndex < skus.Count; skuIndex++)
			if (skus[skuIndex] == sku) break;
		int e = 0;
		//Pour chaque element possible dans InApp
		for (;e < inAppItem.Count; e++)
			if (inAppItem[e].skuIndex == skuIndex) break;
		InterfaceControl.score += inAppItem[e].crystals;
	}

	[Tooltip("Transform pour la position de la camera lors du changement de personnage")]
	public Transform	cameraPosition;
	private Transform	standardPosition;
	[Tooltip("Liste interface Changement personnage")]
	public List<GameObject>	menu = new List<GameObject>();
	
	/// <summary>
	/// Objects carrying a MenuMover are handed to its Disable; others are deactivated directly.
	/// </summary>
	private void	HideMenu()
	{
		for (int i = 0; i < menu.Count; i++)
		{
			if (menu[i].GetComponent<MenuMover>())
				menu[i].GetComponent<MenuMover>().Disable();
			else
				menu[i].SetActive(false);
		}
	}

	private void	DisplayMenu()
	{
		for (int i = 0; i < menu.Count; i++)
			menu[i].SetActive(true);
	}

	[Tooltip("Liste des achats InApp concernant les points")]
	public List<s_inApp> inAppItem = new List<s_inApp>();
}
