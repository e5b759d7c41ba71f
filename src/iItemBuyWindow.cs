/*
 * Paged shop list of items for sale, six to a page, with a description panel and a buy button.
 * Init stores the sale table, fills the pages and wires each page's radio buttons to
 * ActivateRadioButton and TwiceTapRadioButton by name. abSetEnableItemPage compares each item's
 * cost with the party's gold in shop mode or casino coins otherwise, greys out items the player
 * cannot afford, and records the result in each entry's enable flag. The buy button is then shown
 * from that flag, and the caller polls IsPressBuyBtn.
 */
using System;
using UnityEngine;

using GUIUtility = GUIUtility3;

/// アイテム購入ウィンドウ.
public class iItemBuyWindow : ShopListDelayWindow
{
	public const int ITEM_NUM_PAR_PAGE = 6;		// 1ページの表示数.


	private enum eInvoke
	{
		BuyBtn		= 0,
		BackPage,	// 前のページ.
		ForwardPage,	// 次のページ.
	};

	private enum Child02ItemListIndex
	{
		OtherGameObj_btnNextBack	= 0,
	};

	private enum eListText
	{
		Name	= 0,
		Gold,
	};

	private enum ePrefabChild
	{
		ItemList	= 0,
		None		= 1,
		UseButton	= 2,
	};

	private enum eTextUseButton
	{
		ButtonName	= 0,
	};

	private const int buyBtnLable  = 2;

	private bool				pressBuyBtn;
	private bool				descWinFlg;

	// 手持ちメンバーウィンドウに渡す引数等.
	private nameShop.sItemSet[]		pItemTbl;
	private iPartyItemStatusWindow	pPartyItemWindow;


	public iItemBuyWindow()
	{
	}


	/// <summary>渡されたウィンドウテーブルの設定</summary>
	///[arg]	set_tbl				販売アイテムリストテーブル.
	///[arg]	partyItemWindow		手持ち表示なら渡される(なければ Null).
	///[arg]	select_index		はじめに罫線を置く購入アイテムのインデックス.
	public void Init( nameShop.sItemSet[] set_tbl, iPartyItemStatusWindow partyItemWindow, int select_index )
	{
		// リスト初期化.
		pItemTbl = set_tbl;
		bsInitList();

		// ページ設定.
		int item_num = SetItemList( pItemTbl );
		SetSelectedIndex( select_index );

		// 入力を設定.
		int		i;
		UIAreaItemPanelRadioButton	radio;

		bool	endFlag = false;
		
		// Six or fewer items fit on one page, so the next and back page buttons are hidden.
		if( item_num <= 6 )
		{
			endFlag = true;
		}
		
		GameObject endObj = windowPrefabTag.prefabChildList[(int)ePrefabChild.ItemList].otherGameObjectList[(int)Child02ItemListIndex.OtherGameObj_btnNextBack];
		GUIUtility.SetActiveRecursively( endObj, !endFlag );

		for ( i = 0; i < pageNum; i++ )
		{
			radio = windowPrefabTag.areaItemPanelList[i];
			radio.activeScriptWithMethodToInvoke	= this;
			// Handlers are found by method name, so these strings must match the method names.
			radio.activeMethodToInvoke				= "ActivateRadioButton";		// 1回押されたら判定される.
			radio.twiceTapScriptWithMethodToInvoke	= this;
			radio.twiceTapMethodToInvoke			= "TwiceTapRadioButton";
		}

		pPartyItemWindow = partyItemWindow;
		pressBuyBtn = false;

		UILabel infoMsg = GetPrefabChild( (int)ePrefabChild.UseButton ).textList[(int)eTextUseButton.ButtonName];
		// The button text is message 60311 in shop mode and 60306 otherwise.
		infoMsg.text = MessageManager.GetCommonMsgBody( 60000 + (ShopUtility.IsShopMode()?311:306), true );
	}

