using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sell list of one party member: a line for each item worn and one for each other kind of
/// item (with its count), in pages, with the price the shop pays for one. Touching a line shows
/// the item's description and lets the sell button (setInvokeList[0]) take it unless the item
/// cannot be sold (important items); touching it again sells it like the button.
/// </summary>
public class iItemSellWindow : ShopListDelayWindow
{
	private enum eInvoke
	{
		SellBtn		= 0,
		BackPage,	// 前のページ.
		ForwardPage,	// 次のページ.
	};

	private enum eListText
	{
		Name	= 0,
		Gold,
	};

	protected List<ShopListItemOne>	itemList = new List<ShopListItemOne>();
	private nameShop.sItemSet[]		itemTbl;
	private bool					pressSellBtn;

	/// <summary>Hooks the pages' touches to this window (call once the view is created).</summary>
	public override void Init()
	{
		bsInitList();
		for( int i = 0; i < windowPrefabTag.areaItemPanelList.Length; i++ ){
			UIAreaItemPanelRadioButton radio = windowPrefabTag.areaItemPanelList[i];
			radio.activeScriptWithMethodToInvoke	= this;
			radio.activeMethodToInvoke				= "ActivateRadioButton";
			radio.twiceTapScriptWithMethodToInvoke	= this;
			radio.twiceTapMethodToInvoke			= "TwiceTapRadioButton";
		}
		pressSellBtn = false;
	}

	/// <summary>
	/// The lines of a member (party place char_index): a line for each item worn (one each), then
	/// one for each other kind with its count.
	/// </summary>
	protected virtual void MakeItemList( int char_index )
	{
		CUserData userData = dq_main.SaveData.UserData;
		CPartyItemData partyItemData = userData.PartyItemData;
		int cid = GUIUtility3.GetUnitIDByOrder( char_index );
		USER_PERSON_ITEM_DATA[] items = partyItemData.GetItemAdr( cid );
		List<ShopListItemOne> others = new List<ShopListItemOne>();
		for( int i = 0; i < items.Length; i++ ){
			int item_no = items[i].item_no;
			if( item_no <= 0 ){
				continue;
			}
			if( partyItemData.CheckEquipListNo( cid, i ) != 0 ){
				itemList.Add( new ShopListItemOne { item_no = item_no, num = 1, equip = user_param.equip_type_convert2( item_no ) } );
				continue;
			}
			ShopListItemOne line = others.Find( x => x.item_no == item_no );
			if( line == null ){
				others.Add( new ShopListItemOne { item_no = item_no, num = 1 } );
			}
			else{
				line.num++;
			}
		}
		itemList.AddRange( others );
	}

	/// <summary>Shows the list of party place char_index (4 is the bag) from its first page.</summary>
	public void ChangeList( int char_index )
	{
		itemList.Clear();
		MakeItemList( char_index );

		int lines = windowPrefabTag.areaItemPanelList.Length * lineNum;
		itemTbl = new nameShop.sItemSet[lines];
		for( int i = 0; i < lines && i < itemList.Count; i++ ){
			itemTbl[i].Set( itemList[i].item_no, itemList[i].num, 1 );
		}
		for( int i = 0; i < windowPrefabTag.areaItemPanelList.Length; i++ ){
			windowPrefabTag.areaItemPanelList[i].ResetNowTouchButtonFromOutside( true );
		}
		SetItemList( itemTbl );
		ClearItemComment();
	}

	protected override int abSetItemPage( nameShop.sItemSet[] set_tbl, int page )
	{
		int num = 0;
		UIAreaItemPanelRadioButton radio = GetUIAreaItemPanelRadioButton( page );
		if( radio == null ){
			return num;
		}
		for( int j = radio.listItems.Length, i = 0; i < j; i++ ){
			nameShop.sItemSet destItem = set_tbl[ ( page * j ) + i ];
			ListItemTag parent = radio.listItems[i].GetComponent<ListItemTag>();
			if( destItem.id != 0 ){
				nameShop.sItemInfo.GetInfo( destItem.id, false );
				parent.textList[(int)eListText.Name].text = ( destItem.num > 1 )
					? nameShop.sItemInfo.itemName + " x" + destItem.num
					: nameShop.sItemInfo.itemName;
				parent.textList[(int)eListText.Gold].messageId = 60138;
				SetTagValue( parent.textList[(int)eListText.Gold], 0, nameShop.sItemInfo.sellMoney, true );
				parent.spriteList[0].spriteName = nameShop.sItemInfo.iconName;
				parent.spriteList[0].enabled = true;
				num++;
			}
			else{
				parent.textList[(int)eListText.Name].text = string.Empty;
				parent.textList[(int)eListText.Gold].text = string.Empty;
				parent.spriteList[0].enabled = false;
			}
		}
		return num;
	}

