/// <summary>A tension raise: how many levels it adds, and whether it reaches super high tension.</summary>
public class brsCTame : CppClass
{
	public enum SUPER_HIGH_TENSION
	{
		OFF	= 0,
		ON	= 1,
	}

	private int					m_effective;
	private SUPER_HIGH_TENSION	m_sht;

	public brsCTame(int effective, SUPER_HIGH_TENSION sht)
	{
		m_effective = effective;
		m_sht = sht;
	}

	public static implicit operator bool(brsCTame r)
	{
		return r != null;
	}

	public int GetEffectiveTame()
	{
		return m_effective;
	}

	public SUPER_HIGH_TENSION GetSHTensionStatus()
	{
		return m_sht;
	}
}
