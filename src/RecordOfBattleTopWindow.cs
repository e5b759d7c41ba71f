/*
 * Fills a two-page circular list of battle record labels, where page 0 shows live save-data totals
 * and page 1 shows values read from battle flags. Init resolves the label roots and buttons, sets
 * up the circular manager, hooks both page-move delegates to OnChangePage, fills page 0 and sets
 * button visibility. Each page move refills the labels for the new physical page. The button
 * handlers only record a choice in PressBtn, whose setter switches colliders and clears the state
 * flow's button on None.
 */
using UnityEngine;


public class RecordOfBattleTopWindow : RecordOfBattleListWindowBase
{
	private const int TIME_RADIX = 60;

	private const int HOUR_MAX = 999;

	private const int MIN_MAX = 59;

	private const int DISTANCE_RADIX = 10;

	private const int RUN_DISTANCE_MAX = 99999;

	private const int BATTLE_DETAIL_MAX = 999999;

	/// <summary>
	/// One root per page, indexed by the page argument; each root's PrefabChildTag.textList is
	/// indexed in LabelSetPointText order.
	/// </summary>
	private GameObject[] LabelSetPoint;

	private const string recipeNoteBtnPath = "Clip/CircularListPageManager/CircularListPage01/btn_02_3";

	private GameObject recipeNoteBtn;

	private const string changePageBtnPath = "Clip/ButtonsChange";

	private GameObject changePageBtn;

	private int pageNum;

	private nsRecordOfBattle.TopMenuPressBtnc pressBtn;

	/// <summary>
	/// Indexed the same way as LabelSetPoint: entry 0 for page 0, entry 1 for page 1.
	/// </summary>
	private readonly string[] LabelSetPointPath = new string[]
	{
		"Clip/CircularListPageManager/CircularListPage01/Label_Set_Point01",
		"Clip/CircularListPageManager/CircularListPage02/Label_Set_Point02"
	};

	private const int CIRCULAR_MANAGER_INDEX = 0;

	public override void Init()
	{
		base.Init();
		// Must run before the setters below, since they dereference LabelSetPoint, changePageBtn
		// and recipeNoteBtn.
		this.InitGameObjectReference();
		base.InitCircularManager(base.windowPrefabTag.circularList[0]);
		this.circularManager.InitPageNum(null, PageCounter.PageNumberDisp.Auto, null, null);
		this.circularManager.SetDelegateWhenMoveBack(new WhenChangePage(this.OnChangePage));
		this.circularManager.SetDelegateWhenMoveForward(new WhenChangePage(this.OnChangePage));
		this.SetRecordDispInfo(0);
		this.SetEndingPageEnable();
		this.SetRecipeNoteEnable();
	}

	public void InitGameObjectReference()
	{
		string text = string.Empty;
		Transform transform = base.windowPrefabTag.gameObject.transform;
		this.LabelSetPoint = new GameObject[2];
		int num = 0;
		text = this.LabelSetPointPath[num];
		RecordOfBattleUI.FindObject(ref this.LabelSetPoint[num], transform, text);
		num = 1;
		text = this.LabelSetPointPath[num];
		RecordOfBattleUI.FindObject(ref this.LabelSetPoint[num], transform, text);
		RecordOfBattleUI.FindObject(ref this.recipeNoteBtn, transform, "Clip/CircularListPageManager/CircularListPage01/btn_02_3");
		RecordOfBattleUI.FindObject(ref this.changePageBtn, transform, "Clip/ButtonsChange");
	}

	/// <summary>
	/// page must be 0 or 1; any other value indexes past LabelSetPoint.
	/// </summary>
	public void SetRecordDispInfo(int page)
	{
		this.SetRecordPlayTime(page);
		this.SetRecordRunDistance(page);
		this.SetRecordGetGoldAll(page);
		this.SetRecordEncountNum(page);
		this.SetRecordKillNum(page);
		this.SetDriveOffNum(page);
		this.SetRecordSatisfactionNum(page);
		this.SetRecordDmgPerformance(page);
	}

	public void SetRecordPlayTime(int page)
	{
		// Saved seconds plus the seconds mloop reports for the current session.
		ulong playTimeSec = dq_main.SaveData.PlayTimeSec + mloop.GetPlayTimeSec();
		ulong num = (ulong)((long)btl_savedata.GetBtlFlag(0, 10));
		ulong num2 = (page != 0) ? num : playTimeSec;
		// Example: 7384 seconds gives 123 minutes, so 2 hours and 3 minutes after the modulo.
		ulong num3 = num2 / 60UL;
		ulong num4 = num3 / 60UL;
		num3 %= 60UL;
		// Over 999 hours the display is pinned to 999 hours 59 minutes.
		if (999UL < num4)
		{
			num4 = 999UL;
			num3 = 59UL;
		}
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[0];
		base.SetTagValue(component, 0, (int)num4, false);
		base.SetTagValue(component, 1, (int)num3, false);
		base.SetTagString(component, 0, string.Format("{0}", (int)num4), false);
		// Hours are unpadded and minutes always two digits, so 2 hours 3 minutes fills the tags
		// with "2" and "03".
		base.SetTagString(component, 1, string.Format("{0:D2}", (int)num3), false);
		base.SetLabelText(component, 61703);
	}

