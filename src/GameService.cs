/*
 * Exposes leaderboards and achievements by their inspector names. Start sets the static Instance,
 * adds an SbSocial component and may connect at once. Name lookups scan the inspector lists for a
 * matching mName and pass each matching CrossId to SbSocial. The static methods read Instance, so
 * they need Start to have run first.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;



public class GameService : MonoBehaviour {
	public delegate void CallBack(string name);
	
	private static GameService Instance;
	
	[Tooltip("Essaie de se connecter au lancement de l'application ou non")]
	public bool autoConnectOnStart = true;
	[Tooltip("Show completion banner for achievements")]
	public bool showNotification = true;
	
	[Tooltip("Liste d'achievement")]
	public List<SbSocial.CrossId> Achievements = new List<SbSocial.CrossId>();
	[Tooltip("Liste de leaderBoards")]
	public List<SbSocial.CrossId> LeaderBoards = new List<SbSocial.CrossId>();
	
	public void None(){}
	public enum e_message{
		None,
		ShowLeaderBoards, ShowAchievements,
		Connect, Disconnect,
		SubmitScore,
		ProgressAchievement, UnlockAchievement
	}
	
	void Start () {
		Instance = this;
		gameObject.AddComponent<SbSocial>();
		
		if(autoConnectOnStart){
			Connect();
		}
	}
	/// <summary>
	/// Only the show and connect/disconnect messages are handled here; every other value reaches
	/// default and does nothing.
	/// </summary>
	public void MessageReceiver(e_message message){
		switch(message){
		case e_message.ShowAchievements :
			ShowAchievements();
			break;
		case e_message.Connect :
			Connect();
			break;
		case e_message.Disconnect:
			Disconnect();
			break;
		case e_message.ShowLeaderBoards:
			ShowLeaderBoards();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Builds a new list of mName values in inspector order; it is empty when no achievements are
	/// configured.
	/// </summary>
	public static List<string> GetAchievements(){
		List<string> temp = new List<string>();
		foreach(SbSocial.CrossId id in Instance.Achievements){
			temp.Add(id.mName);
		}
		return temp;
	}
	public static List<string> GetLeaderBoards(){
		List<string> temp = new List<string>();
		foreach(SbSocial.CrossId id in Instance.LeaderBoards){
			temp.Add(id.mName);
		}
		
		return temp;
	}
	
	
	public static void ShowLeaderBoards(){
		SbSocial.ShowLeaderboards();
	}
	public static void ShowAchievements(){
		SbSocial.ShowAchievements();
	}
	public static void Connect(){
		SbSocial.Authenticate();
	}
	
	public static void Disconnect(){
		SbSocial.Disconnect();
	}
	
	public static void SubmitScore(string LeaderBoardName, int score){
		// Returns at once when not signed in; a name matching several entries submits to each of
		// them, and an unknown name submits nothing.
		if(!SbSocial.IsSignedIn())return;
		foreach(SbSocial.CrossId id in Instance.LeaderBoards){
			if(id.mName == LeaderBoardName){
				SbSocial.SubmitScore(id,score);
			}
		}
	}
	
	
	public static void ProgressAchievement(string AchievementName, int number, int max, CallBack callback = null){
		if(!SbSocial.IsSignedIn())return;
		foreach(SbSocial.CrossId id in Instance.Achievements){
			if(id.mName == AchievementName ){
				SbSocial.ProgressAchievement(id,number,max);
				// Integer percent, so max must be nonzero: 3 of 4 gives 75 and no unlock, while 4
				// of 4 gives 100, so the callback runs and then the unlock.
				if(number * 100 / max >= 100) {
					if(callback != null) callback(id.mName);
					UnlockAchievement(id);
				}
			}
		}
	}
	
	public static void UnlockAchievement(SbSocial.CrossId Achievement){
		SbSocial.UnlockAchievement(Achievement,Instance.showNotification);
	}
	/// <summary>
	/// Unlocks every entry whose mName matches, with no sign-in check here.
	/// </summary>
	public static void UnlockAchievement(string AchievementName){
		foreach(SbSocial.CrossId id in Instance.Achievements){
			if(id.mName == AchievementName){
				UnlockAchievement(id);
			}
		}
	}
	
}
