using UnityEngine;

public class LevelLoader : MonoBehaviour {
	/* Ce script charge la scene indiquee et est aussi en mesure d'afficher une
     * texture de chargement, qui disparait en fondu une fois la scene chargee. */
	
	public string LevelToLoad;
	// Appelle: LevelLoader.cs => Avec le string "LevelToLoad" permet de nommer la scene à charger en général
	public Texture LoadingTexture;
	// Appelle: LevelLoader.cs => Texture de chargement

	private bool mOnGuiCalled = false;
	// Si Ongui Script
	private bool mLevelLoaded = false;
	// Si niveau chargé
	private float mHideTime = 1.0f;
	// Fadeout ?


/* ========== Mise a jour du name du niveau à charger et de la texture de chargement ========== */
/* ============================ Update (GameObject LevelLoader) ============================ */

	void Update()
	{
		// Waits for one OnGUI pass so the loading texture has been drawn before the load starts.
		if((mOnGuiCalled)&&(!mLevelLoaded))
		{
			mLevelLoaded = true;
			// Additive loading keeps this object alive, so it can fade out the texture over the
			// new scene.
			Application.LoadLevelAdditive(LevelToLoad);
			// Appelle: Application.LoadLevelAdditive()
		}

		else if(mHideTime <= 0 || LoadingTexture == null)
			Destroy(gameObject);
	}
	
/* =========== Dessiner la texture quand la scene n'a pas fini de se charger ! =========== */
/* ============================= OnGUI (GameObject LevelLoader) ============================= */

	void OnGUI()
	{
		if(LoadingTexture != null)
		{
			if(mLevelLoaded)
			{
				if(mHideTime > 0)
				{
					// OnGUI runs for each GUI event of a frame; the time goes down on the repaint only.
					if(Event.current.type == EventType.Repaint)
						mHideTime -= Time.deltaTime;
					// The alpha is the remaining time, so the texture fades from opaque to clear
					// over one second. Example: 0.5 seconds left draws it half transparent.
					GUI.color = new Color (1, 1, 1, mHideTime);
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),LoadingTexture,ScaleMode.StretchToFill,true,1);
					// Appelle: UnityEngine.GUI => Dessiner la texture de chargement dans un FadeOut
				}
			}
			else
			{
				GUI.color = Color.white;
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),LoadingTexture,ScaleMode.StretchToFill,true,1);
				// Appelle: UnityEngine.GUI => Dessiner la texture de chargement full screen
			}
		}
		// Set after drawing, so Update starts the load only from the next frame on.
		mOnGuiCalled = true;

	}

}																		// LevelLoader.cs
