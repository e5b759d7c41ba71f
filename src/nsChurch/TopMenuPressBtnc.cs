namespace nsChurch
{
	/// <summary>The buttons of the church's top menu; None while none was pressed.</summary>
	public enum TopMenuPressBtnc
	{
		None = 0,
		Pray,
		Poison,
		Death,
		Curse,
	}
}
