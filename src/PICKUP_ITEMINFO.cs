/*
 * Item pickup record whose Init sets list_pos to -1 and the other fields to 0. Zero is one shared
 * instance built with those values.
 */
using System.Xml.Serialization;

public class PICKUP_ITEMINFO 
{
	public short	item_no;
	public short	list_pos;
	public short	equip;
	public short	num;

	public PICKUP_ITEMINFO(){Init();}
	public static PICKUP_ITEMINFO Zero 	= new PICKUP_ITEMINFO();

	public void Init()
	{
		item_no 	= 	0;
		list_pos	=	-1;
		equip		=	0;
		num			=	0;
	}



	public void CopyTo(PICKUP_ITEMINFO dst)
	{
		dst.item_no 	= this.item_no;
		dst.list_pos	= this.list_pos;
		dst.equip		= this. equip;
		dst.num			= this.num;
	}
}
