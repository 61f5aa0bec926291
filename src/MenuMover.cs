using UnityEngine;

/// <summary>
/// Slides an item of the character menu out of view before it is deactivated, and back in when it
/// is shown again.
/// </summary>
public class MenuMover : MonoBehaviour
{
	[Tooltip("Decalage de la position cachee par rapport a la position affichee")]
	public Vector3 hideOffset = new Vector3(0, -10, 0);
	[Tooltip("Vitesse de deplacement")]
	public float speed = 10f;

	private Vector3 shownPos;		// position affichee, relevee au demarrage
	private bool hiding;			// Disable appele depuis le dernier Update

	void Awake ()
	{
		shownPos = transform.localPosition;
	}

	void OnEnable ()
	{
		hiding = false;
	}

	/// <summary>
	/// Called by ChangeControl every physics step while the menu is closed; the item is
	/// deactivated once it is within 0.01 of its hidden position.
	/// </summary>
	public void Disable ()
	{
		hiding = true;
		transform.localPosition = Vector3.Lerp(transform.localPosition, shownPos + hideOffset, Time.deltaTime * speed);
		if (Vector3.Distance(transform.localPosition, shownPos + hideOffset) < 0.01f)
			gameObject.SetActive(false);
	}

	void Update ()
	{
		if (!hiding)
			transform.localPosition = Vector3.Lerp(transform.localPosition, shownPos, Time.deltaTime * speed);
		hiding = false;
	}
}
