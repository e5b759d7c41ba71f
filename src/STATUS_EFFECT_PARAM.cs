using UnityEngine;

/// <summary>
/// One particle of a status effect: its place, sway (amplitude and angle), turn, size, brightness
/// (0 to 128) and the frames it has left.
/// </summary>
public class STATUS_EFFECT_PARAM
{
	public short m_life_count;
	public int m_alpha;
	public int m_sub_alpha;
	public Vector3 m_pos;
	public float m_amplitude;
	public float m_angle;
	public float m_rotate;
	public float m_scale;

	public STATUS_EFFECT_PARAM()
	{
	}
}
