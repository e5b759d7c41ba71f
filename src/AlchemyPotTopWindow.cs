using UnityEngine;

/// <summary>
/// The alchemy pot's top menu (view Renkin/AlchemyPotTop): free alchemy and recipe alchemy. The
/// button pressed is kept in PressBtn until the menu opens or closes again.
/// </summary>
public class AlchemyPotTopWindow : GUIDelayWindow
{
	private nsAlchemyPot.TopMenuPressBtnc pressBtn = nsAlchemyPot.TopMenuPressBtnc.None;

	public nsAlchemyPot.TopMenuPressBtnc PressBtn
	{
		get { return pressBtn; }
	}

	/// <summary>Shows the menu with its buttons usable.</summary>
	public void Open()
	{
		pressBtn = nsAlchemyPot.TopMenuPressBtnc.None;
		windowInstance.SetActive(true);
		EnableObjectCollider(windowInstance, true);
		MoveWindow(true);
	}

	/// <summary>Hides the menu (its view goes once the slide has ended).</summary>
	public void Close()
	{
		pressBtn = nsAlchemyPot.TopMenuPressBtnc.None;
		EnableObjectCollider(windowInstance, false);
		MoveWindowAndDisablePanel(false);
	}

	/// <summary>A press is kept and the menu's buttons stop until it is handled.</summary>
	private void PressFreeBtn()
	{
		pressBtn = nsAlchemyPot.TopMenuPressBtnc.Free;
		EnableObjectCollider(windowInstance, false);
	}

	private void PressRecipeBtn()
	{
		pressBtn = nsAlchemyPot.TopMenuPressBtnc.Recipe;
		EnableObjectCollider(windowInstance, false);
	}
}
