using UnityEngine;

/// <summary>
/// Picks the member a list's row is used on: the buttons of a radio panel stand for the party
/// places (UIRadioButton.Data); a touch picks the member, a second touch sends the use method,
/// with the member's place, to the flow.
/// </summary>
public class PartyPlayerTargetSelector
{
	UIAreaItemPanelRadioButton targetArea;
	MonoBehaviour useTarget;
	string useMethod;
	int targetIndex = -1;

	/// <summary>
	/// The tag's radio panel picks the member; its touches go to window (which passes them on
	/// through ActivateTargetPlayerInvoke and TwiceTapTargetPlayerInvoke), the use to method of
	/// target.
	/// </summary>
	public void SetUseTargetButton(PrefabChildTag tag, MonoBehaviour window, MonoBehaviour target, string method)
	{
		targetArea = (tag.areaItemPanelList.Length > 0) ? tag.areaItemPanelList[0] : tag.GetComponentInChildren<UIAreaItemPanelRadioButton>();
		useTarget = target;
		useMethod = method;
		targetIndex = -1;
		if (targetArea != null) {
			targetArea.activeScriptWithMethodToInvoke = window;
			targetArea.activeMethodToInvoke = "ActivateTargetPlayerInvoke";
			targetArea.twiceTapScriptWithMethodToInvoke = window;
			targetArea.twiceTapMethodToInvoke = "TwiceTapTargetPlayerInvoke";
		}
	}

	/// <summary>The members can be picked (only while the window asks).</summary>
	public void EnableTargetButton(bool sw)
	{
		targetIndex = -1;
		if (targetArea == null) {
			return;
		}
		targetArea.ResetNowTouchButtonFromOutside(true);
		for (int i = 0; i < targetArea.listItems.Length; i++) {
			UIRadioButton btn = targetArea.listItems[i];
			bool member = btn != null && GUIUtility3.IsPlayerIndex(btn.Data);
			targetArea.ListItemEnable(i, sw && member);
			ListItemTag tag = (btn != null) ? btn.GetComponent<ListItemTag>() : null;
			if (tag != null && tag.textList.Length > 0 && tag.textList[0] != null) {
				// The member's name and HP, in the colour of the member's HP.
				UILabel label = tag.textList[0];
				if (member) {
					int unit_id = GUIUtility3.GetUnitIDByOrder(btn.Data);
					label.text = GUIUtility3.GetNameByOrder(btn.Data) + " HP " + dq_main.SaveData.UserData.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW);
					label.color = GUIUtility3.GetHPColor(unit_id);
				}
				else {
					label.text = string.Empty;
				}
			}
		}
	}

	/// <summary>The place of the member picked (-1 for none).</summary>
	public int GetTargetIndex()
	{
		return targetIndex;
	}

	/// <summary>A member was touched: it is picked.</summary>
	public void ActivateTargetPlayerInvoke()
	{
		if (targetArea != null && targetArea.nowTouchButton != null) {
			targetIndex = targetArea.nowTouchButton.Data;
		}
	}

	/// <summary>The member picked was touched again: the row is used on it.</summary>
	public void TwiceTapTargetPlayerInvoke()
	{
		ActivateTargetPlayerInvoke();
		if (targetIndex >= 0 && useTarget != null) {
			useTarget.SendMessage(useMethod, targetIndex);
		}
	}
}
