/// <summary>
/// Helpers of the game loop: the frame rate's step, the time format, and the test-play mode the
/// game was started in (TESTPLAY_NONE in a normal game).
/// </summary>
public static class mloop_sub
{
	static eTESTPLAY_MODE s_showMode = eTESTPLAY_MODE.TESTPLAY_NONE;

	/// <summary>How far motions move in one frame of the running rate (1 at 30 fps).</summary>
	public static float GetStepRateByFrameRate()
	{
		return GameDeltaFrame.MOTSPEED_ADJUSTRATE();
	}

	public static eTESTPLAY_MODE GetGameShowMode()
	{
		return s_showMode;
	}

	public static void SetGameShowMode(eTESTPLAY_MODE mode)
	{
		s_showMode = mode;
	}

	/// <summary>Seconds as whole hours and minutes (3725 gives 1 and 2).</summary>
	public static void convtime_hourmin(ulong sec, out ulong hour, out ulong min)
	{
		hour = sec / 3600;
		min = sec % 3600 / 60;
	}
}