	protected override int abSetItemPage( nameShop.sItemSet[] set_tbl, int page )
	{
		int		i;
		int		j;
		int		enable;

		int num = 0;
		UIAreaItemPanelRadioButton radio = GetUIAreaItemPanelRadioButton( page );
		if ( radio != null )
		{
			// アイテムリスト表示
			for ( j = radio.listItems.Length, i = 0; i < j; i++ )
			{
				// Rows map to the table as page times rows per page plus row: with 6 rows, page 1
				// row 2 reads entry 8.
				nameShop.sItemSet destItem = set_tbl[ ( page * j ) + i ];
				ListItemTag parent = radio.listItems[i].GetComponent<ListItemTag>();
				nameShop.sItemInfo.GetInfo( destItem.id, false );
				// Shop mode shows the gold price. Otherwise the entry's num is shown as the coin
				// cost.
				enable = ShopUtility.IsShopMode()?nameShop.sItemInfo.buyMoney:destItem.num;

				// Entries with id 0 pad the last page. Their rows are blanked and not counted.
				if ( destItem.id != 0 )
				{
					parent.textList[(int)eListText.Name].text = nameShop.sItemInfo.itemName;
					parent.textList[(int)eListText.Gold].messageId = 60000 + (ShopUtility.IsShopMode()?138:150);
					SetTagValue( parent.textList[(int)eListText.Gold], 0, enable, true );
					parent.spriteList[0].spriteName = nameShop.sItemInfo.iconName;
					parent.spriteList[0].enabled = true;
					num++;
				}else{
					parent.textList[(int)eListText.Name].text = String.Empty;
					parent.textList[(int)eListText.Gold].text = String.Empty;
					parent.spriteList[0].spriteName = nameShop.sItemInfo.iconName;
					parent.spriteList[0].enabled = false;
				}
			}
		}
		return( num );
	}

	/// <summary>決定ボタンを押した</summary>
	public void PressBuyBtn()
	{
		pressBuyBtn = true;
	}

	/// <summary>決定ボタンを押したが取得</summary>
	public bool IsPressBuyBtn
	{
		get { return pressBuyBtn; }
	}

	public override bool Open()
	{
		bool ret = false;

		ret = base.Open();
		SetEnable( true );
		// Resets the touch position on page 0 without clearing the selection, and clears any
		// earlier buy press.
		GetUIAreaItemPanelRadioButton( 0 ).ResetNowTouchButtonFromOutside( false );

		pressBuyBtn = false;
		return( ret );
	}

	public override bool Close()
	{
		pressBuyBtn = false;
		return base.Close();
	}

	/// <summary>戻るボタン押下げ</summary>
	private void PressBackPageBtn()
	{
		cclrList.MoveBack( false );
		// Selects the first row of the new page and shows the comment for that entry.
		SetSelectedIndex( 0 );
		CloseDescriptWindow( false );
		DispItemComment( pItemTbl[curPage*lineNum].id );
	}

	/// <summary>進むボタン押下げ</summary>
	private void PressForwardPageBtn()
	{
		cclrList.MoveForward( false );
		SetSelectedIndex( 0 );
		CloseDescriptWindow( false );
		DispItemComment( pItemTbl[curPage*lineNum].id );
	}

	/// <summary>アイテムを選択 呼ばれる</summary>
	///[note]RadioButtonに登録
	protected override void ActivateRadioButton()
	{
		base.ActivateRadioButton();

		int index = GetSelectedIndex();
		int item_no = pItemTbl[index].id;

		// アイテム説明
		DispItemComment( item_no );

		// 装備可能なアイテムの場合はステータス表示
		if ( pPartyItemWindow != null )
		{
			pPartyItemWindow.SetPartyItemInfo( item_no );
		}
		OpenDescriptWindow( -1, -1 );

		// 購入ボタンの有効化設定
		GUIUtility.EnableObject( (GetInvoke((int)eInvoke.BuyBtn) as UIButtonMessage).gameObject, pItemTbl[index].enable );
	}

	/// <summary>アイテムを二回押した</summary>
	///[note]RadioButtonに登録
	private void TwiceTapRadioButton()
	{
		int index = GetSelectedIndex();
		int item_no = pItemTbl[index].id;

		nameShop.sItemInfo.GetInfo( item_no, false );

		// Enableの判断.
		int money;
		int param;

		// Checks the cost again against the current money or coins, so a double tap on an item the
		// player cannot afford does nothing.
		if ( ShopUtility.IsShopMode() )
		{
			money = user_param.GetPartyMoney();
			param = nameShop.sItemInfo.buyMoney;
		}
		else
		{
			money = dq_main.SaveData.CasinoData.Coin;
			param = pItemTbl[index].num;
		}
		bool enable;

		if ( money >= param )
		{
			enable = true; 
		}
		else
		{
			enable = false;
		}
	
		// ボタンが押される
		if ( enable == true )
		{
			PressBuyBtn();
			// Hides the buy button once the purchase has been recorded.
			GUIUtility.EnableObject( (GetInvoke((int)eInvoke.BuyBtn) as UIButtonMessage).gameObject, false );
		}
	}

