/// <summary>A revival: the share of the maximum HP it brings back, and whether the target was alive already.</summary>
public class brsCRevival : CppClass
{
	private float	m_hp_rate;
	private bool	m_target_alive;

	public brsCRevival(float hp_rate, bool target_alive)
	{
		m_hp_rate = hp_rate;
		m_target_alive = target_alive;
	}

	public static implicit operator bool(brsCRevival r)
	{
		return r != null;
	}

	public float GetHealHpRate()
	{
		return m_hp_rate;
	}

	public bool TargetIsAlive()
	{
		return m_target_alive;
	}
}
