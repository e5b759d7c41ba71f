/// <summary>
/// A member's five equipment slots as a list (weapon, armour, shield, helmet, accessory): an
/// empty slot shows the none mark and can be chosen, to equip something there.
/// </summary>
public class CharacterEquipmentList : ToolItemListPage
{
	/// <summary>The cursor starts on the first slot (the weapon).</summary>
	public override bool DecideInitialCursorPosition(ListPageData dat, CursorRecordData cursorDat)
	{
		if (dat.totalPageNum < 1) {
			return false;
		}
		cursorDat.Set(0, 0);
		return true;
	}
}
