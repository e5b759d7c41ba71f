using UnityEngine;

/// <summary>
/// The alchemy pot's screen (view NGUI/Renkin/AlchemyPotUI, with FieldAlchemyPot on the same
/// root). It loads its windows, then runs the top menu through CtrlAlchemyPotTop: free alchemy
/// shows the bag's items (AlchemyPotFreeWindow), recipe alchemy the recipes (AlchemyPotRecipeWindow);
/// back returns to the top menu, and back or close there ends the screen, which leaves to where
/// the exit says (set from the entrance the screen was opened by).
/// </summary>
public class AlchemyPotUI : StateFlowBaseTemplate<AlchemyPotUI, nsAlchemyPot.eAlchemyPotUIStatus>
{
	public AlchemyPotTopWindow topWindow;
	public FieldBackCloseButtonWindow backCloseBtn;
	public AlchemyPotFreeWindow freeWindow;
	public AlchemyPotRecipeWindow recipeWindow;

	private static AlchemyPotUIEntrance alchemyPotUIEntrance = AlchemyPotUIEntrance.Field;
	private static AlchemyPotUIExit alchemyPotUIExit = AlchemyPotUIExit.Field;

	private CtrlAlchemyPotTop ctrlTop;

	public static AlchemyPotUIEntrance GetAlchemyPotUIEntrance()
	{
		return alchemyPotUIEntrance;
	}

	public static void SetAlchemyPotUIEntrance(AlchemyPotUIEntrance entrance)
	{
		alchemyPotUIEntrance = entrance;
	}

	public static AlchemyPotUIExit GetAlchemyPotUIExit()
	{
		return alchemyPotUIExit;
	}

	public static void SetAlchemyPotUIExit(AlchemyPotUIExit exit)
	{
		alchemyPotUIExit = exit;
	}

	void Awake()
	{
		InitInstance(this);
	}

	void Start()
	{
		currentStatus = nsAlchemyPot.eAlchemyPotUIStatus.Init;
		updateStatus = true;
	}

	protected override void UpdateStatus()
	{
		switch (currentStatus) {
		case nsAlchemyPot.eAlchemyPotUIStatus.Init:
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.Load);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.Load:
			topWindow.Load();
			backCloseBtn.Load();
			freeWindow.Load();
			recipeWindow.Load();
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.Create);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.Create:
			UpdateCreate();
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.Setup:
			// The windows' parts have started (their first frame); the sub menus wait hidden.
			freeWindow.windowInstance.SetActive(false);
			recipeWindow.windowInstance.SetActive(false);
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.InitTop);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.InitTop:
			FieldAlchemyPot.Get().PressBtn = PressCommonButton.None;
			ctrlTop.InitCommand();
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.UpdateTop);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.UpdateTop:
			UpdateTop();
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.LoadFreeAlchemy:
			ctrlTop.TermCommand();
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.InitFreeAlchemy);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.InitFreeAlchemy:
			FieldAlchemyPot.Get().PressBtn = PressCommonButton.None;
			freeWindow.Open();
			backCloseBtn.MoveWindow(true);
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.UpdateFreeAlchemy);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.UpdateFreeAlchemy:
			if (UpdateSubMenu()) {
				freeWindow.Close();
			}
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.LoadRecipeAlchemy:
			ctrlTop.TermCommand();
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.InitRecipeAlchemy);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.InitRecipeAlchemy:
			FieldAlchemyPot.Get().PressBtn = PressCommonButton.None;
			recipeWindow.Open();
			backCloseBtn.MoveWindow(true);
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.UpdateRecipeAlchemy);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.UpdateRecipeAlchemy:
			if (UpdateSubMenu()) {
				recipeWindow.Close();
			}
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.Close:
			if (oldStatus == nsAlchemyPot.eAlchemyPotUIStatus.UpdateTop) {
				ctrlTop.TermCommand();
			}
			else {
				backCloseBtn.MoveWindow(false);
			}
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.Term);
			break;
		case nsAlchemyPot.eAlchemyPotUIStatus.Term:
			UIDebug.Log("AlchemyPotUI: exit to " + alchemyPotUIExit);
			FieldAlchemyPot.Get().Exit(alchemyPotUIExit);
			alchemyPotUIEntrance = AlchemyPotUIEntrance.Field;
			alchemyPotUIExit = AlchemyPotUIExit.Field;
			updateStatus = false;
			Destroy(gameObject);
			break;
		}
		ChangeNextStatus();
	}

	/// <summary>Creates the windows once all have loaded; they run a frame before the top menu opens.</summary>
	private void UpdateCreate()
	{
		if (!topWindow.IsLoaded || !backCloseBtn.IsLoaded || !freeWindow.IsLoaded || !recipeWindow.IsLoaded) {
			return;
		}
		topWindow.CreateStart();
		backCloseBtn.CreateStart();
		freeWindow.CreateStart();
		recipeWindow.CreateStart();
		freeWindow.Init();
		ctrlTop = new CtrlAlchemyPotTop(topWindow, backCloseBtn);
		SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.Setup);
	}

	/// <summary>
	/// The top menu: the controller gives the next state. Input stays locked (under the
	/// controller's name) until that state begins, where the controller's TermCommand unlocks it
	/// and closes the top menu.
	/// </summary>
	private void UpdateTop()
	{
		TakeBackCloseButton();
		nsAlchemyPot.eAlchemyPotUIStatus next = ctrlTop.UpdateCommand();
		if (next == nsAlchemyPot.eAlchemyPotUIStatus.None) {
			return;
		}
		UICamera.LockInput(typeof(CtrlAlchemyPotTop).FullName);
		SetNextStatus(next);
	}

	/// <summary>
	/// Free or recipe alchemy: back returns to the top menu, close ends the screen (leaving to the
	/// field when it came from the field menu). True when the sub menu is left.
	/// </summary>
	private bool UpdateSubMenu()
	{
		TakeBackCloseButton();
		PressCommonButton press = FieldAlchemyPot.Get().PressBtn;
		if (press == PressCommonButton.Back) {
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.InitTop);
			return true;
		}
		if (press == PressCommonButton.Close) {
			if (alchemyPotUIEntrance == AlchemyPotUIEntrance.FieldTopMenu) {
				alchemyPotUIExit = AlchemyPotUIExit.Field;
			}
			SetNextStatus(nsAlchemyPot.eAlchemyPotUIStatus.Close);
			return true;
		}
		return false;
	}

	/// <summary>The pot's own back/close window passes its press on as the common buttons (once).</summary>
	private void TakeBackCloseButton()
	{
		if (backCloseBtn.PressBtn == nameShop.ePressCmnBtn.Back) {
			FieldAlchemyPot.Get().BackButton();
		}
		else if (backCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close) {
			FieldAlchemyPot.Get().CloseButton();
		}
		else {
			return;
		}
		backCloseBtn.MoveWindow(true);
	}
}
