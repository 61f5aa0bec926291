/*
 * Bridges to Google Play Games services. Each static action builds a CallItem holding the function
 * to run and its data, and the shared Instance runs it at once when signed in. Otherwise it queues
 * the item and starts authentication. The success event runs and clears the queue, while failure
 * only hides the connecting indicator, so queued calls wait for the next success. Awake must set
 * Instance before any static method is used, and OnDestroy unsubscribes the events and drops the
 * queue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SbSocial : MonoBehaviour
{
	
	private delegate void SocialCallbackFx(CallItem call);
	[System.Serializable]
	public struct CrossId{
		public string mName;
		public string mGooglePlayId;
		public string mGameCenterId;
		
		public CrossId(string googleId, string appleId){
			mName = string.Empty;
			mGooglePlayId = googleId;
			mGameCenterId = appleId;
		}
		public string GooglePlayId{get{return mGooglePlayId;}}
		public string GameCenterId{get{return mGameCenterId;}}
	}
	/// <summary>
	/// One pending action: Function receives the item itself, so it reads whichever of Score,
	/// Progress, Leaderboard or Achievement its creator filled.
	/// </summary>
	private class CallItem
	{
		public SocialCallbackFx Function;
		public int Score;
		public int Progress;
		public CrossId Leaderboard;
		public CrossId Achievement;
		
		public CallItem(){}
		public CallItem(SocialCallbackFx fx){
			Function = fx;
		}
	}
	
	
	public GameObject ActivateWhenConnecting;
	public Texture ConnectingTexGooglePlay;
	public Texture ConnectingTexGameCenter;
	private bool mConnectingIcon;
	
	/// <summary>
	/// Shared by all unlocks; a queued unlock reads the value from the most recent
	/// UnlockAchievement call when it finally runs.
	/// </summary>
	private bool notification;
	
	private List<CallItem> mCallList = new List<CallItem>();
	private static SbSocial Instance;
	
	private void Awake()
	{
		Instance = this;
	}

	void Start ()
	{
		PlayGameServices.enableDebugLog(Debug.isDebugBuild);
	
		PlayGameServices.init("com.samplegames.darktower", true, true,true); 
	
		// Subscribed in Start and removed in OnDestroy, so the handlers never outlive this
		// component.
		GPGManager.authenticationSucceededEvent += _AuthOkAndroid;
		GPGManager.authenticationFailedEvent += _AuthKoAndroid;
		_IconConnecting(false);
	}
	
	void OnDestroy()
	{
		foreach(CallItem i in mCallList)
		{
			i.Function = null;
		}
		mCallList.Clear();
		
		Instance = null;
		mConnectingIcon = false;
		GPGManager.authenticationSucceededEvent -= _AuthOkAndroid;
		GPGManager.authenticationFailedEvent -= _AuthKoAndroid;
	}
	
	public static void Authenticate()
	{
		if(IsSignedIn())
			return;
		Instance._ForceAuth();
	}
	
	public static void Disconnect()
	{
		if(!IsSignedIn()) return;
		PlayGameServices.signOut();
	}
	
	public static bool IsSignedIn(){
		return PlayGameServices.isSignedIn();
	}
	
	public static void ShowLeaderboards()
	{
		CallItem call = new CallItem(_ShowLb);
		Instance._AuthAndDoSomething(call);
	}
	
	public static void ShowAchievements()
	{
		CallItem call = new CallItem(_ShowAch);
	
		Instance._AuthAndDoSomething(call);
	}
	
	public static void ProgressAchievement(CrossId achievement, int number, int max)
	{
		// Converts to an integer percent before queueing, for example 2 of 8 gives 25; max must be
		// nonzero.
		ProgressAchievement(achievement,number * 100 / max);
	}
	public static void ProgressAchievement(CrossId achievement, int percent)
	{
		CallItem call = new CallItem(_ProgressAch);
		call.Achievement = achievement;
		call.Progress = percent;
	
		Instance._AuthAndDoSomething(call);
	}
	
	public static void UnlockAchievement(CrossId achievement, bool showNotification)
	{
		CallItem call = new CallItem(_UnlockAch);
		call.Achievement = achievement;
		Instance.notification = showNotification;
		Instance._AuthAndDoSomething(call);
	}
	
	public static void SubmitScore(CrossId leaderBoard, int score)
	{
		CallItem call = new CallItem(_SubScore);
		call.Score = score;
		call.Leaderboard = leaderBoard;
		Instance._AuthAndDoSomething(call);
	}
	
	private void _IconConnecting(bool on)
	{
		mConnectingIcon = on;
		if(ActivateWhenConnecting != null)
			ActivateWhenConnecting.SetActive(on);
	}
	
	void OnGUI()
	{
		Texture tex = ConnectingTexGooglePlay;
		if(mConnectingIcon && tex != null){
			// Draws a square whose side is a tenth of the screen height at the top-left, for
			// example 108 pixels on a 1080-pixel-high screen; only the Google Play texture is
			// drawn.
			GUI.DrawTexture(new Rect(0,0,Screen.height/10, Screen.height/10),tex);
		}
	}
	
	private void _ForceAuth()
	{
		PlayGameServices.authenticate();
	}
	
	private void _AuthAndDoSomething(CallItem call, bool notifications = false)
	{
		// When signed out, each call joins the queue and calls authenticate again, so several
		// calls made while signed out each trigger authentication.
		if(IsSignedIn())
		{
			call.Function(call);
		}
		else
		{
			_IconConnecting(true);
			mCallList.Add(call);
			_ForceAuth();
		}
	}
	
	private static void _ShowLb(CallItem call)
	{
		PlayGameServices.showLeaderboards();
	}
	private static void _ShowAch(CallItem call)
	{
		PlayGameServices.showAchievements();
	}
	
	
	private static void _ProgressAch(CallItem call)
	{
		PlayGameServices.setAchievementProgress(call.Achievement.GooglePlayId,call.Progress);
		Debug.Log(string.Format("Progress achievement {0}: {1}",call.Achievement.GooglePlayId,call.Progress));
	}

	private static void _UnlockAch(CallItem call)
	{
		// Uses the shared notification flag rather than a value stored in the CallItem.
		PlayGameServices.unlockAchievement(call.Achievement.GooglePlayId,Instance.notification);
		Debug.Log(string.Format("Unlock achievement {0}",call.Achievement.GooglePlayId));
	}
	
	private static void _SubScore(CallItem call)
	{
		Debug.Log(string.Format("Submit {0}: {1}",call.Leaderboard.GooglePlayId,call.Score));
		PlayGameServices.submitScore(call.Leaderboard.GooglePlayId,call.Score);
	}
	
	
	private void _AuthKoAndroid(string playerid)
	{
		Debug.Log("Connection failed");
		_IconConnecting(false);
	}
	
	private void _AuthOkAndroid(string playerid)
	{
		Debug.Log("Connection success");
		_IconConnecting(false);
		
		// Runs queued calls in the order they were added and then clears the list, so each runs
		// once per success.
		foreach(CallItem i in mCallList)
		{
			i.Function(i);
		}
		mCallList.Clear();
	}
}
