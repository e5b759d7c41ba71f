namespace nsChurch
{
	/// <summary>
	/// The church's common buttons (the field's back and close); None while neither was pressed.
	/// </summary>
	public enum PressCmnBtn
	{
		None = -1,
		Close,
		Back,
	}
}
