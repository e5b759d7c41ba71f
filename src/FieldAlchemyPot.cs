using UnityEngine;

/// <summary>
/// The alchemy pot's side of the field menu (on the root of the pot's view, with AlchemyPotUI):
/// it takes the common back and close buttons (the menu's, through the GUI manager, and the pot's
/// own back/close window) into PressBtn for the pot's controllers, and when the pot's screen ends
/// it leaves to where the screen's exit says. StartMenu opens the pot from the field menu.
/// </summary>
public class FieldAlchemyPot : StateFieldFlowBase<FieldAlchemyPot, FieldAlchemyPotStatus>
{
	private PressCommonButton pressBtn = PressCommonButton.None;

	/// <summary>True while the pot was opened from the field menu (StartMenu).</summary>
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

	/// <summary>Opens the pot from the field menu: the menu's back and close buttons come here.</summary>
	public override void StartMenu()
	{
		AlchemyPotUI.SetAlchemyPotUIEntrance(AlchemyPotUIEntrance.FieldTopMenu);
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
	/// The pot's screen has ended: from the field menu, exit Field closes the whole menu and exit
	/// FieldTopMenu goes back to the menu; opened from the field, the field simply goes on.
	/// </summary>
	public void Exit(AlchemyPotUIExit exit)
	{
		if (!isStartFromMenu) {
			return;
		}
		isStartFromMenu = false;
		if (!FieldGUIMenu.IsOpen) {
			// The menu's own close has already ended every flow and the menu.
			return;
		}
		if (exit == AlchemyPotUIExit.Field) {
			End();
			FieldGUIManager.GUIMenu.EventCloseDelegate();
		}
		else {
			FieldGUIManager.GUIMenu.BackStateFlow();
		}
	}
}
