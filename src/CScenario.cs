/// <summary>
/// Story progress: 1024 scenario bits, 32 per word (the highest named one is NextGameOver).
/// </summary>
[System.Serializable]
public class CScenario
{
	public const int SCENARIO_BIT_NUM = 1024;

	public uint[] bit_flag = new uint[SCENARIO_BIT_NUM / 32];

	public void Initialize()
	{
		Conversion.ZeroClear(bit_flag);
	}

	/// <summary>Returns the previous state; numbers out of range change nothing and give false.</summary>
	public bool SetBitFlag(int no, bool flag)
	{
		if (no < 0 || SCENARIO_BIT_NUM <= no) {
			return false;
		}
		uint mask = 1u << (no % 32);
		bool old = (bit_flag[no / 32] & mask) != 0;
		if (flag) {
			bit_flag[no / 32] |= mask;
		} else {
			bit_flag[no / 32] &= ~mask;
		}
		return old;
	}

	public bool GetBitFlag(int no)
	{
		if (no < 0 || SCENARIO_BIT_NUM <= no) {
			return false;
		}
		return (bit_flag[no / 32] & (1u << (no % 32))) != 0;
	}

	public bool GetBitFlag(eScenarioBitFlag no)
	{
		return GetBitFlag((int)no);
	}

	public void CopyTo(CScenario other)
	{
		bit_flag.CopyTo(other.bit_flag, 0);
	}
}
