using UnityEngine;

/// <summary>
/// The field menu's spell screen: a member's field spells (FieldMagicTopWindow), chosen by the
/// member's tab. A spell on one member asks on whom (the window's member buttons), then is cast:
/// the caster pays its MP and the target's HP rises by what the spell heals. The teleport spell
/// lists the places the save has been to (FieldRulaWindow); one chosen is booked for the field
/// and the menu closes.
/// </summary>
public class FieldMagic : StateFieldFlowBase<FieldMagic, FieldMagicStatus>
{
	/// <summary>Common messages of the cast (tags: string0 caster, string1 spell or target, value0 amount).</summary>
	private const int MSG_CAST = 61760;
	private const int MSG_HEAL_HP = 61761;
	private const int MSG_HEAL_MP = 61762;
	private const int MSG_NO_EFFECT = 61763;
	private const int MSG_NO_MP = 61764;
	private const int MSG_NO_DESTINATION = 61765;

	public FieldMagicTopWindow topWindow;
	public FieldRulaWindow rulaWindow;

	/// <summary>The member (party place) whose spells are shown.</summary>
	public int selectedTab;
	/// <summary>The member casting and the spell cast.</summary>
	public int playerUsingMagic;
	public ACTION_LIST_E useMagicId;

	void Awake()
	{
		InitInstance(this);
	}

	public override void StartMenu()
	{
		FieldGUIManager.GUIMenu.SetStateFlow(GetType().FullName, this, new BackMethod(BackButton), new CloseMethod(CloseButton), new BringBackMethod(BringInBack));
		Begin();
	}

	public override void Begin()
	{
		base.Begin();
		LockInputFieldFlow();
		topWindow.Load();
		oldStatus = FieldMagicStatus.Idling;
		currentStatus = FieldMagicStatus.Init;
		updateStatus = true;
		EnableUIPanel(true);
	}

	protected override void UpdateStatus()
	{
		switch (currentStatus) {
		case FieldMagicStatus.Init:
			if (!topWindow.IsLoaded) {
				return;
			}
			if (!topWindow.IsCreateWindow) {
				topWindow.CreateStart();
			}
			selectedTab = 0;
			FieldCharacterTab.Get().characterTab.ChangeTabKind(false, true);
			FieldCharacterTab.Get().characterTab.Selected(selectedTab);
			SetNextStatus(FieldMagicStatus.Begin);
			break;

		case FieldMagicStatus.Begin:
			if (topWindow.IsCreateWindow) {
				topWindow.Init();
				topWindow.SettingItemPanelDefault();
				topWindow.MoveWindow(true);
				FieldCharacterTab.Get().characterTab.InputEnabled(true);
				FieldCharacterTab.Get().characterTab.SetTapCharacterTabDelegate(TapCharacterTab);
				CommonTitleBar.Get().GetBar().EnableCommonTitleBar(true);
				CommonTitleBar.Get().GetBar().SetCommonTitleBarText(61021);
				UnlockInputFieldFlow();
				SetNextStatus(FieldMagicStatus.WaitCommand);
			}
			break;

		case FieldMagicStatus.RulaLoad:
			if (!rulaWindow.IsLoaded) {
				return;
			}
			if (!rulaWindow.IsCreateWindow) {
				rulaWindow.CreateStart();
			}
			rulaWindow.Init();
			rulaWindow.MoveWindow(true);
			SetNextStatus(FieldMagicStatus.RulaSelect);
			break;

		case FieldMagicStatus.CastMessage:
			if (MessageWindowUtility.IsWindowClosed()) {
				topWindow.ChangeList(selectedTab);
				SetNextStatus(FieldMagicStatus.WaitCommand);
			}
			break;
		}
		ChangeNextStatus();
	}

	/// <summary>A spell row was touched: the member tabs wait while the spell is looked at.</summary>
	public void SettingActiveListTouch()
	{
		topWindow.ShowDescriptionWindow(true);
	}

	private void TapCharacterTab(UIRadioButton obj)
	{
		if (currentStatus != FieldMagicStatus.WaitCommand) {
			return;
		}
		selectedTab = obj.Data;
		if (GUIUtility3.IsPlayerIndex(selectedTab)) {
			topWindow.ChangeList(selectedTab);
		}
	}

