/// <summary>
/// The dice of the battle calculations: a value in a range and a chance check, from its own
/// generator so that one calculation's rolls follow its seed.
/// </summary>
public class bcalcRand : CppClass
{
	private System.Random m_rand;

	public bcalcRand(int seed)
	{
		m_rand = new System.Random(seed);
	}

	public static implicit operator bool(bcalcRand r)
	{
		return r != null;
	}

	/// <summary>A value from min to max, both included.</summary>
	public virtual int GetValue(int min, int max)
	{
		if (max <= min) {
			return min;
		}
		return m_rand.Next(min, max + 1);
	}

	/// <summary>True with the chance prob (0 to 1).</summary>
	public virtual bool Judge(float prob)
	{
		return m_rand.NextDouble() < prob;
	}
}
