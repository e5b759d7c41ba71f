using UnityEngine;

/// <summary>
/// Movement checks against the map: whether a line from one game position to another hits the
/// map's colliders (through the engine's physics, in Unity coordinates).
/// </summary>
public static class move
{
	/// <summary>The layer the map's colliders are on.</summary>
	public const string MAP_LAYER = "Map";

	/// <summary>
	/// True when the line from from to to (game coordinates) hits a collider of the kinds in
	/// flag; the hit in hitInfo. through3dcol and pass choose which of the map's parts block it
	/// (this port's maps have no parts only some characters pass).
	/// </summary>
	public static bool UnityCheckHit(COL_SELECT sel, UNITY_COL_FLAG flag, Vector3 from, Vector3 to, out RaycastHit hitInfo, bool through3dcol, COLATR_CHARA_PASS pass)
	{
		Vector3 ufrom = Conversion.DQ8ToUnityPos(from);
		Vector3 uto = Conversion.DQ8ToUnityPos(to);
		Vector3 dir = uto - ufrom;
		int mask = 0;
		int layer = LayerMask.NameToLayer(MAP_LAYER);
		if ((flag & UNITY_COL_FLAG.Map) != 0 && layer >= 0) {
			mask |= 1 << layer;
		}
		return Physics.Raycast(new Ray(ufrom, dir.normalized), out hitInfo, dir.magnitude, mask);
	}
}
