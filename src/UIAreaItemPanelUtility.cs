/// <summary>
/// The list part of a list window: the radio-button panel now shown (a paged list shows one of
/// several), the description tag that goes with it, and the button selected on it.
/// </summary>
public class UIAreaItemPanelUtility
{
	public UIAreaItemPanelRadioButton areaItemPanel;

	public DescriptionTag descTag;

	/// <summary>The button selected on the panel (-1 for none); the panel keeps it.</summary>
	public int index
	{
		get { return (areaItemPanel != null) ? areaItemPanel.selectBtnIndex : UIAreaItemPanelRadioButtonBase.SELECT_INDEX_INVALID; }
		set
		{
			if (areaItemPanel != null) {
				areaItemPanel.selectBtnIndex = value;
			}
		}
	}

	/// <summary>Shows the list on panel (with the panel's description tag) and selects button index on it.</summary>
	public void SetUIAreaItemPanel(UIAreaItemPanelRadioButton panel, int index)
	{
		areaItemPanel = panel;
		descTag = (panel != null) ? panel.descriptionTag : null;
		this.index = index;
	}

	/// <summary>True when a button of the panel is selected.</summary>
	public bool IsValidSelect()
	{
		return areaItemPanel != null && 0 <= index && index < areaItemPanel.listItems.Length;
	}
}
