/*
 * Drives the window where the player picks who receives a bought item: one of four party members
 * by party order (indexes 0 to 3) or the bag at index 4. Open stores the item, count and total
 * price, places the face icons, builds the party selector and selects index 0. Each tap on a
 * target goes to ActiveItemTargetChar, which updates curCharIndex and curUnitId, redraws that
 * target's item list, moves the frame, tells the party status window which slot to highlight and
 * rebuilds the description message. A double tap sets the flag the caller polls through
 * IsPressHandBtn. Selector calls are forwarded to a PartyPlayerWithBagTargetSelector that is
 * created on first use.
 */
using UnityEngine;

using GUIUtility = GUIUtility3;

/// アイテム使用ウィンドウ.
public class iCharaSelectWindow : ShopDelayWindow, IPartyPlayerWithBagTargetSelector
{
	/// <summary>
	/// One row of a member's item list: the item number, left at 0 for an empty row, and its equip
	/// type, left at 255 when the item is not equipped; CopyDispItemList sorts rows so lower equip
	/// values come first.
	/// </summary>
	private struct SDispItem
	{
		public short item_no;
		public byte equip;
	}

	private enum eListIndex
	{
		AreaItemChar		= 0,
	};

	/// <summary>
	/// Item00 to Item11 are the twelve row labels of the list panel, and Name (value 12) is the
	/// title label; SetBagList also uses Name as its row limit.
	/// </summary>
	private enum eListText
	{
		Item00 = 0,
		Item01,
		Item02,
		Item03,
		Item04,
		Item05,
		Item06,
		Item07,
		Item08,
		Item09,
		Item10,
		Item11,
		Name,
	};

	private enum ePrefabChild
	{
		Who,
		FaceIcon,
		Arrow,
		Ex,

		WindowPanel
	};

	private enum eTweenList
	{
		DescBtn  = 0,
		Btn01,
		Btn02,
	};

	// Debug
	private const		bool		DEBUG_INVOKE_RADIO			= false;

	/// <summary>
	/// Index 4 is the bag; any other value is passed to GUIUtility as a party order slot.
	/// </summary>
	private int					curCharIndex;				// 現在指定されている対象キャラクタ(0原点のテーブルインデックス).
	/// <summary>
	/// Set to -1 whenever curCharIndex is not a player index, such as the bag.
	/// </summary>
	private int					curUnitId;					// 現在指定されている対象キャラクタのユニットID(-1は未指定)

	/// <summary>
	/// These three values come from Open and are passed unchanged to the DescriptionMsg builders.
	/// </summary>
	private	int					selectItemId;				// どのアイテムが選択されているか.
	private int					selectNum;					// いくつ入れるか.
	private int					buyMoneyTotal;				// 購入金額.
	private	bool				pressHandBtn;				// 使用ボタンを押したか.
	/// <summary>
	/// Keeps OpenDescriptWindow and CloseDescriptWindow from replaying the slide tween when the
	/// window is already in that state.
	/// </summary>
	private bool				descWinFlg;					// ステータスウィンドウ表示中か.

	 
	private iPartyItemStatusWindow	pPartyItemWindow;
	private CUserData			pUserMan;
	private CPartyItemData		pPartyItemData;

	private CMessage			descriptionMsg;


	public iCharaSelectWindow()
	{
	}


	/// <summary>渡されたウィンドウテーブルの設定</summary>
	///[arg]	partyItemWindow	パーティアイテム・ステータスウィンドウ.
	public void Init( iPartyItemStatusWindow partyItemWindow )
	{
		// Must run before Open, because InitWindow and SetItemList read pUserMan and
		// pPartyItemData.
		pPartyItemWindow = partyItemWindow;
		pUserMan = dq_main.SaveData.UserData;
		pPartyItemData = pUserMan.PartyItemData;
	}