	/// <summary>Use was pressed on a spell (topWindow sends it): its target is asked, or it is cast on the party.</summary>
	private void ToUseMagic()
	{
		if (currentStatus != FieldMagicStatus.WaitCommand) {
			return;
		}
		ACTION_DATA data = btl_act.bactGetActionData(useMagicId);
		if (data == null) {
			return;
		}
		if (useMagicId == ACTION_LIST_E.ACTION_LURA) {
			if (fldcmd_tactics.check_rula_ability((int)useMagicId, 0) == 0) {
				OpenMessage(MSG_NO_DESTINATION);
				return;
			}
			rulaWindow.Load();
			topWindow.MoveWindow(false);
			SetNextStatus(FieldMagicStatus.RulaLoad);
			return;
		}
		if (data.range == TARGET_RANGE.ONE) {
			topWindow.ShowWho(true);
			SetNextStatus(FieldMagicStatus.TargetSelect);
			return;
		}
		CastOnParty(data);
	}

	/// <summary>A member was picked (twice) as the spell's target (topWindow's member buttons send it).</summary>
	private void ToUseMagicWithSide(int target)
	{
		if (currentStatus != FieldMagicStatus.TargetSelect) {
			return;
		}
		topWindow.ShowWho(false);
		ACTION_DATA data = btl_act.bactGetActionData(useMagicId);
		int caster = GUIUtility3.GetUnitIDByOrder(playerUsingMagic);
		if (!PayMp(caster, data)) {
			return;
		}
		string text = MakeCastText(caster);
		text += "\n" + Cast(data, GUIUtility3.GetUnitIDByOrder(target));
		ShowCastResult(text);
	}

	/// <summary>A spell on the whole party: every member standing is its target.</summary>
	private void CastOnParty(ACTION_DATA data)
	{
		int caster = GUIUtility3.GetUnitIDByOrder(playerUsingMagic);
		if (!PayMp(caster, data)) {
			return;
		}
		string text = MakeCastText(caster);
		for (int order = 0; order < CUserData.PARTY_NUM; order++) {
			if (GUIUtility3.IsPlayerIndex(order) && !GUIUtility3.IsPlayerIndexDead(order)) {
				text += "\n" + Cast(data, GUIUtility3.GetUnitIDByOrder(order));
			}
		}
		ShowCastResult(text);
	}

	/// <summary>The caster pays the spell's MP; false (and the message) when it has too little.</summary>
	private bool PayMp(int caster, ACTION_DATA data)
	{
		CUserData user = dq_main.SaveData.UserData;
		int cost = MagicSpellUtility.GetUseMp(caster, data.usedMP);
		int mp = user.GetMp(caster, GETUSER_PARAM.GETUSER_PARAM_NOW);
		if (cost > mp) {
			OpenMessage(MSG_NO_MP);
			return false;
		}
		DQ_PERSON_STATUS_PARAM param = user.GetUnitParamCharaID(caster);
		param.SetMp(mp - cost, user.GetMpMaxDiff(caster));
		UIDebug.Log("field spell: " + useMagicId + " by unit " + caster + ", MP " + mp + " -> " + param.GetMp());
		return true;
	}

	private string MakeCastText(int caster)
	{
		return MakeText(MSG_CAST, dq_main.SaveData.UserData.GetName(caster), MsgUtility.GetMagicName(useMagicId), 0);
	}

	/// <summary>What the spell does to one member (heal HP: a roll between its low and high, or all for a full heal; heal MP likewise); the line that tells it.</summary>
	private string Cast(ACTION_DATA data, int target)
	{
		CUserData user = dq_main.SaveData.UserData;
		string name = user.GetName(target);
		int low = data.general_parameter[0];
		int high = data.general_parameter[1];
		switch (data.effectType) {
		case ACTION_EFFECT_E.KAIFUKU:
		case ACTION_EFFECT_E.ZENKAIFUKU: {
			int hp = user.GetHp(target, GETUSER_PARAM.GETUSER_PARAM_NOW);
			int lost = user.GetHp(target, GETUSER_PARAM.GETUSER_PARAM_MAX) - hp;
			int value = (data.effectType == ACTION_EFFECT_E.ZENKAIFUKU) ? lost : System.Math.Min(Random.Range(low, high + 1), lost);
			if (hp <= 0 || value <= 0) {
				return MakeText(MSG_NO_EFFECT, name, string.Empty, 0);
			}
			user.AddHp(target, value);
			UIDebug.Log("field spell: unit " + target + " HP " + hp + " -> " + user.GetHp(target, GETUSER_PARAM.GETUSER_PARAM_NOW));
			return MakeText(MSG_HEAL_HP, name, string.Empty, value);
		}
		case ACTION_EFFECT_E.MP_ADD: {
			int mp = user.GetMp(target, GETUSER_PARAM.GETUSER_PARAM_NOW);
			int value = System.Math.Min(Random.Range(low, high + 1), user.GetMp(target, GETUSER_PARAM.GETUSER_PARAM_MAX) - mp);
			if (value <= 0) {
				return MakeText(MSG_NO_EFFECT, name, string.Empty, 0);
			}
			DQ_PERSON_STATUS_PARAM param = user.GetUnitParamCharaID(target);
			param.SetMp(mp + value, user.GetMpMaxDiff(target));
			return MakeText(MSG_HEAL_MP, name, string.Empty, value);
		}
		}
		return MakeText(MSG_NO_EFFECT, name, string.Empty, 0);
	}

