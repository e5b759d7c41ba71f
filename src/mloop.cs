using UnityEngine;

/// <summary>
/// The game loop: it owns the main scene, counts the play time and steps the game once a frame.
/// </summary>
public static class mloop
{
	static dqCScene mainScene;
	static float playTime;

	static iTitleUI titleUI;

	public static void Init()
	{
		mainScene = new dqCScene();
		playTime = 0.0f;
		// A new game loop runs no battle yet.
		inBattle = false;

		// The captured background of the menus, from its resident view.
		if (App.captureNGUI == null) {
			GameObject capture = (GameObject)Object.Instantiate(NGUIResource.Instance.GetPrefabResource("NGUI/Common/CapturedBGNGUI"));
			App.captureNGUI = capture.GetComponent<CapturedBgNGUI>();
		}

		// The test-play battle mode begins with a battle instead of the title.
		if (mloop_sub.GetGameShowMode() == eTESTPLAY_MODE.TESTPLAY_BTL) {
			StartTestPlayBattle();
			return;
		}

		// The game begins with the title.
		titleUI = new GameObject("TitleUI").AddComponent<iTitleUI>();
	}

	public static dqCScene GetMainScene()
	{
		return mainScene;
	}

	/// <summary>Whole seconds played since the game loop started (or the play time was reset).</summary>
	public static ulong GetPlayTimeSec()
	{
		return (ulong)playTime;
	}

	public static void Step()
	{
		playTime += Time.deltaTime;
		if (!IsBattle()) {
			mainScene.FadeStep();
		}
		// The loading icon shows while assets or files are being read.
		LoadingSlime.IsDisp = App.assetManager.isLoading || @file.IsReadBGBusy();

		// The title destroys its own object at its end, so the reference is tested as a plain one.
		if ((object)titleUI != null && titleUI.IsFinished) {
			// The play time counts from the game the title loaded or began.
			Debug.Log("[mloop] title: " + titleUI.ReturnCord + " " + titleUI.SelectSlot);
			playTime = 0.0f;
			UrgeSaving.SetCheckPointTime(Time.realtimeSinceStartup);
			if (titleUI.ReturnCord == eTitleUIReturnCord.QUIT) {
				Application.Quit();
			}
			else {
				FieldMenuScene.Begin();
			}
			titleUI = null;
		}

		// The field runs until its menu leaves for the title.
		if (FieldMenuScene.IsRunning && !FieldMenuScene.Step()) {
			titleUI = new GameObject("TitleUI").AddComponent<iTitleUI>();
		}
	}

	/// <summary>
	/// A system string (the text of an item tag): from MSG_CS_PARTY_ORDER_0 the names of the party
	/// by order, from MSG_CS_CHARA_AROUSU_RIKU the names by unit id, from
	/// itemdata.ITEM_NAME_SYSTEM_NO_BASE the item names by number; any other number is the common
	/// message of that number (null when there is none).
	/// </summary>
	public static string GetSystemString(int msg_no)
	{
		int order = msg_no - (int)MESS_CS_CHARANAME.MSG_CS_PARTY_ORDER_0;
		if (0 <= order && order < CUserData.PARTY_NUM) {
			CUserData user = dq_main.SaveData.UserData;
			int unit_id = user.GetPartyOrder(order);
			return (unit_id >= 0) ? user.GetName(unit_id) : string.Empty;
		}
		int unit = msg_no - (int)MESS_CS_CHARANAME.MSG_CS_CHARA_AROUSU_RIKU;
		if (0 <= unit && unit < CUserData.UNIT_NUM) {
			return dq_main.SaveData.UserData.GetName(unit);
		}
		int item_no = msg_no - itemdata.ITEM_NAME_SYSTEM_NO_BASE;
		if (0 < item_no && item_no < itemdata.ITEM_NUM) {
			string name = string.Empty;
			itemdata.GetItemNameString(item_no, ref name, 0);
			return name;
		}
		return MessageManager.GetCommonMsgBody(msg_no, true);
	}

	// ---- What the battle asks of the game loop ----

	/// <summary>The settings name characters are built with.</summary>
	public const string _chara_build_cfgname = "chara_build.cfg";

	/// <summary>Debug view switches that stay on (none in this build).</summary>
	public class DEBUG_INFO
	{
		eDBG_VIEW_AL alwaysFlag = eDBG_VIEW_AL.NONE;

		public bool CheckAlwaysFlag(eDBG_VIEW_AL flag)
		{
			return (alwaysFlag & flag) != 0;
		}

		public void SetAlwaysFlag(eDBG_VIEW_AL flag, bool on)
		{
			alwaysFlag = on ? alwaysFlag | flag : alwaysFlag & ~flag;
		}
	}

	public static DEBUG_INFO DebugInfo = new DEBUG_INFO();

