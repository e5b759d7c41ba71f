/// <summary>
/// The field menu's remembered list cursors, one per slot number (each list window keeps its own
/// slots), and those of the battle record's item list categories. They live as long as the game.
/// </summary>
public class FieldMenuCursorRecordBuffer
{
	public const int CURSOR_RECORD_NUM = 64;
	public const int RECORD_OF_BATTLE_ITEM_LIST_NUM = 8;

	static FieldMenuCursorRecordBuffer instance = new FieldMenuCursorRecordBuffer();

	CursorRecordData[] cursorRecord = new CursorRecordData[CURSOR_RECORD_NUM];
	RecordOfBattleItemListCursorRecordData[] itemListCursorRecord = new RecordOfBattleItemListCursorRecordData[RECORD_OF_BATTLE_ITEM_LIST_NUM];

	FieldMenuCursorRecordBuffer()
	{
		for (int i = 0; i < cursorRecord.Length; i++) {
			cursorRecord[i] = new CursorRecordData();
		}
		for (int i = 0; i < itemListCursorRecord.Length; i++) {
			itemListCursorRecord[i] = new RecordOfBattleItemListCursorRecordData();
		}
	}

	public static FieldMenuCursorRecordBuffer Get()
	{
		return instance;
	}

	public CursorRecordData GetCursorRecordData(int id)
	{
		return cursorRecord[id];
	}

	public RecordOfBattleItemListCursorRecordData GetRecordOfBattleItemListCursorRecordData(int id)
	{
		return itemListCursorRecord[id];
	}
}
