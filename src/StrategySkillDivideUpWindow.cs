using UnityEngine;

/// <summary>
/// Per-skill-kind split state: before, after and original points let edits be shown and rolled
/// back.
/// </summary>
public class SkillKindRecord
{
	public string name;
	public SKILL_INDEX_ID skillId;
	public int beforePoint;
	public int afterPoint;
	public int originalPoint;
	public bool isMax;
	public int beforeSkillLv;
};

public class SkillRecord
{
	/// <summary>
	/// Always five kinds, matching the five tabs and the loop in FinalConfirmation.
	/// </summary>
	public SkillKindRecord[] records = new SkillKindRecord[5];
	public int beforeSkillPoint;
	public int afterSkillPoint;
	public int originalSkillPoint;
	
	public SkillRecord()
	{
		for ( int i = 0; i < records.Length; ++i )
		{
			records[i] = new SkillKindRecord();
		}
	}
};

/// <summary>
/// The skill-point screen's main window (view Field/Strategy/SkillDivideUp): a member's five skill
/// lines (name, points, level; a radio panel), the points left, the description of the line
/// chosen (its level's teaching), and the buttons to spread points (the setting window) and to
/// decide. It shows the records the flow keeps (SetSkillRecords) for the member TargetPlayerIndex.
/// </summary>
public class StrategySkillDivideUpWindow : GUIDelayWindow
{
	/// <summary>Indexes of the view's tag lists (each list counts from 0).</summary>
	private enum ListIndex
	{
		MoveTween = 0,
		RemainLabel = 0,
		ListObj = 0,
		AreaItemPanel = 0,
		Invoke_DivideUp = 0,
		Invoke_Decide = 1,
	}

	/// <summary>The labels of a line's row (ListItemTag textList).</summary>
	private enum RowText
	{
		Name = 0,
		Point = 1,
		Level = 2,
	}

	public StrategySkillDivideUpSettingWindow _settingWindow;

	private int targetPlayerIndex;
	private SkillRecord[] skillRecords;
	private int selectBtnIndex;
	private TweenPauser tweenPauser = new TweenPauser();

	public int TargetPlayerIndex
	{
		get { return targetPlayerIndex; }
		set { targetPlayerIndex = value; }
	}

	UIAreaItemPanelRadioButton AreaItemPanel
	{
		get { return windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItemPanel]; }
	}

	/// <summary>The line chosen on the list.</summary>
	public int SelectBtnIndex
	{
		get { return selectBtnIndex; }
		set { selectBtnIndex = value; }
	}

	public void SetSkillRecords(SkillRecord[] records)
	{
		skillRecords = records;
	}

	/// <summary>The setting window is loaded with this one and made hidden once loaded.</summary>
	protected override void PostCreate()
	{
		_settingWindow.Load();
	}

	protected override void UpdateInner()
	{
		if (IsCreateWindow && !_settingWindow.IsCreateWindow && _settingWindow.IsLoaded) {
			_settingWindow.CreateStart();
			_settingWindow.MoveWindow(false);
		}
	}

	public override void Init()
	{
		UIAreaItemPanelRadioButton panel = AreaItemPanel;
		panel.CreateListItemsOpt();
		panel.activeScriptWithMethodToInvoke = this;
		panel.activeMethodToInvoke = "ActiveSkillKind";
		panel.tapDecideAction = AreaItemTAPACTIVE.ONCE;
		SetSkillInfomation();
		ResetSelectBtnDisp();
	}

	/// <summary>The member's lines as its record holds them, and the points left.</summary>
	public void SetSkillInfomation()
	{
		if (skillRecords == null || skillRecords[targetPlayerIndex] == null) {
			return;
		}
		SkillRecord record = skillRecords[targetPlayerIndex];
		UIAreaItemPanelRadioButton panel = AreaItemPanel;
		Color color = GUIUtility3.GetHPColor(GUIUtility3.GetUnitIDByOrder(targetPlayerIndex));
		for (int i = 0; i < panel.listItems.Length && i < record.records.Length; i++) {
			SkillKindRecord one = record.records[i];
			ListItemTag tag = panel.listItems[i].GetComponent<ListItemTag>();
			tag.textList[(int)RowText.Name].text = one.name;
			tag.textList[(int)RowText.Point].text = one.afterPoint.ToString();
			tag.textList[(int)RowText.Level].text = SkillDivideUpCommon.GetSkillLevel(targetPlayerIndex, one.skillId, one.afterPoint).ToString();
			GUIUtility3.SetUIWidgetColor(tag.textList, color);
			panel.listItemsOpt[i] = (int)one.skillId;
			panel.listItemsIndex[i] = i;
		}
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.RemainLabel], 0, record.afterSkillPoint);
		SetDescription();
	}

	/// <summary>The description shows the chosen line's present level's teaching.</summary>
	private void SetDescription()
	{
		DescriptionTag desc = AreaItemPanel.descriptionTag;
		if (desc == null || desc.textList.Length == 0 || skillRecords == null) {
			return;
		}
		SkillKindRecord one = skillRecords[targetPlayerIndex].records[selectBtnIndex];
		int level = SkillDivideUpCommon.GetSkillLevel(targetPlayerIndex, one.skillId, one.afterPoint);
		desc.textList[0].text = (level > 0) ? MsgUtility.GetSkillTypeNameForDivideUpList(GUIUtility3.GetUnitIDByOrder(targetPlayerIndex), selectBtnIndex, level, false) : string.Empty;
	}

	/// <summary>The panel's touch on a line.</summary>
	private void ActiveSkillKind()
	{
		UIAreaItemPanelRadioButton panel = AreaItemPanel;
		if (panel.selectBtnIndex >= 0) {
			selectBtnIndex = panel.selectBtnIndex;
		}
		SetDescription();
	}

	/// <summary>The chosen line shows as chosen again.</summary>
	public void ResetSelectBtnDisp()
	{
		UIAreaItemPanelRadioButton panel = AreaItemPanel;
		if (0 <= selectBtnIndex && selectBtnIndex < panel.listItems.Length) {
			panel.SetNowTouchButtonFromOutside(selectBtnIndex);
		}
		SetSkillInfomation();
	}

	public void SetDivideUpBtnInvoke(MonoBehaviour target, string method)
	{
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_DivideUp], target, method, 0f);
	}

	public void SetDecideBtnInvoke(MonoBehaviour target, string method)
	{
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Decide], target, method, 0f);
	}

	/// <summary>The window shows at once, without its slide.</summary>
	public void PauseAnim()
	{
		tweenPauser.SetPause(windowPrefabTag.tweenList, true);
		if (windowPrefabTag.tweenList.Length > 0) {
			windowPrefabTag.tweenList[(int)ListIndex.MoveTween].PlayImmediate(true);
		}
	}

	public void MoveDescriptionWindow(bool sw)
	{
		AreaItemPanel.MoveDescriptionWindow(sw);
	}

	/// <summary>The list part of the window (hidden while points are spread).</summary>
	public GameObject GetSkillListWindowObj()
	{
		return windowPrefabTag.otherGameObjectList[(int)ListIndex.ListObj];
	}

	/// <summary>The lines take no touch (while the decision is asked).</summary>
	public void DisableRadioButton()
	{
		AreaItemPanel.DisableListbaseItem(false);
	}

	public void ResetDisableRadioButton()
	{
		AreaItemPanel.DisableListbaseItem(true);
	}

	public void SetUIAreaItemSelectEnable(bool sw)
	{
		AreaItemPanel.ListSelectEnable(sw);
	}
}
