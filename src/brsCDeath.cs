/// <summary>A death action: its chance, and whether it is the actor's self-destruct.</summary>
public class brsCDeath : CppClass
{
	private float	m_prob;
	private bool	m_zibaku;

	public brsCDeath(float prob, bool zibaku)
	{
		m_prob = prob;
		m_zibaku = zibaku;
	}

	public static implicit operator bool(brsCDeath r)
	{
		return r != null;
	}

	public float GetProb()
	{
		return m_prob;
	}

	public bool GetZibakuFlag()
	{
		return m_zibaku;
	}
}
