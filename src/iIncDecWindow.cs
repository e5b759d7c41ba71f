/*
 * Quantity picker for a shop item, showing the item's name, icon, current count and total price.
 * Whether the plus and minus arrows may change the count, and what the count costs, are decided by
 * delegates the caller sets before opening. Open resets the count to 1, and UpdateInner redraws
 * the count and price on each update while the window is open. Long presses repeat the step
 * handlers, and SetArrowEnable shows or hides each arrow after every change; the caller polls
 * IsPressDecideBtn and reads SelectNum.
 */
using System;
using UnityEngine;

using GUIUtility = GUIUtility3;

public class iIncDecWindow : ShopDelayWindow
{

	public delegate bool CheckDecDelegate( int select_item, int num );
	public delegate bool CheckIncDelegate( int select_item, int num, int max_num );
	public delegate int	 GetMoneyDelegate( int select_item, int num );

	private enum eGameObject
	{
		BtnArrowBack	= 0,
		BtnArrowForward,
	};

	private enum eTextList
	{
		Name		= 0,
		NumberPoint,
		GoldPoint,
		Unit,
		GUnit,
	};

	private enum ePrefabChild
	{
		LabelSet	= 0,
		Icon01,
	};

	/// <summary>
	/// Default limit on how many can be bought when Open gets no max_num.
	/// </summary>
	private const int ITEM_BUY_MAX = 9;

	private const int		pcInconIndex	= 1;	// アイテム絵


	private int					selectItem;
	private nameShop.eIncDecMode			Mode;
	private int					curNum;
	private int					maxNum;
	private bool				pressDecideBtn;

	/// <summary>Decボタンチェック用ハンドラ</summary>
	private CheckDecDelegate	checkDecDelegate;

	/// <summary>Incボタンチェック用ハンドラ</summary>
	private CheckIncDelegate	checkIncDelegate;

	/// <summary>増減数から対象アイテムの価格を返すハンドラ</summary>
	private GetMoneyDelegate	getMoneyDelegate;


	public iIncDecWindow()
	{
		checkIncDelegate = null;
		checkDecDelegate = null;
		getMoneyDelegate = null;
	}


	/// <summary>Incボタンチェック用ハンドラ代入</summary>
	public void SetCheckIncDelegate( CheckIncDelegate dlgt )
	{
		checkIncDelegate = dlgt;
	}


	/// <summary>Decボタンチェック用ハンドラ代入</summary>
	public void SetCheckDecDelegate( CheckDecDelegate dlgt )
	{
		checkDecDelegate = dlgt;
	}


	/// <summary>増減数から対象アイテムの価格を返すハンドラ代入</summary>
	public void SetGetMoneyDelegate( GetMoneyDelegate dlgt )
	{
		getMoneyDelegate = dlgt;
	}

	protected override void PostCreate()
	{
		UIButtonLongPress upBtn, downBtn;

		// 上向き矢印 キー情報を追加.
		upBtn = windowPrefabTag.setInvokeList[(int)eGameObject.BtnArrowBack].
					gameObject.GetComponent<UIButtonLongPress>();
		if ( upBtn != null )
		{
			// While held, the button repeats every 0.08 seconds with no start delay. countUpSec of
			// Single.MaxValue keeps its count-up time from being reached.
			upBtn.intervalSec = 0.08f;
			upBtn.countUpSec = Single.MaxValue;
			upBtn.countUpMono = this;
			upBtn.countUpInvoke = "LongPressCountUpArrowBackButton";
			upBtn.countDelay = 0;
		}

		// 下向き矢印 キー情報を追加.
		downBtn = windowPrefabTag.setInvokeList[(int)eGameObject.BtnArrowForward].
					gameObject.GetComponent<UIButtonLongPress>();
		if ( downBtn != null )
		{
			downBtn.intervalSec = 0.08f;
			downBtn.countUpSec = Single.MaxValue;
			downBtn.countUpMono = this;
			downBtn.countUpInvoke = "LongPressCountUpArrowForwardButton";
			downBtn.countDelay = 0;
		}

		PrefabChildTag child;
		child = windowPrefabTag.prefabChildList[(int)ePrefabChild.LabelSet];
		UILabel uiLabel = child.textList[(int)eTextList.GoldPoint];
		(LabelMsgDic.GetMessage(uiLabel)).ClearIconFont();
	}

