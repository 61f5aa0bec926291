using UnityEngine;
using System.Collections;

/// <summary>
/// Downloads the link of a category, a text file at linkAddress + category + ".txt", and hands it
/// to a coroutine.
/// </summary>
public class SearchLinkInfos : MonoBehaviour
{
	[Tooltip("Adresse de base des fichiers de liens, terminee par /")]
	public string linkAddress = string.Empty;

	/// <summary>
	/// The facebook file holds the app address and the web address on two lines.
	/// </summary>
	public IEnumerator DownloadLink (System.Func<string, IEnumerator> callback, string category)
	{
		WWW www = new WWW(linkAddress + category + ".txt");
		yield return www;
		if (www.error == null)
			StartCoroutine(callback(www.text.TrimEnd('\r', '\n')));
		else
			Debug.Log("Link " + category + ": " + www.error);
	}
}