	public void SetRecordRunDistance(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		int num = (int)battleData.GetFieldWalkDistance(2);
		int btlFlag = btl_savedata.GetBtlFlag(0, 13);
		int num2 = (page != 0) ? btlFlag : num;
		// Capped before splitting, so the largest display is 9999 and 9.
		if (99999 < num2)
		{
			num2 = 99999;
		}
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[1];
		// The value is shown as a whole part and one trailing digit, e.g. 12345 becomes 1234 and
		// 5.
		base.SetTagValue(component, 0, num2 / 10, true);
		base.SetTagValue(component, 1, num2 % 10, true);
		base.SetLabelText(component, 61706);
	}

	public void SetRecordGetGoldAll(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		uint battleMoney = battleData.GetBattleMoney();
		uint dummyBtlFlag = (uint)btl_savedata.GetDummyBtlFlag(4, 4);
		uint value = (page != 0) ? dummyBtlFlag : battleMoney;
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[2];
		base.SetTagValue(component, 0, (int)value, true);
		base.SetLabelText(component, 61708);
	}

	public void SetRecordEncountNum(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		int encountNum = battleData.GetEncountNum();
		int btlFlag = btl_savedata.GetBtlFlag(0, 12);
		int num = (page != 0) ? btlFlag : encountNum;
		// CheckLimit only caps the top; this count never exceeds 999999 on screen.
		num = this.CheckLimit(num, 999999);
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[3];
		base.SetTagValue(component, 0, num, true);
		base.SetLabelText(component, 61712);
	}

	public void SetRecordKillNum(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		int killNum = battleData.GetKillNum();
		int btlFlag = btl_savedata.GetBtlFlag(0, 14);
		int num = (page != 0) ? btlFlag : killNum;
		num = this.CheckLimit(num, 999999);
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[4];
		// Each label template reads its number from its own tag slot, so the slot index differs
		// per label (1 here, 2 and 3 below).
		base.SetTagValue(component, 1, num, true);
		base.SetLabelText(component, 61714);
	}

	public void SetDriveOffNum(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		int odokasu_nige_num = battleData.odokasu_nige_num;
		int dummyBtlFlag = btl_savedata.GetDummyBtlFlag(4, 2);
		int num = (page != 0) ? dummyBtlFlag : odokasu_nige_num;
		num = this.CheckLimit(num, 999999);
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[5];
		base.SetTagValue(component, 2, num, true);
		base.SetLabelText(component, 61716);
	}

	public void SetRecordSatisfactionNum(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		int kaishinNum = battleData.GetKaishinNum();
		int btlFlag = btl_savedata.GetTouchBtlFlag(1);
		int num = (page != 0) ? btlFlag : kaishinNum;
		num = this.CheckLimit(num, 999999);
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[7];
		base.SetTagValue(component, 3, num, true);
		base.SetLabelText(component, 61718);
	}

	public void SetRecordDmgPerformance(int page)
	{
		CSaveBattleData battleData = dq_main.SaveData.BattleData;
		DMG_PERFORMANCE dmgPerformance = battleData.GetDmgPerformance();
		int id = dmgPerformance.id;
		int max = dmgPerformance.max;
		int dummyBtlFlag = btl_savedata.GetDummyBtlFlag(4, 8);
		int dummyBtlFlag2 = btl_savedata.GetDummyBtlFlag(4, 7);
		int idx = 0;
		int num = 0;
		// Page 0 takes the monster id and damage from the saved damage record; page 1 takes both
		// from flags.
		if (page == 0)
		{
			idx = id;
			num = max;
		}
		else
		{
			idx = dummyBtlFlag;
			num = dummyBtlFlag2;
		}
		UILabel component = this.LabelSetPoint[page].GetComponent<PrefabChildTag>().textList[8];
		// A zero damage value shows text 61722 alone, with no monster name or number.
		if (num == 0)
		{
			base.SetLabelText(component, 61722);
		}
		else
		{
			string str = string.Empty;
			this.GetDefeatMonsterName(idx, ref str);
			base.SetTagString(component, 0, str, true);
			base.SetTagValue(component, 0, num, true);
			base.SetLabelText(component, 61721);
		}
	}

