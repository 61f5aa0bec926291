using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Turns scores and purchases into achievement progress through GameService. _instance is set in
/// Awake, so the static methods need an AchievementUnlocker in the scene.
/// </summary>
public class AchievementUnlocker : MonoBehaviour
{
	[Serializable]
	public struct s_goal
	{
		public string name;
		public int goal;
	}

	[Tooltip("Achievements du meilleur score : nom (dans GameService) et score a atteindre")]
	public List<s_goal> scoreAchievements = new List<s_goal>();
	[Tooltip("Achievements du total de blocs casses : nom (dans GameService) et total a atteindre")]
	public List<s_goal> totalAchievements = new List<s_goal>();
	[Tooltip("Achievements des personnages achetes, dans l'ordre (le premier personnage n'est pas achetable)")]
	public List<string> characterAchievements = new List<string>();

	private static AchievementUnlocker _instance;

	void Awake ()
	{
		_instance = this;
	}

	public static void AchievementScore (int best)
	{
		Progress(_instance.scoreAchievements, best);
	}

	public static void AchievementScoreTotal (int total)
	{
		Progress(_instance.totalAchievements, total);
	}

	/// <summary>
	/// Capped at the goal, so GameService reports at most 100 percent, and unlocks at 100.
	/// </summary>
	private static void Progress (List<s_goal> goals, int value)
	{
		foreach (s_goal g in goals)
			GameService.ProgressAchievement(g.name, Mathf.Min(value, g.goal), g.goal);
	}

	/// <summary>
	/// index 0 is the first character that can be bought.
	/// </summary>
	public static void AchievementCharac (int index)
	{
		if (index >= 0 && index < _instance.characterAchievements.Count)
			GameService.UnlockAchievement(_instance.characterAchievements[index]);
	}
}
