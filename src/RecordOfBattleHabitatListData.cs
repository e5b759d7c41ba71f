/// <summary>
/// One entry of the habitat list (item_no is the habitat area); adds nothing to ListDataOne.
/// </summary>
public class RecordOfBattleHabitatListData : ListDataOne
{
	public RecordOfBattleHabitatListData()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void DebugDump()
	{
	}

	/// <summary>
	/// Factory passed to ListPageData.Create so pages can build empty entries.
	/// </summary>
	public static RecordOfBattleHabitatListData Create()
	{
		RecordOfBattleHabitatListData recordOfBattleHabitatListData = new RecordOfBattleHabitatListData();
		recordOfBattleHabitatListData.Init();
		return recordOfBattleHabitatListData;
	}
}
