/*
 * Static wrapper over a NerdFlurry component: Start reuses or adds it and keeps this object across
 * scene loads, and the static methods forward to it, so they depend on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryAnalytics : MonoBehaviour {
	public string flurryKeyAndroid = string.Empty;
	public string flurryKeyIphone = string.Empty;

	void Start()
	{
		// A missing component is added before being stored.
		if ((api = GetComponent<NerdFlurry>()) == false)
		{
			gameObject.AddComponent<NerdFlurry>();
			api = gameObject.GetComponent<NerdFlurry>();
		}
		_Instance = this;
		DontDestroyOnLoad(this);
	}

	public static void StartSession()
	{
		// Sessions always start with the Android key.
		api.StartSession(_Instance.flurryKeyAndroid);
	}
	public static void EndSession()
	{
		api.EndSession();
	}
	public static int GetVersion()
	{
		return (api.GetAgentVersion());
	}
	public static void LogEvent(string eventID, bool timed = false)
	{
		api.LogEvent(eventID, timed);
	}
	public static void LogEvent(string eventID, Dictionary<string, string> parameters, bool timed = false)
	{
		api.LogEvent(eventID, parameters, timed);
	}
	public static void EndEvent(string eventID)
	{
		api.EndTimedEvent(eventID);
	}
	private static FlurryAnalytics _Instance;
	private static NerdFlurry api;
}