	/// <summary>ウィンドウセットアップ</summary>
	private void InitWindow()
	{
		PrefabChildTag child = GetPrefabChild((int)ePrefabChild.FaceIcon);

		GameObject[]	gbjlist = child.otherGameObjectList;
		Transform[]		poslist = child.positionList;
		int i, j;
		// For each of the four party slots, GetPartyOrder gives the face icon to move into that
		// slot; a negative result leaves the slot empty and no icon is moved.
		for ( i=0; i<4; i++ )
		{
			j = pUserMan.GetPartyOrder(i);
			if ( j >= 0 )
			{
				gbjlist[j].transform.position = poslist[i].position;
			}
		}

		// ツイーン参照.
		UITweener[] tween = GetDescriptionTag( 0 ).tweenList;
		// Starts with the description panel tweened closed, so the first OpenDescriptWindow call
		// plays it open.
		tween[(int)eTweenList.DescBtn].Play( false );
		descWinFlg = false;

		DispSelectItemEx();

		// Creates the selector that Open uses right after InitWindow returns.
		InitPartySelector();
	}

	/// <summary>選択アイテムの説明メッセージ表示</summary>
	public void DispSelectItemEx()
	{
		nameShop.sItemInfo.GetInfo( selectItemId, false);
		
		// ウィンドウ先頭メッセージ.
		PrefabChildTag ptag = GetPrefabChild( (int)ePrefabChild.Ex );
		
		// Only one description message stays open, and descriptionMsg tracks it so Close and the
		// next refresh can close it.
		CloseDescriptionMessage();

		// 初期設定.
		CMessage msg = DescriptionMsg.AddLabel( ptag.textList[0] );
		descriptionMsg = msg;

		// どの人に渡すか?
		int id = 0;

		if ( GUIUtility.IsPlayerIndex( curCharIndex ) )
		{	
			id = GUIUtility.GetUnitIDByOrder( curCharIndex );
		}

		// Equippable items get a message about the target: bag, equipped, can equip or cannot
		// equip. Other items get a message that shows the count. Each case has a shop variant and
		// a casino variant.
		if ( itemdata.IsEnableEquipItem( selectItemId ) == 1 )
		{
			// 装備できるアイテムは個数表示無し

			if ( curCharIndex == 4 )
			{
				// 道具袋.
				if ( ShopUtility.IsShopMode() )
				{
					DescriptionMsg.ItemBuyPass( msg, (short)selectItemId, buyMoneyTotal );
				}
				else
				{
					DescriptionMsg.ItemCasinoShopPass( msg, (short)selectItemId, buyMoneyTotal );
				}
			}
			else
			{
				if ( nameShop.sItemInfo.IsPartyEquip( id, selectItemId ) )
				{
					// 装備している.
					if ( ShopUtility.IsShopMode() )
					{
						DescriptionMsg.ItemBuyPassEquip( msg, (short)selectItemId, buyMoneyTotal, id );
					}
					else
					{
						DescriptionMsg.ItemCasinoShopPassEquip( msg, (short)selectItemId, buyMoneyTotal, id );
					}
				}
				else if ( nameShop.sItemInfo.CanPartyEquip( id, selectItemId ) )
				{
					// 装備できる.
					if ( ShopUtility.IsShopMode() )
					{
						DescriptionMsg.ItemBuyPassCanEquip( msg, (short)selectItemId, buyMoneyTotal, id );
					}
					else
					{
						DescriptionMsg.ItemCasinoShopPassCanEquip( msg, (short)selectItemId, buyMoneyTotal, id );
					}
				}
				else if ( ! nameShop.sItemInfo.CanPartyEquip( id, selectItemId ) )
				{
					// 装備できない.
					if ( ShopUtility.IsShopMode() )
					{
						DescriptionMsg.ItemBuyPassCanNotEquip( msg, (short)selectItemId, buyMoneyTotal );
					}
					else
					{
						DescriptionMsg.ItemCasinoShopPassCanNotEquip( msg, (short)selectItemId, buyMoneyTotal );
					}
				}
			}
		}
		else
		{
			// 個数つき

			if ( ShopUtility.IsShopMode() )
			{
				DescriptionMsg.ItemPreciousBuy( msg, (short)selectItemId, selectNum, buyMoneyTotal );
			}
			else
			{
				DescriptionMsg.ItemPreciousCasinoShop( msg, (short)selectItemId, selectNum, buyMoneyTotal );
			}
		}
	}

