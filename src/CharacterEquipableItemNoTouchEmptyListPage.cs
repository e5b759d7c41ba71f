using UnityEngine;

/// <summary>
/// The list of a member's pieces for a slot: the tool list's rows, with empty rows taking no
/// touch and a piece the member cannot wear dimmed and taking no touch either (one instance
/// serves a window's pages, so it keeps the rows' own colours).
/// </summary>
public class CharacterEquipableItemNoTouchEmptyListPage : ToolItemNoTouchEmptyListPage
{
	private int unit_id = -1;
	private ColorChanger colorChanger = new ColorChanger();

	/// <summary>The member (party place) whose wear the rows show.</summary>
	public void SetEquipChara(int charIndex)
	{
		unit_id = GUIUtility3.GetUnitIDByOrder(charIndex);
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		bool ret = base.SetUIRadioButtonFromListDataOne(setArea, listItemTag, dat, dataIndex);
		ListItemOne one = (dat != null) ? dat.GetData(dataIndex) as ListItemOne : null;
		if (listItemTag == null) {
			return ret;
		}
		bool cannotWear = one != null && one.item_no > 0 && unit_id >= 0 && itemdata.CheckEquipItemChara(one.item_no, unit_id) == 0;
		// The same row shows other pieces on other pages, so its colour is set either way.
		float rate = cannotWear ? ColorChangerSettings.DEFAULT_DARKNESS_RATE : 1f;
		colorChanger.ChangeBrightness(listItemTag.textList[0], rate, false);
		colorChanger.ChangeBrightness(listItemTag.spriteList[0], rate, false);
		if (cannotWear) {
			setArea.ListItemEnable(dataIndex, false);
		}
		return ret;
	}
}
