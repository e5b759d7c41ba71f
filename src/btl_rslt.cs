/// <summary>
/// The battle result's debug output.
/// </summary>
public static class btl_rslt
{
	/// <summary>Prints a line of the action analysis's check output to the battle log.</summary>
	public static void brsPrintfCheck(string str)
	{
		BattleDebug.Log(str);
	}
}