	/// <summary>リスト内容更新</summary>
	///[arg]	char_index	操作キャラインデックス(0〜)
	public void SetItemList( int char_index )
	{
		// Index 4 draws the bag contents. Any other index draws that member's own items.
		if ( char_index == 4 )
		{
			SetBagList();
		}
		else
		{
			int i;
			int id = GUIUtility.GetUnitIDByOrder(char_index);
			int item_no;
			USER_PERSON_ITEM_DATA[] itemTbl = pPartyItemData.GetItemAdr( id );
			SDispItem[] dispItemTbl = new SDispItem[itemTbl.Length];

			UILabel[   ]	itemLabel;
			UISprite[ ]	itemSprite;

			// The return value, the number of filled rows, is not used: rows past it keep item
			// number 0, and their icons are hidden below.
			CopyDispItemList( dispItemTbl, itemTbl );

			itemLabel	= windowPrefabTag.prefabChildList[ (int)ePrefabChild.WindowPanel ].textList;
			itemSprite	= windowPrefabTag.prefabChildList[ (int)ePrefabChild.WindowPanel ].spriteList;

			// タイトル.
			itemLabel[(int)eListText.Name].messageId = 63066;
			// The title shows the member's name.
			SetTagString( itemLabel[(int)eListText.Name], 0, pUserMan.GetName(id), true );

			// アイテム一覧.
			for ( i = 0; i < dispItemTbl.Length; i++ )
			{
				item_no = dispItemTbl[i].item_no;
				nameShop.sItemInfo.GetInfo( item_no, false );
				itemLabel[i].text = nameShop.sItemInfo.itemName;
				// Rows with equip 255 show the item's own icon. Equipped rows show the common
				// equip icon.
				itemSprite[i].spriteName = ( dispItemTbl[i].equip == 255 )
							? nameShop.sItemInfo.iconName
							: ItemUtility.GetEquipIconName();
				itemSprite[i].enabled = !( item_no == 0 );
			}

			// 文字色.
			Color col = GUIUtility.GetHPColor( id );
			foreach ( UILabel t in itemLabel )
			{
				t.color = col;
			}

			foreach ( UISprite t in itemSprite )
			{
				t.color = col;
			}
		}

		// MenuArea
		SetArrowPos( char_index );
	}

	/// <summary>表示アイテム情報リストコピー</summary>
	/// <returns>表示アイテム数</returns>
	private int CopyDispItemList( SDispItem[] disp_list, USER_PERSON_ITEM_DATA[] person_list )
	{
		int disp_num;	// 表示アイテム数.
		int i,j;
		int num;

		// Resets every row to empty and unequipped before copying.
		for ( i = 0; i < disp_list.Length; i++ )
		{
			disp_list[i].item_no = 0;
			disp_list[i].equip = 255;
		}

		// Copies only slots with an item number above 0, packed to the front. Equipped slots, as
		// reported by CheckEquipListNo, get their converted equip type.
		i = disp_num = 0;
		while ( i < person_list.Length )
		{
			num = person_list[i].item_no;
			if ( num > 0 )
			{
				disp_list[disp_num].item_no = (short)num;
				if ( pPartyItemData.CheckEquipListNo( curUnitId, i ) != 0 )
				{
					disp_list[disp_num].equip = (byte)user_param.equip_type_convert2( num );
				}
				disp_num++;
			}
			i++;
		}

		// Repeated compare and swap moves lower equip values ahead of higher ones, so equipped
		// rows come before the 255 rows. Example: equips [255, 3, 1] become [1, 255, 3] after i=0,
		// then [1, 3, 255].
		i = 0;
		while ( i < disp_num )
		{
			for ( j = i + 1; j < disp_num; j++ )
			{
				if ( disp_list[i].equip > disp_list[j].equip )
				{
					SDispItem swap = disp_list[i];
					disp_list[i] = disp_list[j];
					disp_list[j] = swap;
				}
			}
			i++;
		}

		return disp_num;
	}

