using UnityEngine;

/// <summary>
/// Applies the sprite sheet and the robe material named by the fields, loaded from Resources.
/// </summary>
public class ReSkinAnimation : MonoBehaviour
{
	public string spriteSheetName;
	public string robeMaterialName;

	private string appliedSheet;		// noms deja appliques
	private string appliedRobe;
	private ClothRenderer robe;

	void Awake ()
	{
		// Cached now, because ChangeControl deactivates the robe of its previews.
		robe = GetComponentInChildren<ClothRenderer>();
	}

	/// <summary>
	/// Reloads only when a name changed since it was last applied.
	/// </summary>
	void LateUpdate ()
	{
		if (spriteSheetName != appliedSheet || robeMaterialName != appliedRobe)
		{
			appliedSheet = spriteSheetName;
			appliedRobe = robeMaterialName;
			renderer.material.mainTexture = Resources.Load<Texture>(spriteSheetName);
			robe.material = Resources.Load<Material>(robeMaterialName);
		}
	}
}
