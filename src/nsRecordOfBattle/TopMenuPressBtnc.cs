namespace nsRecordOfBattle
{
	/// <summary>The buttons of the battle record's top page; None while none was pressed.</summary>
	public enum TopMenuPressBtnc
	{
		None = 0,
		ItemList,
		MonsterList,
		RecipeNote,
	}
}
