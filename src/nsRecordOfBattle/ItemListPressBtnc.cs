namespace nsRecordOfBattle
{
	/// <summary>
	/// The buttons of the item list: the eight categories (in the order of the item collection's
	/// list types, All = 0 .. Important = 7, one above each) and the sort button.
	/// </summary>
	public enum ItemListPressBtnc
	{
		None = 0,
		All,
		Weapon,
		Armor,
		Shield,
		Helm,
		Accessory,
		Item,
		Important,
		Sort,
	}
}
