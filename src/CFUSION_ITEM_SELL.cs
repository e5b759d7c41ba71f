/// <summary>
/// Record of the shop that sells fused items: the item numbers it has on offer (0 = none).
/// </summary>
[System.Serializable]
public class CFUSION_ITEM_SELL
{
	public const int SELL_ITEM_NUM = 12;

	public short[] item_no = new short[SELL_ITEM_NUM];

	public void Initialize()
	{
		Conversion.ZeroClear(item_no);
	}

	public void CopyTo(CFUSION_ITEM_SELL other)
	{
		item_no.CopyTo(other.item_no, 0);
	}
}
