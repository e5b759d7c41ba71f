/// <summary>MP an action takes away (no more than the target has).</summary>
public class brsCMpDamage : CppClass
{
	private int m_result;

	public brsCMpDamage(int result)
	{
		m_result = result;
	}

	public static implicit operator bool(brsCMpDamage r)
	{
		return r != null;
	}

	public int GetResultValue()
	{
		return m_result;
	}
}