	/// <summary>
	/// Leaves in_ unchanged when the battle name comes back empty. A name that has hash word info
	/// is converted through GetSystemWord using the WIK_SYUKAKU case; otherwise the raw name is
	/// used.
	/// </summary>
	public void GetDefeatMonsterName(int mos_id, ref string in_)
	{
		int btl_id = mos_id;
		string label;
		btl_mess.GetBtlCharaName(btl_id, out label, GROUP_ABSID.MONSTER);
		if (label != string.Empty)
		{
			if (lang_func.SearchHashWordInfo(label) != null)
			{
				lang_func.GetSystemWord(out in_, label, 0, 1, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
			}
			else
			{
				in_ = label;
			}
		}
	}

	/// <summary>
	/// Until scenario bit 601 is set, the change-page button stays hidden and flicking is off, so
	/// only page 0 can be seen.
	/// </summary>
	public void SetEndingPageEnable()
	{
		bool flag = this.IsDQ8ClearSenreki() == 1;
		this.changePageBtn.GetComponent<TweenPosition>().Play(flag);
		base.SetListFlickAreaEnable(flag);
	}

	public int IsDQ8ClearSenreki()
	{
		bool bitFlag = dq_main.SaveData.Scenario.GetBitFlag(601);
		return (!bitFlag) ? 0 : 1;
	}

	public void SetRecipeNoteEnable()
	{
		// The button appears if CheckRenkinLevel is above zero or the team progress equals TEAM1.
		bool flag = 0 < savedata.CheckRenkinLevel();
		bool flag2 = user_monsteam.MONS_STORY_PROG.TEAM1 == user_monsteam.CheckMonsterTeamProgress();
		this.recipeNoteBtn.GetComponent<TweenPosition>().Play(flag || flag2);
	}

	public void OnChangePage(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
	{
		// The physical page index is used directly as the LabelSetPoint index, so it must be 0 or
		// 1.
		this.SetRecordDispInfo(setPhysicalPageIndex);
	}

	public override bool Open()
	{
		// Going through the setter restores colliders and clears the state flow's button each time
		// the window opens.
		this.PressBtn = nsRecordOfBattle.TopMenuPressBtnc.None;
		return base.Open();
	}

	public override bool Close()
	{
		this.PressBtn = nsRecordOfBattle.TopMenuPressBtnc.None;
		return base.Close();
	}

	public void PressItemListBtn()
	{
		global::Debug.Log("press itemlist");
		this.PressBtn = nsRecordOfBattle.TopMenuPressBtnc.ItemList;
	}

	public void PressMonsterListBtn()
	{
		global::Debug.Log("press monsterlist");
		this.PressBtn = nsRecordOfBattle.TopMenuPressBtnc.MonsterList;
	}

	public void PressRecipeNoteBtn()
	{
		global::Debug.Log("press recipenote");
		this.PressBtn = nsRecordOfBattle.TopMenuPressBtnc.RecipeNote;
	}

	/// <summary>
	/// Read by outside code to learn which top-menu button was chosen.
	/// </summary>
	public nsRecordOfBattle.TopMenuPressBtnc PressBtn
	{
		get
		{
			return this.pressBtn;
		}
		private set
		{
			// On None the FieldRecordOfBattle state flow's button is cleared and colliders are
			// reverted; any other value disables colliders under this window's gameObject until
			// PressBtn is set back to None.
			if (value == nsRecordOfBattle.TopMenuPressBtnc.None)
			{
				StateFlowBaseTemplate<FieldRecordOfBattle, FieldRecordOfBattleStatus>.Get().PressBtn = PressCommonButton.None;
				WindowUtility.RevertObjectCollider();
			}
			else
			{
				WindowUtility.EnableObjectCollider(base.gameObject, false);
			}
			this.pressBtn = value;
		}
	}

	/// <summary>
	/// Only an upper bound is applied; negative values pass through unchanged.
	/// </summary>
	private int CheckLimit(int num, int max)
	{
		if (max < num)
		{
			return max;
		}
		return num;
	}

	public override void Dispose()
	{
		// When IsMeasuresMemoryLeak is false this method does nothing, not even base.Dispose.
		if (UIDebug.IsMeasuresMemoryLeak)
		{
			this.changePageBtn = null;
			this.recipeNoteBtn = null;
			this.LabelSetPoint = null;
			base.Dispose();
		}
	}

	/// <summary>
	/// NOW and END match page indices 0 and 1; NUM is the page count, 2.
	/// </summary>
	public enum LabelSetPointPage
	{
		NOW,
		END,
		NUM
	}

	/// <summary>
	/// Matches the textList indices the setters use, e.g. SATISFACTION_NUM is 7 and
	/// DAMAGE_PERFORMANCE is 8.
	/// </summary>
	public enum LabelSetPointText
	{
		PLAY_TIME,
		RUN_DISTANCE,
		GET_GOLD_ALL,
		ENCOUNT_NUM,
		KILL_NUM,
		DRIVE_OFF_NUM,
		PREEMPTIVE_NUM,
		SATISFACTION_NUM,
		DAMAGE_PERFORMANCE,
		NUM
	}
}
