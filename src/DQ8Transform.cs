using UnityEngine;

/// <summary>
/// A Unity transform seen in the original game's coordinates (units of 1/20 metre).
/// </summary>
public class DQ8Transform
{
	public Transform transform;

	public DQ8Transform(Transform t)
	{
		transform = t;
	}

	/// <summary>The transform's world position in game units; zero when there is no transform.</summary>
	public static Vector3 SafelyGetPosition(DQ8Transform t)
	{
		if (t == null || t.transform == null) {
			return Vector3.zero;
		}
		return Conversion.ToDQ8Pos(t.transform.position);
	}
}
