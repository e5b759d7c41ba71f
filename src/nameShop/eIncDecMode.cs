namespace nameShop
{
	/// <summary>What the quantity window counts for: a purchase or a sale.</summary>
	public enum eIncDecMode
	{
		Buy,
		Sell,
	}
}
