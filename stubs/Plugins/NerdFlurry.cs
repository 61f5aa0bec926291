// Stand-in for the Flurry analytics plug-in: sends nothing, keeps and prints the session and events.
using System.Collections.Generic;
using UnityEngine;

public class NerdFlurry : MonoBehaviour
{
	// Version of this stand-in, given as the agent version.
	private const int AgentVersion = 1;

	public string sessionKey;
	public List<string> events = new List<string>();
	// Timed events logged and not ended yet.
	public List<string> timedEvents = new List<string>();

	public void StartSession(string key)
	{
		Debug.Log("Flurry: start session " + key);
		sessionKey = key;
	}

	public void EndSession()
	{
		Debug.Log("Flurry: end session " + sessionKey);
		sessionKey = null;
	}

	public int GetAgentVersion()
	{
		return AgentVersion;
	}

	public void LogEvent(string eventID, bool timed)
	{
		LogEvent(eventID, new Dictionary<string, string>(), timed);
	}

	public void LogEvent(string eventID, Dictionary<string, string> parameters, bool timed)
	{
		string text = eventID;
		foreach (KeyValuePair<string, string> p in parameters)
			text += " " + p.Key + "=" + p.Value;
		Debug.Log("Flurry: event " + text + (timed ? " (timed)" : ""));
		events.Add(eventID);
		if (timed)
			timedEvents.Add(eventID);
	}

	public void EndTimedEvent(string eventID)
	{
		Debug.Log("Flurry: end timed event " + eventID);
		timedEvents.Remove(eventID);
	}
}
