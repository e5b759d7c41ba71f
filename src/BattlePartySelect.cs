using UnityEngine;

/// <summary>
/// The party select of ListAndCharaSelectWindow (its Child05CharSel part): who the item, spell or
/// skill is used on. Each member's picture is a button of the CharPict radio list (one a unit, in
/// unit order, each with its own invoke: InvokeEight .. InvokeKukulu), placed at the face position
/// of the member's party place, with the member's name, HP and MP beside it. A member whose button
/// is off (SetCharSelWindowIconEnabled) takes no touch. Touching a member chooses it; touching it
/// again decides it: the result takes the member (group HEROES, its party place) and the method
/// set by SetDecidePartyMemberMethod is told.
/// </summary>
public class BattlePartySelect : MonoBehaviour
{
	// Common messages: the question, and the member's HP and MP (<value0> now, <value1> at most).
	const int MSG_WHO	= 62110;
	const int MSG_HP	= 62115;
	const int MSG_MP	= 62114;

	public ListAndCharaSelectWindow listAndChara;

	PrefabChildTag windowTag;
	PrefabChildTag charTag;
	BattleListResult result = new BattleListResult();
	UIAreaItemPanelRadioButton charPict;
	bool[] iconEnabled = new bool[CUserData.PARTY_NUM];
	ColorChanger[] colorChanger = new ColorChanger[CUserData.UNIT_NUM];
	DecideTargetPartyCharacter decideMethod;
	/// <summary>The party place of the member chosen, -1 for none.</summary>
	int selectOrder = -1;
	bool isShow;

