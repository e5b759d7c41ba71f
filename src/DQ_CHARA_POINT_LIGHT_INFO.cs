using UnityEngine;

/// <summary>
/// The point light a battle unit gives off (a glowing monster): its unit, colour and reach. An
/// entry with no unit is null.
/// </summary>
public class DQ_CHARA_POINT_LIGHT_INFO
{
	public int unit_id = -1;
	public Color color = Color.white;
	public float range;

	public bool isNull()
	{
		return unit_id < 0;
	}
}
