/// <summary>
/// Alchemy pot record of a save: the items put in the pot (0 = empty place) and the steps left
/// until they are fused.
/// </summary>
[System.Serializable]
public class CRenkinData
{
	public const int POT_ITEM_NUM = 3;

	public short[]	pot_item	= new short[POT_ITEM_NUM];
	public int		remain_step;

	public void Initialize()
	{
		Conversion.ZeroClear(pot_item);
		remain_step = 0;
	}

	public void CopyTo(CRenkinData other)
	{
		pot_item.CopyTo(other.pot_item, 0);
		other.remain_step = remain_step;
	}
}
