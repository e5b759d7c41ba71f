/// <summary>HP damage an action deals: the value worked out (origin) and what the target loses (result).</summary>
public class brsCDamage : CppClass
{
	private int m_origin;
	private int m_result;

	public brsCDamage(int origin, int result)
	{
		m_origin = origin;
		m_result = result;
	}

	public static implicit operator bool(brsCDamage r)
	{
		return r != null;
	}

	public int GetOrignValue()
	{
		return m_origin;
	}

	public int GetResultValue()
	{
		return m_result;
	}
}
