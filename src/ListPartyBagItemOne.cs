/// <summary>A row of the bag's list: the item, how many, and its place in the bag.</summary>
public class ListPartyBagItemOne : ListDataOne
{
	public int num;
	public int hukuroIndex;

	public override void Init()
	{
		base.Init();
		num = 0;
		hukuroIndex = -1;
	}

	public static new ListPartyBagItemOne Create()
	{
		ListPartyBagItemOne one = new ListPartyBagItemOne();
		one.Init();
		return one;
	}
}
