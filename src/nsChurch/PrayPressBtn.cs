namespace nsChurch
{
	/// <summary>
	/// The save slot buttons of the prayer window. The value is the slot number (0 to 2), the
	/// eSaveCommonProcess value the slot is written to.
	/// </summary>
	public enum PrayPressBtn
	{
		None = -1,
		Save1 = 0,
		Save2,
		Save3,
	}
}
