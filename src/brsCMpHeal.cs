/// <summary>MP an action gives back (no more than the target has lost).</summary>
public class brsCMpHeal : CppClass
{
	private int m_result;

	public brsCMpHeal(int result)
	{
		m_result = result;
	}

	public static implicit operator bool(brsCMpHeal r)
	{
		return r != null;
	}

	public int GetResultValue()
	{
		return m_result;
	}
}
