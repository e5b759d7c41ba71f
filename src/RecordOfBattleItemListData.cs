/// <summary>
/// List entry type for the record-of-battle item list. Create builds an instance and runs Init so
/// ListPageData.Create can fill pages with ready entries.
/// </summary>
public class RecordOfBattleItemListData : ListDataOne
{
	public RecordOfBattleItemListData()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void DebugDump()
	{
	}

	public static RecordOfBattleItemListData Create()
	{
		RecordOfBattleItemListData recordOfBattleItemListData = new RecordOfBattleItemListData();
		recordOfBattleItemListData.Init();
		return recordOfBattleItemListData;
	}
}
