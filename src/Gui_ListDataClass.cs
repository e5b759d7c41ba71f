/*
 * Fills list data and NGUI radio-button rows for two item lists, the party bag and the tool items.
 * For each slot, the list code calls SetListDataOne with a getter over the held source array, such
 * as GetPartyBagNarrowDownItemData or GetPickUpItemData. It calls SetListDataNone for slots
 * without data, then SetUIRadioButtonFromListDataOne for each visible row. A row's look depends on
 * its item number: above 0 is an owned item, 0 is an empty entry, and a negative number marks a
 * slot that cannot be shown (tool list only). ToolItemNoTouchEmptyListPage changes only whether
 * empty tool rows can be selected.
 */
using System;
using UnityEngine;

// アイテム系リストデータ（パーティバッグ）
public class PartyBagListPage : AbstractGetSetListPage
{
	/// <summary>
	/// Text and sprite indexes address separate lists, textList and spriteList, so Sprite_Icon can
	/// share the value 0 with Text_Name.
	/// </summary>
	protected enum PartyBagTagIndex
	{
		Text_Name = 0,		//!< 名前（テキスト）
		Text_Point = 1,		//!< 個数
		Text_GPoint = 2,	//!< 個数単位

		Sprite_Icon = 0		//!< アイコン
	};

	// リスト１ページ辺りの表示数
	public const int NumPerPage = 6;
	
	/// <summary>
	/// Holds the array reference passed to SetNarrowDownItemData; assigning an array in C# does not
	/// copy it, so later changes to the caller's array show through.
	/// </summary>
	private PARTYBAG_USER_ITEM_DATA[] narrowDownItemBuf = null; 
	
	public PartyBagListPage()
	{
	}
	
	/* 絞込みデータバッファセット */
	public void SetNarrowDownItemData( PARTYBAG_USER_ITEM_DATA[] orgBuf )
	{
		narrowDownItemBuf = orgBuf;
	}

	/* パーティバッグ絞込みデータ取得 */
	public object GetPartyBagNarrowDownItemData( int index )
	{
		return narrowDownItemBuf[index];
	}
	
