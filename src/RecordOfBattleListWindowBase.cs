using UnityEngine;

/// <summary>
/// Base of the battle record's windows (top page, item list, monster list top, habitat and
/// lineage lists, monster detail): a list window that opens and closes as the record's screen
/// (RecordOfBattleUI) asks, whose pages can be flicked, and whose panel shown can be changed by the
/// window itself.
/// </summary>
public class RecordOfBattleListWindowBase : ListWindowBase
{
	/// <summary>True while the row chosen on the list was chosen by a touch (until reset).</summary>
	private bool isTouchListItem;

	/// <summary>The panel now shown; a window with several panels on a page may change it.</summary>
	protected new UIAreaItemPanelRadioButton areaItemPanel
	{
		get { return itemListItem.areaItemPanel; }
		set { itemListItem.SetUIAreaItemPanel(value, (value != null) ? value.selectBtnIndex : UIAreaItemPanelRadioButtonBase.SELECT_INDEX_INVALID); }
	}

	/// <summary>Takes the window's circular list (pages that are flicked) when it has no list panels.</summary>
	protected void InitCircularManager(NGUICircularListManager circular)
	{
		InitItemList(circular);
	}

	/// <summary>Switches the flick that turns the pages.</summary>
	public void SetListFlickAreaEnable(bool enb)
	{
		FlickArea flickArea = circularManager.GetComponent<FlickArea>();
		flickArea.SetFlickCollider(enb);
	}

	/// <summary>Shows the window (its view and its slide in).</summary>
	public virtual bool Open()
	{
		windowInstance.SetActive(true);
		MoveWindow(true);
		return true;
	}

	/// <summary>Hides the window (its view goes once the slide out has ended).</summary>
	public virtual bool Close()
	{
		MoveWindowAndDisablePanel(false);
		return true;
	}

	protected override void ActiveItemItem()
	{
		isTouchListItem = true;
		base.ActiveItemItem();
	}

	/// <summary>True while the row chosen was chosen by a touch on the list.</summary>
	protected bool IsTouchListItem()
	{
		return isTouchListItem;
	}

	/// <summary>Forgets the touch on the list: no row shows as touched.</summary>
	protected void ResetLastTouchListItem()
	{
		isTouchListItem = false;
		if (areaItemPanel != null) {
			areaItemPanel.ResetNowTouchButtonFromOutside(true);
		}
	}
}
