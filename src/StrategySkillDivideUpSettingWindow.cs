using UnityEngine;

/// <summary>
/// The skill-point screen's setting window (view Field/Strategy/SkillDivideUpSetting): a tab a
/// skill line (StrategySkillDivideUpSettingTabCtrl on the view), the chosen line's points, level
/// and the points its next level needs, and the buttons that put a point into the line or take
/// one back. It spreads the points of the member's record (the after values); OnCancel puts the
/// record back as it was, OnDecide keeps it.
/// </summary>
public class StrategySkillDivideUpSettingWindow : GUIDelayWindow
{
	/// <summary>Indexes of the view's tag lists (each list counts from 0).</summary>
	private enum ListIndex
	{
		MoveTween = 0,
		RemainLabel = 0,
		PointLabel = 1,
		LevelLabel = 2,
		NextLabel = 3,
		TabSetChild = 0,
		Invoke_Plus = 0,
		Invoke_Minus = 1,
	}

	private int targetPlayerIndex;
	private SkillRecord skillRecord;
	private StrategySkillDivideUpSettingTabCtrl tabCtrl;
	private int selectTabIndex;

	public int TargetPlayerIndex
	{
		get { return targetPlayerIndex; }
		set { targetPlayerIndex = value; }
	}

	public int SelectTabIndex
	{
		get { return selectTabIndex; }
	}

	public void SetSkillRecord(SkillRecord record)
	{
		skillRecord = record;
	}

	protected override void PostCreate()
	{
		tabCtrl = windowInstance.GetComponentInChildren<StrategySkillDivideUpSettingTabCtrl>();
		tabCtrl.Init();
		tabCtrl.SetPrefabChildTag(windowPrefabTag.prefabChildList[(int)ListIndex.TabSetChild]);
		tabCtrl.SetChangeSelectTabDelegate(OnChangeTab);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Plus], this, "PressPlus", 0f);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Minus], this, "PressMinus", 0f);
	}

	/// <summary>Opens on the line tabIndex.</summary>
	public void SetSelectTabIndex(int tabIndex)
	{
		if (!IsCreateWindow) {
			return;
		}
		selectTabIndex = tabIndex;
		tabCtrl.ChangeTargetPlayer(targetPlayerIndex);
		tabCtrl.SelectIndex = tabIndex;
	}

	private void OnChangeTab(int tabIndex)
	{
		selectTabIndex = tabIndex;
		SetDisp();
	}

	/// <summary>The tabs' names and points, and the chosen line's points, level and next need.</summary>
	private void SetDisp()
	{
		if (skillRecord == null || !IsCreateWindow) {
			return;
		}
		for (int i = 0; i < skillRecord.records.Length; i++) {
			tabCtrl.SetSkillNameText(i, skillRecord.records[i].name);
			tabCtrl.SetSkillKindPointText(i, skillRecord.records[i].afterPoint.ToString());
		}
		SkillKindRecord one = skillRecord.records[selectTabIndex];
		int level = SkillDivideUpCommon.GetSkillLevel(targetPlayerIndex, one.skillId, one.afterPoint);
		int need = SkillUtility.CompareSkillPoint(targetPlayerIndex, one.skillId, level + 1, one.afterPoint);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.RemainLabel], 0, skillRecord.afterSkillPoint);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.PointLabel], 0, one.afterPoint);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.LevelLabel], 0, level);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.NextLabel], 0, (need > 0) ? need : 0);
	}

	/// <summary>A point from those left goes into the chosen line (up to the line's most).</summary>
	private void PressPlus()
	{
		SkillKindRecord one = skillRecord.records[selectTabIndex];
		if (skillRecord.afterSkillPoint <= 0 || one.afterPoint >= DQ_PERSON_STATUS_PARAM.SKILL_POINT_MAX) {
			SystemSeCall.Play(SystemSeCall.SystemSeId.SY_NG);
			return;
		}
		one.afterPoint++;
		skillRecord.afterSkillPoint--;
		one.isMax = one.afterPoint >= DQ_PERSON_STATUS_PARAM.SKILL_POINT_MAX;
		SystemSeCall.Play(SystemSeCall.SystemSeId.SY_CURSOR);
		SetDisp();
	}

	/// <summary>A point put in since the line was last decided goes back to those left.</summary>
	private void PressMinus()
	{
		SkillKindRecord one = skillRecord.records[selectTabIndex];
		if (one.afterPoint <= one.beforePoint) {
			SystemSeCall.Play(SystemSeCall.SystemSeId.SY_NG);
			return;
		}
		one.afterPoint--;
		skillRecord.afterSkillPoint++;
		one.isMax = false;
		SystemSeCall.Play(SystemSeCall.SystemSeId.SY_CURSOR);
		SetDisp();
	}

	/// <summary>The points spread are kept.</summary>
	public void OnDecide()
	{
		UIDebug.Log("SkillDivideUp decide: left " + ((skillRecord != null) ? skillRecord.afterSkillPoint : 0));
	}

	/// <summary>The points spread go back: the record is as it was before.</summary>
	public void OnCancel()
	{
		if (skillRecord == null) {
			return;
		}
		foreach (SkillKindRecord one in skillRecord.records) {
			one.afterPoint = one.beforePoint;
			one.isMax = one.afterPoint >= DQ_PERSON_STATUS_PARAM.SKILL_POINT_MAX;
		}
		skillRecord.afterSkillPoint = skillRecord.beforeSkillPoint;
	}

	public override void MoveWindow(bool sw)
	{
		if (windowInstance != null) {
			windowInstance.SetActive(sw);
		}
		base.MoveWindow(sw);
	}
}
