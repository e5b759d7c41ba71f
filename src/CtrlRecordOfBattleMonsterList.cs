using UnityEngine;

using nsRecordOfBattle;

/// <summary>
/// Menu controller for the monster part of the battle record: the top menu (kinds defeated; all
/// monsters, habitat, lineage), the habitat list with its map, the lineage list, and the detail
/// pages that go through the monsters chosen (mons_dic.SudueMonsterList.mpDispList), where the
/// monster's model (a plain stand-in: its turn and motion are kept, nothing is drawn) turns while
/// a rotate button is held. Back goes up one step; back on the top menu and close end it.
/// </summary>
public class CtrlRecordOfBattleMonsterList
{
	/// <summary>
	/// Habitat area (0 to 42) to its place on the habitat map and its name (message 61770 +
	/// place): areas 0 to 35 each have their own place, the areas beyond the map share place 36.
	/// </summary>
	public static int[] habitat_msg_ps2_to_touch_conv_tbl = new int[]
	{
		0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
		10, 11, 12, 13, 14, 15, 16, 17, 18, 19,
		20, 21, 22, 23, 24, 25, 26, 27, 28, 29,
		30, 31, 32, 33, 34, 35, 36, 36, 36, 36,
		36, 36, 36,
	};

	/// <summary>Subtitles of the detail pages, by the list they were opened from.</summary>
	private const int MSG_SUBTITLE_ALL = 61740;
	private const int MSG_SUBTITLE_HABITAT = 61738;
	private const int MSG_SUBTITLE_LINEAGE = 61739;

	/// <summary>Degrees the model turns each time a held rotate button repeats.</summary>
	private const float MODEL_ROTATE_STEP = 2f;

	/// <summary>Motions the model goes through with the motion button.</summary>
	private const int MODEL_MOTION_NUM = 3;

	private enum Screen
	{
		Top,
		Habitat,
		Lineage,
		Detail,
	}

	private RecordOfBattleMonsterListTopWindow pTopWindow;
	private RecordOfBattleMonsterDetailWindow pDetailWindow;
	private RecordOfBattleHabitatListWindow pHabitatWindow;
	private RecordOfBattleLineageListWindow pLineageWindow;

	private Screen screen;
	/// <summary>The list the detail pages were opened from.</summary>
	private Screen detailFrom;
	private float modelAngle;
	private int modelMotion;

	public CtrlRecordOfBattleMonsterList(RecordOfBattleMonsterListTopWindow topWindow, RecordOfBattleMonsterDetailWindow detailWindow, RecordOfBattleHabitatListWindow habitatWindow, RecordOfBattleLineageListWindow lineageWindow)
	{
		pTopWindow = topWindow;
		pDetailWindow = detailWindow;
		pHabitatWindow = habitatWindow;
		pLineageWindow = lineageWindow;
	}

	/// <summary>Builds the record from the save and the monster tables (read once) and opens the top menu.</summary>
	public void InitCommand()
	{
		mloop.LoadBattleDataForField();
		mons_dic.SudueMonsterList.Make();
		OpenTop();
	}

	/// <summary>None while the monster part stays; InitTop to go back to the record's top page, Close to end.</summary>
	public eRecordOfBattleUIStatus UpdateCommand()
	{
		PressCommonButton common = FieldRecordOfBattle.Get().PressBtn;
		if (common == PressCommonButton.Close) {
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			return eRecordOfBattleUIStatus.Close;
		}
		switch (screen) {
		case Screen.Top:
			return UpdateTop(common == PressCommonButton.Back);
		case Screen.Habitat:
			UpdateHabitat(common == PressCommonButton.Back);
			break;
		case Screen.Lineage:
			UpdateLineage(common == PressCommonButton.Back);
			break;
		case Screen.Detail:
			UpdateDetail(common == PressCommonButton.Back);
			break;
		}
		return eRecordOfBattleUIStatus.None;
	}

