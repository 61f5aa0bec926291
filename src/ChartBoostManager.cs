using UnityEngine;
using System;
using ChartboostSDK;

/// <summary>
/// Rewarded videos through Chartboost: the callbacks of the last ShowRewardedVideo are kept until
/// the video is dismissed.
/// </summary>
public static class ChartBoostManager
{
	private static Action<int> _reward;
	private static Action _dismiss;

	public static void CacheRewardedVideo (CBLocation location)
	{
		Chartboost.cacheRewardedVideo(location);
	}

	public static bool HasConnection ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void ShowRewardedVideo (CBLocation location, Action<int> reward, Action dismiss)
	{
		_reward = reward;
		_dismiss = dismiss;
		Chartboost.didCompleteRewardedVideo += OnComplete;
		Chartboost.didDismissRewardedVideo += OnDismiss;
		Chartboost.showRewardedVideo(location);
	}

	private static void OnComplete (CBLocation location, int reward)
	{
		_reward(reward);
	}

	/// <summary>
	/// Ends this video: the events are let go until the next one.
	/// </summary>
	private static void OnDismiss (CBLocation location)
	{
		Chartboost.didCompleteRewardedVideo -= OnComplete;
		Chartboost.didDismissRewardedVideo -= OnDismiss;
		_dismiss();
	}
}