	/// <summary>道具袋のリスト表示</summary>
	/// <returns>表示アイテム数</returns>
	private int SetBagList()
	{
		UILabel[ ] itemLabel = windowPrefabTag.prefabChildList[ (int)ePrefabChild.WindowPanel ].textList;
		UISprite[ ] itemSprite = windowPrefabTag.prefabChildList[ (int)ePrefabChild.WindowPanel ].spriteList;
		int i;
		int disp_num;
		int num;

		USER_ITEM_DATA[] bagTbl = nameShop.sItemInfo.bagTbl;

		// The title comes from common message 63030 instead of a member name.
		itemLabel[(int)eListText.Name].text = MessageManager.GetCommonMsgBody( 63030, true );

		disp_num = i = 0;
		// Scans the bag table and keeps only entries with a nonzero item number and a count above
		// 0. It stops once all twelve rows are full.
		while ( i < 396 )
		{
			int item_no = bagTbl[i].item_no;
			if ( item_no != 0 )
			{
				if ( (num = bagTbl[i].num) > 0 )
				{
					nameShop.sItemInfo.GetInfo( item_no, false );
					itemLabel[disp_num].text = nameShop.sItemInfo.itemName;
					itemSprite[disp_num].spriteName = nameShop.sItemInfo.iconName;
					itemSprite[disp_num].enabled = true;

					disp_num++;
					if ( disp_num >= (int)eListText.Name ) break;
				}
			}
			i++;
		}

		// 残りの行数を消す.
		i = disp_num;
		while ( i < (int)eListText.Name )
		{
			itemLabel[i].text = string.Empty;
			itemSprite[i].spriteName = string.Empty;
			itemSprite[i].enabled = false;
			i++;
		}

		return disp_num;
	}

	/// <summary>マスク・フレームの位置</summary>
	///[char_index]	操作キャラインデックス(0〜)
	private void SetArrowPos( int char_index = -1 )
	{
		// The default of -1 moves the frame to the current target.
		if ( char_index < 0 )
		{
			char_index = curCharIndex;
		}

		PrefabChildTag child = GetPrefabChild( (int)ePrefabChild.Arrow );
		Transform[] poslist = child.positionList;

		GameObject mask = child.otherGameObjectList[(int)eListIndex.AreaItemChar];
		// The frame's GameObject is moved to the position slot that has the same index as the
		// target.
		mask.transform.position = poslist[char_index].position;
	}

	/// <summary>ウィンドウを開始取得</summary>
	///[arg]	item_id			アイテムID.
	///[arg]	item_num		アイテム個数.
	///[arg]	buy_money_total	購入金額.
	public bool Open( int item_id, int item_num, int buy_money_total )
	{
		bool ret = false;

		// The state below is only set up when the base window opens.
		ret = base.Open(0);
		if ( ret == true )
		{
			// Reset to the first target before InitWindow, because DispSelectItemEx reads
			// curCharIndex.
			curCharIndex = 0;
			selectItemId = item_id;
			selectNum = item_num;
			buyMoneyTotal = buy_money_total;

			InitWindow();

			windowPrefabTag.tweenSpecialPlayList[0].PlayForward();

			InitSettingPassList();
		}

		// These calls use the selector that InitWindow created and leave slot 0 active.
		// ActiveItemTargetChar fills in the list and message for that slot.
		ResetPartySelectArea( ret );
		SetPartySelectAreaIndex( curCharIndex );
		ActiveItemTargetChar( curCharIndex );
		// Clears any earlier press, so IsPressHandBtn only reports presses made after this Open.
		pressHandBtn = false;
		return( ret );
	}

	/// <summary>ウィンドウを閉じる</summary>
	public bool Close()
	{
		bool ret = false;

		ret = base.Close(0);
		if ( ret == true )
		{
		}
		// Runs whether or not the base close succeeded.
		CloseDescriptionMessage();
		return( ret );
	}

	private void CloseDescriptionMessage()
	{
		// Closing twice is harmless, because the field is cleared after the first close.
		if ( descriptionMsg != null )
		{
			descriptionMsg.CloseMesWin();
			descriptionMsg = null;
		}
	}

	/// <summary>使用ボタンを押した</summary>
	public void PressHandBtn()
	{
		pressHandBtn = true;
	}

	/// <summary>使用ボタンを押したが取得</summary>
	public bool IsPressHandBtn
	{
		get { return( pressHandBtn ); }
	}

	/// <summary>操作キャラインデックスが取得</summary>
	///[ret]	操作キャラインデックス(0〜)
	public int CurCharIndex
	{
		get { return( curCharIndex ); }
	}

	/// <summary>現在指定されているユニットIDを取得</summary>
	///[ret]	現在指定されているユニットID
	public int CurUnitId
	{
		get { return curUnitId; }
	}

