/*
 * Moves each listed object back and forth between two anchor transforms. In LateUpdate it eases
 * the object toward its current target. Once the object is within 0.01 on every axis, finished[i]
 * flips and the object heads back. Start and each re-enable put objects at firstPos, heading
 * toward secondPos.
 */
using UnityEngine;
using System.Collections.Generic;

public class TAPMove : MonoBehaviour
{
	[System.Serializable]public struct s_tap
	{
		public GameObject obj;
		public Transform firstPos;
		public Transform secondPos;
		public float travelTime;
	}

	public List<s_tap> tap = new List<s_tap>();
	/// <summary>
	/// Per entry, false while heading to secondPos and true while returning to firstPos.
	/// </summary>
	private bool[] finished;

	// Use this for initialization
	void Start ()
	{
		finished = new bool[tap.Count];
		RestartPos();
	}

	void OnEnable ()
	{
		// finished stays null until Start runs, so the first OnEnable, which comes before Start,
		// skips the reset.
		if (finished != null) {
			RestartPos();
		}
	}

	void RestartPos ()
	{
		for (int i = 0; i < tap.Count; i++) {
			tap[i].obj.transform.position = new Vector3(tap[i].firstPos.position.x, tap[i].firstPos.position.y, tap[i].firstPos.position.z);
			finished[i] = false;
		}
	}

	private bool TestVector3 (Vector3 pos1, Vector3 pos2, float gap)
	{
		// An axis-aligned box test within gap on each axis, not a distance check.
		if (pos1.x >= pos2.x - gap && pos1.x - gap <= pos2.x && pos1.y >= pos2.y - gap && pos1.y - gap <= pos2.y && pos1.z >= pos2.z - gap && pos1.z - gap <= pos2.z) {
			return true;
		}
		return false;
	}
	
	
	// Update is called once per frame
	void LateUpdate ()
	{
		for (int i = 0; i < tap.Count; i++) {
			if (!finished[i]) {
				// Each frame covers a fraction of the remaining gap equal to deltaTime times
				// travelTime, so a larger travelTime means faster motion: at 60 fps with
				// travelTime 6, the object covers 10% of the gap per frame.
				tap[i].obj.transform.position = Vector3.Lerp(tap[i].obj.transform.position, tap[i].secondPos.position, Time.deltaTime * tap[i].travelTime);
				if (TestVector3(tap[i].obj.transform.position, tap[i].secondPos.position, 0.01f)) finished[i] = !finished[i];
			} else {
				tap[i].obj.transform.position = Vector3.Lerp(tap[i].obj.transform.position, tap[i].firstPos.position, Time.deltaTime * tap[i].travelTime);
				if (TestVector3(tap[i].obj.transform.position, tap[i].firstPos.position, 0.01f)) finished[i] = !finished[i];
			}
		}
	}
}
