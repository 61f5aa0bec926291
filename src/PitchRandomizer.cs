/*
 * Returns random pitch values from Random.Range, using either the given bounds or PitchMin and
 * PitchMax.
 */
using UnityEngine;

public class PitchRandomizer : MonoBehaviour {

	public float PitchMin = 0.01f;
	public float PitchMax = 5.0f;

	public float GetRandomPitch(float min, float max)
	{
		return Random.Range(min, max);
	}

	public float GetRandomPitch()
	{
		return Random.Range(PitchMin, PitchMax);
	}
}	