	/// <summary>Closes whichever window is open.</summary>
	public void TermCommand()
	{
		switch (screen) {
		case Screen.Habitat:
			CloseWindow(pHabitatWindow);
			break;
		case Screen.Lineage:
			CloseWindow(pLineageWindow);
			break;
		case Screen.Detail:
			CloseWindow(pDetailWindow);
			break;
		}
		pTopWindow.CloseTopBtn();
		CloseWindow(pTopWindow);
	}

	private void OpenTop()
	{
		mons_dic.CSudueMonsterList spmc = mons_dic.SudueMonsterList;
		OpenWindow(pTopWindow);
		pTopWindow.ActiveTitleLabel(true);
		pTopWindow.SetKillKindsNum(spmc.GetKindNum());
		pTopWindow.TweenKillKindsLabel(true);
		pTopWindow.TweenHabitatBtn(spmc.mUseWorldMap);
		pTopWindow.OpenTopBtn();
		screen = Screen.Top;
	}

	private eRecordOfBattleUIStatus UpdateTop(bool isBack)
	{
		if (isBack) {
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			TermCommand();
			return eRecordOfBattleUIStatus.InitTop;
		}
		mons_dic.CSudueMonsterList spmc = mons_dic.SudueMonsterList;
		switch (pTopWindow.PressBtn) {
		case MonsterListPressBtnc.AllMonster:
			if (spmc.GetKindNum() == 0) {
				pTopWindow.PressBtn = MonsterListPressBtnc.None;
				break;
			}
			pTopWindow.CloseTopBtn();
			spmc.SetDispAll();
			OpenDetail(Screen.Top);
			break;
		case MonsterListPressBtnc.Habitat:
			pTopWindow.CloseTopBtn();
			pTopWindow.TweenKillKindsLabel(false);
			OpenHabitat();
			break;
		case MonsterListPressBtnc.Lineage:
			pTopWindow.CloseTopBtn();
			pTopWindow.TweenKillKindsLabel(false);
			OpenLineage();
			break;
		}
		return eRecordOfBattleUIStatus.None;
	}

	private void OpenHabitat()
	{
		OpenWindow(pHabitatWindow);
		pHabitatWindow.SetHabitatList();
		pHabitatWindow.SetHomeListIcon();
		pHabitatWindow.SetSubTitleLabel();
		if (0 < RecordOfBattleHabitatListWindow.GetDispNum()) {
			pHabitatWindow.SetActiveArea();
		}
		screen = Screen.Habitat;
	}

	private void UpdateHabitat(bool isBack)
	{
		if (isBack) {
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			CloseWindow(pHabitatWindow);
			OpenTop();
			return;
		}
		switch (pHabitatWindow.PressBtn) {
		case MonsterListPressBtnc.Select:
			pHabitatWindow.SetActiveArea();
			pHabitatWindow.PressBtn = MonsterListPressBtnc.None;
			break;
		case MonsterListPressBtnc.Disp:
			mons_dic.SudueMonsterList.SetDispHabitat(pHabitatWindow.GetAreaCode(pHabitatWindow.GatLastCursorIndex()));
			CloseWindow(pHabitatWindow);
			OpenDetail(Screen.Habitat);
			break;
		}
	}

	private void OpenLineage()
	{
		OpenWindow(pLineageWindow);
		pLineageWindow.SetLineageList();
		pLineageWindow.SetSubTitleLabel();
		screen = Screen.Lineage;
	}

	private void UpdateLineage(bool isBack)
	{
		if (isBack) {
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			CloseWindow(pLineageWindow);
			OpenTop();
			return;
		}
		switch (pLineageWindow.PressBtn) {
		case MonsterListPressBtnc.Select:
			pLineageWindow.PressBtn = MonsterListPressBtnc.None;
			break;
		case MonsterListPressBtnc.Disp:
			int lineage = RecordOfBattleGetSetLineageListPage.GetLineage(pLineageWindow.GetSelectIndex());
			mons_dic.SudueMonsterList.SetDispLineage(lineage);
			if (mons_dic.SudueMonsterList.mpDispList.Length == 0) {
				pLineageWindow.PressBtn = MonsterListPressBtnc.None;
				break;
			}
			CloseWindow(pLineageWindow);
			OpenDetail(Screen.Lineage);
			break;
		}
	}

