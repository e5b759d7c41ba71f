/// <summary>
/// The readings of a battle character that the AI formulas use, and the empty AI state a
/// character starts with.
/// </summary>
public static class dq_monster_ai
{
	public static BTL_AI_PARAM zeroAIParam = new BTL_AI_PARAM();

	public static int _g_getCurrentHP(BTL_CHARA_INFO c)
	{
		return c.sts_param.hp[1];
	}

	public static int _g_getMaxHP(BTL_CHARA_INFO c)
	{
		return c.sts_param.hp[0];
	}

	public static int _g_getCurrentMP(BTL_CHARA_INFO c)
	{
		return c.sts_param.mp[1];
	}

	public static int _g_getMaxMP(BTL_CHARA_INFO c)
	{
		return c.sts_param.mp[0];
	}

	/// <summary>Attack power with the equipment.</summary>
	public static int _g_getCurrentPower(BTL_CHARA_INFO c)
	{
		return c.sts_param.power[1];
	}

	/// <summary>Defence with the equipment and the battle's raises and lowers.</summary>
	public static int _g_getCurrentDefence(BTL_CHARA_INFO c)
	{
		return c.sts_param.defence[1];
	}

	/// <summary>Strength: now and at the start.</summary>
	public static int _g_getCurrentStrength(BTL_CHARA_INFO c)
	{
		return c.sts_param.tikara[1];
	}

	public static int _g_getStrength(BTL_CHARA_INFO c)
	{
		return c.sts_param.tikara[0];
	}

	/// <summary>Resilience: now (with the battle's raises and lowers) and at the start.</summary>
	public static int _g_getCurrentStamina(BTL_CHARA_INFO c)
	{
		return c.sts_param.stamina[1] * (100 + c.sts_param.defence_mod) / 100;
	}

	public static int _g_getStamina(BTL_CHARA_INFO c)
	{
		return c.sts_param.stamina[0];
	}

	public static long _g_getCurrentStatus(BTL_CHARA_INFO c)
	{
		return c.sts_param.state;
	}

	public static int _g_getTameLevel(BTL_CHARA_INFO c)
	{
		return c.sts_param.tame_level;
	}
}
