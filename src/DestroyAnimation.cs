/*
 * Two public calls that destroy or deactivate the object this component sits on.
 */
using UnityEngine;

public class DestroyAnimation : MonoBehaviour {
	public void DestroyItem()
	{
		Destroy(gameObject);
	}
	public void HideItem()
	{
		gameObject.SetActive(false);
	}
}
