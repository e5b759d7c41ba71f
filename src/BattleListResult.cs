/// <summary>
/// What the lists of ListAndCharaSelectWindow chose: the row of the list shown (an item, a spell, a
/// skill or a tactic), whether it was decided, the party member it is used on, and for each party
/// place the place in the member's items of the item chosen.
/// </summary>
public class BattleListResult
{
	public bool IsDecide;
	public short UseItemId;
	public ACTION_LIST_E UseMagicId = ACTION_LIST_E.NULL;
	public ACTION_LIST_E UseSkillId = ACTION_LIST_E.NULL;
	public BattleTactics UseStrategyId = BattleTactics.COMMAND;
	public GROUP_ID TargetGroupId = GROUP_ID.NONE;
	public short TargetGroupListId;

	int[] useItemListIndex = new int[CUserData.PARTY_NUM];

	public BattleListResult()
	{
		for (int i = 0; i < useItemListIndex.Length; i++) {
			useItemListIndex[i] = -1;
		}
	}

	/// <summary>The place in the items of the member at party place order of the item chosen (-1 for none).</summary>
	public int GetUseItemListIndex(int order)
	{
		if (order < 0 || useItemListIndex.Length <= order) {
			return -1;
		}
		return useItemListIndex[order];
	}

	public void SetUseItemListIndex(int order, int index)
	{
		if (0 <= order && order < useItemListIndex.Length) {
			useItemListIndex[order] = index;
		}
	}
}
