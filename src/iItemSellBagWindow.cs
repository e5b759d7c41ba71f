using UnityEngine;

/// <summary>
/// The sell list of the bag: a line for each kind of item in the bag, with its count.
/// </summary>
public class iItemSellBagWindow : iItemSellWindow
{
	protected override void MakeItemList( int char_index )
	{
		USER_ITEM_DATA[] bagTbl = dq_main.SaveData.UserData.PartyItemData.GetItemAdrHukuro();
		for( int i = 0; i < bagTbl.Length; i++ ){
			if( bagTbl[i].item_no > 0 && bagTbl[i].num > 0 ){
				itemList.Add( new ShopListItemOne { item_no = bagTbl[i].item_no, num = bagTbl[i].num } );
			}
		}
	}
}
