/// <summary>
/// Battle formulas the code names but does not carry. Each is worked out in its plainest form;
/// the README lists them.
/// </summary>
public static class btl_calc
{
	/// <summary>
	/// The damage multiplier of a tension level: half again per level the target's tension
	/// resistance does not take off (level 2 against resistance 0 gives 2.0).
	/// </summary>
	public static float baclMonsterTameMulDamage(int tame_level, int tame_defence)
	{
		int level = tame_level - tame_defence;
		if (level < 0) {
			level = 0;
		}
		return 1.0f + 0.5f * level;
	}

	/// <summary>ZAORAL revives at half the chance and half the HP of a sure revival.</summary>
	public static void bcalcGetZaoraruProbHpRate(out float prob, out float hp_rate)
	{
		prob = 0.5f;
		hp_rate = 0.5f;
	}
}
