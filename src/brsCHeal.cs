/// <summary>HP an action heals (no more than the target has lost).</summary>
public class brsCHeal : CppClass
{
	private int m_result;

	public brsCHeal(int result)
	{
		m_result = result;
	}

	public static implicit operator bool(brsCHeal r)
	{
		return r != null;
	}

	public int GetResultValue()
	{
		return m_result;
	}
}
