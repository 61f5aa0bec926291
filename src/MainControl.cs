using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

public class MainControl : MonoBehaviour {

	public GameObject GameController;			// GameObject
	public GameObject MenuController;			// GameObject
	public GameObject GameInterface;			// GameObject InterfaceControl
	public GameObject Music;					// GameObject lancant la musique

	private MenuControl menuControl;
	private GameControl gameControl;
	private InterfaceControl interfaceControl;
	private ChangeControl changeControl;
	private SoundEffect music;

	private static MainControl _instance;
	private static bool _isAds = false;						// si publicité active

	void Start() {

		menuControl = MenuController.GetComponent<MenuControl>();
		gameControl = GameController.GetComponent<GameControl>();
		interfaceControl = GameInterface.GetComponent<InterfaceControl>();
		changeControl = MenuController.GetComponent<ChangeControl>();
		music = Music.GetComponent<SoundEffect>();

		// reloadGame set here makes the first Update call LoadGame and start the menu music.
		menuControl.isMain = true;
		menuControl.reloadGame = true;
		_isAds = false;
		_instance = this;
		CheckMusic();
		// Caps the frame rate at 60 frames per second.
		Application.targetFrameRate = 60;

		StartCoroutine(DisplayLeadBolt());
		StartCoroutine(StartFlurry());
		ChartBoostManager.CacheRewardedVideo(CBLocation.HomeScreen);
		
	}

	public void DisplayMoreApps() {
		LeadBolt.displayAd("MoreApps");
	}

	public IEnumerator StartFlurry()
	{	
		// Waits one frame, so the session starts after every Start method has run.
		yield return null;
		FlurryAnalytics.StartSession();
		FlurryAnalytics.LogEvent("numberOfSessions", false);
	}
	
	public IEnumerator DisplayLeadBolt() {
		yield return null;
		if (_isAds) {
			LeadBolt.destroyAd();
			LeadBolt.displayAd("banner");
		}
	}

	public IEnumerator CBDisplayVideo() {
		yield return null;
		if (_isAds && ChartBoostManager.HasConnection())
		{
			ChartBoostManager.ShowRewardedVideo(CBLocation.HomeScreen, callbackReward, callbackDismiss);
			yield return new WaitForSeconds(0.5f);
			callbackDismiss();
		}
	}

	void callbackReward(int reward) {
		// Rewarded coins go into the shared count and are written under NbCoin on the next save.
		InterfaceControl.score += reward;
	}

	void callbackDismiss() {
		iOnClick.inactiveAll = !iOnClick.inactiveAll;
	}

	public static void ShowCB() {
		_instance.StartCoroutine(_instance.CBDisplayVideo());
	}

	public static void RecordPurchase(string name) {
		FlurryAnalytics.LogEvent("buy_" + name, false);
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// The time scale follows the notice: 0 while the app is paused, 1 once it is back.
		if (!pauseStatus) {
			Time.timeScale = 1f;																		// Reprise du temps au retour de l'application
		} else {
			Time.timeScale = 0f;																		// Pause le temps
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Debug.isDebugBuild && Input.GetKey(KeyCode.G))													// Touche de test, hors des builds de production
		{
			InterfaceControl.score += 100;
		}

		// Checked before the else-if chain, so a pending reload is handled in the same frame as
		// any other change.
		if (menuControl.reloadGame) {																// Si demande de recharger le jeu
			if (menuControl.isMain) {
				CheckMusic();
			}
			menuControl.reloadGame = false;															// On indique que le jeu n'est plus a recharger
			gameControl.LoadGame();																	// On execute la méthode de rechargement du script gamecontrol
		}
		
		if (menuControl.characterChange) {															// Si on affiche la page de changement de personnage
			FlurryAnalytics.LogEvent("inMenuCharacter", false);
			menuControl.characterChange = false;													// On indique que ce n'est plus le cas
			gameControl.Hide();																		// On cache le jeu en fond
			GameController.transform.FindChild("CharacterController").gameObject.SetActive(false);	// On désactive le controleur des personnages
			changeControl.change = true;															// On affiche la page de changement de perso
			CheckMusic();
		}
		else if (changeControl.returnMenu) {														// Si on retourne sur la page de menu
			changeControl.returnMenu = false;														// On indique que ce n'est plus le cas
			menuControl.isMain = true;																// Idem
			gameControl.Show();																		// On affiche le jeu en fond
			GameController.transform.FindChild("CharacterController").gameObject.SetActive(true);	// Idem
			CheckMusic();
		}
		else if (menuControl.gameLaunch && !menuControl.reloadGame) {								// Si demande de lancement du jeu
			menuControl.gameLaunch = false;															// On indique que ce n'est plus le cas
			gameControl.playing = true;																// On indique au controleur de jeu de commencer une partie
			interfaceControl.playing = true;														// Idem mais pour le controleur d'interface
			CheckMusic();
			// Logged as a timed event; EndEvent below closes it when the game ends.
			FlurryAnalytics.LogEvent("numberOfGames", true);
		}
		else if (!gameControl.playing && !menuControl.isMain && !menuControl.isRestart && !changeControl.change) {	// Si on vient de finir notre partie sur le menu de fin, on recupere les données de fin de partie (une fois)
			StartCoroutine(DisplayLeadBolt());
			interfaceControl.playing = false;													// Plus en partie pour le controleur d'interface
			menuControl.isRestart = true;															// Premiere position sur le menu de fin
			Dictionary<string, string> dataPlay = new Dictionary<string, string>();
			dataPlay.Add("AvgScore", InterfaceControl.blockScore.ToString());
			FlurryAnalytics.LogEvent("AvgScore", dataPlay, false);
			// Cleared so the second event carries only AvgGems.
			dataPlay.Clear();
			dataPlay.Add("AvgGems", (InterfaceControl.score - InterfaceControl.scoreOneGame).ToString());
			FlurryAnalytics.LogEvent("AvgGems", dataPlay, false);
			FlurryAnalytics.EndEvent("numberOfGames");
		}
	}

	/// <summary>
	/// Exactly one of the two categories plays, chosen by whether a game is running.
	/// </summary>
	void CheckMusic() {
		if (gameControl.playing) {
			music.PlaySoundEffects(Enums.e_soundCategory.AMBIANT);
			music.StopSoundEffects(Enums.e_soundCategory.MENU);
		} else {
			music.PlaySoundEffects(Enums.e_soundCategory.MENU);
			music.StopSoundEffects(Enums.e_soundCategory.AMBIANT);
		}
	}

/* ============ Supprimer les publicités (Achat) ============ */
	
	public static void RemoveAds() {
		RecordPurchase("RemoveAds");
		_isAds = false;
		LeadBolt.destroyAd();																						// Désinitialiser la publi
		// Stored as the string form of the bool, not as a number.
		Saves.EditValue("AdRemover", _isAds.ToString());														// Indication de suppression de pubs en sauvegarde
		Saves.Save();																							// Ecriture dans le fichier de sauvegarde
	} // RemoveAds
	
}	// MainControl
