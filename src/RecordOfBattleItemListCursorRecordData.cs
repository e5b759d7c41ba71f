/// <summary>
/// The remembered cursor of one category of the battle record's item list (the list can be
/// sorted, so the cursor can follow the item chosen).
/// </summary>
public class RecordOfBattleItemListCursorRecordData : CursorSortRecordData
{
}
