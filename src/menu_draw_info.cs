/// <summary>Timing of the menu's drawn animations, which count in frames of 30 a second.</summary>
public static class menu_draw_info
{
	/// <summary>How many animation counts n frames of the running rate make (at least 1 for n above 0).</summary>
	public static int DEFANIMECNT_INT(int n)
	{
		int cnt = (int)System.Math.Round(n * GameDeltaFrame.MOTSPEED_ADJUSTRATE());
		if (n > 0 && cnt < 1) {
			cnt = 1;
		}
		return cnt;
	}
}
