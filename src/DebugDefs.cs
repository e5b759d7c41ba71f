/// <summary>
/// Build switches for debug output and test behaviour; this build runs with every one of them off.
/// </summary>
public static class DebugDefs
{
	public const bool UNITY_CACHE_DISABLE = false;
	public const bool UI_LOAD_LOG_OUT = false;
	public const bool UI_PUT_RESIDENT_LOADTIME = false;
	/// <summary>Team techniques always pass their chance roll.</summary>
	public const bool BATTLE_100P_TEAMTECH = false;
	/// <summary>Turns on the battle's debug setup (fixed seed, party healed before the battle).</summary>
	public const bool BATTLE_DEBUG = false;
	/// <summary>The random seed a debug battle starts from; 0 keeps the random one.</summary>
	public const int FIX_RANDOM_SEED = 0;
	/// <summary>A debug battle heals the whole party first.</summary>
	public const bool BATTLE_PLAYER_RECOVER = false;
	/// <summary>Every monster starts with 1 HP.</summary>
	public const bool BATTLE_HP1_ENEMY = false;
	/// <summary>Logs every step of the battle's play sequences.</summary>
	public const bool BATTLE_PLAYSEQ_LOG_OUT = false;
	/// <summary>Logs the player AI's thinking (its formulas, scores and choices).</summary>
	public const bool BATTLE_AI_LOG_OUT = false;

	/// <summary>Empty: assets are read from the local asset folder, not downloaded.</summary>
	public static string ASSET_ADDRESS = string.Empty;

	public static void SoundLog(string message)
	{
		Debug.Log("[sound] " + message);
	}

	public static void SoundLogWarning(string message)
	{
		Debug.LogWarning("[sound] " + message);
	}

	public static void SoundLogError(string message)
	{
		Debug.LogError("[sound] " + message);
	}
	/// <summary>Scripts do not register resume points (_REGIST_RESUME_FUNC_POINT does nothing).</summary>
	public const bool SCRIPT_DISABLE_REGIST_RESUME_DATA = false;
	/// <summary>The field's interface is off: no navigation balloons or prompts.</summary>
	public const bool UI_FIELDNGUI_SCENE_OFF = false;
	/// <summary>Function points are offered without checking for a wall between them and the player.</summary>
	public const bool FUNCPOINT_WALLCHK_OFF = false;
}
