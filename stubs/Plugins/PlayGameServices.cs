// Stand-in for the Google Play Games services plug-in: no network; a local player signs in at once,
// and the scores, achievements and progress sent are kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	internal static void authenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null)
			authenticationSucceededEvent(playerId);
	}
}

public static class PlayGameServices
{
	// Best score sent to each leaderboard, by leaderboard id.
	public static Dictionary<string, long> scores = new Dictionary<string, long>();
	// Ids of the unlocked achievements, in the order they were unlocked.
	public static List<string> achievements = new List<string>();
	// Last progress sent to each achievement, in percent, by achievement id.
	public static Dictionary<string, int> progress = new Dictionary<string, int>();
	public static int leaderboardsShown;
	public static int achievementsShown;

	// Id of the signed-in player, null when signed out.
	private static string playerId;

	public static void enableDebugLog(bool enable)
	{
		Debug.Log("PlayGameServices: debug log " + enable);
	}

	public static void init(string appId, bool option1, bool option2, bool option3)
	{
		Debug.Log("PlayGameServices: init " + appId + " " + option1 + " " + option2 + " " + option3);
	}

	public static void authenticate()
	{
		if (playerId == null)
			playerId = "local-" + Guid.NewGuid().ToString("N");
		Debug.Log("PlayGameServices: signed in " + playerId);
		GPGManager.authenticationSucceeded(playerId);
	}

	public static void signOut()
	{
		Debug.Log("PlayGameServices: signed out " + playerId);
		playerId = null;
	}

	public static bool isSignedIn()
	{
		return playerId != null;
	}

	public static void showLeaderboards()
	{
		Debug.Log("PlayGameServices: show leaderboards " + string.Join(", ", scores));
		leaderboardsShown++;
	}

	public static void showAchievements()
	{
		Debug.Log("PlayGameServices: show achievements " + string.Join(", ", achievements));
		achievementsShown++;
	}

	public static void unlockAchievement(string id, bool showNotification)
	{
		Debug.Log("PlayGameServices: unlock achievement " + id + (showNotification ? " (banner)" : ""));
		if (!achievements.Contains(id))
			achievements.Add(id);
	}

	public static void submitScore(string id, long score)
	{
		Debug.Log("PlayGameServices: submit " + score + " to " + id);
		long best;
		if (!scores.TryGetValue(id, out best) || score > best)
			scores[id] = score;
	}

	public static void setAchievementProgress(string id, int percent)
	{
		Debug.Log("PlayGameServices: achievement " + id + " at " + percent + "%");
		progress[id] = percent;
	}
}
