using UnityEngine;

/// <summary>
/// Field helpers on the Unity side.
/// </summary>
public static class FieldUtility
{
	/// <summary>
	/// The height of the ground under pos, looked for from range above it down to range below it;
	/// NegativeInfinity where there is no ground in that span.
	/// </summary>
	public static float GetGroundHeight(Vector3 pos, float range)
	{
		RaycastHit hit;
		Ray ray = new Ray(pos + Vector3.up * range, Vector3.down);
		if (Physics.Raycast(ray, out hit, range * 2.0f)) {
			return hit.point.y;
		}
		return float.NegativeInfinity;
	}
}
