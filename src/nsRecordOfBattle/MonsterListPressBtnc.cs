namespace nsRecordOfBattle
{
	/// <summary>
	/// What was pressed in the monster record's windows (top menu, habitat and lineage lists,
	/// detail pages); None while nothing was. Select is a list entry chosen, Disp an entry opened.
	/// </summary>
	public enum MonsterListPressBtnc
	{
		None = 0,
		Select,
		Disp,
		AllMonster,
		Habitat,
		Lineage,
		PageBack,
		PageForward,
		Motion,
		NormalItem,
		RareItem,
		RotateRight,
		RotateLeft,
	}
}
