/// <summary>
/// Functions of the original that the port keeps under one roof: the tutorial message preset,
/// which keeps a message's window settings while the tutorial uses the window and gives them back
/// afterwards.
/// </summary>
public static class DummyFunc
{
	static CMessage tutorialBackup;

	/// <summary>Keeps m's window settings and gives m the tutorial window's (the normal window's settings).</summary>
	public static void PresetTutorialMessage(CMessage m)
	{
		tutorialBackup = new CMessage(new NullMessageControl());
		tutorialBackup.SetEtc(m, 1);
		m.Preset(0);
	}

	/// <summary>Gives m back the settings kept by PresetTutorialMessage (nothing when none were kept).</summary>
	public static void RecoverTutorialMessage(CMessage m)
	{
		if (tutorialBackup == null) {
			return;
		}
		m.SetEtc(tutorialBackup, 1);
		tutorialBackup = null;
	}
}