	static CPadControl mainPad = new CPadControl();
	static geff.CEffectMngr effectManager = new geff.CEffectMngr();
	static CStrmManager strmManager = new CStrmManager();

	public static CPadControl GetMainPadCtrl()
	{
		return mainPad;
	}

	/// <summary>The game pad (the main pad).</summary>
	public static CPadControl GamePad
	{
		get { return mainPad; }
	}

	public static geff.CEffectMngr GetEffectManager()
	{
		return effectManager;
	}

	public static CStrmManager GetStrmManager()
	{
		return strmManager;
	}

	// ---- The battle mode: an encounter runs a battle (dq_battle) until it exits ----

	/// <summary>The field tile the test-play battle mode meets its monsters on.</summary>
	public const int TESTPLAY_BTL_TILE = 1;

	static bool battleDataLoaded;
	static bool inBattle;
	static int battleCount;

	/// <summary>True while a battle runs.</summary>
	public static bool IsBattle()
	{
		return inBattle;
	}

	/// <summary>How many battles have ended since the game loop started.</summary>
	public static int GetBattleCount()
	{
		return battleCount;
	}

	/// <summary>
	/// An encounter on a field tile: the tile's monsters are rolled and the battle runs (a battle
	/// already running keeps on).
	/// </summary>
	public static void Encount(int tile_no)
	{
		if (inBattle) {
			return;
		}
		LoadBattleData();
		dq_battle.SetEncountInfo(tile_no, mainScene.GetTime());
		inBattle = true;
		main.instance.StartCoroutine(BattleLoop());
	}

	/// <summary>The battle data for the field menu's commands (an item or a spell acts through the battle's actions); read once.</summary>
	public static void LoadBattleDataForField()
	{
		LoadBattleData();
	}

	/// <summary>The battle data, read once: the monsters' tables, the battle's own data and the monsters' names.</summary>
	static void LoadBattleData()
	{
		if (battleDataLoaded) {
			return;
		}
		battleDataLoaded = true;
		FileBytePtr buff = new FileBytePtr(new byte[0]);
		dq_battle_data.LoadEnemyDataFile(buff);
		dq_battle.LoadBattleDataFile(buff);
		dq_battle.LoadMonsterName(buff, true, true, "bin_ext/");
	}

	/// <summary>The party's models in the scene (slots 0..3), for the members who have none yet.</summary>
	static void LoadPartyChara()
	{
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			if (mainScene.GetCharacter(i) != null) {
				continue;
			}
			string path = string.Empty;
			dq_mainchara.GetDressFileName(ref path, i, dq_mainchara.CheckDressChange(i));
			mainScene.LoadChara(i, (FileBytePtr)BytePtr.Null, _chara_build_cfgname, dq_mainchara.GetDressStack(i), dq_main.SaveData.UserData.CheckCharaNowParty(i));
		}
	}

	/// <summary>Runs a battle: its two set-up parts, its frames until it is ready to leave, and its exit.</summary>
	static System.Collections.IEnumerator BattleLoop()
	{
		LoadPartyChara();
		Debug.Log("[mloop] battle begins");
		dq_battle.InitBattleLoop1();
		System.Collections.IEnumerator init = dq_battle.InitBattleLoop2();
		while (init.MoveNext()) {
			yield return null;
		}
		while (!dq_battle.BattleLoopMain()) {
			dq_battle.BattleLoopDraw();
			yield return null;
		}
		BTL_ROUND_RESULT result = dq_battle.btlMainInfo.battle_result;
		dq_battle.BattleLoopExit();
		// The battle locked the input when it was lost or run from; the field takes input again.
		UICamera.UnlockInput("LoseOrEscape");
		inBattle = false;
		battleCount++;
		Debug.Log("[mloop] battle ends: " + result);
		if (mloop_sub.GetGameShowMode() == eTESTPLAY_MODE.TESTPLAY_BTL) {
			NextTestPlayBattle(result);
		}
	}

	/// <summary>
	/// The test-play battle mode: the party of the first adventure log, when the data folder has
	/// one, else a new adventure's, meets the monsters of the test tile.
	/// </summary>
	static void StartTestPlayBattle()
	{
		Debug.Log("[mloop] test-play battle mode");
		CDqSaveData backup = null;
		if (!dq_main.SaveData.Load(eSaveCommonProcess.Slot01, ref backup) || dq_main.SaveData.Empty) {
			dq_main.SaveData.Initialize();
		} else {
			Debug.Log("[mloop] test-play battle: the party of the first adventure log");
		}
		Encount(TESTPLAY_BTL_TILE);
	}

	/// <summary>In the test-play battle mode battles follow one another; a party that lost is healed first.</summary>
	static void NextTestPlayBattle(BTL_ROUND_RESULT result)
	{
		if (result == BTL_ROUND_RESULT.LOSE) {
			user_param.HealPartyAllParamAll(7);
		}
		Encount(TESTPLAY_BTL_TILE);
	}
}
