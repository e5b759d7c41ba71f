namespace nameShop
{
	/// <summary>
	/// The common buttons of the shop screens (close and back); None while neither was pressed.
	/// </summary>
	public enum ePressCmnBtn
	{
		None = -1,
		Close,
		Back,
	}
}
