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
	private bool hiding;			// Disable appele depuis le dernier OnEnable

	void Awake ()
	{
		shownPos = transform.localPosition;
	}

	void OnEnable ()
	{
		hiding = false;
	}

	/// <summary>
	/// Called by ChangeControl every physics step while the menu is closed; from then on until it
	/// is shown again, the item slides toward its hidden position.
	/// </summary>
	public void Disable ()
	{
		hiding = true;
	}

	/// <summary>
	/// Slides the item every frame; once hiding and within 0.01 of its hidden position it is
	/// deactivated.
	/// </summary>
	void Update ()
	{
		Vector3 target = hiding ? shownPos + hideOffset : shownPos;
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime * speed);
		if (hiding && Vector3.Distance(transform.localPosition, target) < 0.01f)
			gameObject.SetActive(false);
	}
}