	/* ” listpage.SetListData[0]“からのコールバック関数				*/
	/* (抽象メソッド）指定したインデクスに表示するアイテムデータをセットする */
	public override bool SetListDataOne( ListDataOne orginalDat, GetSourceData getDat,
											int getDatIndex, int currentIndex)
	{
		bool result = false;
		
		// Returns false, leaving dat untouched, when the slot is not a ListPartyBagItemOne or the
		// getter's result is not a PARTYBAG_USER_ITEM_DATA.
		ListPartyBagItemOne dat = orginalDat as ListPartyBagItemOne;
		if (dat != null)
		{
			PARTYBAG_USER_ITEM_DATA tusDat = getDat.Invoke(getDatIndex) as PARTYBAG_USER_ITEM_DATA;
		
			if (tusDat != null)
			{
				dat.item_no = tusDat.item_no;
				dat.itemType = itemdata.GetItemType( tusDat.item_no );

				dat.optValue = tusDat.item_no;
				// optIndex stores the display slot (currentIndex); the tool list instead stores
				// the source list position.
				dat.optIndex = currentIndex;

				dat.num		= tusDat.num;			// 個数

				dat.hukuroIndex = tusDat.hukuroIdx;
				
				result = true;
			}
		}
		return result;	
	}
	
	
	/* ” listpage.SetListData[0]“からのコールバック関数				*/
	/* (抽象メソッド)取得データがないので、指定したインデクスのアイテムデータを初期化する */
	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		orginalDat.Init();
		return true;
	}
	

	/* ” listpage.Redraw[0]“からのコールバック関数					*/
	/* (抽象メソッド）セットされているカレント頁のアイテムデータをセットしたUiParsから表示する */
	public override bool SetUIRadioButtonFromListDataOne(
			UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag,
			ListPageOne dat, int dataIndex
	)
	{
		bool ret = false;

		/* UI部品タグにできない場合アボート */
		if (listItemTag == null)
		{
			return ret;
		}

		/* UI部品タグのラベルテキストオブジェクトをセットする */
		UILabel txtName = listItemTag.textList[(int)PartyBagTagIndex.Text_Name];
		UILabel txtPoint = listItemTag.textList[(int)PartyBagTagIndex.Text_Point];

		/* UI部品タグのスプライトオブジェクトをセットする */
		UISprite spIcon = listItemTag.spriteList[(int)PartyBagTagIndex.Sprite_Icon];


		/* リスト１ページデータから指定インデクスのリストデータをセットする */
		ListPartyBagItemOne one = null;
		if (dat != null)
		{
			one = dat.GetData(dataIndex) as ListPartyBagItemOne;
		}	

		
		if (one != null)
		{
			/* 項目に機能IDを割り当てる */
			setArea.listItemsOpt[dataIndex] = one.item_no;

			/* 項目にデータインデクスを割り当てる（呼出し元関数で必要？） */
			setArea.listItemsIndex[dataIndex] = one.optIndex;
		
			txtName.text = MsgUtility.GetNameStringForItem(one.item_no);

			// Item number 0 keeps its name and type icon but gets a blank count and a disabled
			// row.
			if( one.item_no == 0 ) {
				// なしアイテムなど			
				txtPoint.text = string.Empty;
			}
			else {
				// 個数
				guiWindow.SetTagValue(txtPoint, 0, one.num, false);
				guiWindow.SetLabelText(txtPoint, 60132);	// x##
			}
			
			// アイコン
			spIcon.spriteName = ItemUtility.GetIconNameByItemType((ITEMTYPE)one.itemType);
			spIcon.enabled = true;

			if( one.item_no == 0 ) {
				// なしアイテムなど	
				setArea.ListItemEnable(dataIndex, false);
			}
			else {

				/* 項目使用可能にする */
				setArea.ListItemEnable(dataIndex, true);
			}
			
			ret = true;
		}
		else
		{
			/* リスト１ページデータからリストデータを取得できないので
			   UI部品タグのラベルテキスト、スプライトを空にセットする
			*/

			txtName.text = string.Empty;

			// A row without data is blanked and disabled but still returns true; only a null tag
			// returns false.
			txtPoint.text = string.Empty;		
			
			// アイコン
			spIcon.enabled = false;

			/* 項目使用不可にする */
			setArea.ListItemEnable(dataIndex, false);
			
			ret = true;
		}

		return ret;
	}



	/* パーティーバッグ中から該当する指定アイテムを検索する。
	   戻り値：見つかった場合はtrue,見つからない場合はfalse
	   出力：page, index
	*/
	public bool SearchItemInList( ref int existpage, ref int existindex,
									ListPageData dat, int itemID )
	{
		
		/* 見つからない場合は-1を使用する */
		int wExistPageNum = -1;
		int wExistIndex = -1;         

	
		// Scans pages in order and slots within each page, stopping at the first match. For
		// example, if the item sits at page 1 slot 3 and again at page 2 slot 0, the outputs are 1
		// and 3. On a miss both outputs are set to -1.
		bool result = false;
		/* ページ数分ループ */
		for (int iPage = 0; iPage < dat.totalPageNum; iPage++)
		{
			ListPageOne dat1 = dat.GetPage(iPage);
			/* 表示項目ページ内データ数分ループ */
			for (int i = 0; i < dat1.totalDataNum; i++)
			{
				ListPartyBagItemOne one = dat1.GetData(i) as ListPartyBagItemOne;
				if (one != null)
				{
					if( one.item_no == itemID ) {
						wExistPageNum = iPage;
						wExistIndex = i;
						result = true;
						// This break leaves only the slot loop; the result check below then stops
						// the page loop.
						break;
					}
				}
			}
			if (result)
			{
				break;
			}
		}

		existpage = wExistPageNum;
		existindex = wExistIndex;
		
		return result;
	}		

}
	

// ツールアイテム専用リストデータ
public class ToolItemListPage : AbstractGetSetListPage
{
	public const int FieldNumPerPage = 12;

	protected PICKUP_ITEMINFO[]  userlist = null;
	/// <summary>
	/// Cleared by SetUserItemList and set by SetListDataNone, so it records whether any slot has
	/// lacked source data since the list was last assigned.
	/// </summary>
	protected bool setInvalidData = false;
	/// <summary>
	/// Decides whether rows with item number 0 are enabled; ToolItemNoTouchEmptyListPage turns it
	/// off.
	/// </summary>
	protected bool canTouchEmptyToolItem = true;
	
