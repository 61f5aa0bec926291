/*
 * On click, maps the selected network to a category, has the sibling SearchLinkInfos component
 * download that category's link, and passes LaunchLink as the callback that opens it. For
 * Facebook, the downloaded text holds two URLs separated by a newline, and the first one is
 * opened.
 */
using UnityEngine;
using System.Collections;

public class SocialLinks : iOnClick
{
	public enum e_social {None, Twitter, Facebook, NewsLetter}

	public e_social social;
	
	private SearchLinkInfos link;

	private bool testFacebook;
	
	private float startTime;
	private float delay = 2.0f;



	// Use this for initialization
	void Start ()
	{
		base.Start ();
		
		link = this.GetComponent<SearchLinkInfos>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update ();
	}

	public IEnumerator LaunchLink (string link)
	{
		float startTime = Time.timeSinceLevelLoad;
		Debug.Log (link);
		string[] facebook = new string[2];
		if (testFacebook) {
			facebook = link.Split('\n');
		}



		if (testFacebook) {
			Application.OpenURL (facebook[0]);
		} else {
			Application.OpenURL(link);
		}

		// The second Facebook URL opens only while level time since the coroutine began is at most
		// one second.
		if (testFacebook && Time.timeSinceLevelLoad - startTime <= 1.0f) {
			Application.OpenURL(facebook[1]);
		}

		yield return null;
	}

	public override void OnClick ()
	{
		string category = string.Empty;

		switch (social) {
			case e_social.Facebook:		category = "facebook";		testFacebook = true;		break;
			case e_social.NewsLetter:	category = "newsletter";	break;
			case e_social.Twitter:		category = "twitter";		break;
		}

		link.StartCoroutine(link.DownloadLink(LaunchLink, category));
	}
}
