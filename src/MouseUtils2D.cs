using UnityEngine;

/**
 * Provides systematic mouse or touch event detection for 2D environements.
 */
public static class MouseUtils2D {

	/**
	 * Returns true when a mouse button or a touch is set down on the provided gameObject.
 	*/
	public static bool CheckClick(this GameObject go)
	{
		// While any touch is present the mouse is not read, and only touches that began this frame
		// count.
		if(Input.touchCount > 0)
		{
			for(int i = 0 ; i < Input.touchCount ; i ++)
			{
				Touch t = Input.touches[i];
				if(t.phase == TouchPhase.Began && CheckRay(go, t.position))
				{
					return true;
				}
			}
		}
		else if(Input.GetMouseButtonDown(0))
		{
			return CheckRay(go, Input.mousePosition);
		}
		return false;
	}

	public static bool CheckHover(GameObject go)
	{
		return (CheckRay(go, Input.mousePosition) && Input.GetMouseButton(0));
	}

	public static bool CheckUnClick(GameObject go)
	{
		if(Input.GetMouseButtonUp(0))
		{
			return CheckRay(go, Input.mousePosition);
		}
		return false;
	}

	static bool CheckRay(GameObject go, Vector3 vec)
	{           
		Ray ray = Camera.main.ScreenPointToRay(vec);
		// Only the nearest 2D collider on the ray is tested, so one in front of go blocks it.
		RaycastHit2D hit = Physics2D.GetRayIntersection(ray);
		if(hit.collider && hit.collider.gameObject == go)
		{
			return true;
		}
		return false;
	}
}
