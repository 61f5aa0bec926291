using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Full-screen touch panel under GameController: a tap picks the side of the screen, which
/// GameControl turns into a strike on that side.
/// </summary>
public class SetLocation : iOnClick
{
	[HideInInspector]
	public Enums.e_pos ScreenPos;
	[Tooltip("Position du personnage 0 : left, 1 : right")]
	public List<Vector2> HotSpot = new List<Vector2>();

	public override void OnClick ()
	{
		// The touch is read when there is one, as CheckClick does, otherwise the mouse.
		Vector3 pos = (Input.touchCount > 0) ? (Vector3)Input.touches[0].position : Input.mousePosition;
		ScreenPos = (pos.x < Screen.width / 2f) ? Enums.e_pos.LEFT : Enums.e_pos.RIGHT;
		transform.parent.GetComponent<GameControl>().IsTouched(this);
	}
}
