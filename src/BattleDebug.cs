/// <summary>
/// The battle's debug log: messages go to the game's log with a battle mark, less the trailing
/// line break the callers write.
/// </summary>
public static class BattleDebug
{
	/// <summary>The field angle battles are fought at; below 0 a random one is rolled.</summary>
	public static float FieldAngleF = -1f;

	/// <summary>The status every monster starts with (NONE: none).</summary>
	public static STATUS_EFF MonsterDefaultSTEFF = STATUS_EFF.NONE;

	public static void Log( string message )
	{
		Debug.Log( "[battle] " + message.TrimEnd( '\n' ) );
	}

	public static void LogWarning( string message )
	{
		Debug.LogWarning( "[battle] " + message.TrimEnd( '\n' ) );
	}
}