	/// <summary>Opens the detail pages on the first monster of the list shown.</summary>
	private void OpenDetail(Screen from)
	{
		detailFrom = from;
		OpenWindow(pDetailWindow);
		pDetailWindow.SetPageNum(0, mons_dic.SudueMonsterList.mpDispList.Length);
		ShowDetailPage();
		switch (from) {
		case Screen.Habitat:
			pDetailWindow.SetSubTitleLabel(MSG_SUBTITLE_HABITAT);
			break;
		case Screen.Lineage:
			pDetailWindow.SetSubTitleLabel(MSG_SUBTITLE_LINEAGE);
			break;
		default:
			pDetailWindow.SetSubTitleLabel(MSG_SUBTITLE_ALL);
			break;
		}
		screen = Screen.Detail;
	}

	/// <summary>The page now shown gets the monster of the list at the page's number; the model faces front.</summary>
	private void ShowDetailPage()
	{
		pDetailWindow.ResetDetailDispInfo();
		pDetailWindow.SetDetailDispInfo(GetDetailIndex());
		modelAngle = 0f;
		modelMotion = 0;
		SetModel();
	}

	private int GetDetailIndex()
	{
		return pDetailWindow.windowPrefabTag.circularList[RecordOfBattleMonsterDetailWindow.CIRCULAR_MANAGER_INDEX].currentPanelIndex;
	}

	private void UpdateDetail(bool isBack)
	{
		if (isBack) {
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			CloseWindow(pDetailWindow);
			switch (detailFrom) {
			case Screen.Habitat:
				OpenHabitat();
				break;
			case Screen.Lineage:
				OpenLineage();
				break;
			default:
				OpenTop();
				break;
			}
			return;
		}
		mons_dic.SUBDUE_MONSTER_LIST dat = mons_dic.SudueMonsterList.mpDispList[GetDetailIndex()];
		switch (pDetailWindow.PressBtn) {
		case MonsterListPressBtnc.PageBack:
		case MonsterListPressBtnc.PageForward:
			ShowDetailPage();
			break;
		case MonsterListPressBtnc.Motion:
			modelMotion = (modelMotion + 1) % MODEL_MOTION_NUM;
			SetModel();
			break;
		case MonsterListPressBtnc.RotateRight:
			modelAngle -= MODEL_ROTATE_STEP;
			SetModel();
			break;
		case MonsterListPressBtnc.RotateLeft:
			modelAngle += MODEL_ROTATE_STEP;
			SetModel();
			break;
		case MonsterListPressBtnc.NormalItem:
			pDetailWindow.SetItemDiscription(dat.item[0]);
			break;
		case MonsterListPressBtnc.RareItem:
			pDetailWindow.SetItemDiscription(dat.item[1]);
			break;
		}
		pDetailWindow.PressBtn = MonsterListPressBtnc.None;
	}

	/// <summary>The model stand-in (the detail view's positionList[0]) takes the turn; the motion is logged.</summary>
	private void SetModel()
	{
		Transform model = pDetailWindow.windowPrefabTag.positionList[0];
		model.localRotation = Quaternion.Euler(0f, modelAngle, 0f);
		UIDebug.Log("monster model " + mons_dic.SudueMonsterList.mpDispList[GetDetailIndex()].unique_id + ": angle " + modelAngle + ", motion " + modelMotion);
	}

	private static void OpenWindow(RecordOfBattleListWindowBase window)
	{
		window.windowInstance.SetActive(true);
		window.Open();
	}

	private static void CloseWindow(RecordOfBattleListWindowBase window)
	{
		window.Close();
		window.windowInstance.SetActive(false);
	}
}
