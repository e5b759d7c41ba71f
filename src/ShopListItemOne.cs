/// <summary>
/// One line of a sell list: the item, how many of it the line stands for, and the equip slot
/// (EQUIP_ITEM) it is worn in, 255 when it is not worn.
/// </summary>
public class ShopListItemOne
{
	public int	item_no;
	public int	num;
	public int	equip = 255;
}
