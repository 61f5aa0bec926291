// Stand-in for the XWeaponTrail sword-trail effect: no trail mesh; an empty child object stands for
// the trail, shown while the trail is active.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		private bool inited;
		private GameObject trail;

		public void Activate()
		{
			if (trail == null)
			{
				trail = new GameObject(name + "_trail");
				trail.transform.parent = transform;
			}
			trail.SetActive(true);
			inited = true;
		}

		public void Deactivate()
		{
			trail.SetActive(false);
			inited = false;
		}

		public bool IsInited()
		{
			return inited;
		}
	}
}
