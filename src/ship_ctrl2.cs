// Plain stand-in for the field's ship control: it keeps whether the party steers the ship; nothing is drawn or moved.
/// <summary>Whether the party steers the ship on the field.</summary>
public static class ship_ctrl2
{
	static bool s_ship_ctrl;

	public static void SetShipCtrl_2(bool on)
	{
		s_ship_ctrl = on;
	}

	public static bool IsShipCtrl_2()
	{
		return s_ship_ctrl;
	}
}
