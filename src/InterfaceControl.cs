using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scores are static and read by other scripts. _instance is set only in Start, so HitButton needs
/// Start to have run.
/// </summary>
public class InterfaceControl : MonoBehaviour {
	
	[Tooltip("Objet affichant le score crystals, ne disparait jamais")]
	public GameObject scoreText;																			// Objet affichant le score dans le coin haut droit, ne disparait jamais
	[Tooltip("Objet affichant le score en hauteur")]
	public GameObject scoreBlock;																			// Objet affichant le score Block dans le coinn haut gauche, ne disparait jamais
	public static int blockScore;																			// Nombre de blocs cassé par le lapin
	public static int bestScore;																			// Meilleur nombre de blocs casse enregistré un ficheir
	public static int totalScore;																			// Nombre de total collecté depuis le début
	public static int scoreOneGame;																			// Nombre de collecté pendant une partie de jeu
	
	/// <summary>
	/// Static flag set by BrokenBlock and cleared by TimerColor on the next frame, which restarts
	/// the timer flash.
	/// </summary>
	[HideInInspector] public static bool brokenBlock = false;												// Indication d'un block casse entre deux frame pour changer la couleur du timer
	[HideInInspector] public bool playing;																	// Indication que la partie commence (permet d'afficher ou non l'interface de jeu)
	[HideInInspector] public bool firstTouch = false;														// Indication que le premier block a ete detruit
	
	[Tooltip("Object apparaissant au debut du jeu, avant la premiere touche")]
	public GameObject touch;																				// Effet de début de partie
	[Tooltip("List d'objet d'interface de jeu")]
	public List<GameObject> play = new List<GameObject>();													// Liste des objets d'interface de jeu
	
	private GameObject timer;																				// Object contenant l'échelle du timer
	private Vector3 timerScale;																				// Echelle de scale du timer
	private float upTime;																					// Compte la durée depuis la dernière destruction, pour le flush
	private float prevTime;																					// Compte des secondes du timer
	[HideInInspector] public float timePourcent = 100;														// Pourcent de temps restant
	public Color timerColorActiv = new Color(255,0,0);														// Couleur du timer
	public Color timerColorFlash = new Color(255,255,255);													// Couleur du timer lors du flush
	public float flashTime = 0.5f;																			// Temps du flush, en secondes

	private bool saved;						// booléen si sauvegardé


	public static int score = 0;			// score total du joueur

	private static InterfaceControl _instance;
	
	// Use this for initialization
	void Start() {
		_instance = this;
		timer = GameObject.FindGameObjectWithTag("Timer");													// Getter du GameObject du Timer
		if (timer) {																						// Si ce GameObject existe
			// Keeps the original scale so the bar width is always computed from it rather than
			// from the last shrunk value.
			timerScale = new Vector3(timer.transform.localScale.x, timer.transform.localScale.y, timer.transform.localScale.z);	// On recupere son echelle
		} 
		bestScore = Saves.GetValue("BestScore", 0);															// Recuperation de la sauvegarde du meilleur score
		score = Saves.GetValue("NbCoin", 0);																// Recuperation de la sauvegarde des Coins
		totalScore = Saves.GetValue("TotalScore", 0);														// Recuperation de la sauvegarde du meilleur score
	}
	
	void OnDestroy() {
		Destroy(touch);																						// Si on arrete le jeu en plein milieu de l'effet de touch
	}
	
	// Update is called once per frame
	void Update() {
		UpdateTimer();
		if (playing) {																						// Si le jeu commence
			// Cleared on every playing frame so that exactly one save runs once play stops.
			saved = false;
			DisplayPlay();																					// On affiche l'interface de jeu
		} else {																							// Si le jeu n'est pas en cours
			HidePlay();																						// On cache l'interface de jeu
		}
		if (!firstTouch && playing) {																		// Si on est encore a la premiere touche
			// Holds the coin count from before the first block; SaveProgress turns it into the
			// coins earned this game.
			scoreOneGame = score;
			DisplayTouch();																					// On affiche le visuel de touch en premiere touche
		} else {																							// Sinon, le premier block est casse
			HideTouch();																					// On cache le visuel de touch en premiere touche
		}
		// saved starts false and playing starts false, so a save also runs on the first frame
		// after launch, adding the current blockScore.
		if (!saved && !playing) { 
			SaveProgress();
		}
		
	}
	
	public static void BrokenBlock() {
		brokenBlock = true;																					// Destruction d'un block
	}
	
