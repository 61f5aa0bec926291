// Stand-in for the LeadBolt ads SDK: shows nothing, prints what was asked.
using UnityEngine;

public static class LeadBolt
{
	// The ad now "on screen", null when none.
	public static string displayed;

	public static void displayAd(string ad)
	{
		Debug.Log("LeadBolt: display ad " + ad);
		displayed = ad;
	}

	public static void destroyAd()
	{
		Debug.Log("LeadBolt: destroy ad " + displayed);
		displayed = null;
	}
}
