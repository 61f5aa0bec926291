using UnityEngine;

public class GameOverControl : MonoBehaviour {

	[Tooltip("GameObject a afficher en cas de fin de jeu par mort du joueur")]
	public GameObject gameOverDied;																			// Objet a affiche en fin de partie si le lapin est mort
	[Tooltip("GameObject a afficher en cas de fin de jeu par manque de temps")]
	public GameObject gameOverTimeUp;																		// Objet a affiche en fin de partie si il n'y a plus de temps
	[Tooltip("GameObject contenant le score de la partie qui vient de se terminer")]
	public GameObject TextScoreActual;
	[Tooltip("GameObject contenant le score de la meilleure partie jouee")]
	public GameObject TextScoreBest;


	// Use this for initialization
	void OnEnable() {
	
		// Any state other than DEAD shows the time-up screen, and each call shows one screen and
		// hides the other.
		if (GameControl.gameOver == Enums.e_gameOver.DEAD) {													// Si mort du joueur
			gameOverTimeUp.SetActive(false);																	// Alors, on affiche le gameOver mort
			gameOverDied.SetActive(true);
		}
		else {																									// Sinon, on affiche le gameOver par manque de temps
			gameOverTimeUp.SetActive(true);
			gameOverDied.SetActive(false);
		}
		TextScoreActual.GetComponent<TextMesh>().text = "" + InterfaceControl.blockScore;					// On affiche le nombre de mètres parcourus
		// Shows the larger of the two, so the best score is right whether or not SaveProgress has
		// already raised bestScore for this game.
		if (InterfaceControl.blockScore > InterfaceControl.bestScore) {										// Si meilleurs score que prérédent
			TextScoreBest.GetComponent<TextMesh>().text = "" + InterfaceControl.blockScore;					// On affiche ce score comme le meilleur
		} else {																							// Sinon
			TextScoreBest.GetComponent<TextMesh>().text = "" + InterfaceControl.bestScore;					// On affiche le meilleur score
		}
	}
}
