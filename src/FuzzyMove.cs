/*
 * Moves the object around its Start position each frame by a per-axis sine offset. A static factor
 * set through ForcePos overrides this for every instance and gives a fixed horizontal offset.
 */
using UnityEngine;

public class FuzzyMove : MonoBehaviour {

	public Vector3 Amplitude = new Vector3(0.5f,0.5f,0.5f);
	public Vector3 Frequence = new Vector3(1,-0.5f, 0.1f);
	public Vector3 XOffsetCompensation = new Vector3(0, 0, 0);
	private static float msForcePos = -1.0f;
	private float mTotalTime;
	private Vector3 mInitPos;

	public static void ForcePos(float factor01)
	{
		msForcePos = factor01;
	}

	void Start () 
	{
		mInitPos = transform.position;
	}

	void OnDestroy()
	{ 
	}

	void Update () 
	{
		Vector3 move;

		// -1 is the value that means no position is forced.
		if(msForcePos != -1.0f)
		{
			// Maps the factor from 0..1 to -Amplitude.x..+Amplitude.x. For example, 0.75 with an x
			// amplitude of 0.5 gives 0.25.
			move = new Vector3((-1 + msForcePos * 2) * Amplitude.x , 0, 0);
		}
		else
		{
			mTotalTime += Time.deltaTime;
			move = new Vector3(Amplitude.x * Mathf.Sin(Frequence.x * mTotalTime * 2 * Mathf.PI),
			                   Amplitude.y * Mathf.Sin(Frequence.y * mTotalTime * 2 * Mathf.PI),
			                   Amplitude.z * Mathf.Sin(Frequence.z * mTotalTime * 2 * Mathf.PI));
			// Shifts each axis in proportion to the current x offset.
			move += XOffsetCompensation * move.x;
		}
		transform.position = mInitPos + move;

	}
}
