using UnityEngine;

/**
 * Either activate or deactivate current gameObject's child
 * depending on current platform.
 */
public class PlatformSelector : MonoBehaviour {


	public bool ActiveOnIos = true;

	public bool ActiveOnAndroid = true;
	[Tooltip("Valeur de preprocesseur a rajouter")]
	public bool ActiveOnAmazon = true;
	public bool ActiveOnWinStore = true;
	public bool ActiveOnWinPhone8 = true;
	[Tooltip("Valeur de Preprocesseur a rajouter")]
	public bool ActiveOnUnityTest = true;

	void Start () 
	{
		#if UNITY_IOS
		gameObject.SetActive(ActiveOnIos);
		#elif UNITY_ANDROID
		gameObject.SetActive(ActiveOnAndroid);
		#elif UNITY_WEBREFLEXE
		gameObject.SetActive(ActiveOnWinStore);
		#elif UNITY_WINPHONE8
		gameObject.SetActive(ActiveOnWinPhone8);
		#else
		gameObject.SetActive(ActiveOnAndroid);
		#endif
	}
}
