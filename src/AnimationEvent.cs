/*
 * Caches the object's Animator on Start and fires named triggers on it.
 */
using UnityEngine;
public class AnimationEvent : MonoBehaviour
{
	public Animator self;
	private void Start()
	{
		this.self = base.GetComponent<Animator>();
	}
	public void SendTrigger(string trigger)
	{
		this.self.SetTrigger(trigger);
	}
}
