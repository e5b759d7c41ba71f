/// <summary>
/// One entry of a filtered bag list: the bag place it comes from, the item and how many.
/// </summary>
public class PARTYBAG_USER_ITEM_DATA
{
	public int		hukuroIdx;
	public short	item_no;
	public short	num;
}
