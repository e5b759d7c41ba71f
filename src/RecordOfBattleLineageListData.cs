/// <summary>
/// List entry type for record-of-battle lineage lists. Create builds an instance and runs Init
/// before returning it, ready for ListPageData.Create.
/// </summary>
public class RecordOfBattleLineageListData : ListDataOne
{
	public RecordOfBattleLineageListData()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void DebugDump()
	{
	}

	public static RecordOfBattleLineageListData Create()
	{
		RecordOfBattleLineageListData recordOfBattleLineageListData = new RecordOfBattleLineageListData();
		recordOfBattleLineageListData.Init();
		return recordOfBattleLineageListData;
	}
}
