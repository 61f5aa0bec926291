/*
 * Wraps the Facebook SDK behind a single scene object: Start stores the instance and starts SDK
 * initialisation, and MessageReceiver sends login, logout and post requests to the matching
 * method. A post requested while logged out is saved in static fields, a login is started, and
 * LoginCallback replays the post once the login succeeds. The pending flag is cleared after every
 * login result, so a failed or cancelled login discards the saved post.
 */
using UnityEngine;
using System.Collections;using Facebook;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour {
	
	private static FacebookManager _instance = null;
	private static bool _initialized;
	private static bool _isConnected;
	
	private static bool _waitFeed;
	/// <summary>
	/// Hold the post that FBFeed saved while logged out; LoginCallback reads them only while
	/// _waitFeed is true.
	/// </summary>
	private static s_Feed tempInfo;
	private static Dictionary<string,string[]> tempProperties;
	
	[System.Serializable]public struct s_Feed{
		public string toId;
		public string link;		
		public string linkName;			
		public string linkCaption;		
		public string linkDescription;		
		public string picture;		
		public string mediaSource;		
		public string actionName;		
		public string actionLink;		
		public string reference;		
		
		public s_Feed(string id = "",string lnk = "",string name = "",string caption = "",string descr = "",string pic = "",string mediaScr = "",string actName = "",string actLink = "",string refr = ""){
			toId = id;
			link = lnk;
			linkName = name;
			linkCaption = caption;
			linkDescription = descr;
			picture = pic;
			mediaSource = mediaScr;
			actionName = actName;
			actionLink = actLink;
			reference = refr;
		}
	}
	public enum e_message{
		NONE, Login, Logout, SendPost
	}
	void Start(){
		// Set before anything else because the static FBLogin uses _instance.LoginCallback and
		// FBFeed uses _instance.callFeed, which would dereference null before Start.
		_instance = this;
		FB.Init(onInitComplete);
	}
	
	void onInitComplete(){
		_initialized =  true;
	}
	
	static bool IsInitialized(){
		return _initialized;
	}
	
	/// <summary>
	/// info and properties are read only for SendPost; Login and Logout ignore them.
	/// </summary>
	public void MessageReceiver(e_message mess, s_Feed info = new s_Feed(),Dictionary<string,string[]> properties = null){
		switch(mess){
		case e_message.Login:
			FBLogin();
			break;
		case e_message.Logout:
			FBLogout();
			break;
		case e_message.SendPost:
			FBFeed(info,properties);
			break;
		default:
			break;
		}
	}
	
	
	public static void FBLogin()
	{
		// It is generally good behavior to split asking for read and publish
		// permissions rather than ask for them all at once.
		//
		// In your own game, consider postponing this call until the moment
		// you actually need it.
		FB.Login("publish_actions", _instance.LoginCallback);
	}
	public static void FBLogout()
	{
		FB.Logout();
	}
	
	private void FBFeed(s_Feed feedInfo, Dictionary<string,string[]> feedProperties = null){
		// Instead of posting, keeps the request and logs in; LoginCallback finishes the post.
		if(!FB.IsLoggedIn){
			_waitFeed = true;
			tempInfo = feedInfo;
			tempProperties = feedProperties;
			FBLogin();
			return;
		}
		

		FB.Feed(
			toId: feedInfo.toId,
			link: feedInfo.link,
			linkName: feedInfo.linkName,
			linkCaption: feedInfo.linkCaption,
			linkDescription:feedInfo.linkDescription,
			picture: feedInfo.picture,
			mediaSource: feedInfo.mediaSource,
			actionName: feedInfo.actionName,
			actionLink:feedInfo.actionLink,
			reference:feedInfo.reference,
			properties:feedProperties,
			callback: _instance.callFeed
		);
		
	}
	
	void callFeed(FBResult result) {
		Debug.Log("Error Response:\n" + result.Error);
	}
	
	
    void LoginCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
			
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login cancelled by Player");
        }
        else
        {
            Debug.Log("Login was successful!");
        	// Now logged in, so FBFeed posts directly instead of saving the request again.
        	if(_waitFeed){
				FBFeed(tempInfo,tempProperties);
			}
				
        }
		// Cleared after the replay and also after an error or cancel, so a later login does not
		// post the old request.
		if(_waitFeed){
			_waitFeed = false;
		}

		
    }
}