	/// <summary>Lines with an item can be touched; empty lines are hidden.</summary>
	protected override int abSetEnableItemPage( int page )
	{
		int ret = 0;
		UIAreaItemPanelRadioButton radio = GetUIAreaItemPanelRadioButton( page );
		if( radio == null || itemTbl == null ){
			return ret;
		}
		for( int j = radio.listItems.Length, i = 0; i < j; i++ ){
			bool isItem = ( itemTbl[ ( page * j ) + i ].id != 0 );
			SetEnableListLine( radio, i, isItem, isItem );
			if( isItem ){
				ret++;
			}
		}
		UpdateSellButton();
		return ret;
	}

	/// <summary>A line was touched: its description, and the sell button for a sellable item.</summary>
	protected override void ActivateRadioButton()
	{
		base.ActivateRadioButton();
		ShopListItemOne line = GetSelectShopListItemOne();
		if( line == null ){
			return;
		}
		nameShop.sItemInfo.GetInfo( line.item_no, false );
		DescriptionTag ptag = GetDescriptionTag( 0 );
		ptag.textList[0].text = nameShop.sItemInfo.itemComment;
		UpdateSellButton();
	}

	/// <summary>A second touch on a sellable line sells it like the button.</summary>
	private void TwiceTapRadioButton()
	{
		ShopListItemOne line = GetSelectShopListItemOne();
		if( line == null ){
			return;
		}
		nameShop.sItemInfo.GetInfo( line.item_no, false );
		if( !nameShop.sItemInfo.IsImportant ){
			PressSellBtn();
		}
	}

	/// <summary>[うる]ボタンを押した</summary>
	public void PressSellBtn()
	{
		pressSellBtn = true;
		UpdateSellButton();
	}

	public bool IsPressSellBtn
	{
		get { return pressSellBtn; }
	}

	public void ClearSellBtn()
	{
		pressSellBtn = false;
	}

	/// <summary>The line selected (null for none).</summary>
	public ShopListItemOne GetSelectShopListItemOne()
	{
		int index = GetSelectedIndex();
		if( index < 0 || index >= itemList.Count ){
			return null;
		}
		return itemList[index];
	}

	/// <summary>True while the list is open with a line selected.</summary>
	public bool IsListFirstActive()
	{
		return IsOpen && GetSelectShopListItemOne() != null;
	}

	/// <summary>Selects the first line (once the list is built, ChangeList keeps it).</summary>
	public void ListFirstActive()
	{
		SetSelectedIndex( 0 );
	}

	public override bool Open()
	{
		pressSellBtn = false;
		bool ret = base.Open();
		EnableObjectCollider( gameObject, true );
		return ret;
	}

	public override bool Close()
	{
		pressSellBtn = false;
		EnableObjectCollider( gameObject, false );
		return base.Close();
	}

	/// <summary>戻るボタン押下げ</summary>
	private void PressBackPageBtn()
	{
		cclrList.MoveBack( false );
		ClearItemComment();
	}

	/// <summary>進むボタン押下げ</summary>
	private void PressForwardPageBtn()
	{
		cclrList.MoveForward( false );
		ClearItemComment();
	}

	private void ClearItemComment()
	{
		GetDescriptionTag( 0 ).textList[0].text = string.Empty;
	}

	/// <summary>The sell button takes a press only with a sellable line selected.</summary>
	private void UpdateSellButton()
	{
		ShopListItemOne line = GetSelectShopListItemOne();
		bool enable = false;
		if( line != null && !pressSellBtn ){
			enable = ( itemdata.IsCheckItemBit( line.item_no, 8 ) == 0 );
		}
		EnableObject( GetInvoke( (int)eInvoke.SellBtn ).gameObject, enable );
	}
}
