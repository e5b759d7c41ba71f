using UnityEngine;

/// <summary>
/// The field menu's command window (view Field/Menu/MenuCommand): a button a command (status,
/// skill points, equipment, spells, suspend, monster team, battle record, alchemy pot), each
/// starting its flow, with the party's tabs and the back and close buttons above. While the menu
/// is open it steps the command side (the old menu's keys) once a frame and passes the back and
/// close buttons to the menu; the flows send the command side their decisions through
/// SendBtnCmdOK2 and SendBtnCmdCancel2.
/// </summary>
public class FieldMenuCommand : GUIDelayWindow
{
	/// <summary>What a flow asks of the command side's key (written in its cursor): equip the piece chosen, or take the slot's off.</summary>
	public enum Sub
	{
		None = 0,
		Equip,
		Remove,
	}

	static FieldMenuCommand instance;

	public FieldStrength strength;
	public StrategySkillDivideUp skillDivideUp;
	public StrategyEquip strategyEquip;
	public FieldMagic magic;
	public FieldSuspend suspend;
	public TeamOrganization teamOrganization;
	public FieldTool tool;

	bool isOpen;
	bool isShown;

	public static FieldMenuCommand Get()
	{
		return instance;
	}

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	protected override void OnDestroyInner()
	{
		if (instance == this) {
			instance = null;
		}
		base.OnDestroyInner();
	}

	public bool IsOpen
	{
		get { return isOpen; }
	}

	/// <summary>The menu opens: the command window, the tabs and the buttons show, the command side waits on its main row.</summary>
	public void Open()
	{
		isOpen = true;
		isShown = false;
		Load();
		dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_main", true);
	}

	/// <summary>The menu closes.</summary>
	public void Close()
	{
		isOpen = false;
		if (IsCreateWindow) {
			MoveWindow(false);
		}
		FieldCharacterTab tab = FieldCharacterTab.Get();
		if (tab != null) {
			tab.backCloseBtn.MoveWindow(false);
			tab.characterTab.ChangeTabKind(false, false);
			tab.characterTab.MoveWindow(false);
		}
		if (CommonTitleBar.Get() != null) {
			CommonTitleBar.Get().GetBar().EnableCommonTitleBar(false);
		}
		dq_menu.GetMenuCtrlIF().Clear();
	}

	/// <summary>
	/// The last flow went back: the command window shows again. The command side's key is left as
	/// it is: a flow that moved it (the equipment screen) sends its own cancel after going back,
	/// which brings the command side to "k_fld_main"; the others never leave it.
	/// </summary>
	public void BringInBack()
	{
		if (IsCreateWindow) {
			MoveWindow(true);
		}
		if (CommonTitleBar.Get() != null) {
			CommonTitleBar.Get().GetBar().EnableCommonTitleBar(false);
		}
	}

	protected override void UpdateInner()
	{
		if (!isOpen) {
			return;
		}
		if (!isShown) {
			if (!IsLoaded) {
				return;
			}
			if (!IsCreateWindow) {
				CreateStart();
			}
			MoveWindow(true);
			FieldCharacterTab tab = FieldCharacterTab.Get();
			if (tab != null && tab.backCloseBtn.IsCreateWindow) {
				tab.backCloseBtn.MoveWindow(true);
				tab.characterTab.ChangeTabKind(false, false);
				tab.characterTab.MoveWindow(true);
			}
			isShown = true;
		}
		dq_menu.GetMenuCtrlIF().Step();
		CheckBackCloseButton();
	}

	/// <summary>The back or close button pressed goes to the menu (the buttons take presses again).</summary>
	void CheckBackCloseButton()
	{
		FieldCharacterTab tab = FieldCharacterTab.Get();
		if (tab == null || !tab.backCloseBtn.IsCreateWindow) {
			return;
		}
		nameShop.ePressCmnBtn press = tab.backCloseBtn.PressBtn;
		if (press == nameShop.ePressCmnBtn.None) {
			return;
		}
		tab.backCloseBtn.MoveWindow(true);
		if (press == nameShop.ePressCmnBtn.Back) {
			FieldGUIManager.GUIMenu.CallBackButton();
		}
		else if (press == nameShop.ePressCmnBtn.Close) {
			FieldGUIManager.GUIMenu.CallCloseButton();
		}
	}

	/// <summary>A decision for the command side's key now active.</summary>
	public void SendBtnCmdOK2()
	{
		dq_menu.GetMenuCtrlIF().SendOK();
	}

	/// <summary>
	/// Slides the command window in (its view shown first) or out (its view hidden once the slide
	/// has ended), so a hidden command window takes no presses.
	/// </summary>
	public override void MoveWindow(bool sw)
	{
		if (windowInstance == null || windowPrefabTag == null) {
			return;
		}
		if (sw) {
			windowInstance.SetActive(true);
		}
		SetPrefabTagTweenWhinished(0, gameObject, "SlideFinished");
		base.MoveWindow(sw);
	}

	/// <summary>The end of a slide: after a slide out the view is hidden.</summary>
	void SlideFinished(UITweener tween)
	{
		if (windowInstance != null && tween.direction == AnimationOrTween.Direction.Reverse) {
			windowInstance.SetActive(false);
		}
	}

	/// <summary>A cancel for the command side's key now active.</summary>
	public void SendBtnCmdCancel2()
	{
		dq_menu.GetMenuCtrlIF().SendCancel();
	}

	void StartFlow(StateFlowBase flow)
	{
		if (!isShown || !FieldGUIManager.GUIMenu.GetTopStateFlowName().Equals(string.Empty)) {
			return;
		}
		MoveWindow(false);
		flow.enableState = true;
		flow.StartMenu();
	}

	void PressStrength()
	{
		StartFlow(strength);
	}

	void PressSkill()
	{
		StartFlow(skillDivideUp);
	}

	void PressEquip()
	{
		StartFlow(strategyEquip);
	}

	void PressSpell()
	{
		StartFlow(magic);
	}

	void PressSuspend()
	{
		StartFlow(suspend);
	}

	void PressTeam()
	{
		StartFlow(teamOrganization);
	}

	void PressItem()
	{
		StartFlow(tool);
	}

	/// <summary>The battle record's screen is made when it opens (its flow is on the view's root).</summary>
	void PressRecord()
	{
		GameObject go = CreateSubMenu("NGUI/Field/RecordOfBattle/RecordOfBattleUI");
		if (go != null) {
			StartFlow(go.GetComponent<FieldRecordOfBattle>());
		}
	}

	/// <summary>The alchemy pot's screen is made when it opens (its flow is on the view's root).</summary>
	void PressAlchemy()
	{
		GameObject go = CreateSubMenu("NGUI/Renkin/AlchemyPotUI");
		if (go != null) {
			StartFlow(go.GetComponent<FieldAlchemyPot>());
		}
	}

	/// <summary>Makes a screen from its resident view when a flow may start (as StartFlow asks); null when not.</summary>
	GameObject CreateSubMenu(string path)
	{
		if (!isShown || !FieldGUIManager.GUIMenu.GetTopStateFlowName().Equals(string.Empty)) {
			return null;
		}
		GameObject prefab = NGUIResource.Instance.GetPrefabResource(path);
		GameObject go = (GameObject)Instantiate(prefab);
		go.name = prefab.name;
		return go;
	}
}