	/// <summary>A common message with its tags filled (string0, string1, value0).</summary>
	private static string MakeText(int msgId, string str0, string str1, int value0)
	{
		TempMessageControl tmp = new TempMessageControl();
		CMessage mes = new CMessage(tmp);
		mes.SetBuff(MessageManager.GetCommonMsg());
		mes.SetStr(0, str0);
		mes.SetStr(1, str1);
		mes.SetValue(0, value0, 0);
		mes.MakeMesWin(msgId);
		return tmp.Text[0];
	}

	// The message window takes the touch that closes it, so input stays unlocked while it shows;
	// the flow itself waits (CastMessage) and takes no presses meanwhile.
	private void OpenMessage(int msgId)
	{
		MessageWindowUtility.Open(msgId, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, true);
		SetNextStatus(FieldMagicStatus.CastMessage);
	}

	private void ShowCastResult(string text)
	{
		MessageWindowUtility.Open(text, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, true);
		if (DrawTriggerManager.Get() != null) {
			DrawTriggerManager.Get().CallEventImmediate(DrawTrg.Type.CharStatus, 0, 0);
		}
		SetNextStatus(FieldMagicStatus.CastMessage);
	}

	/// <summary>A destination was chosen: the caster pays the MP, the teleport is booked for the field and the menu closes.</summary>
	public void ToRulaJump(int map_no)
	{
		if (currentStatus != FieldMagicStatus.RulaSelect) {
			return;
		}
		ACTION_DATA data = btl_act.bactGetActionData(useMagicId);
		int caster = GUIUtility3.GetUnitIDByOrder(playerUsingMagic);
		rulaWindow.MoveWindow(false);
		if (!PayMp(caster, data)) {
			return;
		}
		fldcmd_tactics._rula_jump_no = fldcmd_tactics.GetRulaJumpNo(map_no);
		int code;
		dq_evboot.CheckRoolaBoot(mloop.GetMainScene(), DQ_CMDENDACT.DQ_CMDENDACT_RULA, fldcmd_tactics._rula_jump_no, true, out code);
		UIDebug.Log("field spell: teleport to map " + map_no + " (" + MagicSpellUtility.GetRulaMapTitle(map_no) + "), code " + code);
		FieldGUIManager.GUIMenu.CallCloseButton();
	}

	public override void BackButton()
	{
		switch (currentStatus) {
		case FieldMagicStatus.WaitCommand:
			topWindow.MoveWindowAndDestroy();
			FieldCharacterTab.Get().characterTab.SetTapCharacterTabDelegate(null);
			FieldCharacterTab.Get().characterTab.ChangeTabKind(false, false);
			SetNextStatus(FieldMagicStatus.End);
			FieldGUIManager.GUIMenu.BackStateFlow();
			break;
		case FieldMagicStatus.TargetSelect:
			topWindow.ShowWho(false);
			SetNextStatus(FieldMagicStatus.WaitCommand);
			break;
		case FieldMagicStatus.RulaSelect:
			rulaWindow.MoveWindowAndDestroy();
			topWindow.MoveWindow(true);
			SetNextStatus(FieldMagicStatus.WaitCommand);
			break;
		}
	}

	protected override void Quit()
	{
		if (topWindow.IsCreateWindow) {
			topWindow.MoveWindowAndDestroy();
		}
		if (rulaWindow.IsCreateWindow) {
			rulaWindow.MoveWindowAndDestroy();
		}
		FieldCharacterTab.Get().characterTab.SetTapCharacterTabDelegate(null);
		FieldCharacterTab.Get().characterTab.ChangeTabKind(false, false);
	}

	public override void BringInBack(int type)
	{
		topWindow.MoveWindow(true);
	}
}
