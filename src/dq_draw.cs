// Plain stand-in for the game's screen drawing helpers (the original renderer's message and encounter-screen drawing): it keeps the main message's mode and the encounter screen's state; nothing is drawn.
/// <summary>
/// Drawing of the main message window and of the encounter screen effect.
/// </summary>
public static class dq_draw
{
	/// <summary>The screen effect shown when a battle starts: the frames it has run.</summary>
	public class ENC_SCREEN_INFO
	{
		public int frame;
		public bool active;

		public void Init()
		{
			frame = 0;
			active = false;
		}
	}

	public static ENC_SCREEN_INFO enc_screen_info = new ENC_SCREEN_INFO();

	static int s_mainMessageMode;

	public static void SetMainMessageMode(int mode)
	{
		s_mainMessageMode = mode;
	}

	/// <summary>True while the scene's main message window (message 4) shows a message.</summary>
	public static bool IsMainMessageNowDraw(dqCScene scene)
	{
		return s_mainMessageMode != 0;
	}

	public static void DrawMainMessage(dqCScene scene)
	{
	}
}
