/// <summary>
/// Questions about the save as a whole that no one record answers.
/// </summary>
public static class savedata
{
	/// <summary>
	/// The scenario bits that raise the alchemy pot's level, lowest level first (the pot is got,
	/// then it is made bigger).
	/// </summary>
	static readonly int[] RENKIN_LEVEL_BIT = new int[]
	{
		186,
		187,
	};

	/// <summary>The alchemy pot's level: 0 while the party has no pot, else the highest level reached.</summary>
	public static int CheckRenkinLevel()
	{
		int level = 0;
		for (int i = 0; i < RENKIN_LEVEL_BIT.Length; i++) {
			if (dq_main.SaveData.Scenario.GetBitFlag(RENKIN_LEVEL_BIT[i])) {
				level = i + 1;
			}
		}
		return level;
	}
}