	/// <summary>ウィンドウを開始取得</summary>
	///[arg]	item		アイテムID.
	///[arg]	max_num		最大個数.
	public bool Open( int item, int max_num = ITEM_BUY_MAX )
	{
		bool ret = false;

		ret = base.Open(0);
		if ( ret == true )
		{
			selectItem = item;
			// Each Open starts from a count of 1.
			curNum = 1;

			maxNum = max_num;

			nameShop.sItemInfo.GetInfo( item, false);
			SetLabelText( eTextList.Name, nameShop.sItemInfo.itemName );
			SetItemIcon( item );
			// Must follow setting curNum and maxNum, because the delegates decide from them.
			SetArrowEnable();
		}

		pressDecideBtn = false;
		return( ret );
	}

	/// <summary>ウィンドウ更新</summary>
	protected override void UpdateInner()
	{
		if( IsCreateWindow && (windowPrefabTag != null) && IsOpen )
		{
			PrefabChildTag child = windowPrefabTag.prefabChildList[(int)ePrefabChild.LabelSet];
			SetTagValue( child.textList[(int)eTextList.NumberPoint], 0, curNum, true);

			// With no getMoneyDelegate set, the price shows 0.
			SetLabelTextMoney();
		}
	}

	/// <summary>ラベル変更</summary>
	private void SetLabelText( eTextList tl, String str )
	{
		PrefabChildTag child = windowPrefabTag.prefabChildList[(int)ePrefabChild.LabelSet];
		child.textList[(int)tl].text = str;
	}

	/// <summary>ラベル変更(値段)</summary>
	private void SetLabelTextMoney()
	{
		int money;
		if( getMoneyDelegate != null ) money = getMoneyDelegate(selectItem, curNum);
		else money = 0;	// エラー.

		PrefabChildTag child;
		child = windowPrefabTag.prefabChildList[(int)ePrefabChild.LabelSet];
		// The price label uses message 63052 in shop mode and 63552 otherwise.
		child.textList[(int)eTextList.GoldPoint].messageId = 63000 + (ShopUtility.IsShopMode()?52:552);
		SetTagValue( child.textList[(int)eTextList.GoldPoint], 1, money, true );
	}

	/// <summary>加算ボタン動作</summary>
	private void PressIncBtn()
	{
		// Does not consult checkIncDelegate. SetArrowEnable afterwards hides the arrow once no
		// further step is allowed.
		curNum++;
		SetArrowEnable();
	}

	/// <summary>減算ボタン動作</summary>
	private void PressDecBtn()
	{
		curNum--;
		SetArrowEnable();
	}

	/// <summary>加算ボタン長押し動作</summary>
	private void LongPressCountUpArrowForwardButton()
	{
		bool flag = false;
		if( checkIncDelegate != null ) flag = checkIncDelegate(selectItem, curNum, maxNum);
		// Unlike PressIncBtn, a long-press repeat steps only when the delegate allows it, so held
		// buttons stop at the limit.
		if( flag ) curNum++;
		SetArrowEnable();
	}

	/// <summary>減算ボタン長押し動作</summary>
	private void LongPressCountUpArrowBackButton()
	{
		bool flag = false;
		if( checkDecDelegate != null ) flag = checkDecDelegate(selectItem, curNum);
		if( flag ) curNum--;
		SetArrowEnable();
	}

	/// <summary>ボタンの有効化設定</summary>
	private void SetArrowEnable()
	{
		bool flag;
		// A null delegate leaves that arrow's visibility unchanged.
		if( checkIncDelegate != null )
		{
			flag = checkIncDelegate(selectItem, curNum, maxNum);
			EnableObject( this.GetOtherGameObject((int)eGameObject.BtnArrowForward), flag);
		}
		if( checkDecDelegate != null )
		{
			flag = checkDecDelegate(selectItem, curNum);
			EnableObject( this.GetOtherGameObject((int)eGameObject.BtnArrowBack), flag);
		}
	}

	/// <summary>選んだアイテムのアイコン取得</summary>
	private void SetItemIcon( int item_id )
	{
		nameShop.sItemInfo.GetInfo( item_id, false );
		GetPrefabChild( (int)ePrefabChild.Icon01 ).spriteList[0].spriteName
					= nameShop.sItemInfo.iconName;
	}

	/// <summary>決定ボタンを押した</summary>
	private void PressDecideBtn()
	{
		pressDecideBtn = true;
	}

	/// <summary>決定ボタンを押したが取得</summary>
	public bool IsPressDecideBtn
	{
		get
		{
			return( pressDecideBtn );
		}
	}

	/// <summary>個数取得</summary>
	public int SelectNum
	{
		get
		{
			return( curNum );
		}
	}
}