	/// <summary>操作キャラ変更</summary>
	///[arg]	char_index	操作キャラインデックス(0〜)
	public void ResetCurCharIndex( int char_index=0 )
	{
		// Same target update as ActiveItemTargetChar, but it only rebuilds the description
		// message, not the list or the frame.
		curCharIndex = char_index;
		curUnitId = GUIUtility.IsPlayerIndex( curCharIndex )
					? GUIUtility.GetUnitIDByOrder( curCharIndex )
					: -1;
		DispSelectItemEx();
	}

	/// <summary>ステータスウィンドウを開く</summary>
	///[arg]	item_id		アイテムID.
	///[arg]	cindex		キャラ(0〜4).
	public bool OpenDescriptWindow( int item_id	= -1,
									int cindex	= -1 )
	{
		bool ret = false;

		// ウィンドウを開くアニメーション
		UITweener[] tweenlist = GetDescriptionTag( 0 ).tweenList;
		// Returns true only when this call plays the opening tween. A second call while the window
		// is open only replays the Btn01 and Btn02 tweens.
		if ( descWinFlg == false )
		{
			tweenlist[(int)eTweenList.DescBtn].Play( true );
			descWinFlg = true;
			ret = true;
		}

		if ( descWinFlg == true )
		{
			// -1 stands for the current item or the current target.
			if ( item_id < 0 ) item_id = selectItemId;
			if ( cindex < 0 ) cindex = curCharIndex;

			nameShop.sItemInfo.GetInfo( item_id, false );

			bool flag = false;
			if ( cindex == 4 )
			{
				flag = true;
			}
			else
			{
				if ( nameShop.sItemInfo.itemType == ITEMTYPE.ITEMTYPE_ITEM )
				{
					flag = true;
				}
				else
				{
					flag = true;
				}
			}
			tweenlist[(int)eTweenList.Btn01].Play( flag );
			tweenlist[(int)eTweenList.Btn02].Play( !flag );
		}
		return( ret );
	}

	/// <summary>ステータスウィンドウを閉じる</summary>
	public bool CloseDescriptWindow()
	{
		bool ret;

		// Returns false and plays nothing when the window is already closed.
		if ( descWinFlg == true )
		{
			UITweener[] tweenlist = GetDescriptionTag( 0 ).tweenList;

			tweenlist[(int)eTweenList.DescBtn].Play( false );
			descWinFlg = false;
			ret = true;
		}
		else
		{
			ret = false;
		}
		return( ret );
	}

	/// <summary>パーティー選択UIの初期化</summary>
	private void InitPartySelector()
	{
		// Creates the selector only the first time. Later Opens reuse the same instance.
		CreatePartyPlayerWithBagTargetSelector();

		// A single tap goes to ActiveItemTargetChar and a double tap to TwiceTapTargetChar. No
		// hold handler or cursor record data is passed.
		InitPartySelectAreaItem(
				windowPrefabTag.areaItemPanelList[(int)eListIndex.AreaItemChar],
				this,
				// 1回押した場合の動作
				ActiveItemTargetChar,
				// 2回押した場合の動作
				TwiceTapTargetChar,
				// 3秒以上長押しした場合の動作
				null,
				null );
    }

	/// <summary>選択している対象キャラ
	/// アイテム情報ウィンドウを更新</summary>
	///[arg]	charIndex	操作キャラインデックス(0〜)
	private void ActiveItemTargetChar( int charIndex )
	{
		// UI callback from the selector. It also runs directly from Open.
		curCharIndex = charIndex;

		UIDebug.Log( "ActiveItemTargetChar():charIndex="+charIndex );

		curUnitId = GUIUtility.IsPlayerIndex( curCharIndex )
					? GUIUtility.GetUnitIDByOrder( curCharIndex )
					: -1;

		SetItemList( charIndex );
		OpenDescriptWindow( -1, -1 );
		// The party status window gets a bitmask with one bit for this target. Index 2 gives 4,
		// and the bag at index 4 gives 16.
		pPartyItemWindow.SetEnableParty( (byte)( 1 << curCharIndex ) );

		DispSelectItemEx();
	}

	/// <summary>選択している対象キャラ
	/// 2回押した場合の動作</summary>
	///[arg]	charIndex	操作キャラインデックス(0〜)
	private void TwiceTapTargetChar( int charIndex )
	{
		// A double tap counts the same as pressing the use button.
		PressHandBtn();
	}