	/// <summary>Takes the window's parts; every member's button is on, and none takes a touch until shown.</summary>
	public void Init(PrefabChildTag windowPrefabTag, PrefabChildTag[] childTags, BattleListResult result)
	{
		windowTag = windowPrefabTag;
		charTag = childTags[(int)ListAndCharaSelectWindow.ListIndex.Child05CharSel];
		this.result = result;
		charPict = windowPrefabTag.areaItemPanelList[(int)ListAndCharaSelectWindow.ListIndex.AreaItem05CharPict];
		charPict.CreateListItemsOpt();
		// A touch plays the member button's own invoke; a second touch decides.
		charPict.activeScriptWithMethodToInvoke = null;
		charPict.twiceTapScriptWithMethodToInvoke = this;
		charPict.twiceTapMethodToInvoke = "DecideMember";
		UIButtonInvoke.SetInvokeParameter(charTag.setInvokeList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.InvokeEight], this, "SelectEight");
		UIButtonInvoke.SetInvokeParameter(charTag.setInvokeList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.InvokeYangus], this, "SelectYangus");
		UIButtonInvoke.SetInvokeParameter(charTag.setInvokeList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.InvokeJessica], this, "SelectJessica");
		UIButtonInvoke.SetInvokeParameter(charTag.setInvokeList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.InvokeKukulu], this, "SelectKukulu");
		for (int i = 0; i < iconEnabled.Length; i++) {
			iconEnabled[i] = true;
		}
		for (int i = 0; i < colorChanger.Length; i++) {
			colorChanger[i] = new ColorChanger();
		}
		ShowMembers(false);
	}

	public void SetDecidePartyMemberMethod(DecideTargetPartyCharacter d)
	{
		decideMethod = d;
	}

	/// <summary>Whether the member at party place order can be chosen (its button bright and touchable).</summary>
	public void SetCharSelWindowIconEnabled(int order, bool enable)
	{
		if (order < 0 || iconEnabled.Length <= order) {
			return;
		}
		iconEnabled[order] = enable;
		if (isShow) {
			ShowMembers(true);
		}
	}

	/// <summary>The name (and icon) of what is being used, over the members.</summary>
	public void SetActionName(string name, string iconName)
	{
		charTag.textList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.ActionNameLabel].text = name;
		UISprite icon = charTag.spriteList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.SpriteItemIcon];
		icon.spriteName = iconName;
		icon.enabled = !string.IsNullOrEmpty(iconName);
	}

	/// <summary>The party select slides in (the members shown, none chosen) or out (no member takes a touch).</summary>
	public void MoveWindow(bool forward)
	{
		isShow = forward;
		TweenPlayBase play = windowTag.tweenSpecialPlayList[(int)ListAndCharaSelectWindow.ListIndex.TweenSPPartySelect];
		if (forward) {
			play.PlayForward();
		}
		else {
			play.PlayReverse();
		}
		selectOrder = -1;
		charPict.ResetNowTouchButtonFromOutside();
		charPict.ResetAlreadyTwiceTaped();
		UILabel who = charTag.textList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.WhoLabel];
		if (forward) {
			LabelMsgDic.SetText(who, MSG_WHO);
		}
		else {
			who.text = string.Empty;
			SetActionName(string.Empty, string.Empty);
		}
		ShowMembers(forward);
	}

	/// <summary>The party place of a unit, -1 when it is not in the party.</summary>
	static int GetOrderOfUnit(int unit_id)
	{
		for (int order = 0; order < CUserData.PARTY_NUM; order++) {
			if (GUIUtility3.GetUnitIDByOrder(order) == unit_id) {
				return order;
			}
		}
		return -1;
	}

	/// <summary>
	/// The members' labels by party place, and each unit's button at its member's face position:
	/// shown and touchable (when its place is on) only while the party select is shown.
	/// </summary>
	void ShowMembers(bool show)
	{
		CUserData user = dq_main.SaveData.UserData;
		for (int order = 0; order < CUserData.PARTY_NUM; order++) {
			UILabel name = charTag.textList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.Name1Label + order];
			UILabel hp = charTag.textList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.Hp1Label + order];
			UILabel mp = charTag.textList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.Point1Label + order];
			if (!show || !GUIUtility3.IsPlayerIndex(order)) {
				name.text = string.Empty;
				hp.text = string.Empty;
				mp.text = string.Empty;
				continue;
			}
			int unit_id = GUIUtility3.GetUnitIDByOrder(order);
			name.text = user.GetName(unit_id);
			SetPointText(hp, MSG_HP, user.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW), user.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_MAX));
			SetPointText(mp, MSG_MP, user.GetMp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW), user.GetMp(unit_id, GETUSER_PARAM.GETUSER_PARAM_MAX));
			name.color = GUIUtility3.GetHPColor(unit_id);
		}
		for (int unit_id = 0; unit_id < charPict.listItems.Length && unit_id < CUserData.UNIT_NUM; unit_id++) {
			UIRadioButton button = charPict.listItems[unit_id];
			int order = GetOrderOfUnit(unit_id);
			bool active = show && order >= 0;
			bool enable = active && iconEnabled[order];
			if (active) {
				button.transform.localPosition = charTag.positionList[(int)ListAndCharaSelectWindow.Child05CharSelIndex.PosFace1 + order].localPosition;
			}
			button.gameObject.SetActive(active);
			charPict.ListItemEnable(unit_id, enable);
			if (enable) {
				colorChanger[unit_id].Revert();
			}
			else {
				colorChanger[unit_id].ChangeBrightness(button.GetComponentsInChildren<UIWidget>(true), ColorChangerSettings.DEFAULT_DARKNESS_RATE);
			}
		}
	}

	void SetPointText(UILabel label, int msgNo, int now, int max)
	{
		CMessage message = LabelMsgDic.GetMessage(label);
		message.SetValue(0, now, 0);
		message.SetValue(1, max, 0);
		LabelMsgDic.SetText(label, msgNo);
	}

	//-------------------------------------------------------------- touches
	void SelectEight()
	{
		SelectUnit((int)CUserData.UNIT_ID_NO.UNIT_ID_0);
	}

	void SelectYangus()
	{
		SelectUnit((int)CUserData.UNIT_ID_NO.UNIT_ID_1);
	}

	void SelectJessica()
	{
		SelectUnit((int)CUserData.UNIT_ID_NO.UNIT_ID_2);
	}

	void SelectKukulu()
	{
		SelectUnit((int)CUserData.UNIT_ID_NO.UNIT_ID_3);
	}

	/// <summary>A member's button: it is chosen, or decided when it was chosen already.</summary>
	void SelectUnit(int unit_id)
	{
		int order = GetOrderOfUnit(unit_id);
		if (!isShow || order < 0 || !iconEnabled[order]) {
			return;
		}
		if (order == selectOrder) {
			Decide();
			return;
		}
		selectOrder = order;
		if (charPict.nowTouchButton != charPict.listItems[unit_id]) {
			charPict.SetNowTouchButtonFromOutside(unit_id);
		}
		BattleDebug.Log(string.Format("party select: {0} (party place {1})", dq_main.SaveData.UserData.GetName(unit_id), order));
	}

	/// <summary>The member chosen was touched again.</summary>
	void DecideMember()
	{
		if (isShow && selectOrder >= 0) {
			Decide();
		}
	}

	void Decide()
	{
		result.TargetGroupId = GROUP_ID.HEROES;
		result.TargetGroupListId = (short)selectOrder;
		result.IsDecide = true;
		BattleDebug.Log(string.Format("party select: party place {0} decided", selectOrder));
		if (decideMethod != null) {
			decideMethod();
		}
	}
}
