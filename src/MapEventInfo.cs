using UnityEngine;

/// <summary>
/// Where a map event sits: its matrix (translation in column 3), the map part it belongs to and
/// its squared distance from the player in blocks.
/// </summary>
public class MapEventInfo
{
	public Matrix4x4 mat = Matrix4x4.identity;
	public int parts_id = -1;
	public float block_sqr_dist;
}
