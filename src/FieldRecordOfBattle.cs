using UnityEngine;

/// <summary>
/// The battle record's side of the field menu (on the root of the record's view, with
/// RecordOfBattleUI): it takes the common back and close buttons (the menu's, through the GUI
/// manager, and the record's own back/close window) into PressBtn for the record's windows, and
/// when the record's screen ends it goes back to the field menu or closes it. StartMenu opens the
/// record from the field menu.
/// </summary>
public class FieldRecordOfBattle : StateFieldFlowBase<FieldRecordOfBattle, FieldRecordOfBattleStatus>
{
	private PressCommonButton pressBtn = PressCommonButton.None;

	/// <summary>True while the record was opened from the field menu (StartMenu).</summary>
	private bool isStartFromMenu;

	public PressCommonButton PressBtn
	{
		get { return pressBtn; }
		set { pressBtn = value; }
	}

	void Awake()
	{
		base.InitInstance(this);
	}

	/// <summary>Opens the record from the field menu: the menu's back and close buttons come here.</summary>
	public override void StartMenu()
	{
		FieldGUIManager.GUIMenu.SetStateFlow(
			this.GetType().FullName, this,
			new BackMethod(BackButton), new CloseMethod(CloseButton), new BringBackMethod(BringInBack));
		isStartFromMenu = true;
		Begin();
	}

	public override void Begin()
	{
		base.Begin();
		pressBtn = PressCommonButton.None;
	}

	public override void BackButton()
	{
		pressBtn = PressCommonButton.Back;
	}

	public override void CloseButton()
	{
		pressBtn = PressCommonButton.Close;
	}

	/// <summary>
	/// The record's screen has ended: from the field menu, close ends the whole menu and back goes
	/// back to the menu; opened by itself, nothing more is done.
	/// </summary>
	public void Exit(bool isClose)
	{
		if (!isStartFromMenu) {
			return;
		}
		isStartFromMenu = false;
		if (!FieldGUIMenu.IsOpen) {
			// The menu's own close has already ended every flow and the menu.
			return;
		}
		if (isClose) {
			End();
			FieldGUIManager.GUIMenu.EventCloseDelegate();
		}
		else {
			FieldGUIManager.GUIMenu.BackStateFlow();
		}
	}
}
