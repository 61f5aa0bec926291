// Stand-in for the Chartboost ads SDK: shows nothing, prints what was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { HomeScreen }

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		// Locations with a rewarded video cached and not shown yet.
		private static List<CBLocation> cached = new List<CBLocation>();

		public static void cacheRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost: cache rewarded video at " + location);
			if (!cached.Contains(location))
				cached.Add(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return cached.Contains(location);
		}

		// Nothing is played, so the video is never completed (no reward): it is dismissed at once.
		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost: show rewarded video at " + location + (cached.Remove(location) ? "" : " (none cached)"));
			if (didDismissRewardedVideo != null)
				didDismissRewardedVideo(location);
		}
	}
}