	public ToolItemListPage()
	{
	}
	
	/* キャラIndex別のツールアイテム所持リスト枠していを実施する
	    ホ−ム、スキルの各アイテム選択時に使用する。
	    パーティバッグ、個人バッグとは別リスト */
	public void SetUserItemList( int charIndex, PICKUP_ITEMINFO[] list)
	{
		// ツールの所持ID,量等のテーブル
		userlist = list;
		
		// リスト全体から見て、なしではなく無効アイテム(本当に枠が無い）位置が有るかどうか。
		setInvalidData = false;

	}
	
	/* アイテムリストID(ライブラリ呼出し元の順序値)からアイテム１個分の取得データを得る */
	public object GetPickUpItemData(int index)
	{
		return userlist[index];
	}
	
	/* アイテムリストID(ライブラリ呼出し元の順序値)から、アイテム１個分のリスト表示用データを設定する */
	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat,
											int getDatIndex, int currentIndex)
	{
		bool result = false;

		ListItemOne dat = orginalDat as ListItemOne;
		if (dat != null)
		{
			PICKUP_ITEMINFO tusDat = getDat.Invoke(getDatIndex) as PICKUP_ITEMINFO;
			if (tusDat != null)
			{
				dat.item_no = tusDat.item_no;
				dat.itemType = itemdata.GetItemType( tusDat.item_no );
				// optIndex takes the source list_pos, so a selected row maps back to the caller's
				// item array rather than to its display slot.
				dat.optValue = tusDat.item_no;
				
				// ライブラリデータインデクス番号をリスト表示用データに設定する
				dat.optIndex = tusDat.list_pos;
				
				// 装備品印をつけるかどうか
				dat.equip = tusDat.equip == 1;
				
				
				result = true;
			}
		}
		return result;	
	}
	
	
	/* 空スロットの取得データをリスト表示用データに設定する */
	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		orginalDat.Init();
		// An empty slot is reset and also raises the invalid-data flag.
		setInvalidData = true;
		return true;
	}
	

	/* リストに表示されているUIオブジェクトに表示用データをセットする */
	public override bool SetUIRadioButtonFromListDataOne(
			UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag,
			ListPageOne dat, int dataIndex
	)
	{
		bool ret = false;

		/* UI部品タグにできない場合アボート */
		if (listItemTag == null)
		{
			return ret;
		}

		/* UI部品タグのラベルテキストオブジェクトをセットする */
		UILabel txtName = listItemTag.textList[0];

		/* UI部品タグのスプライトオブジェクトをセットする */
		UISprite spIcon = listItemTag.spriteList[0];

		/* リスト全ページから指定したデータインデックス値の、リスト表示用データを取得 */
		ListItemOne one = null;
		if (dat != null)
		{
			one = dat.GetData(dataIndex) as ListItemOne;
		}	

		
		if (one != null)
		{
			/* 項目にリストのアイテム機能（通常はアイテムNo）を割り当てる */
			setArea.listItemsOpt[dataIndex] = one.item_no;

			/* 項目にデータインデクス=取得ユーザー所持ツール配列のインデックスを割り当てる（呼出し元関数で必要）  */
			setArea.listItemsIndex[dataIndex] = one.optIndex;
		
			//
			// アイテム所有済み
			//
			if (one.item_no > 0) {
				// Owned item: shows its name, shows the equip mark or the type icon, and enables
				// the row with twice-tap sound handling.
				txtName.text = MsgUtility.GetNameStringForItem(one.item_no);

				// 装備印か通常アイテムアイコン
				if( one.equip ) {
					spIcon.spriteName = ItemUtility.GetEquipIconName(); 
				}
				else {
					spIcon.spriteName = ItemUtility.GetIconNameByItemType((ITEMTYPE)one.itemType); 
				}
				
				spIcon.enabled = true;


				/* フォーカス時に指での二度押し処理制御を対象ボタンUIに実施する */
				setArea.listItems[dataIndex].SetSeTwiceTap(true, SystemSeCall.SystemSeId.SY_OK, SystemSeCall.SystemSeId.SY_NG);

				/* 項目使用可能にする */
				setArea.ListItemEnable(dataIndex, true);
			}
			//
			// 所有アイテム無し
			//
			else if (one.item_no >= 0) {
					// Reached only for item number 0, since positive numbers are handled above;
					// negative numbers fall through to SetInvalidSpace.
					SetValidSpace( ref txtName, ref spIcon,ref setArea, dataIndex);
			}
			//
			// 無効枠(個数が足りずに表示不能な枠）
			//
			else {
					SetInvalidSpace( ref txtName, ref spIcon,ref setArea, dataIndex);
			}
			
			ret = true;
		}
		else
		{
			/* リスト全ページから取得データを取得できないので*/
			
			SetInvalidSpace( ref txtName, ref spIcon,ref setArea, dataIndex);
			
			ret = true;
		}

		return ret;
	}


	/* アイテム所有が無いが、選択可能な枠の表示設定 */
	protected void SetValidSpace( ref UILabel st, ref UISprite icon, ref UIAreaItemPanelRadioButton setArea, int dataIndex )
	{
		// Shows the none mark; the row is enabled only if canTouchEmptyToolItem is true.
		st.text = MsgUtility.MarkNone;
		icon.enabled = false;
		/* 空白の項目を選択可能にするかどうか */
		setArea.ListItemEnable(dataIndex, canTouchEmptyToolItem);
	}
	
	// 持っているスキル数(消費所有数)を超えており、選択できない枠の表示設定
	protected void SetInvalidSpace( ref UILabel st, ref UISprite icon, ref UIAreaItemPanelRadioButton setArea, int dataIndex )
	{
		// Blanks the label, hides the icon and always disables the row.
		st.text = String.Empty;
		icon.enabled = false;
		/* 項目使用不可にする */
		setArea.ListItemEnable(dataIndex, false);		
	}

	// 任意のページの開始位置を決める
	// （この仕様のアイテムリストの場合、先頭ページで最初の装備品以外のアイテムにカーソルを合わせる）
	public override bool DecideInitialCursorPosition(ListPageData dat,CursorRecordData cursorDat)
	{
		// Returns false on every path. The cursor is placed only when there is at least one page
		// and the first page holds entries. The page is always 0, and the cursor goes to the first
		// entry that is not equipped. For example, equip flags of [true, true, false] give cursor
		// 2; if every entry is equipped or not a ListItemOne, the cursor is 0.
		bool ret = false;
		
		// カレント表示位置は先頭ページで
		if( dat.totalPageNum >= 1 ) {
			int invalidpageno = 0;
			ListPageOne setpage = dat.GetPage(invalidpageno);
			if (setpage.totalDataNum >= 1)
			{
				int wexistIndex = -1;
				ListItemOne one = null;
				
				for (int ix = 0; ix < setpage.totalDataNum; ix++)
				{
					one = setpage.GetData(ix) as ListItemOne;
					if (one != null)
					{
						// 装備品アイテムでは無かった
						if( one.equip == false ) {
							wexistIndex = ix;
							break;
						}
					}
				}

				int wsetIndex = -1;
				
				if( wexistIndex >= 0 ) {
					// カーソルは見つかった位置に合わせる
					wsetIndex = wexistIndex;
				}
				else {
					// 見つからなければカーソルはページ先頭に合わせる
					wsetIndex = 0;
				}
				
				cursorDat.SetPage(invalidpageno);
				cursorDat.SetCursor(wsetIndex);
			}
		}
		return ret;
	}	
	
}


//
// ToolItemListPage でもタッチ操作で空白アイテムが選定できてしまうのを見つけた場合用に作成した。
// ToolItemListPage, ToolItemNoTouchEmptyListPage を combine pageで使い分ける。
//
public class ToolItemNoTouchEmptyListPage : ToolItemListPage
{
	public ToolItemNoTouchEmptyListPage()
	{
	}
	
	/* リストに表示されているUIオブジェクトに表示用データをセットする */
	public override bool SetUIRadioButtonFromListDataOne(
			UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag,
			ListPageOne dat, int dataIndex
	)
	{
		// Sets the inherited flag before delegating, so every row drawn by this class disables
		// empty entries; the flag is never set back to true.
		canTouchEmptyToolItem = false;
		// 親関数呼出し
		return base.SetUIRadioButtonFromListDataOne( setArea, listItemTag, dat, dataIndex );
	}
}
