namespace nsAlchemyPot
{
	/// <summary>The buttons of the alchemy pot's top menu; None while none was pressed.</summary>
	public enum TopMenuPressBtnc
	{
		None = 0,
		Free,
		Recipe,
	}
}
