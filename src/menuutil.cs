/// <summary>
/// Helpers of the menus: the key-repeat setting of the menu cursor and number formatting.
/// </summary>
public static class menuutil
{
	static int s_keyCtrlEnv;

	/// <summary>Sets how the menu cursor repeats when a key is held (0: the usual setting).</summary>
	public static void DqSetMenuKeyCtrlEnv(int env = 0)
	{
		s_keyCtrlEnv = env;
	}

	public static int GetMenuKeyCtrlEnv()
	{
		return s_keyCtrlEnv;
	}

	/// <summary>How many digits a number has (0 has one; the sign is not counted).</summary>
	public static int GetNumberKeta(int num)
	{
		int keta = 1;
		long n = System.Math.Abs((long)num);
		while (n >= 10) {
			n /= 10;
			keta++;
		}
		return keta;
	}

	/// <summary>A number as the menus write it: full-width digits in Japanese, else half-width.</summary>
	public static void ConvertNumberToStringNumber(ref string buff, int num)
	{
		string str = num.ToString();
		if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_NIPPON) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(str.Length);
			foreach (char c in str) {
				sb.Append(('0' <= c && c <= '9') ? (char)('０' + (c - '0')) : c);
			}
			str = sb.ToString();
		}
		buff = str;
	}

	/// <summary>True on the frame a key of mask is pressed on the main pad.</summary>
	public static bool CheckKeyDown(int mask)
	{
		return mloop.GetMainPadCtrl().Down(mask);
	}

	/// <summary>True on the frame a key of mask is pressed on pad port (0: the main pad, the only one).</summary>
	public static bool MenuPadDown(int mask, int port)
	{
		return port == 0 && mloop.GetMainPadCtrl().Down(mask);
	}

	/// <summary>True when moving the cursor of key by add from now would leave min..max (the cursor stops there rather than loop).</summary>
	public static bool check_keyinput_loop_stop(int key, int now, int add, int min, int max)
	{
		return now + add < min || now + add > max;
	}

	static bool s_windowTapped;

	/// <summary>
	/// The touch screen has no pad: a tap on the message window presses the main pad's page button
	/// (16, which the menus' messages turn their pages with) for one frame. Called once a frame
	/// while the field menu runs.
	/// </summary>
	public static void UpdateTouchPad()
	{
		bool tapped = MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Window;
		mloop.GetMainPadCtrl().SetButton((tapped && !s_windowTapped) ? 16 : 0);
		s_windowTapped = tapped;
	}

	/// <summary>Plays menu sound no (of the system sound bank).</summary>
	public static void MenuSePlay(int no)
	{
		dq_sound.SystemSePlay(no);
	}
}
