/*
 * Fills and renders paged spell lists for one party member. SetPlayerMagicList must run first,
 * because it sets the unit id and HP color. SetListDataOne uses the unit id for MP cost and
 * usability, and SetUIRadioButtonFromListDataOne uses the HP color to tint each row.
 */
using UnityEngine;

public class MagicSpellListPage : AbstractGetSetListPage
{
	public const int fieldMagicListNumPerPage = 12;

	public const int battleMagicListNumPerPage = 6;

	/// <summary>
	/// Stays -1 until SetPlayerMagicList runs.
	/// </summary>
	private int unit_id = -1;

	private Color mHPColor;

	private ColorChanger colorChanger;

	private ACTION_LIST_E[] magicList;

	/// <summary>
	/// Decides whether rows holding NONE stay touchable. The no-touch subclass clears it.
	/// </summary>
	protected bool canTouchEmptyToolItem = true;

	public MagicSpellListPage()
	{
		this.colorChanger = new ColorChanger();
	}

	public void SetPlayerMagicList(int charIndex, ACTION_LIST_E[] orgBuf)
	{
		this.magicList = orgBuf;
		this.unit_id = GUIUtility.GetUnitIDByOrder(charIndex);
		this.mHPColor = GUIUtility.GetHPColor(this.unit_id);
	}

	public object GetPlayerMagicListData(int index)
	{
		return this.magicList[index];
	}

	public override bool SetListDataOne(ListDataOne orginalDat, AbstractGetSetListPage.GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		// The source value is unboxed as int and used as an ACTION_LIST_E spell id. item_no and
		// optValue both keep that id, and itemType keeps the effect type that later picks the
		// icon.
		ACTION_LIST_E aCTION_LIST_E = (ACTION_LIST_E)((int)getDat(getDatIndex));
		ACTION_DATA aCTION_DATA = btl_act.bactGetActionData(aCTION_LIST_E);
		ACTION_EFFECT_E effectType = aCTION_DATA.effectType;
		ListMagicSpellOne listMagicSpellOne = (ListMagicSpellOne)orginalDat;
		listMagicSpellOne.item_no = (int)aCTION_LIST_E;
		listMagicSpellOne.itemType = (int)effectType;
		listMagicSpellOne.optValue = (int)aCTION_LIST_E;
		listMagicSpellOne.optIndex = currentIndex;
		int usedMP = aCTION_DATA.usedMP;
		// adjustUsedMP holds the unit's adjusted cost, and useable comes from a separate MP check
		// for the same unit.
		listMagicSpellOne.adjustUsedMP = dq_main.SaveData.UserData.GetUseMp(this.unit_id, usedMP, 1, -1);
		listMagicSpellOne.useable = MagicSpellUtility.CheckUseActionMP(this.unit_id, (int)aCTION_LIST_E);
		return true;
	}

	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		// Marks an empty slot with -1 ids and index and type 0.
		orginalDat.item_no = -1;
		orginalDat.itemType = 0;
		orginalDat.optValue = -1;
		orginalDat.optIndex = -1;
		return true;
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		bool result = false;
		if (listItemTag == null)
		{
			return result;
		}
		UILabel uILabel = listItemTag.textList[0];
		UISprite uISprite = listItemTag.spriteList[0];
		ListMagicSpellOne listMagicSpellOne = null;
		if (dat != null)
		{
			listMagicSpellOne = (dat.GetData(dataIndex) as ListMagicSpellOne);
		}
		if (listMagicSpellOne != null)
		{
			setArea.listItemsOpt[dataIndex] = listMagicSpellOne.item_no;
			setArea.listItemsIndex[dataIndex] = listMagicSpellOne.optIndex;
			ACTION_LIST_E item_no = (ACTION_LIST_E)listMagicSpellOne.item_no;
			if (item_no != ACTION_LIST_E.NONE)
			{
				uILabel.text = MsgUtility.GetMagicName(item_no);
				uISprite.spriteName = MagicSpellUtility.GetIconName((ACTION_EFFECT_E)listMagicSpellOne.itemType);
				uISprite.enabled = true;
				this.SetNGUIWidgetColor(uILabel, this.mHPColor);
				this.SetNGUIWidgetColor(uISprite, this.mHPColor);
				// Unusable spells are darkened only when the member shows the default HP color, so
				// other HP tints are left unchanged.
				if (!listMagicSpellOne.useable && this.mHPColor == NGUIGlobalSetting.COLOR_DEFAULT)
				{
					this.colorChanger.ChangeBrightness(uILabel, ColorChangerSettings.DEFAULT_DARKNESS_RATE, false);
					this.colorChanger.ChangeBrightness(uISprite, ColorChangerSettings.DEFAULT_DARKNESS_RATE, false);
				}
				// The flag passed to SetSeTwiceTap is true only for a usable spell whose member is
				// not shown in the dead color.
				bool ontwiceTapEnableFlag = listMagicSpellOne.useable && this.mHPColor != NGUIGlobalSetting.COLOR_DEAD;
				setArea.listItems[dataIndex].SetSeTwiceTap(ontwiceTapEnableFlag, SystemSeCall.SystemSeId.SY_OK, SystemSeCall.SystemSeId.SY_NG);
				setArea.ListItemEnable(dataIndex, true);
			}
			else
			{
				// A NONE row shows the none mark without an icon, and it is touchable only when
				// canTouchEmptyToolItem is set.
				uILabel.text = MsgUtility.MarkNone;
				uISprite.enabled = false;
				this.SetNGUIWidgetColor(uILabel, this.mHPColor);
				this.SetNGUIWidgetColor(uISprite, this.mHPColor);
				setArea.ListItemEnable(dataIndex, this.canTouchEmptyToolItem);
			}
			result = true;
		}
		else
		{
			// A slot with no data becomes a blank, disabled row, and the method still returns
			// true.
			uILabel.text = string.Empty;
			uISprite.enabled = false;
			this.SetNGUIWidgetColor(uILabel, this.mHPColor);
			this.SetNGUIWidgetColor(uISprite, this.mHPColor);
			setArea.ListItemEnable(dataIndex, false);
			result = true;
		}
		return result;
	}

	private void SetNGUIWidgetColor(UIWidget uiwidget, Color setcol)
	{
		uiwidget.color = setcol;
	}
}
