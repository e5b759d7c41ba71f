/// <summary>
/// A status change: its chance, the state bits it turns on and off, and the change of defence and
/// agility in points and as a rate of the value before.
/// </summary>
public class brsCStatusOnOff : CppClass
{
	private float	m_prob;
	private long	m_on;
	private long	m_off;
	private int		m_chg_def;
	private int		m_chg_agi;
	private float	m_chg_def_per;
	private float	m_chg_agi_per;

	public brsCStatusOnOff(float prob, long on, long off, int chg_def, int chg_agi, float chg_def_per, float chg_agi_per)
	{
		m_prob = prob;
		m_on = on;
		m_off = off;
		m_chg_def = chg_def;
		m_chg_agi = chg_agi;
		m_chg_def_per = chg_def_per;
		m_chg_agi_per = chg_agi_per;
	}

	public static implicit operator bool(brsCStatusOnOff r)
	{
		return r != null;
	}

	public float GetProb()
	{
		return m_prob;
	}

	public long GetStatusOnFlag()
	{
		return m_on;
	}

	public long GetStatusOffFlag()
	{
		return m_off;
	}

	public int GetChgDef()
	{
		return m_chg_def;
	}

	public int GetChgAgi()
	{
		return m_chg_agi;
	}

	public float GetChgDefPer()
	{
		return m_chg_def_per;
	}

	public float GetChgAgiPer()
	{
		return m_chg_agi_per;
	}
}
