/// <summary>
/// The menu windows of the battle: the party's status window (names, HP and MP of the members),
/// shown once the battle is loaded.
/// </summary>
public static class dq_menuwin
{
	static bool s_chrStatusWindow;

	/// <summary>Shows the party's status window.</summary>
	public static void SetChrStatusWindow()
	{
		s_chrStatusWindow = true;
		if (BattleGUIMain.Instance != null) {
			BattleGUIMain.Instance.UpdateStatus();
		}
	}

	public static void ResetChrStatusWindow()
	{
		s_chrStatusWindow = false;
	}

	public static bool IsChrStatusWindow()
	{
		return s_chrStatusWindow;
	}
}
