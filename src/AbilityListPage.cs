/*
 * Builds a member's skill list for the paged list machinery. SetPlayerAbilityList stores the
 * action ids, the party order and the unit id. SetListDataOne turns each id into a row holding its
 * effect type, its MP cost for that unit and whether the unit can pay it.
 * SetUIRadioButtonFromListDataOne then draws a row as the skill's name and skill-line icon, dimmed
 * when it can't be used.
 */
using UnityEngine;

/// <summary>
/// The list of a member's skills: a row a skill, with its name, the icon of its skill line, and
/// dimmed when the member lacks the MP; empty rows take no touch.
/// </summary>
public class AbilityListPage : AbstractGetSetListPage
{
	private int partyOrder = -1;
	private int unit_id = -1;
	private ACTION_LIST_E[] abilityList;
	private ColorChanger colorChanger = new ColorChanger();

	public void SetPlayerAbilityList(int charIndex, ACTION_LIST_E[] orgBuf)
	{
		abilityList = orgBuf;
		partyOrder = charIndex;
		// Call this before the list is filled: SetListDataOne's MP figures use unit_id, which
		// stays -1 until then.
		unit_id = GUIUtility3.GetUnitIDByOrder(charIndex);
	}

	public object GetPlayerAbilityListData(int index)
	{
		return abilityList[index];
	}

	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		ACTION_LIST_E id = (ACTION_LIST_E)getDat(getDatIndex);
		ACTION_DATA data = btl_act.bactGetActionData(id);
		ListAbilityOne one = (ListAbilityOne)orginalDat;
		one.item_no = (int)id;
		// An id with no table entry still makes a row, with type 0 and cost 0; its useable flag
		// then comes from the MP check alone.
		one.itemType = (data != null) ? (int)data.effectType : 0;
		one.optValue = (int)id;
		one.optIndex = currentIndex;
		one.adjustUsedMP = (data != null) ? MagicSpellUtility.GetUseMp(unit_id, data.usedMP) : 0;
		one.useable = MagicSpellUtility.CheckUseActionMP(unit_id, (int)id);
		return true;
	}

	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		orginalDat.Init();
		orginalDat.item_no = (int)ACTION_LIST_E.NONE;
		return true;
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		if (listItemTag == null) {
			return false;
		}
		UILabel label = listItemTag.textList[0];
		UISprite icon = listItemTag.spriteList[0];
		ListAbilityOne one = (dat != null) ? dat.GetData(dataIndex) as ListAbilityOne : null;
		// Rows from SetListDataNone carry NONE, so they fall to the else branch like rows of a
		// missing page.
		if (one != null && one.item_no != (int)ACTION_LIST_E.NONE) {
			ACTION_LIST_E id = (ACTION_LIST_E)one.item_no;
			setArea.listItemsOpt[dataIndex] = one.item_no;
			setArea.listItemsIndex[dataIndex] = one.optIndex;
			label.text = MsgUtility.GetAbilityName(id);
			icon.spriteName = SkillUtility.GetIconName(SkillUtility.GetSkillIndexForUseAbility(partyOrder, id));
			icon.enabled = true;
			if (!one.useable) {
				colorChanger.ChangeBrightness(label, ColorChangerSettings.DEFAULT_DARKNESS_RATE, false);
				colorChanger.ChangeBrightness(icon, ColorChangerSettings.DEFAULT_DARKNESS_RATE, false);
			}
			setArea.listItems[dataIndex].SetSeTwiceTap(one.useable, SystemSeCall.SystemSeId.SY_OK, SystemSeCall.SystemSeId.SY_NG);
			setArea.ListItemEnable(dataIndex, true);
		}
		else {
			// A none row shows the none mark, while a null page (one is null) leaves the label
			// empty.
			label.text = (one != null) ? MsgUtility.MarkNone : string.Empty;
			icon.enabled = false;
			setArea.ListItemEnable(dataIndex, false);
		}
		return true;
	}
}
