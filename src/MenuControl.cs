using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Receives the menu buttons' messages and sets the flags that MainControl reads in its Update.
/// Sits on the MenuController object, beside ChangeControl.
/// </summary>
public class MenuControl : MonoBehaviour
{
	public enum e_message { None, Play, Restart, Menu, Character, Pause, Left, Right, Select, Back, MoreApps, Video }

	[HideInInspector]
	public bool isMain, reloadGame, characterChange, gameLaunch, isRestart;

	[Tooltip("Objets du menu principal, affiches seulement sur la page d'accueil")]
	public List<GameObject> mainMenu = new List<GameObject>();
	[Tooltip("Menu de fin de partie (avec GameOverControl), affiche apres une partie")]
	public GameObject gameOverMenu;
	[Tooltip("Menu affiche pendant la pause")]
	public GameObject pauseMenu;
	[Tooltip("Controleur du jeu")]
	public GameControl gameControl;
	[Tooltip("Controleur principal")]
	public MainControl mainControl;

	private bool pause;						// le jeu est-il en pause?
	private ChangeControl changeControl;	// menu de changement de personnage

	void Start ()
	{
		changeControl = GetComponent<ChangeControl>();
	}

	// After every Update, so the menus show the flags as MainControl left them this frame.
	void LateUpdate ()
	{
		for (int i = 0; i < mainMenu.Count; i++)
			mainMenu[i].SetActive(isMain);
		// Activating the game over menu runs GameOverControl.OnEnable, which fills in the scores.
		gameOverMenu.SetActive(isRestart);
		pauseMenu.SetActive(pause);
	}

	public void MessageReceiver (e_message message)
	{
		switch (message)
		{
		case e_message.Play:
			isMain = false;
			gameLaunch = true;
			break;
		case e_message.Restart:
			isRestart = false;
			reloadGame = true;
			gameLaunch = true;
			break;
		case e_message.Menu:
			isRestart = false;
			isMain = true;
			reloadGame = true;
			break;
		case e_message.Character:
			isMain = false;
			characterChange = true;
			break;
		case e_message.Pause:
			gameControl.Pause();
			pause = !pause;
			break;
		case e_message.Left:
			changeControl.GoLeft();
			break;
		case e_message.Right:
			changeControl.GoRight();
			break;
		case e_message.Select:
			changeControl.ChangeCharacter();
			break;
		case e_message.Back:
			changeControl.Unload();
			break;
		case e_message.MoreApps:
			mainControl.DisplayMoreApps();
			break;
		case e_message.Video:
			MainControl.ShowCB();
			break;
		default:
			break;
		}
	}
}