	// IPartyPlayerWithBagTargetSelector プロパティアクセス

	/// <summary>UI「パーティーの選択＋道具箱」共通処理</summary>
	public PartyPlayerWithBagTargetSelector partyPlayerWithBagTargetSelector { get; set; }



	/// <summary>UI「パーティーの選択＋道具箱」共通処理を生成</summary>
	public void CreatePartyPlayerWithBagTargetSelector()
	{
		if ( partyPlayerWithBagTargetSelector == null )
		{
			partyPlayerWithBagTargetSelector =
					new PartyPlayerWithBagTargetSelector( windowPrefabTag );

		}
	}

	/// <summary>UI「パーティーの選択＋道具箱」共通処理を破棄</summary>
	public void DestroyPartyPlayerWithBagTargetSelector()
	{
		if ( partyPlayerWithBagTargetSelector != null )
		{
			partyPlayerWithBagTargetSelector = null;
		}
	}



	// UI「パーティーの選択＋道具箱」共通

	/// <summary>UIエリアアイテムの設定全般の初期化</summary>
	///[arg]	areaitempanel	対象のエリアアイテムパネル
	///[arg]	callTarget	コールバック先のオブジェクト
	///[arg]	selectDlg	「パーティーを選択」,「道具箱を選択」のコールバック
	///[arg]	decideDlg	「パーティーを決定」,「道具箱を決定」のコールバック
	///[arg]	holdDlg		パーティーを長押しした時のコールバック
	///[arg]	crdat		カーソル記録データ
	public void InitPartySelectAreaItem(
			UIAreaItemPanelRadioButton	areaitempanel,
			MonoBehaviour				callTarget,
			SelectCharacterSelector		selectDlg,
			DecideCharacterSelector		decideDlg,
			OnHoldDelegate				holdDlg,
			CursorRecordData			crdat )
	{
		// Throws if called before CreatePartyPlayerWithBagTargetSelector, since the property is
		// only set there.
		partyPlayerWithBagTargetSelector.InitPartySelectAreaItem(
				areaitempanel, callTarget, selectDlg, decideDlg, holdDlg );
		partyPlayerWithBagTargetSelector.SetCursorRecordData( crdat );
	}

	/// <summary>現在置かれている対象キャラを呼ぶ</summary>
	public void ActiveItemChar()
	{
		                                 partyPlayerWithBagTargetSelector.ActiveItemChar();
	}
	/// <summary>現在置かれている対象キャラを倍呼ぶ</summary>
	public void TwiceTapChar()
	{
									partyPlayerWithBagTargetSelector.TwiceTapChar();
	}



	// iCharaSelectWindow

	/// <summary>アイログイベント設定をリセット</summary>
	public void InitSettingPassList()
	{
	}


	/// <summary>対象キャラのインデックス取得</summary>
	///[ret]	対象キャラのインデックス
	public int GetToCharIndex()
	{
		return	partyPlayerWithBagTargetSelector.GetToCharIndex();
	}

	/// <summary>パーティー選択エリアコンポーネントをリセット</summary>
	///[arg]	nowTouchButtonInfoClearFlag	指カーソル現在位置情報リセットするかどうか
	public void ResetPartySelectArea( bool nowTouchButtonInfoClearFlag = true )
	{
		partyPlayerWithBagTargetSelector.ResetPartySelectArea( nowTouchButtonInfoClearFlag );
	}

	/// <summary>(パーティー選択エリア)自作UIHorizontalRadioButton
	///アクティブにしているボタンを置く</summary>
	///[arg]	index	indexで指定したボタンを置く
	public void SetPartySelectAreaIndex( int index )
	{
		// Sets both the active button and the touch position, so the finger cursor and the
		// selected slot agree.
		partyPlayerWithBagTargetSelector.SetPartySelectAreaIndex( index );
		partyPlayerWithBagTargetSelector.SetPartySelectAreaNowTouchButton( index );
	}

	/// <summary>パーティー選択エリアの長押しデリゲートを有効化設定</summary>
	///[param]	sw	有効にするかどうか
	public void EnablePartySelectHoldDelegate( bool sw )
	{
		partyPlayerWithBagTargetSelector.EnableHoldDelegate( sw );
	}
}