	/// <summary>アイテム説明コメント設定</summary>
	protected void DispItemComment( int item_no )
	{
		// ウィンドウ先頭メッセージ.

		DescriptionTag ptag = GetDescriptionTag(0);
		CMessage info_msg = DescriptionMsg.AddLabel( ptag.textList[0] );

		if ( itemdata.IsEnableEquipItem( item_no ) == 1 )
		{
			// 武器等.
			DescriptionMsg.ItemBuy( info_msg, (short)item_no );
		}
		else
		{
			// 薬草等.
			DescriptionMsg.ItemPreciousBuy( info_msg, (short)item_no );
		}
	}

	/// <summary>アイテム説明コメント消去</summary>
	public void ClearItemComment()
	{
		DescriptionTag ptag = GetDescriptionTag(0);
		ptag.textList[0].text = String.Empty;

		PrefabChildTag child = GetPrefabChild( (int)ePrefabChild.UseButton );
		child.textList[ (int)eTextUseButton.ButtonName ].text = String.Empty;
	}

	/// <summary>有効無効チェック</summary>
	protected override int abSetEnableItemPage( int page )
	{
		int		i;
		int		j;
		int		ret				= 0;
		int		item_id;
		int		now;	// 現在の所持金.
		int		need;	// 必要なお金.
		bool	isEnable;
		bool	isTouchEnable;

		UIAreaItemPanelRadioButton radio = GetUIAreaItemPanelRadioButton( page );
		if ( radio != null )
		{
			now = ShopUtility.IsShopMode()?user_param.GetPartyMoney():dq_main.SaveData.CasinoData.Coin;
			for ( j = radio.listItems.Length, i = 0; i < j; i++ )
			{
				item_id = (page * j) + i;
				nameShop.sItemSet destItem = pItemTbl[item_id];
				nameShop.sItemInfo.GetInfo( destItem.id, false );
				need = ShopUtility.IsShopMode()?nameShop.sItemInfo.buyMoney:destItem.num;

				// An unaffordable item stays visible but greyed and cannot be touched, and still
				// counts toward the return value. Empty entries are hidden and not counted.
				if ( need > now )
				{
					isTouchEnable   = false;
					isEnable		= true;	// 半分.
					ret++;
				}
				else if ( destItem.id == 0 )
				{
					isTouchEnable   = false;
					isEnable		= false;
				}
				else
				{
					isTouchEnable   = true;
					isEnable		= true;
					ret++;
				}
				SetEnableListLine( radio, i, isTouchEnable, isEnable );
				// Records the result for ActivateRadioButton and SetEnableBuyButton.
				pItemTbl[ item_id ].enable = isTouchEnable;	// 購入ボタンの判定用.
			}
		}
		return( ret );
	}

	/// <summary>ステータスウィンドウを開く</summary>
	public bool OpenDescriptWindow( int item_id = -1,
									int cid     = -1
								  )
	{
		bool ret;

		if ( descWinFlg == false )
		{
			UITweener[] tweenlist = GetDescriptionTag(0).tweenList;
			tweenlist[0].Play(true);
			// In casino shop mode, the message window is closed when the panel opens.
			if( dq_menu.menu_info.mode == DQ_CMD.DQ_CMD_CASINO_SHOP )
			{
				MessageWindowUtility.Close( true );
			}
			descWinFlg = true;
			ret = true;
		}
		else
		{
			ret = false;
		}
		return( ret );
	}

	/// <summary>ステータスウィンドウを閉じる</summary>
	public bool CloseDescriptWindow( bool cmp = false )
	{
		bool ret;

		// Passing cmp as true plays the close tween even when the window is marked closed.
		if ( cmp || descWinFlg == true )
		{
			UITweener[] tweenlist = GetDescriptionTag(0).tweenList;

			tweenlist[0].Play(false);
			descWinFlg = false;
			ret = true;
		}
		else
		{
			ret = false;
		}
		return( ret );
	}



	// iCharaSelectWindowで使用 iItemBuyWindow

	/// <summary>「購入するボタン」に有効・無効を設定</summary>
	public void SetEnableBuyButton()
	{
		int		index;
		bool	enable = false;

		index = GetSelectedIndex();
		// An out-of-range selection leaves the buy button hidden.
		if ( ( 0 <= index ) && ( index < pItemTbl.Length ) )
		{
			enable = pItemTbl[ index ].enable;
		}

		GUIUtility.EnableObject( (GetInvoke((int)eInvoke.BuyBtn) as UIButtonMessage).gameObject, enable );
	}

}