	void UpdateTimer() {
		// Must run before TimerColor, which compares this time to the last block break.
		prevTime = Time.time;																				// On recupere le temps dans une frame donné
		TimerColor();																						// Mise a jour du timer et sa couleur
		// Clamped to 0..100 so the bar is never negative or wider than its original scale.
		timePourcent = timePourcent < 0 ? 0 : timePourcent > 100 ? 100 : timePourcent;						// On clamp le timer
		scoreText.GetComponent<TextMesh>().text = "x " + score;												// On recupere la sauvegarde du nombre de crystaux a afficher 
		scoreBlock.GetComponent<TextMesh>().text = "" + blockScore;											// On affiche le nombre de blocs casse
		// Example: original x of 2 and 25 percent left gives an x of 0.5.
		timer.transform.localScale = new Vector3(timerScale.x * timePourcent / 100, timerScale.y, timerScale.z);	// On met à jour l'échelle x de l'objet a la valeur du pourcentage de temps
	}
	
	void TimerColor() {
		if (brokenBlock) {																					// Si on vient de detruire un block
			brokenBlock = false;																			// On indique que ce n'est plus le cas
			upTime = Time.time;																				// On recupere la durée dans cette frame
		}
		// Flashes for flashTime seconds after the latest break. Example: break at 10.0 with
		// flashTime 0.5 flashes until 10.5. upTime starts at 0, so the bar also flashes during the
		// first 0.5 seconds.
		if (prevTime - flashTime < upTime) {																// Si la durée est inferieur a la duree du flash on flash
			timer.renderer.material.color = timerColorFlash;												// On met la couleur du flash
		} else {																							// Sinon
			timer.renderer.material.color = timerColorActiv;												// On met la couleur normal 
		}
	}
	
	public static bool HitButton() {																		// Verification d'un clic bouton
		for (int a = 0; a < _instance.play.Count; a++) {													// Pour chaque GameObject play
			// GetComponentsInChildren also returns the root, so the play object itself counts as a
			// button.
			foreach (Transform child in _instance.play[a].transform.GetComponentsInChildren<Transform>()) {	// Pour chaque enfant du play GameObject
				if (child.gameObject.CheckClick()) {														// Si le GameObject enfant a ete click
					return true;																			// On retourne vrai
				}
			}																								// Fin for
		}																									// Fin for
		return false;																						// Aucun bouton click, on retourne faux
	}

	void SaveProgress() {

		saved = true;

		// Example: 120 coins at first touch and 150 now gives 30 coins for this game.
		scoreOneGame = score - scoreOneGame;
		// totalScore adds up the blocks broken over every game.
		totalScore += blockScore;
		GameService.SubmitScore("TotalScore", totalScore);
		AchievementUnlocker.AchievementScoreTotal(totalScore);
		// bestScore only ever rises.
		if (blockScore > bestScore) {																		// Si le nombre de cases detruite est superieur au nombre de casse max
			bestScore = blockScore;																			// On recupere celui ci comme sauvegarde
			AchievementUnlocker.AchievementScore(bestScore);
		}
		GameService.SubmitScore("Score", bestScore);
		// All three values are written before the single Save call that writes the file.
		Saves.EditValue("BestScore", bestScore);															// On sauvegarde ce nouveau nombre
		Saves.EditValue("NbCoin", score);																	// On sauvegarde ce nouveau nombre
		Saves.EditValue("TotalScore", totalScore);															// On sauvegarde ce nouveau nombre
		Saves.Save();																						// Ecriture dans le fichier de sauvegarde
	}

	void HidePlay() {
		for (int a = 0; a < play.Count; a++) {																// Pour chaque element GameObject play
			// Entries may be null; they are skipped.
			if (play[a] != null) {																			// Si il existe
				play[a].gameObject.SetActive(false);														// On le cache
			}
		}
	}
	
	void DisplayPlay() {
		for (int a = 0; a < play.Count; a++) {																// Pour chaque element GameObject play
			if (play[a] != null) {																			// Si il existe
				play[a].gameObject.SetActive(true);															// On l'affiche
			}
		}
	}
	
	void DisplayTouch() {
		touch.SetActive(true);																				// On affiche le visuel de touch en premiere touche
	}

	void HideTouch() {
		touch.SetActive(false);																				// On cache le visuel de touch en premiere touche
	}
	
}																										// Fin Classe InterfaceControl
