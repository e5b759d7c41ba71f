/// <summary>
/// Drives the alchemy pot top menu. InitCommand opens it, and UpdateCommand is polled to turn the
/// pressed button into the next UI status. TermCommand unlocks input, keyed by this type's full
/// name, and closes the windows.
/// </summary>
public class CtrlAlchemyPotTop
{
	private AlchemyPotTopWindow pTopWindow;

	private FieldBackCloseButtonWindow pBackCloseBtn;

	public CtrlAlchemyPotTop(AlchemyPotTopWindow topWindow, FieldBackCloseButtonWindow backCloseBtn)
	{
		this.pTopWindow = topWindow;
		this.pBackCloseBtn = backCloseBtn;
	}

	public void InitCommand()
	{
		this.pTopWindow.Open();
		this.pBackCloseBtn.MoveWindow(true);
	}

	public nsAlchemyPot.eAlchemyPotUIStatus UpdateCommand()
	{
		nsAlchemyPot.eAlchemyPotUIStatus result = nsAlchemyPot.eAlchemyPotUIStatus.None;
		// Close and Back on the shared button window are checked before the top window's own
		// buttons. Both end the menu, but the exit target is set only when the menu was entered
		// from the field top menu: Close goes to the field and Back to the field top menu.
		if (FieldAlchemyPot.Get().PressBtn == PressCommonButton.Close)
		{
			if (AlchemyPotUI.GetAlchemyPotUIEntrance() == AlchemyPotUIEntrance.FieldTopMenu)
			{
				AlchemyPotUI.SetAlchemyPotUIExit(AlchemyPotUIExit.Field);
			}
			result = nsAlchemyPot.eAlchemyPotUIStatus.Close;
		}
		else if (FieldAlchemyPot.Get().PressBtn == PressCommonButton.Back)
		{
			if (AlchemyPotUI.GetAlchemyPotUIEntrance() == AlchemyPotUIEntrance.FieldTopMenu)
			{
				AlchemyPotUI.SetAlchemyPotUIExit(AlchemyPotUIExit.FieldTopMenu);
			}
			result = nsAlchemyPot.eAlchemyPotUIStatus.Close;
		}
		else if (this.pTopWindow.PressBtn == nsAlchemyPot.TopMenuPressBtnc.Free)
		{
			result = nsAlchemyPot.eAlchemyPotUIStatus.LoadFreeAlchemy;
		}
		else if (this.pTopWindow.PressBtn == nsAlchemyPot.TopMenuPressBtnc.Recipe)
		{
			result = nsAlchemyPot.eAlchemyPotUIStatus.LoadRecipeAlchemy;
		}
		else
		{
			result = nsAlchemyPot.eAlchemyPotUIStatus.None;
		}
		return result;
	}

	public void TermCommand()
	{
		UICamera.UnlockInput(base.GetType().FullName);
		this.pTopWindow.Close();
		this.pBackCloseBtn.MoveWindow(false);
	}
}
