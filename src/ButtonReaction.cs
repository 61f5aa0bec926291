/*
 * Gives a 2D button a pressed look and reports a completed release. Reaction is polled by a
 * caller. It lowers the button when MouseUtils2D reports a click or hover and plays press or
 * release sounds when a SoundEffect is present. It returns true only on a mouse-up that
 * MouseUtils2D confirms over the object. Leaving the button while pressed raises it again.
 */
using UnityEngine;
public class ButtonReaction : MonoBehaviour
{
	/// <summary>
	/// Shared by every button that sets useGlobalOffset, instead of its own offset.
	/// </summary>
	private static float globalOffset = 0.2f;
	public bool useGlobalOffset;
	private bool down;
	private BoxCollider2D coll;
	[Tooltip("Offset de mouvement du bouton, s'adapte au scale")]
	public float offset = 0.2f;
	public bool Reaction()
	{
		SoundEffect soundEffect = base.gameObject.GetComponent<SoundEffect>();
		// down stops a held hover or click from lowering the button twice.
		if ((MouseUtils2D.CheckClick(base.gameObject) && !this.down) || (MouseUtils2D.CheckHover(base.gameObject) && !this.down))
		{
			this.down = true;
			if (soundEffect != null)
			{
				soundEffect.PlaySoundEffects(Enums.e_soundCategory.BUTTON_PRESS);
			}
			this.ChangePos();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (soundEffect != null)
			{
				soundEffect.PlaySoundEffects(Enums.e_soundCategory.BUTTON_RELEASE);
			}
			if (MouseUtils2D.CheckUnClick(base.gameObject))
			{
				return true;
			}
		}
		else if (!MouseUtils2D.CheckHover(base.gameObject) && this.down)
		{
			if (soundEffect != null)
			{
				soundEffect.PlaySoundEffects(Enums.e_soundCategory.BUTTON_RELEASE);
			}
			this.down = false;
			this.ChangePos();
		}
		return false;
	}
	private void ChangePos()
	{
		float shift = (!this.useGlobalOffset) ? this.offset : ButtonReaction.globalOffset;
		if (this.coll == null)
		{
			this.coll = base.GetComponent<BoxCollider2D>();
		}
		if (this.down)
		{
			// The sprite moves by shift times lossyScale.y in world units while the collider
			// centre moves the opposite way by shift in local units. The hit area therefore stays
			// put. With offset 0.2 and scale 2, the sprite drops 0.4 and the collider rises 0.4 in
			// world space.
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y - shift * base.gameObject.transform.lossyScale.y, base.gameObject.transform.position.z);
			this.coll.center = new Vector2(this.coll.center.x, this.coll.center.y + shift);
		}
		else
		{
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y + shift * base.gameObject.transform.lossyScale.y, base.gameObject.transform.position.z);
			this.coll.center = new Vector2(this.coll.center.x, this.coll.center.y - shift);
		}
	}
}
