namespace nsChurch
{
	/// <summary>
	/// The member rows of the treatment list. The value is the party place (0 to 3), so it indexes
	/// the fee table directly.
	/// </summary>
	public enum TreatPressBtn
	{
		None = -1,
		Char1 = 0,
		Char2,
		Char3,
		Char4,
	}
}
