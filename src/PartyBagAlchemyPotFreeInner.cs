/*
 * Forwards enable and display changes for the free alchemy item list to the window utility,
 * circular list manager and item panel utility passed in at construction.
 */
using UnityEngine;

public class PartyBagAlchemyPotFreeInner
{
	private AlchemyPotWindowUtility windowUtility;

	private NGUICircularListManager circularManager;

	private UIAreaItemPanelUtility itemListItem;

	public PartyBagAlchemyPotFreeInner(MonoBehaviour mono, AlchemyPotWindowUtility winUtil, NGUICircularListManager cirMan, UIAreaItemPanelUtility areUtil)
	{
		this.ConstructInner();
		this.windowUtility = winUtil;
		this.circularManager = cirMan;
		this.itemListItem = areUtil;
	}

	private void ConstructInner()
	{
	}

	public void SetEnableListLine(UIAreaItemPanelRadioButton area, int line, bool enb_col, bool enb_inv)
	{
		// line indexes the panel's listItems and must be in range. Color and collider are set by
		// separate flags, so the two can differ for a row.
		GameObject gameObject = area.listItems[line].gameObject;
		this.windowUtility.EnableObjectColor(gameObject, enb_col);
		this.windowUtility.EnableObjectCollider(gameObject, enb_inv);
	}

	public bool RestartCursorBlinkAll()
	{
		bool result = false;
		// Re-enables the color tween and resets the color to white on every non-null row. Returns
		// true if at least one row was restarted, and false when the panel or its rows are
		// missing.
		UIAreaItemPanelRadioButton areaItemPanel = this.itemListItem.areaItemPanel;
		if (areaItemPanel != null)
		{
			UIRadioButton[] listItems = areaItemPanel.listItems;
			for (int i = 0; i < listItems.Length; i++)
			{
				UIRadioButton uiradioButton = listItems[i];
				if (uiradioButton != null)
				{
					uiradioButton.targetTweenColor.enabled = true;
					uiradioButton.SetColor(Color.white);
					result = true;
				}
			}
		}
		return result;
	}

	public void EnableObject(GameObject go, bool enb)
	{
		this.windowUtility.EnableObject(go, enb);
	}

	public void SetEnable(bool enb)
	{
		this.windowUtility.SetEnable(enb);
	}

	public void SetListFlickAreaEnable(bool enb)
	{
		// Expects a FlickArea on the list manager's GameObject; without one, GetComponent yields
		// null and the call throws.
		FlickArea component = this.circularManager.GetComponent<FlickArea>();
		component.SetFlickCollider(enb);
	}
}
