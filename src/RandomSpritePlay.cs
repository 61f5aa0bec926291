using UnityEngine;

public class RandomSpritePlay : MonoBehaviour {

	public string AnimationName;

	// Use this for initialization
	void Start () {

		// Needs an Animator here, and starting 10 to 100 percent in keeps copies out of step.
		GetComponent<Animator>().Play(AnimationName, -1, Random.Range(0.1f, 1.0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
