using UnityEngine;

/**
 * Methods to copy or set to default some transform properties.
 */
public class TransformUtils : MonoBehaviour 
{
	/**
	 * Copies Transform from one to another values.
	 * Return the new copy with some adjustements.
	 */
	public static Transform TransformCpy(Transform to, Transform from)
	{
		to.position = TransformUtils.Vector3Cpy(from.position);
		// Scale is copied as local, so differing parents can give differing world sizes.
		to.localScale = TransformUtils.Vector3Cpy(from.localScale);
		to.rotation = TransformUtils.QuaternionCpy(from.rotation);
		to.localRotation = TransformUtils.QuaternionCpy(from.localRotation);
		// Each rotation line overwrites the last, and eulerAngles is world space, so to ends with
		// from's world rotation.
		to.eulerAngles = TransformUtils.Vector3Cpy(from.eulerAngles);

		return to;
	}

	public static Quaternion QuaternionCpy(Quaternion rot)
	{
		return new Quaternion(rot.x, rot.y, rot.z, rot.w);
	}

	public static Vector3 Vector3Cpy(Vector3 vec, Vector3 add)
	{
		return new Vector3(vec.x + add.x, vec.y + add.y, vec.z + add.z);
	}

	public static Vector3 Vector3Cpy(Vector3 vec)
	{
		return new Vector3(vec.x, vec.y, vec.z);
	}

}
