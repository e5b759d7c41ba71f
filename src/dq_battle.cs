/*
 * Runs one battle through a fixed set of static routines. InitBattleLoop1 must run before the
 * InitBattleLoop2 coroutine, because the second one uses BtlResult and stack_main, which the first
 * one creates. After that, BattleLoopMain steps one frame of logic and BattleLoopDraw renders it,
 * until BattleLoopMain returns true and BattleLoopExit tears everything down. The frame logic is
 * the RunBattleScene state machine, keyed by btlMainInfo.progress. While the opening cross-fade is
 * not running, it also advances BattleInitDataLoadThread, a second state machine keyed by
 * btlMainInfo.init_data_load, which queues background reads into stack_read and builds each asset
 * once its read finishes. State is shared through static fields, mainly btlMainInfo, btlChrMan and
 * the stacks carved from stack_main, and scene characters are addressed by fixed id ranges: 0 to 3
 * for the party, 128 to 143 for monsters and 166 to 179 for effects.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class dq_battle
{
	/// <summary>
	/// Party slot count. The loops below use the literal 4 for the same bound when they walk party
	/// scene ids 0 to 3 or the btl_pcinfo tables.
	/// </summary>
	public const int MAINCHARA_NUM = 4;

	/// <summary>
	/// First scene id of the monster range. The loops in this class walk ids 128 to 143 with
	/// literals, which is this offset plus DQ_BATTLE_MONSTER_NUM.
	/// </summary>
	public const int DQ_BATTLE_SCENE_ENEMY_OFFSET = 128;

	public const int DQ_BATTLE_MONSTER_NUM = 16;

	public const int DQ_BATTLE_MONSTER_TOPID = 128;

	/// <summary>
	/// First scene id after the sixteen monster ids (128 + 16). BattleLoopMain steps id mid + 16
	/// next to monster mid, so ids 144 to 159 pair with monsters 128 to 143.
	/// </summary>
	public const int DQ_BATTLE_EFFECT_SCENE_TOPID = 144;

	public const int DQ_BATTLE_EFFECT_SCENE_NUM = 8;

	public const int MAP_LIGHT_ANIM_OFF = 0;

	public const int MAP_LIGHT_ANIM_IN = 1;

	public const int MAP_LIGHT_ANIM_OUT = 2;

	/// <summary>
	/// Stack units, in the same 16-byte unit the stacks report, of the block InitBattleLoop2 takes
	/// from stack_main. It is split into four 1920-unit blocks, one 320-unit common block and one
	/// 320-unit blade block per btl_pcinfo entry. With four entries that uses 4*1920 + 320 + 4*320
	/// = 9280 of the 15040 units.
	/// </summary>
	public const int EXTMOT_DATA_BUFFSIZE_ALL = 15040;

	public const int EXTMOT_DATA_BUFFSIZE = 1920;

	public const int EXTMOTCOM_DATA_BUFFSIZE = 320;

	public const int BLADE_DATA_BUFFSIZE = 320;

	/// <summary>
	/// Values of btlMainInfo.progress. RunBattleScene writes them as literals, and the other values
	/// it uses (11, 12, 21, 22, 31, 32, 39, 81, 91, 101) are extra steps placed between these.
	/// </summary>
	public const int PRG_START_START = 0;

	public const int PRG_START_WAIT = 10;

	public const int PRG_START_KEY_INPUT = 20;

	public const int PRG_BATTLE_LOOP = 30;

	public const int PRG_BATTLE_LOOP_END = 40;

	public const int PRG_EVENT_LOOP = 50;

	public const int PRG_BATTLE_EXIT_ROUND = 60;

	public const int PRG_MONSTERTEAM_END = 70;

	public const int PRG_BATTLE_IN = 80;

	public const int PRG_CHANGE_SKIN = 90;

	public const int PRG_CHANGE_SKIN2 = 100;

	private const int EXT_BTL_READMEM = 384;

	private const int BTL_MONSTER_MEMORYSIZE = 1;

	/// <summary>
	/// Byte size of the array behind stack_main. InitBattleLoop1 hands it over as 47040 units
	/// (752640 / 16), and the debug log multiplies GetUsed and GetSize by 16 to print bytes again.
	/// </summary>
	private const int BATTLE_MAIN_STACK_BUFFER_SIZE = 752640;

	private const int BATTLE_MONSTER_STACK_SIZE = 64;

	/// <summary>
	/// Unit count given to stack_read in InitBattleLoop2, on the memory taken from the scene's read
	/// stack.
	/// </summary>
	private const int BATTLE_READ_BUFFER_SIZE = 106432;

	private const int BATTLE_READ_BUFFER_OFFSET = 106432;

	private const int BATTLE_CAPTURE_STACK_SIZE = 1;

	private const int DELAY_EFFECT_NUM = 8;

	private static readonly string AssetBundleBattleCommonFRA = "battle/btcommon_fre.unity3d";

	private static readonly string AssetBundleBattleCommon = "battle/btcommon.unity3d";

	/// <summary>
	/// LoadMonsterName sets both flags before running the name script, and _btMONS_NAME reads them
	/// for every entry. They decide whether each entry updates the monster parameter name, the
	/// dictionary sort key, or both.
	/// </summary>
	public static bool update_monster_param_flag;

	public static bool update_mons_dic_info_flag;

	/// <summary>
	/// Frame countdown shared by several progress states. It times the battle-in wait (81), and on
	/// the result screen (40) it gates the victory jingle, the sound reload and the BGM restart.
	/// There it may go negative, down to the clamp of -10000.
	/// </summary>
	private static int wait_time;

	/// <summary>
	/// 1 while the victory jingle is queued but not started. Case 40 plays it once wait_time has
	/// dropped to the adjusted 27 frames, then resets it to 0.
	/// </summary>
	private static sbyte victory_sound;

	/// <summary>
	/// Sound stage of the result screen: 0 before the reload, 1 after the reload started and before
	/// the field BGM is restarted, 2 once the BGM is back or the defeat path has taken over.
	/// </summary>
	private static short check_snd;

	private static bool reload_snd;

	/// <summary>
	/// Set once the field map recovery has been started, or once sound is back (check_snd 2). The
	/// win path of the exit check needs it before leaving.
	/// </summary>
	private static bool reload_fld;

	private static bool event_fade;

	/// <summary>
	/// Stage of the defeat exit: 1 while the defeat messages run and 2 after the 80-frame fade-out
	/// has been started. The second switch in RunBattleScene reads it.
	/// </summary>
	private static short zenmetsu;

	/// <summary>
	/// Frames the defeat path must still wait after the defeat jingle starts. Case 40 sets it to
	/// 210, then counts it down every call and floors it at 0.
	/// </summary>
	private static short check_gameover_cnt;

	/// <summary>
	/// Sub-state inside progress 39. Values 0 to 2 fade the BGM and pick a route, 10 to 13 handle
	/// outfit changes and the hand-off to the result screen, and 20 to 22 reload party skins after
	/// a monster team battle.
	/// </summary>
	private static short preend_prog;

	/// <summary>
	/// Party character whose outfit change is running in progress 90/91 or 100/101. On completion,
	/// its charadata bit 1 is cleared.
	/// </summary>
	private static int dress_change_chara_id;

	/// <summary>
	/// Last result read from BtlResult. The later progress states branch on it even after BtlResult
	/// has moved on.
	/// </summary>
	private static CHK_BTLROUND_INFO end_inf = new CHK_BTLROUND_INFO();

	/// <summary>
	/// Frames left for the BGM fade in preend_prog 1, converted from the 30-per-second count passed
	/// to FadeOutBGM plus a 0.2 second margin.
	/// </summary>
	private static int bgm_fade_out_cnt;

	/// <summary>
	/// Pulse phase in radians. BattleLoopMain adds π/16 per call and wraps at π, so one pulse lasts
	/// 16 calls. _BtlDrawSub turns its sine into the ambient light of targeted monsters.
	/// </summary>
	public static float target_select_rate = 0f;

	public static CDQStatusEffectManager StatusInfoEffectMan = null;

	public static CDQShtAuraEffectManager ShtAuraEffectMan = null;

	public static CEncountMonsters EncountMonsters = new CEncountMonsters();

	public static int Encount_TileNo;

	/// <summary>
	/// Tile number forced by SetOrderEncount. -1 means no forced tile.
	/// </summary>
	public static int Debug_Encount_TileNo = -1;

	public static FIRST_ATTACK dbg_battle_first_attack = FIRST_ATTACK.NONE;

	/// <summary>
	/// Forced encounter list. AssignBattleMonster uses it instead of the rolled list whenever its
	/// groupCount is positive.
	/// </summary>
	public static ENCOUNT_MONSTER_LIST dbg_encount_list = new ENCOUNT_MONSTER_LIST();

	public static DQ_BATTLE_INFO btlMainInfo = new DQ_BATTLE_INFO();

	public static CBattleCharaMan btlChrMan = new CBattleCharaMan();

	public static CMonsterAI monsterAI = new CMonsterAI();

	public static CBtlMessage BtlMess = new CBtlMessage();

	/// <summary>
	/// Sampled from a pad button in progress 39 and 40. While it is true, each RunBattleScene call
	/// ends by switching the message page cursor back on.
	/// </summary>
	public static bool btlmess_fast_input;

	public static CBtlResultList BtlResult = null;

	public static bool first_attack = false;

	/// <summary>
	/// True from the start of the opening cross-fade until scene.FadeCheck reports it done. While
	/// it is set, RunBattleScene does not advance BattleInitDataLoadThread.
	/// </summary>
	private static bool fadein_time = false;

	public static TEXB DQ_BattleTexBlock = TEXB.TEXB_NONE;

	public static CMapLightAnime BtlMapLight = new CMapLightAnime();

	/// <summary>
	/// Limit passed to GUISound.PlayMeLimit with the victory jingle.
	/// </summary>
	private static float m_fVictryMeWait;

	private static BG_READ_INFO sBgInfo = new BG_READ_INFO();

	/// <summary>
	/// The next four fields carry a pending reload of the party leader's extra motion pack.
	/// CheckBattlePartyLine fills them, BeginMainCharaExtLoad issues the read and
	/// BuildMainCharaExtData builds the result and clears the address and party top.
	/// </summary>
	public static FileBytePtr Battle_ExtMot_ReadAdr = (FileBytePtr)BytePtr.Null;

	public static sbyte Battle_NewPartyTop = -1;

	/// <summary>
	/// 1 means a leader change is recorded but not yet read. 2 means nothing is pending or the read
	/// has been issued. BattleLoopMain will not end the battle while it is 1.
	/// </summary>
	public static short Battle_ExtMot_LoadPhase = 2;

	public static short Battle_ExtMot_LoadType = 0;

	/// <summary>
	/// 0 draws the battle messages before the command menu and the scene fade, 1 draws them after
	/// the fade.
	/// </summary>
	public static sbyte BtlMessDrawTiming = 0;

	public static short BtlMessKeyWaitFrame;

	/// <summary>
	/// While positive, BattleLoopMain counts it down instead of polling the background reader.
	/// SetBattleReadBGWaitCount loads it, and InitBattleLoop2 zeroes it.
	/// </summary>
	public static int BtlReadBGWaitCount = 0;

	/// <summary>
	/// Scratch table of 28 maps filled by scene.GetActiveMap. It exists between InitInstance and
	/// ExitInstance only, so BattleLoopMain and BattleLoopDraw rely on InitBattleLoop1 having run.
	/// </summary>
	private static CMap[] m_MapTbl;

	private static CObjAnimeEnv m_env = new CObjAnimeEnv();

	public static float blink_cursor = 0f;

	/// <summary>
	/// Per-draw scratch buffers for the depth sort in BattleLoopDraw. They are nulled at the end of
	/// every draw so they hold no references between frames.
	/// </summary>
	private static BTL_CHARA_INFO[] m_chr_inf = new BTL_CHARA_INFO[32];

	private static CCharacter2[] m_chr = new CCharacter2[32];

	/// <summary>
	/// Scratch list of living, active players for the rethis positioning passes in BattleLoopDraw,
	/// also nulled after each draw.
	/// </summary>
	private static BTL_CHARA_INFO[] m_rethis_chr_inf = mg_memory.NEW_TABLE<BTL_CHARA_INFO>(null, 32);

	/// <summary>
	/// Each player's position and rotation before BattleLoopDraw moves them onto the rethis frames,
	/// indexed like m_rethis_chr_inf. They are written back after all characters are drawn.
	/// </summary>
	private static UnityEngine.Vector3[] ms_true_pos = new UnityEngine.Vector3[32];

	private static UnityEngine.Vector3[] ms_true_rot = new UnityEngine.Vector3[32];

	/// <summary>
	/// Eight slots of pending camera-facing rotations, recreated by InitBattleLoop1 and nulled by
	/// common_battle_exit_func.
	/// </summary>
	private static DELAY_EFFECT_INFO[] m_delayEffectList = new DELAY_EFFECT_INFO[8];

	/// <summary>
	/// Delay counter for switchLapsoonBarrier. Starting at 1 lets the barrier show on the first
	/// active frame of a battle.
	/// </summary>
	private static int delayCounter_switchLapsoonBarrier = 1;

	/// <summary>
	/// Binds the "MN" script tag to _btMONS_NAME, so every MN entry in the monster name script
	/// calls that handler.
	/// </summary>
	private static SPI_TAG_PARAM[] spi_tag_LoadMonsterName = new SPI_TAG_PARAM[1]
	{
		new SPI_TAG_PARAM("MN", _btMONS_NAME)
	};

	/// <summary>
	/// Creates the two status effect managers and the 45-entry simple motion table once for the
	/// whole program. InitBattleLoop2 only reinitializes them, so they outlive each battle.
	/// </summary>
	static dq_battle()
	{
		StatusInfoEffectMan = mg_memory.NEW<CDQStatusEffectManager>(null);
		ShtAuraEffectMan = mg_memory.NEW<CDQShtAuraEffectManager>(null);
		btl_motion.ez_motion = mg_memory.NEW_TABLE<EZMOS_SEQ>(null, 45);
	}

	/// <summary>
	/// One delayed rotation request. A sceneid of -1 marks a free slot, and count is the number of
	/// DelayRotate calls left before the character turns to the camera.
	/// </summary>
	public class DELAY_EFFECT_INFO
	{
		public int sceneid;

		public int count;

		public DELAY_EFFECT_INFO()
		{
		}
	}

	/// <summary>
	/// Selects which party value AdjustMonsterParam copies into a monster parameter. Its switch
	/// only produces no_action, copy_hp, copy_mp and copy_level.
	/// </summary>
	private enum ActionE
	{
		no_action,
		copy_level,
		copy_hp,
		copy_mp,
		copy_tikara,
		copy_agility,
		copy_stamina,
		copy_wizdom,
		copy_special
	}

	public static void Dummy()
	{
	}

	/// <summary>
	/// Picks the French common battle bundle when the language code is French, and the default
	/// bundle for any other language.
	/// </summary>
	public static string GetBtCommonFilename()
	{
		if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_FRA)
		{
			return AssetBundleBattleCommonFRA;
		}
		return AssetBundleBattleCommon;
	}

	/// <summary>
	/// Creates the per-battle map table and result list. ExitInstance drops both, so the main loop,
	/// the draw loop and InitBattleLoop2 must run between the two calls.
	/// </summary>
	private static void InitInstance()
	{
		m_MapTbl = new CMap[28];
		for (int i = 0; i < m_MapTbl.Length; i++)
		{
			m_MapTbl[i] = new CMap();
		}
		BtlResult = new CBtlResultList();
	}

	/// <summary>
	/// Releases the objects made by InitInstance. BattleLoopExit calls it as its last step, after
	/// everything that still uses BtlResult or m_MapTbl.
	/// </summary>
	private static void ExitInstance()
	{
		for (int i = 0; i < m_MapTbl.Length; i++)
		{
			m_MapTbl[i] = null;
		}
		m_MapTbl = null;
		BtlResult = null;
	}

	/// <summary>
	/// First, synchronous half of battle setup. It creates the per-battle instances, resets the
	/// btlMainInfo flags to their battle-start values and gives stack_main its buffer, which
	/// InitBattleLoop2 then carves up.
	/// </summary>
	public static void InitBattleLoop1()
	{
		InitInstance();
		dqCScene mainScene = mloop.GetMainScene();
		if (DebugDefs.BATTLE_DEBUG)
		{
			if (DebugDefs.FIX_RANDOM_SEED > 0)
			{
				Utility.SetRandomSeed(DebugDefs.FIX_RANDOM_SEED);
			}
			if (DebugDefs.BATTLE_PLAYER_RECOVER)
			{
				user_param.HealPartyAllParamAll(7);
			}
		}
		// Scene character 32 is put into the motion named by the string and stepped one frame, so
		// it starts the battle in a settled pose.
		CCharacter2 character = mainScene.GetCharacter(32);
		if ((bool)character)
		{
			character.SetMotion("立ち", MTN.PLAY);
			character.Step(1f);
		}
		btlMainInfo.btl_mode = DQ_BATTLE_MODE.NORMAL;
		btlMainInfo.cmd_turn_end = false;
		btlMainInfo.menu_off = true;
		btlMainInfo.progress = 0;
		btlMainInfo.battle_exit = false;
		btlMainInfo.control_id = mainScene.GetControlCharaID();
		btlMainInfo.round = 0;
		btlMainInfo.stack_main = new mgCStack();
		// The buffer size is given in 16-byte units: 752640 bytes / 16 = 47040. All later Alloc
		// calls on this stack count in the same units.
		btlMainInfo.stack_main.SetBuffer(new BytePtr(new byte[752640]), 47040);
		Debug.AssertMsg(btlMainInfo.stack_main != null, string.Format("btlMainInfo.stack_main = null  id = {0} \n", btlMainInfo.stack_main_id));
		string message = $"バトルで使用するスタック量 btlMainStk : id = {btlMainInfo.stack_main_id},  使用サイズ/割り当てサイズ= {btlMainInfo.stack_main.GetUsed() * 16}/{btlMainInfo.stack_main.GetSize() * 16}\n";
		BattleDebug.Log(message);
		btlMainInfo.mode = BTL_MODE.NORMAL;
		btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.INIT);
		btlMainInfo.menu_off_prog = 0;
		btlMainInfo.blur_func = true;
		btlMainInfo.battle_result = BTL_ROUND_RESULT.NONE;
		btlMainInfo.event_mode = false;
		// A non-negative debug angle overrides the random choice.
		if (BattleDebug.FieldAngleF >= 0f)
		{
			btlMainInfo.field_angle = BattleDebug.FieldAngleF;
		}
		else
		{
			// Maps the rand result linearly onto an angle. A result of 0 gives -π, 32767 gives π,
			// and 16383 gives about 0. The angle turns the whole formation and is also used to
			// rotate coffins in BattleLoopDraw.
			btlMainInfo.field_angle = (float)Conversion.rand() * 3.14159274f * 2f / 32767f - 3.14159274f;
		}
		btlMainInfo.camera_zoom = false;
		btlMainInfo.target_check_rot = 0f;
		btlMainInfo.main_chara_alpha = 1f;
		btlMainInfo.scene_step = 1f;
		btlMainInfo.scene_ctrl_flag = 0;
		btlMainInfo.bl_alpha = 0f;
		btlMainInfo.draw_shadow_flag = true;
		btlMainInfo.draw_hiteff_flag = true;
		btlMainInfo.draw_outline_flag = true;
		btlMainInfo.draw_range_flag = false;
		// Default camera scripts: 10 for the start of each later round, 11 for the opening.
		// InitBattleLoop2 may replace both from event data, and sets camera_cmd_in to 71 for
		// normal battles without a battle-in.
		btlMainInfo.camera_cmd = 10;
		btlMainInfo.camera_cmd_in = 11;
		btlMainInfo.idoling = false;
		btlMainInfo.btl_in = false;
		btlMainInfo.btl_myteam = false;
		btlMainInfo.load_skin_exit_btlRoad = false;
		btlMainInfo.camera_cmd_skip_flg = false;
		btlMainInfo.win_motion_flg = true;
		btlMainInfo.boss_flag = false;
		btlMainInfo.vis_com_obj = null;
		btlMainInfo.pre_win_camera = false;
		btlMainInfo.dead_camera_enable = false;
		btlMainInfo.scale_atkput[0] = 1.5f;
		btlMainInfo.scale_atkput[1] = 1.5f;
		// -1 marks each of the eight effect script slots as empty.
		for (int i = 0; i < 8; i++)
		{
			btlMainInfo.effect_script_id[i] = -1;
		}
		// The effect character tables are emptied here. common_battle_exit_func later deletes and
		// nulls any entries that were filled during the battle.
		for (int j = 0; j < 12; j++)
		{
			btlMainInfo.chr_mahokanta[j] = null;
		}
		for (int k = 0; k < 24; k++)
		{
			btlMainInfo.chr_badstatus[k] = null;
		}
		for (int l = 0; l < 12; l++)
		{
			btlMainInfo.chr_shtaura[l] = null;
		}
		for (int m = 0; m < 16; m++)
		{
			btlMainInfo.chr_hiteffect[m] = null;
		}
		// The slots are rebuilt on every battle because common_battle_exit_func sets them to null,
		// and AddDelayRotate writes into them without checking.
		for (int n = 0; n < 8; n++)
		{
			m_delayEffectList[n] = new DELAY_EFFECT_INFO();
			m_delayEffectList[n].sceneid = -1;
			m_delayEffectList[n].count = 0;
		}
	}

	/// <summary>
	/// Second half of battle setup, run as a coroutine because the command menu initialization
	/// yields. It sets lighting, sound ports and texture blocks, builds party and monster battle
	/// data, splits stack_main into the motion stacks, finds special map parts, decides whether a
	/// battle-in runs, and finally starts the background load chain at WEAPON_LOAD.
	/// </summary>
	public static IEnumerator InitBattleLoop2()
	{
		dqCScene scene = mloop.GetMainScene();
		scene.SetControlCharaID(user_param.GetPartyLiveTop());
		BtlMapLight.Initialize();
		bool map_enable = true;
		int now_btl_map_no = scene.GetMainMapNo();
		// Dungeon and tower maps have their map lighting turned off for the battle light
		// environment.
		if (dq_mapinfo.IsCheckDungeon(now_btl_map_no) || dq_mapinfo.IsCheckTower(now_btl_map_no))
		{
			map_enable = false;
		}
		BtlMapLight.SetEnv(scene.GetTime(), map_enable);
		scene.InitCharaLighting();
		scene.SetCharaBlurInfo(on: true);
		global::battle_cmd.DQCmdBattleMan.Initialize();
		BtlReadBGWaitCount = 0;
		snd_mngr.sndInitPort(SND_PORT.ENEMY);
		snd_mngr.sndInitPort(SND_PORT.SP);
		dq_sound.InitSoundTranslateThread();
		mgCTextureManager texman = mglib.mgGetTextureManager();
		// Two texture block ranges: 22 blocks starting at TEXB_MONSTER and 10 starting at
		// TEXB_FREE. The free range is emptied now, and BattleLoopExit empties it again.
		btlMainInfo.texb_no[0] = TEXB.TEXB_MONSTER;
		btlMainInfo.texb_num[0] = 22;
		btlMainInfo.texb_no[1] = TEXB.TEXB_FREE;
		btlMainInfo.texb_num[1] = 10;
		for (int j = 0; j < 10; j++)
		{
			texman.DeleteBlock((int)btlMainInfo.texb_no[1] + j);
		}
		StatusInfoEffectMan.Initialize();
		ShtAuraEffectMan.Initialize();
		for (int k = 0; k < btl_motion.ez_motion.Length; k++)
		{
			btl_motion.ez_motion[k].ZeroClear();
		}
		// The scene's battle sound id is used both as the current and as the base battle sound id,
		// and every party character gets it before monsters are built.
		btlMainInfo.BasicSndID = scene.GetSeBattleID();
		btlMainInfo.BasicBtlSndID = btlMainInfo.BasicSndID;
		for (int l = 0; l < 4; l++)
		{
			CCharacter2 character = scene.GetCharacter(l);
			if (!character)
			{
				continue;
			}
			character.SetSoundID(btlMainInfo.BasicSndID);
			character.SetFootSeID(scene.GetSeFootID());
			CMap mainMap = scene.GetMainMap();
			if ((bool)mainMap)
			{
				character.SetFootSeNo(mainMap.GetDefFootID());
			}
			character.SetCharaAlpha(1f);
			StatusInfoEffectMan.EnterEffectInfo(l);
			StatusInfoEffectMan.SetDrawFlag(l, on: true);
			scene.SetCharaConfig(character);
		}
		// Clears the monster ids 128 to 143 and ids 160 to 165 so no character from a previous
		// scene is left in those ranges.
		for (int m = 128; m < 144; m++)
		{
			scene.DeleteChara(m);
		}
		for (int n = 160; n < 166; n++)
		{
			scene.DeleteChara(n);
		}
		for (int pc = 0; pc < 4; pc++)
		{
			btl_pcinfo.btlPCInfo[pc].Initialize(pc);
		}
		// Event battles may replace the field angle and mark a battle-load fight, and their event
		// entry, if found, supplies both camera scripts.
		if (dq_ctrl_ext.IsRunEventBattle())
		{
			EV_BTL_INFO_SET runEventBtlInfo = dq_ctrl_ext.GetRunEventBtlInfo();
			btlMainInfo.field_angle = runEventBtlInfo.map_angle;
			if (runEventBtlInfo.btl_type == EVBTL.EVBTL_BTLLOAD_ENEMY)
			{
				btlMainInfo.btl_mode = DQ_BATTLE_MODE.BATTLEROAD;
			}
			if (runEventBtlInfo.btl_type == EVBTL.EVBTL_BTLLOAD_MYTEAM)
			{
				btlMainInfo.btl_myteam = true;
			}
			BTL_EVENT_BATTLE_INFO evt_btl_info = dq_battle_data.btlEventInfo.Search(runEventBtlInfo.tile_no);
			if (evt_btl_info != null)
			{
				btlMainInfo.camera_cmd = evt_btl_info.cam_cmd;
				btlMainInfo.camera_cmd_in = evt_btl_info.cam_btl_in;
			}
		}
		// field_trans rotates by the field angle and world_trans by its negative, so one undoes
		// the other. abs_dir[0] is the forward direction on the ground plane: an angle of π/2
		// gives (1, 0, 0), and abs_dir[1] is the reverse.
		mg_calc.mgRotMatrixY(out btlMainInfo.field_trans, btlMainInfo.field_angle);
		mg_calc.mgRotMatrixY(out btlMainInfo.world_trans, 0f - btlMainInfo.field_angle);
		mg_calc.mgSET_VECTOR4(out btlMainInfo.abs_dir[0], Conversion.sin(btlMainInfo.field_angle), 0f, Conversion.cos(btlMainInfo.field_angle), 1f);
		mg_calc.mgVu0ScaleVector(out btlMainInfo.abs_dir[1], btlMainInfo.abs_dir[0], -1f);
		BtlResult.Initialize();
		BtlMess.Initialize();
		ResetDrawTarget();
		dq_main.GetDqFootEffect().ChengeBuildLevel(CEffectScriptMan.BUILD_LEVEL.BUILD_LEVEL5);
		scene.SetSceneDrawSubFunc(_BtlDrawSub);
		// Party data must exist before monsters are added. InitBtlPartyParam clears the character
		// manager and fills the hero entries, and UpdateBtlPartyParam with direction 0 copies the
		// save values into them.
		InitBtlPartyParam(dq_main.SaveData, btlChrMan);
		UpdateBtlPartyParam(dq_main.SaveData, btlChrMan, 0);
		btlChrMan.AdjustForBeginBattle();
		dq_battle_cond.btlConditionMan.InitializeForBeginBattle();
		monsterAI.ResetTeamTechCount();
		PrepareSpecialBattleRecordForBeginBattle();
		// A battle-load fight against an enemy team builds its team from the event value before
		// regular monsters are assigned.
		if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
		{
			btl_monsterteam.InitCallMonsterTeamInfo(dq_ctrl_ext.GetRunEventBtlInfo().val[0], dq_main.SaveData.MonsterTeam, dq_battle_data.btlMonsterTeamInfoEx, dq_battle_data.btlMonsterID);
			btl_monsterteam.SetMonsterTeamBattleCharaInfo(btlChrMan, dq_battle_data.btlMonsterID, dq_battle_data.btlMonsterParam);
		}
		AssignBattleMonster();
		AssignBattleNPC();
		// Restores a saved player side state only for event battles. Inside a battle load, the
		// tame level is reset as well. For the listed group ids it is restored without resetting
		// the tame level, and since that test runs second, it wins when both apply.
		if (dq_battle_cond.btlConditionMan.IsPushedPlayerSideStatus())
		{
			bool allow_pop_status = false;
			bool reset_tame_level = false;
			if (dq_ctrl_ext.IsRunEventBattle())
			{
				EV_BTL eventBattleMonsterGroupID = dq_ctrl_ext.GetEventBattleMonsterGroupID();
				if (dq_battle_cond.btlConditionMan.IsInBattleLoad())
				{
					allow_pop_status = true;
					reset_tame_level = true;
				}
				if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_2B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_3B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_4B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_5B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_6B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_7B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8C || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8D || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8E || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8F || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8G || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8H)
				{
					allow_pop_status = true;
					reset_tame_level = false;
				}
			}
			if (allow_pop_status)
			{
				dq_battle_cond.btlConditionMan.PopPlayerSideStatus(reset_tame_level);
			}
		}
		btlChrMan.UpdateAngleAll(scene);
		// Drives the command menu setup to completion, handing one frame back to the caller for
		// each step it takes.
		System.Collections.IEnumerator it = dq_menu.DQCommandInit(DQ_CMD.DQ_CMD_BATTLE);
		while (it.MoveNext())
		{
			yield return null;
		}
		btl_motion.EzMosInitAll();
		dq_btleffect.InitDamageScore(btlMainInfo.stack_main);
		dq_btleffect.InitHitPointScore();
		dq_btleffect.InitCharaFlushSeq();
		btl_ext_func.InitBattleIdlingMotion();
		dq_btleffect.InitDeadHitEffect(init_flag: true);
		dq_btleffect.BattleSpellEffectInit(init: true);
		dq_btleffect.InitBtlDeadEffect(init_flag: true);
		btl_ext_func.InitBtlHitEffect();
		dq_btleffect.InitCharaWing();
		btl_playdata.InitLvUpInfo();
		// The loop visits character slots 0..3 and skips any slot that has no scene character.
		CBtlTurnHead[] btl_turn_head = btl_turnhead.btl_turn_head;
		for (int hid = 0; hid < 4; hid++)
		{
			CCharacter2 character2 = scene.GetCharacter(hid);
			if (character2 != null)
			{
				character2.TexAnimeAllOff();
			}
			mgCFrame frame = (character2 != null) ? character2.GetFrame() : null;
			if (frame != null)
			{
				// Slot 1's "obj3" frame is hidden for the battle. BattleLoopExit shows it again
				// for the same slot.
				if (hid == 1)
				{
					mgCFrame obj3_frame = frame.SearchFrame("obj3");
					if (obj3_frame != null)
					{
						obj3_frame.SetDrawAttr(MGDRAW_ATTR.ATTR_NO_DRAW);
					}
				}
				btl_turn_head[hid].Initialize();
				// Each present party member gets a head-turn controller registered for its own
				// slot, with automatic turning off.
				btl_turn_head[hid].turn_head.Entry(hid, 128, 0.5f);
				btl_turn_head[hid].turn_head.SetAutoMode(CTurnHead.CTURN_TYPE.OFF);
				btl_turn_head[hid].SetOwnID(hid);
				btl_motion.BattleTexAnimeCtrl(character2, "戦闘顔");
			}
		}
		// Clears any pending leader motion reload before the new battle, matching the state
		// CheckBattlePartyLine expects.
		Battle_ExtMot_ReadAdr = (FileBytePtr)BytePtr.Null;
		Battle_NewPartyTop = -1;
		Battle_ExtMot_LoadPhase = 2;
		Battle_ExtMot_LoadType = 0;
		// Splits 15040 units from stack_main into one 1920-unit stack per party slot and a
		// 320-unit common stack. BuildLoadBgPcExtMot later clears and refills these stacks.
		btlMainInfo.stack_extmotall.SetBuffer(btlMainInfo.stack_main.Alloc(15040), 15040);
		for (int ei = 0; ei < 4; ei++)
		{
			btlMainInfo.stack_extmot[ei].SetBuffer(btlMainInfo.stack_extmotall.Alloc(1920), 1920);
		}
		btlMainInfo.stack_extmotcom.SetBuffer(btlMainInfo.stack_extmotall.Alloc(320), 320);
		CBtlPCInfo[] btlPCInfo = btl_pcinfo.btlPCInfo;
		// Each party info entry gets a 320-unit stack from the same block for its blade model.
		// BuildBlade loads into it.
		foreach (CBtlPCInfo pcInfo in btlPCInfo)
		{
			pcInfo.b_stack.Init();
			pcInfo.b_stack.SetBuffer(btlMainInfo.stack_extmotall.Alloc(320), 320);
		}
		btl_ext_func.InitMonsterSpellEffect(btlMainInfo.stack_main);
		CMessage message = scene.GetMessage(4);
		if ((bool)message)
		{
			message.Init();
			message.SetMesFileBuff((byte[])null, 0);
			message.Preset(0);
		}
		BtlMessDrawTiming = 0;
		btl_script2.SetupBtlScript2();
		btl_script2.InitBtlSeq();
		btl_pcinfo.InitBtlPCParts(btlMainInfo.stack_main);
		btl_strm.InitBtlStream();
		// SaveTrushMap reports whether the field map could be kept. When it fails, stack_monster
		// gets no buffer, and field_map stays false, so common_battle_exit_func skips the monster
		// teardown it guards.
		if (!dq_fieldmap.SaveTrushMap(scene, 1))
		{
			btlMainInfo.stack_monster.SetBuffer(BytePtr.Null, 64);
			btlMainInfo.field_map = false;
		}
		else
		{
			btlMainInfo.field_map = true;
		}
		BattleDebug.Log("btlMainInfo.stack_monster:" + btlMainInfo.stack_monster.GetUsed() * 16 + "/" + btlMainInfo.stack_monster.GetSize() * 16 + "\n");
		// The start address of the scene's read memory is taken in stack mode and then given back.
		// That same address becomes the base of the 106432-unit stack_read, which every background
		// load below fills from the start.
		mgCStack readMemory = scene.GetReadMemory();
		BytePtr buffer = readMemory.StartStackMode(2, 0, 64);
		readMemory.EndStackMode();
		readMemory.Free(buffer);
		btlMainInfo.stack_read.SetBuffer(buffer, 106432);
		dq_btleffect.InitializeSwordEffect();
		dq_btleffect.AssignSwordEffect(null, texman.GetTexture("sweff", 220));
		// The motion info manager, play sequencer and monster placer are created per battle.
		// BattleLoopExit deletes the first two and drops the placer.
		btl_motinfo.btlMotInfoMan = mg_memory.NEW<CBattleMotionInfoManager>(null);
		btl_motinfo.btlMotInfoMan.Init();
		btl_playseq.btlPlaySeq = mg_memory.NEW<CBtlPlaySeq>(null);
		btl_putmons.btlPutMons = mg_memory.NEW<CPutMonster>(null);
		btl_putmons.btlPutMons.Init();
		btlMainInfo.stack_cmn_eff.SetBuffer(btlMainInfo.stack_main.Alloc(1), 1);
		btl_pcinfo.InitBtlPCInfo(btlMainInfo.stack_monster);
		btl_monsterteam.InitMonsterTeamInfo();
		btl_motion.InitBtlTmpObj(scene);
		btlMainInfo.rethis = DQ_RETHIS_MODE.NONE;
		btlMainInfo.rethis_parts = null;
		btlMainInfo.rethis_piece = null;
		// A "rethis" map part with the named piece turns on rethis mode. Its nine named frames are
		// stored, and the first four are assigned to the party members in party order.
		btlMainInfo.rethis_parts = btl_ext_func.SearchBtlMapParts(scene, "rethis");
		if (btlMainInfo.rethis_parts != null)
		{
			btlMainInfo.rethis_piece = btlMainInfo.rethis_parts.SearchPiece("np002_bt");
		}
		if (btlMainInfo.rethis_piece != null)
		{
			Transform rethis_node = btlMainInfo.rethis_piece.unityNode;
			string[] frame_names = new string[9] { "PC1", "PC2", "PC3", "PC4", "PC1-1", "PC2-1", "PC3-1", "PC4-1", "PC_CTR" };
			for (int fi = 0; fi < 9; fi++)
			{
				btlMainInfo.rethis_frame[fi] = new DQ8Transform(Utility.FindTransform(rethis_node, frame_names[fi]));
			}
			for (int pi = 0; pi < 4; pi++)
			{
				// Only party members with character ids 0 to 3 get a frame. Other ids are skipped.
				int partyCharaID = user_param.GetPartyCharaID(pi, 0);
				if (partyCharaID >= 4 || partyCharaID < 0)
				{
					continue;
				}
				BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(partyCharaID);
				charaInfoPtrScene.pfrm_on = btlMainInfo.rethis_frame[pi];
				CCharacter2 main_chr = scene.GetCharacter(partyCharaID);
				// A follow component is added with no target. BattleLoopDraw gives it the frame as
				// target only in REF mode, and BattleLoopExit destroys it.
				if (main_chr == null || !(main_chr.unityCharacter != null))
				{
					continue;
				}
				Compliance2 compliance = ((Component)main_chr.unityCharacter).gameObject.AddComponent<Compliance2>();
				if ((UnityEngine.Object)compliance != (UnityEngine.Object)null)
				{
					compliance.target = null;
					compliance.affectPosition = true;
					compliance.affectRotation = true;
					compliance.affectScale = true;
					compliance.offsetPosition = UnityEngine.Vector3.zero;
					compliance.offsetRotation = Quaternion.identity;
					compliance.thisDestroyIfCutReference = false;
				}
			}
			btlMainInfo.rethis_piece.SetMotion("滑空", MTN.NO_INT);
			btlMainInfo.rethis = DQ_RETHIS_MODE.ON;
		}
		else
		{
			btlMainInfo.rethis = DQ_RETHIS_MODE.NONE;
			btlMainInfo.rethis_piece = null;
		}
		btlMainInfo.rap_cam = false;
		btlMainInfo.rap_cam_parts = null;
		btlMainInfo.rap_cam_piece = null;
		btlMainInfo.rap_cam_pos = null;
		btlMainInfo.rap_cam_ref = null;
		btlMainInfo.rap_cam_rethis = null;
		// The command camera is enabled only when the map part, its piece and all three named
		// transforms are found.
		btlMainInfo.rap_cam_parts = btl_ext_func.SearchBtlMapParts(scene, "rapuson2_command");
		if (btlMainInfo.rap_cam_parts != null)
		{
			btlMainInfo.rap_cam_piece = btlMainInfo.rap_cam_parts.SearchPiece("rapuson2_command");
		}
		if (btlMainInfo.rap_cam_piece != null)
		{
			Transform rap_node = btlMainInfo.rap_cam_piece.unityNode;
			if ((UnityEngine.Object)rap_node != (UnityEngine.Object)null)
			{
				btlMainInfo.rap_cam_pos = new DQ8Transform(Utility.FindTransform(rap_node, "cam_pos"));
				btlMainInfo.rap_cam_ref = new DQ8Transform(Utility.FindTransform(rap_node, "cam_ref"));
				btlMainInfo.rap_cam_rethis = new DQ8Transform(Utility.FindTransform(rap_node, "tori"));
			}
		}
		if (btlMainInfo.rap_cam_pos != null && btlMainInfo.rap_cam_ref != null && btlMainInfo.rap_cam_rethis != null)
		{
			btlMainInfo.rap_cam = true;
			btlMainInfo.rap_cam_piece.SetMotion("コマンド入力", MTN.NO_INT);
		}
		btlMainInfo.tue_piece = null;
		CMapParts tue_parts = btl_ext_func.SearchBtlMapParts(scene, "tue");
		if (tue_parts != null)
		{
			btlMainInfo.tue_piece = tue_parts.SearchPiece("b1702a_tuehikari");
		}
		btlMainInfo.clowd_parts = null;
		// The platform part starts hidden. Case 20 of RunBattleScene hides it again at each round
		// start.
		btlMainInfo.clowd_parts = btl_ext_func.SearchBtlMapParts(scene, "asiba");
		if (btlMainInfo.clowd_parts != null)
		{
			btlMainInfo.clowd_parts.Show(is_on: false);
		}
		BTL_CHARA_INFO[] chago_inf = new BTL_CHARA_INFO[32];
		// Looks for unit 901 among living, active NPC-side characters. Its scene id lets the
		// battle-in and round code move that character along with the party. Both ids stay -1 when
		// it is absent.
		int chago_num = btlChrMan.ChooseGroup(GROUP_ID.NPC, chago_inf, 32, only_alive: true, only_active: true, more_index_order: false, -1, limit_when_confuse: true);
		btlMainInfo.chagos_unit_id = -1;
		btlMainInfo.chagos_scene_id = -1;
		for (int ci = 0; ci < chago_num; ci++)
		{
			if (chago_inf[ci].unit_id == 901)
			{
				btlMainInfo.chagos_unit_id = 901;
				btlMainInfo.chagos_scene_id = chago_inf[ci].scene_id;
				break;
			}
		}
		BTL_CHARA_INFO[] boss_inf = new BTL_CHARA_INFO[32];
		// boss_flag comes from the first living monster whose action parameters carry the boss
		// flag.
		int boss_num = btlChrMan.ChooseSide(GROUP_ABSID.MONSTER, boss_inf, 32, only_alive: true, only_active: true, more_index_order: false, -1, limit_when_confuse: true);
		for (int bi = 0; bi < boss_num; bi++)
		{
			BTL_MOTION_PARAM battleActionParam = dq_battle_data.btlActParam.GetBattleActionParam(boss_inf[bi].unit_id);
			if (battleActionParam != null && battleActionParam.GetBossFlag())
			{
				btlMainInfo.boss_flag = battleActionParam.GetBossFlag();
				break;
			}
		}
		// Battle-in choice. Event battle-load fights, two named event tiles and active rethis mode
		// skip it. Three named boss tiles, or any boss, force it. Normal battles ask the scene.
		// Each chosen battle-in is counted on the scene.
		if (dq_ctrl_ext.IsRunEventBattle())
		{
			EV_BTL_INFO_SET runEventBtlInfo2 = dq_ctrl_ext.GetRunEventBtlInfo();
			if (runEventBtlInfo2.btl_type == EVBTL.EVBTL_BTLLOAD_MYTEAM || runEventBtlInfo2.btl_type == EVBTL.EVBTL_BTLLOAD_ENEMY)
			{
				btlMainInfo.btl_in = false;
			}
			else if (runEventBtlInfo2.tile_no == EV_BTL.EV_BTL_SRAIM || runEventBtlInfo2.tile_no == EV_BTL.EV_BTL_PORUKU || btlMainInfo.rethis > DQ_RETHIS_MODE.NONE)
			{
				btlMainInfo.btl_in = false;
			}
			else if (runEventBtlInfo2.tile_no == EV_BTL.EV_BTL_BOSS_ARGO || runEventBtlInfo2.tile_no == EV_BTL.EV_BTL_BOSS_ARGO_2 || runEventBtlInfo2.tile_no == EV_BTL.EV_BTL_BOSS_ARGO_3)
			{
				btlMainInfo.btl_in = true;
				scene.CountBtlIn(1);
			}
			else if (btlMainInfo.boss_flag)
			{
				btlMainInfo.btl_in = true;
				scene.CountBtlIn(1);
			}
		}
		else
		{
			if (scene.IsBootBtlInNormal())
			{
				btlMainInfo.btl_in = true;
				scene.CountBtlIn(1);
			}
			// Normal battles use opening script 11 with a battle-in and 71 without one.
			btlMainInfo.camera_cmd_in = ((!btlMainInfo.btl_in) ? 71 : 11);
		}
		btl_ext_func.SetLightShamsheer(scene, enable: true);
		buildMonster.btlBuildMonster.Init();
		// From here on, BattleInitDataLoadThread advances the load chain each frame until it
		// reaches END.
		btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.WEAPON_LOAD);
		btlMainInfo.progress = 0;
		for (int mi = 0; mi < 4; mi++)
		{
			CCharacter2 character4 = scene.GetCharacter(mi);
			if (character4 != null)
			{
				character4.SetMotion("立ち", MTN.NO_INT);
				character4.Step(1f);
			}
		}
		btl_script2.btlCamera2.SetAutoReadCheck(enable: false);
		dq_main.ChangeReadStreamingTiming(scene, eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_BTLINOUT);
		BattleGUIMain.Instance.GUIStart();
	}

	/// <summary>
	/// Tears down a battle in the reverse direction of setup. It writes the party's battle state
	/// back to the save data, frees texture blocks and battle characters, restores the party models
	/// to field use, hands back the BGM, and releases the stacks and per-battle objects.
	/// ExitInstance comes last.
	/// </summary>
	public static void BattleLoopExit()
	{
		dqCScene mainScene = mloop.GetMainScene();
		mgCTextureManager texman = mglib.mgGetTextureManager();
		mainScene.InitDrawSubFunc();
		CEffectScriptMan dqFootEffect = dq_main.GetDqFootEffect();
		dqFootEffect.ChengeBuildLevel(CEffectScriptMan.BUILD_LEVEL.BUILD_LEVEL_DEFAULT);
		// The start of the scene read memory is given to the foot effect manager as its read
		// buffer again, reusing the address that stack_read had during the battle.
		mgCStack readMemory = mainScene.GetReadMemory();
		BytePtr buffer = readMemory.StartStackMode(2, 0, 64);
		readMemory.EndStackMode();
		readMemory.Free(buffer);
		dqFootEffect.SetReadBuffer(buffer);
		if (btl_playseq.btlPlaySeq != null)
		{
			btl_playseq.btlPlaySeq.Exit(mainScene);
			btl_playseq.btlPlaySeq = null;
		}
		if (btl_motinfo.btlMotInfoMan != null)
		{
			btl_motinfo.btlMotInfoMan.Delete();
			btl_motinfo.btlMotInfoMan = null;
		}
		btl_script2.ExitBtlObjSeq();
		mainScene.SetCharaBlurInfo(on: false);
		btl_ext_func.SetLightShamsheer(mainScene, enable: false);
		snd_mngr.sndSeAllStop(SND_PORT.FG);
		snd_mngr.sndInitPort(SND_PORT.SP);
		dq_sound.DeleteLoadSoundThread();
		// Copies each party member's battle state into the save data. A fixed mask of state bits
		// is cleared first. Bit 0x200000 is replaced by bit 0x400000, and bit 0x2000000 is set
		// while NowCurseEquipAll reports a cursed item.
		CUserData userData = dq_main.SaveData.UserData;
		if ((bool)userData)
		{
			for (int i = 0; i < 4; i++)
			{
				BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(i);
				if (!charaInfoPtrScene)
				{
					continue;
				}
				long state = charaInfoPtrScene.GetState();
				state &= -274871615485L;
				if ((state & 0x200000) != 0L)
				{
					state &= -2097153L;
					state |= 0x400000;
				}
				if (user_param.NowCurseEquipAll(i) != 0)
				{
					state |= 0x2000000;
				}
				userData.GetUnitParamCharaID(i).SetState(state);
				if (userData.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW) > 0)
				{
					userData.SetStatusInfo(i, 2L, 0);
				}
			}
		}
		BuildMainCharaExtData(mainScene);
		dq_mapeffect.PauseTreeAnime(pause: false);
		// Frees the first 16 monster texture blocks and clears the matching monster scene ids 128
		// to 143.
		for (int j = 0; j < 16; j++)
		{
			texman.DeleteBlock((int)btlMainInfo.texb_no[0] + j);
			mainScene.ResetActive(SCNID.CHARA, 128 + j);
		}
		for (int k = 0; k < btlMainInfo.texb_num[1]; k++)
		{
			texman.DeleteBlock((int)btlMainInfo.texb_no[1] + k);
		}
		btlMainInfo.rethis_parts = null;
		btlMainInfo.rethis_piece = null;
		for (int l = 0; l < btlMainInfo.rethis_frame.Length; l++)
		{
			btlMainInfo.rethis_frame[l] = null;
		}
		btlMainInfo.clowd_parts = null;
		btlMainInfo.tue_piece = null;
		btlMainInfo.rap_cam_parts = null;
		btlMainInfo.rap_cam_piece = null;
		btlMainInfo.rap_cam_pos = null;
		btlMainInfo.rap_cam_ref = null;
		btlMainInfo.rap_cam_rethis = null;
		buildMonster.btlBuildMonster.DeleteOriginAll();
		// Deletes all monster and companion characters 128 to 159, then texture block 395 and
		// character 189. common_battle_exit_func does the same when field_map was set.
		for (int m = 128; m < 160; m++)
		{
			mainScene.DeleteChara(m);
		}
		texman.DeleteBlock(395);
		mainScene.DeleteChara(189);
		btl_monsterteam.DeleteMonsterTeam(mainScene, btlChrMan);
		dq_menu.DQCommandExit();
		mainScene.SetActive(SCNID.CHARA, user_param.GetPartyLiveTop());
		dq_mainchara.EquipDrawOnOff(mainScene, user_param.GetPartyLiveTop(), EQUIP_DRAW.EQUIP_DRAW_CHK_ALL);
		mainScene.SetActiveBGM(0);
		dq_btleffect.InitCharaWing();
		btl_ext_func.DeleteMonsterSpellEffect(mainScene);
		// Restores each party character to field use. It removes battle parts and motion data,
		// resets alpha and footstep sounds, turns the battle texture animations off and the
		// default one on, and puts back the standing motion, sword material, weapon display and
		// blur.
		for (int n = 0; n < 4; n++)
		{
			CCharacter2 character = mainScene.GetCharacter(n);
			if (!character)
			{
				continue;
			}
			mainScene.ResetStatus(SCNID.CHARA, n, SCN_ST.SHADOW_OFF);
			dq_mainchara.DeAttachCharaParts(mainScene, n);
			dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTLBASE);
			dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTL_CMN);
			dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTL_SP);
			character.SetCharaAlpha(1f);
			character.SetFootSeID(mainScene.GetSeFootID());
			character.SetFootSeNo(-1);
			// Shows the "obj3" frame that InitBattleLoop2 hid for slot 1.
			if (n == 1 && (bool)character.GetFrame())
			{
				mgCFrame obj3_frame = character.GetFrame().SearchFrame("obj3");
				if ((bool)obj3_frame)
				{
					obj3_frame.SetDrawAttr(MGDRAW_ATTR.ATTR_SHOW);
				}
			}
			btl_motion.BattleTexAnimeCtrl(character, "マヒ", is_on: false);
			btl_motion.BattleTexAnimeCtrl(character, "戦闘顔", is_on: false);
			btl_motion.BattleTexAnimeCtrl(character, "デフォルト睡眠", is_on: false);
			btl_motion.BattleTexAnimeCtrl(character, "デフォルト目パチ");
			dq_mainchara.SetReferenceCharaParts(mainScene, n);
			character.SetMotion("立ち", MTN.NO_INT);
			character.Step(1f);
			dq_mainchara.RecoverSwordMat(mainScene, n);
			dq_mainchara.EquipDrawOnOff(mainScene, n, EQUIP_DRAW.EQUIP_DRAW_WEAPON);
			character.ResetDrawOffFlag(1u);
			mainScene.SetCharaBlur(n, enable: false);
			character.SetTexAnimeFlag(is_update: true);
			// Removes the follow component added for rethis mode, if present.
			if (character.unityCharacter != null)
			{
				Compliance2 component = ((Component)character.unityCharacter).gameObject.GetComponent<Compliance2>();
				if ((bool)component)
				{
					UnityEngine.Object.Destroy(component);
				}
			}
		}
		btl_motion.BouganObjOnOff(mainScene, is_on: false);
		CMessage message = mainScene.GetMessage(4);
		if ((bool)message)
		{
			message.Init();
			message.SetMesFileBuff((byte[])null, 0);
			message.SetVoiceStreamFlag(is_on: false);
		}
		mainScene.DrawSunReset();
		dq_main.gChangeStrmTiming(0.25f);
		dq_main.ChangeReadStreamingTiming(mainScene, eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_MODE_DEF);
		dq_main.SetCheckReadTimingFlag(is_on: true);
		mainScene.SetActiveBGM(1);
		// When a battle BGM is active, slot 0's stream is reopened as the master BGM before the
		// active BGM goes back to slot 0.
		if (mainScene.GetActiveBtlBgmNo() != 0)
		{
			dqCScene.BTLBGM_INFO btlBgmInfo = mainScene.GetBtlBgmInfo(0);
			mainScene.OpenStreamBGM(btlBgmInfo.bgm_no, masterBgm: true);
		}
		mainScene.SetActiveBGM(0);
		btl_putmons.btlPutMons = null;
		btl_actspt.Release();
		BtlMess.ReleaseWork();
		monsterAI.endBattle();
		btlChrMan.Initialize();
		btl_script2.ExitBtlScript2();
		btl_pcinfo.InitBtlPCParts(null);
		// After the stacks are released, each blade stack is given a null buffer so none keeps
		// pointing into the released memory.
		btlMainInfo.ReleaseAllStacks();
		CBtlPCInfo[] btlPCInfo = btl_pcinfo.btlPCInfo;
		foreach (CBtlPCInfo pcInfo in btlPCInfo)
		{
			pcInfo.b_stack.SetBuffer((object)null, 0);
		}
		// Resets the AI with FIRST_ATTACK.NG and reinitializes the message and action tables, so
		// the next battle starts from clean tables.
		monsterAI.beginBattle(FIRST_ATTACK.NG);
		BtlMess.Initialize();
		btl_playdata.InitDQActionTable();
		btlMainInfo.vis_com_obj = null;
		ExitInstance();
	}

	/// <summary>
	/// Releases the battle's effect characters, lights, streams and temporary objects at the end of
	/// a battle. RunBattleScene calls it from the result path (progress 39) or the event exit (51),
	/// before BattleLoopExit runs.
	/// </summary>
	public static void common_battle_exit_func(dqCScene scene)
	{
		mgCTextureManager texman = mglib.mgGetTextureManager();
		// Monster characters and the shared block 395 and character 189 are removed here only when
		// the field map was kept (see InitBattleLoop2). Otherwise BattleLoopExit does it.
		if (btlMainInfo.field_map)
		{
			buildMonster.btlBuildMonster.DeleteOriginAll();
			for (int i = 128; i < 160; i++)
			{
				scene.DeleteChara(i);
			}
			btlChrMan.CharaSyncObjSeqAll(scene);
			texman.DeleteBlock(395);
			scene.DeleteChara(189);
		}
		BTL_CHARA_INFO[] charaInfoPtr = btlChrMan.GetCharaInfoPtr();
		// Clears the light setting of every one of the 32 character info entries.
		for (int j = 0; j < 32; j++)
		{
			charaInfoPtr[j].SetCharaLight(scene, BTL_CHARA_LIGHT.NONE);
		}
		for (int k = 0; k < 4; k++)
		{
			btl_pcinfo.btlPCInfo[k].Exit();
		}
		snd_mngr.sndInitPort(SND_PORT.ENEMY);
		dq_btleffect.BattleSpellEffectInit(init: false);
		btl_ext_func.InitBtlHitEffect();
		dq_btleffect.InitializeSwordEffect();
		dq_btleffect.InitBtlDeadEffect(init_flag: false);
		dq_btleffect.InitDeadHitEffect(init_flag: false);
		dq_btleffect.InitStatusEffect();
		btl_ext_func.TermBattleIdlingMotion();
		dq_btleffect.InitDamageScore(null);
		// Each effect character table is walked to its fixed size, and only filled slots are
		// deleted and nulled, so this is harmless on slots that were never built.
		for (int l = 0; l < 12; l++)
		{
			if (btlMainInfo.chr_mahokanta[l] != null)
			{
				btlMainInfo.chr_mahokanta[l].DeleteChara();
				btlMainInfo.chr_mahokanta[l] = null;
			}
		}
		texman.DeleteBlock(388);
		for (int m = 0; m < 24; m++)
		{
			if (btlMainInfo.chr_badstatus[m] != null)
			{
				btlMainInfo.chr_badstatus[m].DeleteChara();
				btlMainInfo.chr_badstatus[m] = null;
			}
		}
		for (int n = 0; n < 12; n++)
		{
			if (btlMainInfo.chr_shtaura[n] != null)
			{
				btlMainInfo.chr_shtaura[n].DeleteChara();
				btlMainInfo.chr_shtaura[n] = null;
			}
		}
		for (int h = 0; h < 16; h++)
		{
			if (btlMainInfo.chr_hiteffect[h] != null)
			{
				btlMainInfo.chr_hiteffect[h].DeleteChara();
				btlMainInfo.chr_hiteffect[h] = null;
			}
		}
		// Deletes the sequencer's temporary objects and then every effect scene id from 166 to
		// 179.
		btl_playseq.btlPlaySeq.DeleteTmpObjAll(scene);
		for (int e = 166; e < 180; e++)
		{
			scene.DeleteChara(e);
		}
		btl_motion.DeleteBtlTmpObj(scene);
		btl_strm.CloseBtlStream();
		btl_strm.DeleteBtlStream();
		StatusInfoEffectMan.Release();
		ShtAuraEffectMan.Release();
		btlMainInfo.blur_func = false;
		// Nulling the delay slots also turns DelayRotate into a no-op for the rest of the battle,
		// since it tests slot 0 for null.
		for (int d = 0; d < 8; d++)
		{
			m_delayEffectList[d] = null;
		}
		// Restores the scene's read stack after the battle used its memory for stack_read.
		scene.LoadReadStack();
	}

	/// <summary>
	/// Steps one frame of battle logic. It animates maps, runs the battle script, motion sequences
	/// and the RunBattleScene state machine, then steps characters, effects, sound streams and
	/// messages. It returns true once the battle may end: for normal battles as soon as the exit
	/// conditions hold, and for battle-load fights after the party skins have been reloaded.
	/// </summary>
	public static bool BattleLoopMain()
	{
		dqCScene mainScene = mloop.GetMainScene();
		float time = mainScene.GetTime();
		float stepRateByFrameRate = mloop_sub.GetStepRateByFrameRate();
		mainScene.UpDateMapInfo(time);
		mainScene.UpDateFldMapInfo(time);
		float scene_step = btlMainInfo.scene_step;
		CMap[] mapTbl = m_MapTbl;
		// Steps every map the scene reports as active this frame. The count is at most the table
		// size of 28.
		int activeMap = mainScene.GetActiveMap(mapTbl, 28);
		m_env.Init();
		mg_calc.mgZeroVector(out m_env.look_pos);
		for (int i = 0; i < activeMap; i++)
		{
			if ((bool)mapTbl[i])
			{
				mapTbl[i].AnimeStep(m_env);
				mapTbl[i].Step(scene_step);
			}
		}
		switch (btlMainInfo.mode)
		{
		case BTL_MODE.NORMAL:
			RunBattleScene(mainScene);
			btl_script2.btlScript2.Step();
			// Scene control flag 1 pauses the simple motion sequences, as it pauses character and
			// sky stepping further down.
			if (!btlMainInfo.CheckSceneCtrlFlag(1) && btl_motion.ez_motion != null)
			{
				btl_motion.SuperEzMotionSeq(mainScene);
			}
			if (btl_playseq.btlPlaySeq != null)
			{
				btl_playseq.btlPlaySeq.Run(mainScene);
			}
			btl_script2.BtlObjSeqStep();
			if (btl_script2.btl_cam_flg == 2)
			{
				btl_script2.btlCamera2.Step(mainScene);
			}
			DelayRotate(mainScene);
			break;
		case BTL_MODE.RAPUSAN:
			break;
		}
		// Every party member, monster and the first three of the 160 range get the main map's
		// default footstep sound, or -1 when no main map exists.
		CMap mainMap = mainScene.GetMainMap();
		int footID = -1;
		if (mainMap != null)
		{
			footID = mainMap.GetDefFootID();
		}
		for (int j = 0; j < 4; j++)
		{
			CCharacter2 character = mainScene.GetCharacter(j);
			if (character != null)
			{
				character.SetFootSeNo(footID);
			}
		}
		for (int k = 0; k < 16; k++)
		{
			CCharacter2 character2 = mainScene.GetCharacter(k + 128);
			if (character2 != null)
			{
				character2.SetFootSeNo(footID);
			}
		}
		for (int l = 0; l < 3; l++)
		{
			CCharacter2 character3 = mainScene.GetCharacter(l + 160);
			if (character3 != null)
			{
				character3.SetFootSeNo(footID);
			}
		}
		if (!btlMainInfo.CheckSceneCtrlFlag(1))
		{
			mainScene.StepSky(1f);
			mainScene.FadeStep();
			// Party members are not stepped in battle-load fights. Outside those, a member whose
			// skin was deleted is skipped too, since there is no model to animate.
			if (btlMainInfo.btl_mode != DQ_BATTLE_MODE.BATTLEROAD)
			{
				for (int m = 0; m < 4; m++)
				{
					if (!mainScene.IsActive(SCNID.CHARA, m))
					{
						continue;
					}
					if (!btl_pcinfo.btlPCInfo[m].GetDelSkinFlag())
					{
						mainScene.StepChara(m);
						mainScene.StepChara(185 + m);
						// Besides the body, each party member steps its blade (185 + m) and its
						// first weapon slot (8 + m*3), then its weapons and extra parts.
						mainScene.StepChara(8 + m * 3);
						btl_pcinfo.btlPCInfo[m].StepWeapon(mainScene.GetCharaStepRate());
						btl_pcinfo.btlPCParts[m].Step();
					}
				}
			}
			for (int n = 0; n < 4; n++)
			{
				btl_turnhead.btl_turn_head[n].StepHead(mainScene);
			}
			for (int nid = 160; nid < 163; nid++)
			{
				if (mainScene.IsActive(SCNID.CHARA, nid))
				{
					mainScene.StepChara(nid);
				}
			}
			// Each active monster is stepped, and its companion id (mid + 16) as well, when the
			// monster has motion parameters and the companion is active.
			for (int mi = 0; mi < 16; mi++)
			{
				int mid = 128 + mi;
				if (!mainScene.IsActive(SCNID.CHARA, mid))
				{
					continue;
				}
				mainScene.StepChara(mid);
				CCharacter2 character4 = mainScene.GetCharacter(mid);
				BTL_MOTION_PARAM btlMotionParam = btl_ext_func.GetBtlMotionParam(mid);
				if ((bool)character4 && (bool)btlMotionParam && mainScene.IsActive(SCNID.CHARA, mid + 16))
				{
					mainScene.StepChara(mid + 16);
				}
			}
		}
		for (int eid = 166; eid < 180; eid++)
		{
			// Camera-pass effects are skipped here because BattleLoopDraw steps them while it
			// drives the camera from them.
			if (mainScene.IsActive(SCNID.CHARA, eid) && mainScene.GetType(SCNID.CHARA, eid) != SCN_TYPE.CAMERA_PASS)
			{
				mainScene.StepChara(eid);
			}
		}
		// Reflect effect characters run at the frame-rate step rate. BattleLoopDraw disables each
		// one once its motion reaches the end.
		for (int mk = 0; mk < 12; mk++)
		{
			CCharacter2 mahokanta = btlMainInfo.chr_mahokanta[mk];
			if (mahokanta != null && mahokanta.IsEnable())
			{
				mahokanta.Step(stepRateByFrameRate);
			}
		}
		btl_ext_func.StepMonsterSpellEffect(mainScene);
		if (mainScene.IsActive(SCNID.CHARA, 189))
		{
			mainScene.StepChara(189);
		}
		dq_main.GetDqFootEffect().Step(stepRateByFrameRate);
		mloop.GetEffectManager().EffectStep(stepRateByFrameRate);
		dq_btleffect.SetCharaFlushStep();
		BtlMapLight.Step();
		target_select_rate += 0.19634955f;
		if (target_select_rate >= 3.14159274f)
		{
			target_select_rate -= 3.14159274f;
		}
		BTL_SWORD_EFFET.Update(mainScene);
		if (btl_ext_func.DqHitEffect != null)
		{
			btl_ext_func.DqHitEffect.Step();
		}
		dq_btleffect.StepDeadHit();
		dq_btleffect.StepSwordEffect();
		dq_mainchara.StepWhipCollision(mainScene);
		dq_btleffect.StepCharaWing(mainScene);
		switchLapsoonBarrier(mainScene);
		if (StatusInfoEffectMan != null)
		{
			StatusInfoEffectMan.Step(mainScene);
		}
		if (ShtAuraEffectMan != null)
		{
			ShtAuraEffectMan.Step(mainScene);
		}
		mainScene.EffectStep();
		mainScene.StepWeather();
		dq_btleffect.BattleSpellEffectStep();
		btl_ext_func.StepBattleIdlingMotion(mainScene);
		CStrmManager strmManager = mloop.GetStrmManager();
		if ((bool)strmManager)
		{
			strmManager.Step();
		}
		btl_strm.StepBtlStream();
		BtlMess.Step();
		dq_step.dqMessageStep(mainScene);
		// While the wait count is positive it is reduced by the motion speed rate, truncated to an
		// integer, and background reads are not polled. Otherwise, a true result from dqReadBG
		// triggers the field map rebuild.
		if (0 < BtlReadBGWaitCount)
		{
			BtlReadBGWaitCount -= (int)(1f * GameDeltaFrame.MOTSPEED_ADJUSTRATE());
		}
		else if (dq_main.dqReadBG())
		{
			dq_fieldmap.RecoverFieldMapBuildBG(mainScene);
		}
		if (dq_fieldmap.CheckRecoverFieldMap())
		{
			BeginMainCharaExtLoad();
		}
		// The battle may end only when exit is requested, no leader motion read is pending, the
		// background reader is idle, and event battles have also finished their fade.
		if (btlMainInfo.battle_exit && Battle_ExtMot_LoadPhase == 2 && !dq_main.dqReadBGSync() && ((!dq_ctrl_ext.IsRunEventBattle()) || (dq_ctrl_ext.IsRunEventBattle() && mainScene.FadeCheck())))
		{
			if (!btlMainInfo.load_skin_exit_btlRoad)
			{
				dq_btleffect.BattleSpellEffectInit(init: false);
				dq_btleffect.InitBtlDeadEffect(init_flag: false);
				BattleGUIMenu.Get().TermPhysicalButtonManager();
				// Battle-load fights restore the normal skin of every party member whose skin was
				// deleted. The files are queued back to back in stack_read, and the actual rebuild
				// waits for the second block below.
				if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
				{
					btlMainInfo.stack_read.Clear();
					file.BreakReadBG();
					file.StartReadBG();
					string filename = string.Empty;
					for (int pc = 0; pc < 4; pc++)
					{
						mainScene.ResetActive(SCNID.CHARA, pc);
						if (btl_pcinfo.btlPCInfo[pc].GetDelSkinFlag())
						{
							btl_ext_func.GetSkinFileName(pc, "SKIN_NORMAL", ref filename);
							FileBytePtr adr = (FileBytePtr)btlMainInfo.stack_read.GetAddress();
							file.LoadFileBG(filename, ref adr, out var size);
							// Converts the byte size into stack units with one spare unit. For
							// example, a 100-byte file takes 100 >> 4 = 6, plus 1, so 7 units (112
							// bytes) before alignment.
							btlMainInfo.stack_read.Alloc((size >> 4) + 1);
							btlMainInfo.stack_read.Align64();
						}
					}
					btl_monsterteam.DeleteMonsterTeam(mainScene, btlChrMan);
					btlMainInfo.load_skin_exit_btlRoad = true;
				}
				else
				{
					return true;
				}
			}
		}
		// Runs once the queued skin reads have finished. Each deleted skin is rebuilt into that
		// member's dress stack and its flag is cleared, and the battle is then reported as over.
		if (btlMainInfo.load_skin_exit_btlRoad && !dq_main.dqReadBGSync())
		{
			string filename2 = string.Empty;
			for (int i = 0; i < 4; i++)
			{
				int cid = i;
				mainScene.ResetActive(SCNID.CHARA, cid);
				if (!btl_pcinfo.btlPCInfo[cid].GetDelSkinFlag())
				{
					continue;
				}
				btl_ext_func.GetSkinFileName(cid, "SKIN_NORMAL", ref filename2);
				CCharacter2 character5 = mainScene.GetCharacter(cid);
				character5.DeleteImage();
				BG_READ_INFO readBGFile = file.GetReadBGFile(filename2);
				if (readBGFile != null)
				{
					mgCStack dressStack = dq_mainchara.GetDressStack(cid);
					dressStack.Clear();
					btl_cmn.sLoadInfo.Init();
					btl_cmn.sLoadInfo.pack = readBGFile.GetFileBytePtr();
					btl_cmn.sLoadInfo.info = mloop._chara_build_cfgname;
					btl_cmn.sLoadInfo.model_stack = dressStack;
					btl_cmn.sLoadInfo.motion_stack = dressStack;
					btl_cmn.sLoadInfo.ol_flag = true;
					character5.LoadSkinFile(btl_cmn.sLoadInfo);
					btl_pcinfo.btlPCInfo[cid].SetDelSkinFlag(flag: false);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows the barrier map part only during the first rapuson boss battle, while scene character
	/// 128 is unit 441 or 442 and its model is active.
	/// </summary>
	private static void switchLapsoonBarrier(dqCScene scene)
	{
		if (dq_ctrl_ext.GetEventBattleMonsterGroupID() != EV_BTL.EV_BTL_BOSS_RAPUSON_01)
		{
			return;
		}
		CMapParts barrier = btl_ext_func.SearchBtlMapParts(scene, "barrier");
		BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(128);
		CCameraControl activeCamera = scene.GetActiveCamera();
		if (barrier == null || charaInfoPtrScene == null || activeCamera == null || charaInfoPtrScene.unit_id != 441 && charaInfoPtrScene.unit_id != 442)
		{
			return;
		}
		CCharacter2 character = scene.GetCharacter(charaInfoPtrScene.scene_id);
		if (character == null)
		{
			return;
		}
		// The barrier shows one frame after the model becomes active. An inactive frame zeroes the
		// counter, so the next active frame raises it to 1 with the barrier still hidden. The
		// frame after that sees 1, shows it and goes on showing it.
		bool on = false;
		if (character.unityCharacter.IsActive())
		{
			if (delayCounter_switchLapsoonBarrier >= 1)
			{
				on = true;
				delayCounter_switchLapsoonBarrier = 1;
			}
			delayCounter_switchLapsoonBarrier++;
		}
		else
		{
			delayCounter_switchLapsoonBarrier = 0;
		}
		barrier.Show(on);
	}

	/// <summary>
	/// Renders one battle frame. It drives the camera, draws sky and maps under dimmed light,
	/// places party members for rethis mode, and draws battle characters from far to near with
	/// distance fading. It then draws effects, status icons, cursor, messages, menu and fade, and
	/// restores every camera and light value it changed.
	/// </summary>
	public static void BattleLoopDraw()
	{
		dqCScene scene = mloop.GetMainScene();
		mgCDrawManager drawman = mglib.mgGetDrawManager();
		CFollowCamera camera = (CFollowCamera)scene.GetActiveCamera();
		if (scene == null || drawman == null || camera == null)
		{
			return;
		}
		bool camera_driven = false;
		CCharacter2 pass_chr = null;
		// The first active camera-pass character found among scene ids 0 to 191 drives the camera.
		// When the script camera has a motion frame, that character is first moved onto the frame.
		for (int i = 0; i < 192; i++)
		{
			if (scene.GetType(SCNID.CHARA, i) != SCN_TYPE.CAMERA_PASS || !scene.IsActive(SCNID.CHARA, i))
			{
				continue;
			}
			pass_chr = scene.GetCharacter(i);
			if ((bool)pass_chr)
			{
				if ((bool)btl_script2.btlCamera2.motcam_frm)
				{
					btl_script2.btlCamera2.motcam_frm.GetWorldPosition0(out var frame_pos);
					Vector3 rotation = btl_script2.btlCamera2.motcam_frm.GetRotation();
					pass_chr.SetPosition(frame_pos);
					pass_chr.SetRotation(rotation);
				}
				pass_chr.Step(1f);
				pass_chr.DriveCameraMotion(0, camera);
				float fovRad = ((CCamera)camera).GetFovRad();
				drawman.SetProjMatrixFov(fovRad);
				camera_driven = true;
			}
			break;
		}
		// With no camera-pass character, the follow camera steps itself.
		if (!camera_driven)
		{
			((CCamera)camera).Step(1f);
		}
		// The sound listener follows the camera position and direction.
		sceVu0FVECTOR mic_pos = (sceVu0FVECTOR)((CCameraControl)camera).GetPos();
		sceVu0FVECTOR mic_dir = (sceVu0FVECTOR)((CCameraControl)camera).GetDir();
		snd_mngr.sndSetMicPos(mic_pos, mic_dir);
		// The camera's position and reference are moved into world space and its transform set to
		// identity for the sky and map draw. The local values saved here are put back right after
		// the maps.
		Vector3 pos = ((CCameraControl)camera).GetPos();
		Vector3 mgref = ((CCameraControl)camera).GetRef();
		((CCameraControl)camera).GetTransMatrix(out var trans);
		mg_calc.mgApplyMatrixW1(out var world_pos, trans, pos);
		mg_calc.mgApplyMatrixW1(out var world_ref, trans, mgref);
		mg_calc.mgUnitMatrix(out var unit_mat);
		((CCameraControl)camera).SetPos(world_pos);
		((CCameraControl)camera).SetRef(world_ref);
		((CCameraControl)camera).SetTransMatrix(unit_mat);
		// Pushes a working light set and keeps a copy of the previous one, so the final
		// PopLightInfo can restore it exactly.
		mgLightInfo saved_light = new mgLightInfo();
		mgLightInfo work_light = new mgLightInfo();
		mgLightInfo pushed_light = drawman.PushLightInfo(ref work_light, useLocalLitePosition: true);
		saved_light.CopyFrom(pushed_light);
		CMapLightingInfo mapLightInfo = new CMapLightingInfo();
		CMap mainMap = scene.GetMainMap();
		if ((bool)mainMap)
		{
			mainMap.GetLightInfo(ref mapLightInfo);
		}
		float light_rate = BtlMapLight.GetLightRate();
		float bg_light_rate = light_rate;
		// Dimming for effects: bl_alpha 1 halves the character light rate and drops the background
		// light rate and fog color to 0. bl_alpha 0.5 gives factors of 0.75 and 0.5.
		if (btlMainInfo.bl_alpha > 0f)
		{
			light_rate *= 1f - btlMainInfo.bl_alpha * 0.5f;
			bg_light_rate *= 1f - btlMainInfo.bl_alpha;
			RenderSettings.fogColor *= 1f - btlMainInfo.bl_alpha;
		}
		// Each of the four components of the directional lights is scaled once by light_rate.
		for (int j = 0; j < 4; j++)
		{
			for (int k = 0; k < 3; k++)
			{
				work_light.dirlight[k].dir[j] *= light_rate;
				work_light.dirlight[k].color[j] *= light_rate;
			}
		}
		for (int l = 0; l < 3; l++)
		{
			work_light.ambient[l] *= light_rate;
			work_light.env_col[l] *= light_rate;
			mapLightInfo.bg_color[l] *= light_rate;
			mapLightInfo.bg_color2[l] *= light_rate;
		}
		// Type 1 is passed to the sky draw while the field map is loading in the background, type
		// 0 otherwise.
		int man_type = 0;
		if (dq_fieldmap.IsFieldLoadBG())
		{
			man_type = 1;
		}
		scene.DrawSky(man_type, -1, null, bg_light_rate);
		CMap[] mapTbl = m_MapTbl;
		int activeMap = scene.GetActiveMap(mapTbl, 28);
		Vector3 look_pos = Vector3.zero;
		CCharacter2 controlChara = scene.GetControlChara();
		if ((bool)controlChara)
		{
			look_pos = controlChara.GetPosition();
		}
		for (int m = 0; m < activeMap; m++)
		{
			if (!(mapTbl[m] == null))
			{
				mapTbl[m].PreDraw(look_pos);
				mapTbl[m].Draw();
			}
		}
		((CCameraControl)camera).SetPos(pos);
		((CCameraControl)camera).SetRef(mgref);
		((CCameraControl)camera).SetTransMatrix(trans);
		drawman.PopLightInfo(pushed_light);
		// Living, active players are listed. In rethis mode ON, each one's height is taken from
		// its assigned frame while X and Z stay its own. In mode REF, the follow component targets
		// the frame. Their true pose is saved first and written back after drawing.
		BTL_CHARA_INFO[] rethis_inf = m_rethis_chr_inf;
		for (int n = 0; n < rethis_inf.Length; n++)
		{
			rethis_inf[n] = null;
		}
		int rethis_num = btlChrMan.ChooseSide(GROUP_ABSID.PLAYER, rethis_inf, rethis_inf.Length, only_alive: true, only_active: true, more_index_order: false, -1, limit_when_confuse: true);
		for (int ri = 0; ri < rethis_num; ri++)
		{
			if (rethis_inf[ri] == null || rethis_inf[ri].pfrm_on == null)
			{
				continue;
			}
			CCharacter2 pc_chr = scene.GetCharacter((int)rethis_inf[ri].scene_id);
			if (pc_chr == null)
			{
				continue;
			}
			// Outside REF mode the follow target is cleared, so the component cannot move the
			// character.
			if (btlMainInfo.rethis != DQ_RETHIS_MODE.REF && pc_chr != null)
			{
				Compliance2 component = ((Component)pc_chr.unityCharacter).gameObject.GetComponent<Compliance2>();
				if ((UnityEngine.Object)component != (UnityEngine.Object)null)
				{
					component.target = null;
				}
			}
			ms_true_pos[ri] = pc_chr.GetPosition();
			ms_true_rot[ri] = pc_chr.GetRotation();
			switch (btlMainInfo.rethis)
			{
			case DQ_RETHIS_MODE.ON:
			{
				Vector3 position = DQ8Transform.SafelyGetPosition(rethis_inf[ri].pfrm_on);
				position.x = ms_true_pos[ri].x;
				position.z = ms_true_pos[ri].z;
				pc_chr.SetPosition(position);
				break;
			}
			case DQ_RETHIS_MODE.REF:
				if (pc_chr.unityCharacter != null)
				{
					Compliance2 component2 = ((Component)pc_chr.unityCharacter).gameObject.GetComponent<Compliance2>();
					if ((UnityEngine.Object)component2 != (UnityEngine.Object)null)
					{
						component2.target = rethis_inf[ri].pfrm_on.transform;
					}
				}
				break;
			}
		}
		pushed_light = drawman.GetLightInfo();
		mgLightInfo base_light = pushed_light;
		Vector3 cam_pos = ((CCameraControl)camera).GetPos();
		((CCameraControl)camera).GetTransMatrix(out var cam_trans);
		mg_calc.mgApplyMatrixW1(out cam_pos, cam_trans, cam_pos);
		// Collects every enabled character that has a scene object and is active, with its
		// distance from the world-space camera position.
		BTL_CHARA_INFO[] charaInfoPtr = btlChrMan.GetCharaInfoPtr();
		BTL_CHARA_INFO[] sort_inf = m_chr_inf;
		CCharacter2[] sort_chr = m_chr;
		Vector3[] sort_pos = new Vector3[32];
		float[] sort_dist = new float[32];
		int[] sort_idx = new int[32];
		int sort_num = 0;
		int coffin_num = 0;
		// Scene ids of the three coffin models. Each party member in coffin state uses the next
		// one, so at most three can be shown in one frame.
		int[] coffin_scene_ids = new int[3] { 7, 190, 191 };
		for (int ci = 0; ci < 32; ci++)
		{
			if (charaInfoPtr[ci].IsEnable() && !((sort_chr[sort_num] = scene.GetCharacter(charaInfoPtr[ci].scene_id)) == null) && scene.IsActive(SCNID.CHARA, charaInfoPtr[ci].scene_id))
			{
				sort_inf[sort_num] = charaInfoPtr[ci];
				sort_pos[sort_num] = sort_chr[sort_num].GetPosition();
				sort_dist[sort_num] = mg_calc.mgDistVector(sort_pos[sort_num], cam_pos);
				sort_idx[sort_num] = sort_num;
				sort_num++;
			}
		}
		// Sorts the index list by distance, largest first, so far characters are drawn before near
		// ones. For distances 3, 9, 5 the drawing order becomes 9, 5, 3.
		for (int si = 0; si < sort_num - 1; si++)
		{
			for (int sj = sort_num - 1; sj > si; sj--)
			{
				if (sort_dist[sort_idx[sj]] > sort_dist[sort_idx[sj - 1]])
				{
					float tmp = sort_idx[sj];
					sort_idx[sj] = sort_idx[sj - 1];
					sort_idx[sj - 1] = (int)tmp;
				}
			}
		}
		// Player status icons are first switched off. The loop below switches each back on only
		// when its character passes the visibility test.
		if (StatusInfoEffectMan != null)
		{
			for (int pc = 0; pc < 4; pc++)
			{
				StatusInfoEffectMan.SetDrawFlagScene(pc, on: false);
			}
		}
		for (int order = 0; order < sort_num; order++)
		{
			int idx = sort_idx[order];
			BTL_CHARA_INFO inf = sort_inf[idx];
			int scene_id = inf.scene_id;
			if (scene_id < 0)
			{
				continue;
			}
			// Party members are not drawn in battle-load fights, and neither are those with a
			// deleted skin.
			if (scene_id < 4 && btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
			{
				StatusInfoEffectMan.SetDrawFlagScene(scene_id, on: false);
				continue;
			}
			if (scene_id < 4 && btl_pcinfo.btlPCInfo[scene_id].GetDelSkinFlag())
			{
				continue;
			}
			// Distance from the camera to the character's vertical axis, which runs from its base
			// up to twice its height.
			Vector3 base_pos = sort_chr[idx].GetPosition();
			Vector3 top_pos = sort_chr[idx].GetPosition();
			top_pos[1] += sort_chr[idx].GetHeight() * 2f;
			float line_dist = mg_calc.mgDistLinePoint(cam_pos, base_pos, top_pos, out var _);
			float chr_size = btl_ext_func.GetBtlChrWidth(scene, scene_id);
			float chr_len = btl_ext_func.GetBtlChrLength(scene, scene_id);
			chr_size = (chr_size + chr_len) / 2f;
			// Fades characters near the camera. With a line distance of 12, an averaged size of 10
			// and a clip distance of 0, clip_near is 2 and clip_far is -3, so alpha is 2 / 5 =
			// 0.4. At 11 or less alpha is 0, and at 15 or more it is 1.
			float clip_near = line_dist - chr_size - inf.clip_dist;
			float clip_far = line_dist - (chr_size + 5f) - inf.clip_dist;
			// The extra clip distance shrinks by clip_dec every frame and stops at 0.
			inf.clip_dist -= inf.clip_dec;
			if (inf.clip_dist < 0f)
			{
				inf.clip_dist = 0f;
			}
			float alpha;
			if (clip_near < 0f)
			{
				alpha = 0f;
			}
			else if (clip_far < 0f)
			{
				alpha = clip_near / 5f;
			}
			else
			{
				alpha = 1f;
			}
			float charaAlpha = sort_chr[idx].GetCharaAlpha();
			alpha *= charaAlpha;
			// The CHRALPHA_1 status forces full alpha over the distance fade and the character's
			// own alpha.
			if ((scene.GetStatus(SCNID.CHARA, scene_id) & SCN_ST.CHRALPHA_1) != 0)
			{
				alpha = 1f;
			}
			// The faded alpha only applies for this draw, since the original character alpha is
			// put back after DrawCharaDQ.
			sort_chr[idx].SetCharaAlpha(alpha * inf.alp_scl);
			if (StatusInfoEffectMan != null)
			{
				// A status icon is shown only for a drawable character standing near its base
				// position and more than half visible.
				if (inf.IsDraw() && btl_ext_func.CheckBasePosNear(scene, scene_id, 0.1f) && alpha > 0.5f)
				{
					StatusInfoEffectMan.SetDrawFlagScene(scene_id, on: true);
				}
				else
				{
					StatusInfoEffectMan.SetDrawFlagScene(scene_id, on: false);
				}
			}
			// Party members carry three weapon scene ids (8 + id*3 and the next two). Their active
			// flags are captured first and reapplied after the light lookup for the character.
			if (scene_id < 4)
			{
				int weapon_id = 8 + scene_id * 3;
				int weapon_id2 = weapon_id + 1;
				int weapon_id3 = weapon_id + 2;
				bool weapon_on = scene.IsActive(SCNID.CHARA, weapon_id);
				bool weapon_on2 = scene.IsActive(SCNID.CHARA, weapon_id2);
				bool weapon_on3 = scene.IsActive(SCNID.CHARA, weapon_id3);
				CBtlPCInfo pcInfo = btl_pcinfo.btlPCInfo[scene_id];
				string nowMotionName = sort_chr[idx].GetNowMotionName();
				// The weapon is not drawn while the current motion is one of the unit's laugh,
				// dance or two down motions.
				bool special_motion = nowMotionName != null && (Conversion.strcmp(nowMotionName, btl_ext_func.GetBtlMotName(inf.unit_id, BTL_MOT_NAME.LAUGH)) == 0 || Conversion.strcmp(nowMotionName, btl_ext_func.GetBtlMotName(inf.unit_id, BTL_MOT_NAME.DANCE)) == 0 || Conversion.strcmp(nowMotionName, btl_ext_func.GetBtlMotName(inf.unit_id, BTL_MOT_NAME.DOWN)) == 0 || Conversion.strcmp(nowMotionName, btl_ext_func.GetBtlMotName(inf.unit_id, BTL_MOT_NAME.DOWN2)) == 0);
				if (!special_motion)
				{
					if (pcInfo.GetCoffinState() > 0)
					{
						pcInfo.DrawWeapon(alpha * inf.alp_scl);
					}
					if (!weapon_on)
					{
						scene.ResetActive(SCNID.CHARA, weapon_id);
					}
					if (!weapon_on2)
					{
						scene.ResetActive(SCNID.CHARA, weapon_id2);
					}
					if (!weapon_on3)
					{
						scene.ResetActive(SCNID.CHARA, weapon_id3);
					}
				}
				// A party member in coffin state 0 is drawn as a coffin model at its base
				// position, turned by the field angle, and the model is deactivated right after
				// drawing.
				if (pcInfo.GetCoffinState() == 0)
				{
					int coffin_id = coffin_scene_ids[coffin_num];
					CCharacter2 character = scene.GetCharacter(coffin_id);
					sort_chr[idx] = character;
					if (character == null)
					{
						continue;
					}
					character.SetPosition(base_pos);
					character.SetRotation(0f, btlMainInfo.field_angle, 0f);
					scene.SetActive(SCNID.CHARA, coffin_id);
					scene.DrawChara(coffin_id, 1);
					scene.ResetActive(SCNID.CHARA, coffin_id);
					coffin_num++;
					continue;
				}
				dqCScene.SCENE_DRAWFUNC_ARG draw_arg = new dqCScene.SCENE_DRAWFUNC_ARG();
				mgLightInfo chara_light = new mgLightInfo();
				draw_arg.chara_id = scene_id;
				draw_arg.light_info = chara_light;
				mgLightInfo draw_light = scene.GetDrawCharaDQLight(draw_arg, 1);
				if (weapon_on)
				{
					scene.SetActive(SCNID.CHARA, weapon_id);
				}
				if (weapon_on2)
				{
					scene.SetActive(SCNID.CHARA, weapon_id2);
				}
				if (weapon_on3)
				{
					scene.SetActive(SCNID.CHARA, weapon_id3);
				}
				drawman.PopLightInfo(draw_light);
			}
			scene.DrawCharaDQ(scene_id, dqCScene.DQSCN_CHRDRAW.DQSCN_CHRDRAW_BTL, 1);
			sort_chr[idx].SetCharaAlpha(charaAlpha);
			pushed_light = base_light;
		}
		// Restores the working light with scene-space light positions for effects and overlays.
		pushed_light = drawman.PushLightInfo(ref work_light, useLocalLitePosition: false);
		if (btl_ext_func.DqHitEffect != null)
		{
			btl_ext_func.DqHitEffect.Draw();
		}
		// Active effect-type characters are drawn with their "frontboard" frame scaled by 10.
		for (int eff_id = 166; eff_id < 180; eff_id++)
		{
			CCharacter2 character2 = scene.GetCharacter(eff_id);
			if ((bool)character2 && scene.IsActive(SCNID.CHARA, eff_id) && scene.GetType(SCNID.CHARA, eff_id) == SCN_TYPE.EFFECT)
			{
				mgCFrame frame = character2.GetFrame("frontboard");
				if ((bool)frame)
				{
					frame.SetScale(10f, 10f, 10f);
				}
				scene.DrawChara(eff_id, 1);
			}
		}
		// Each enabled reflect effect is drawn once, and it disables itself once its motion rate
		// reaches 1.
		for (int mk = 0; mk < 12; mk++)
		{
			CCharacter2 mahokanta = btlMainInfo.chr_mahokanta[mk];
			if (mahokanta != null && mahokanta.IsEnable())
			{
				mahokanta.DrawDirect();
				if (mahokanta.GetNowMotionRate() >= 1f)
				{
					mahokanta.Disable();
				}
			}
		}
		for (int bi = 0; bi < 4; bi++)
		{
			if (scene.IsActive(SCNID.CHARA, 185 + bi))
			{
				scene.DrawChara(185 + bi, 1);
			}
		}
		btl_ext_func.DrawMonsterSpellEffect(scene);
		dq_btleffect.DrawBtlDeadEffect();
		dq_btleffect.BattleSpellEffcetDraw();
		if (scene.IsActive(SCNID.CHARA, 189))
		{
			scene.DrawChara(189, 1);
		}
		dq_btleffect.DrawDeadHit();
		dq_main.GetDqFootEffect().Draw();
		geff.CEffectMngr.DRAW_INFO param = new geff.CEffectMngr.DRAW_INFO();
		geff.CEffectMngr effectManager = mloop.GetEffectManager();
		effectManager.BeginDrawEffect(param);
		effectManager.EndDrawEffect();
		// Puts rethis players back at their saved true pose, so game logic never sees the drawn
		// offsets.
		if (btlMainInfo.rethis != 0)
		{
			BTL_CHARA_INFO[] rethis_inf2 = m_rethis_chr_inf;
			int rethis_num2 = btlChrMan.ChooseSide(GROUP_ABSID.PLAYER, rethis_inf2, rethis_inf2.Length, only_alive: true, only_active: true, more_index_order: false, -1, limit_when_confuse: true);
			for (int ri2 = 0; ri2 < rethis_num2; ri2++)
			{
				if (rethis_inf2[ri2] != null)
				{
					CCharacter2 character3 = scene.GetCharacter((int)rethis_inf2[ri2].scene_id);
					if (character3 != null)
					{
						character3.SetPosition(ms_true_pos[ri2]);
						character3.SetRotation(ms_true_rot[ri2]);
					}
				}
			}
		}
		scene.DrawEffect(372);
		scene.DrawWeather();
		dq_btleffect.DrawSwordEffect();
		((CCameraControl)camera).SetPos(world_pos);
		((CCameraControl)camera).SetRef(world_ref);
		((CCameraControl)camera).SetTransMatrix(unit_mat);
		CCameraControl cam = camera;
		if (StatusInfoEffectMan != null)
		{
			StatusInfoEffectMan.Draw(scene, cam);
		}
		if (ShtAuraEffectMan != null)
		{
			ShtAuraEffectMan.Draw(scene, cam);
		}
		((CCameraControl)camera).SetPos(pos);
		((CCameraControl)camera).SetRef(mgref);
		((CCameraControl)camera).SetTransMatrix(trans);
		// The saved light copy is written into the pushed set before popping it, so the draw
		// manager ends the frame with its starting lights.
		pushed_light.CopyFrom(saved_light);
		drawman.PopLightInfo(pushed_light);
		DrawTargetCursor(scene);
		mos_team_arange.DrawTeamJoinMonster(scene);
		if (BtlMessDrawTiming == 0)
		{
			DrawSceneMessageBtl(scene);
		}
		if (!btlMainInfo.menu_off)
		{
			switch (btlMainInfo.mode)
			{
			case BTL_MODE.NORMAL:
				dq_menu.DQCommandDraw();
				break;
			case BTL_MODE.RAPUSAN:
				break;
			}
		}
		scene.FadeDraw();
		if (BtlMessDrawTiming == 1)
		{
			DrawSceneMessageBtl(scene);
		}
		// Drops all references from the scratch arrays after drawing.
		for (int ci2 = 0; ci2 < m_chr_inf.Length; ci2++)
		{
			m_chr_inf[ci2] = null;
		}
		for (int ci3 = 0; ci3 < m_chr.Length; ci3++)
		{
			m_chr[ci3] = null;
		}
		for (int ci4 = 0; ci4 < m_rethis_chr_inf.Length; ci4++)
		{
			m_rethis_chr_inf[ci4] = null;
		}
	}

	/// <summary>
	/// Scene draw callback. For callcase 0 it refreshes flash light and makes targeted monsters
	/// pulse. For callcase 2 it draws a party member's extra parts with the body's alpha. It
	/// returns 0 in every case.
	/// </summary>
	public static int _BtlDrawSub(dqCScene.SCENE_DRAWFUNC_ARG arg)
	{
		if (arg.callcase == 0)
		{
			dq_btleffect.RefreshCharaFlush(arg.chara_id, ref arg.light_info);
			if (128 <= arg.chara_id && arg.chara_id < 144 && !btlMainInfo.camera_zoom && dq_menu_sub.DQBattle_TargetFlag[arg.chara_id - 128])
			{
				// The ambient RGB falls from 128 at phase 0 to 48 at phase π/2 and back, for
				// example about 71 at phase π/4, while alpha stays 128.
				float wave = Mathf.Sin(target_select_rate);
				float ambient = 128f - 80f * wave;
				arg.light_info.ambient[0] = ambient;
				arg.light_info.ambient[1] = ambient;
				arg.light_info.ambient[2] = ambient;
				arg.light_info.ambient[3] = 128f;
			}
		}
		if (arg.chara_id < 4 && arg.callcase == 2)
		{
			btl_pcinfo.btlPCParts[arg.chara_id].SetCharaAlphaPCParts(arg.chara.GetCharaAlpha());
			btl_pcinfo.btlPCParts[arg.chara_id].Draw();
		}
		return 0;
	}

	/// <summary>
	/// Draws the battle messages and, if one is showing, the main message window, unless the debug
	/// flag disables messages.
	/// </summary>
	public static void DrawSceneMessageBtl(dqCScene scene)
	{
		if (!mloop.DebugInfo.CheckAlwaysFlag(eDBG_VIEW_AL.DRAW_MES_OFF))
		{
			BtlMess.Draw();
			if (dq_draw.IsMainMessageNowDraw(scene))
			{
				dq_draw.DrawMainMessage(scene);
			}
		}
	}

	public static void iOSMemoryLog(string tag)
	{
	}

	public static void SequenceLog(string tag)
	{
	}

	/// <summary>
	/// Per-frame battle state machine keyed by btlMainInfo.progress. A second switch after the main
	/// one handles the exit checks for progress 39 and 40. Several cases change progress and
	/// return, so a transition takes effect on the next call. Before the switch it advances the
	/// background load chain unless the opening fade is running.
	/// </summary>
	public static void RunBattleScene(dqCScene scene)
	{
		CPadControl mainPadCtrl = mloop.GetMainPadCtrl();
		if (!fadein_time)
		{
			BattleInitDataLoadThread(scene);
		}
		if (scene.FadeCheck())
		{
			fadein_time = false;
		}
		GUISound.MonitorMe();
		switch (btlMainInfo.progress)
		{
		// Resets the counters and flags of the result phase so each battle starts clean, then
		// waits for loading in state 10.
		case 0:
		{
			// Fifteen frames, adjusted for the frame rate by TIMESPEED_ADJUSTRATE.
			wait_time = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);
			check_snd = 0;
			reload_snd = false;
			event_fade = false;
			reload_fld = false;
			check_gameover_cnt = 0;
			zenmetsu = 0;
			btlmess_fast_input = false;
			end_inf.result = BTL_ROUND_RESULT.NONE;
			btlMainInfo.menu_off = true;
			BtlMess.ResetRegulation();
			btlMainInfo.progress = 10;
			iOSMemoryLog("MainLoop-1 Start");
			break;
		}
		// A battle-in waits for the monster build and a load stage past 5 (in the enum's
		// numbering), then moves to 80. Without a battle-in, it moves to 11 once the stage is past
		// 7 or negative. Either move captures the screen, starts a 20-frame cross-fade and pauses
		// the load chain.
		case 10:
			if (btlMainInfo.btl_in)
			{
				if (buildMonster.btlBuildMonster.IsLoad() && 5 < (int)btlMainInfo.init_data_load)
				{
					btlMainInfo.progress = 80;
				}
			}
			else if ((int)btlMainInfo.init_data_load < 0 || 7 < (int)btlMainInfo.init_data_load)
			{
				btlMainInfo.progress = 11;
			}
			if (btlMainInfo.progress != 10)
			{
				dq_draw.enc_screen_info.Init();
				scene.CaptureCFadeScreen();
				scene.CrossFade(20, 1f);
				fadein_time = true;
			}
			break;
		// Sets up the opening. It runs the opening camera, places the party at its start
		// positions, saves poses and turns the two sides to face each other. It then shows the
		// appearance message, the special message for some boss groups, or, for others, no
		// message, going straight to round start.
		case 11:
		{
			BattleGUIMenu.Get().InitPhysicalButtonManager();
			btl_script2.btlCamera2.RunScript(scene, btlMainInfo.camera_cmd_in);
			btlChrMan.ResetBasePosCmdAll(scene);
			btl_ext_func.SetPartyCharaStartPosition(scene, 0.8f, 0.6f);
			btlChrMan.ResetAngleAll(scene);
			btlChrMan.UpdateGroupPoseInfo(ref btlMainInfo.field_trans, ref btlMainInfo.world_trans);
			SaveCharaPoseAll(scene);
			btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: false);
			btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.MONSTER, opposite: true);
			bool show_appear = true;
			bool special_appear = false;
			EV_BTL eventBattleMonsterGroupID = dq_ctrl_ext.GetEventBattleMonsterGroupID();
			if (dq_ctrl_ext.IsRunEventBattle())
			{
				if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_BOSS_RAPUSON_02 || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8C || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8D || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8E || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8F || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8G)
				{
					show_appear = false;
				}
				else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_2B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_3B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_4B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_5B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_6B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_7B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8H)
				{
					special_appear = true;
				}
			}
			if (show_appear)
			{
				BtlMess.RoundInit();
				if (!special_appear)
				{
					BtlMess.MakeMsgAppear(monsterAI.result1stAtk(), dq_ctrl_ext.IsRunEventBattle());
				}
				else
				{
					BtlMess.MakeMsgSpecialAppear(eventBattleMonsterGroupID);
				}
				BtlMess.StepNext();
				btlMainInfo.progress = 12;
			}
			else
			{
				btlChrMan.ParamRoundInit();
				btlMainInfo.progress = 20;
			}
			break;
		}
		// Waits for the appearance messages and the whole load chain. Party members then switch to
		// their battle stance (except in battle-load fights), and round 0 begins. Messages advance
		// one step each time the current one ends.
		case 12:
			if (BtlMess.CheckAllEnd() && btlMainInfo.init_data_load == INIT_BTLDATA.END)
			{
				if (btlMainInfo.btl_mode != DQ_BATTLE_MODE.BATTLEROAD)
				{
					for (int j = 0; j < 4; j++)
					{
						if (!btl_pcinfo.btlPCInfo[j].GetDelSkinFlag())
						{
							CCharacter2 character2 = scene.GetCharacter(j);
							if (!(character2 == null))
							{
								character2.SetMotion("戦闘立ち", MTN.NO_INT);
								character2.Step(1f);
							}
						}
					}
				}
				BtlMess.RoundEnd();
				btlChrMan.ParamRoundInit();
				btlMainInfo.progress = 20;
			}
			else if ((int)BtlMess.CheckEnd() != 0)
			{
				BtlMess.StepNext();
			}
			break;
		// Starts the battle-in: a camera script, entry motions for party members whose coffin
		// state is at least 1 and for the NPC unit, and a wait of 75 frames with the NPC present
		// or 45 without.
		case 80:
		{
			btl_script2.btlCamera2.RunScript(scene, 70);
			btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: true);
			for (int n = 0; n < 4; n++)
			{
				if (btl_pcinfo.btlPCInfo[n].GetCoffinState() >= 1)
				{
					btl_ext_func.BattleChangeMotion(scene, n, "戦闘入り", MTN.NO_LOOP | MTN.NO_INT);
				}
			}
			if (btlMainInfo.chagos_scene_id > 0)
			{
				CCharacter2 chagos = scene.GetCharacter(btlMainInfo.chagos_scene_id);
				if (chagos != null)
				{
					chagos.SetSoundID(btlMainInfo.BasicSndID);
					chagos.SetMotion("戦闘入り", MTN.NO_LOOP | MTN.NO_INT);
				}
			}
			btl_ext_func.PutPlayerBtlIn();
			SaveCharaPoseAll(scene);
			wait_time = GameDeltaFrame.TIMESPEED_ADJUSTRATE((btlMainInfo.chagos_scene_id >= 0) ? 75 : 45);
			btl_ext_func.SetLightShamsheer(scene, enable: true);
			btlMainInfo.progress++;
			break;
		}
		// Switches each finished entry motion to its loop, and moves to the opening (11) once the
		// wait has run out and the load stage is past 6 or negative.
		case 81:
			for (int i = 0; i < 4; i++)
			{
				CCharacter2 character = scene.GetCharacter(i);
				if (!(character == null) && character.CheckMotionEnd())
				{
					btl_ext_func.BattleChangeMotion(scene, i, "戦闘入りL", MTN.NO_INT);
				}
			}
			if (btlMainInfo.chagos_scene_id > 0)
			{
				CCharacter2 chagos = scene.GetCharacter(btlMainInfo.chagos_scene_id);
				if (chagos != null && chagos.CheckMotionEnd())
				{
					chagos.SetMotion("戦闘入りL", MTN.NO_INT);
				}
			}
			if (wait_time-- <= 0 && ((int)btlMainInfo.init_data_load < 0 || 6 < (int)btlMainInfo.init_data_load))
			{
				btlMainInfo.progress = 11;
			}
			break;
		// Round start. It updates the special battle records and round conditions. After round 0,
		// unless the camera skip flag is set, it also resets the camera, angles, base positions
		// and facing. It then puts every party weapon into mode 1 and clears the sequences before
		// command input.
		case 20:
		{
			iOSMemoryLog("MainLoop-1 KeyInput");
			UpdateSpecialBattleRecordForBeginRound();
			dq_battle_cond.btlConditionMan.InitializeForBeginRound();
			btlChrMan.AdjustForBeginRound();
			if (btlMainInfo.round > 0 && !btlMainInfo.camera_cmd_skip_flg)
			{
				if (dq_ctrl_ext.IsRunEventBattle())
				{
					EV_BTL_INFO_SET runEventBtlInfo = dq_ctrl_ext.GetRunEventBtlInfo();
					BTL_EVENT_BATTLE_INFO evt_btl_info = dq_battle_data.btlEventInfo.Search(runEventBtlInfo.tile_no);
					if ((bool)evt_btl_info && dq_ctrl_ext.GetEventBattleMonsterGroupID() == EV_BTL.EV_BTL_BOSS_ZESICA)
					{
						int mazesica = btl_script2.GetMazesica();
						if (mazesica != 0)
						{
							btl_script2.btlCamera2.put_monster_flg = true;
						}
						BattleDebug.Log("ma_zesica:" + mazesica + "\n");
					}
				}
				btl_script2.btlCamera2.RunScript(scene, btlMainInfo.camera_cmd);
				btlMainInfo.bl_alpha = 0f;
				btlChrMan.ResetAngleAll(scene);
				btlChrMan.ResetBasePosCmdAll(scene);
				btlChrMan.ResetBaseMotionAll(scene);
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: false);
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: true);
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.MONSTER, opposite: true);
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: false);
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.MONSTER, opposite: true);
				btlChrMan.ResetBasePosCmdAll(scene);
			}
			for (int pc = 0; pc < 4; pc++)
			{
				btl_pcinfo.btlPCInfo[pc].ChangeWeapon(1);
				scene.ResetActive(SCNID.CHARA, 185 + pc);
			}
			btlMainInfo.camera_zoom = false;
			btlMainInfo.cmd_turn_end = false;
			btlMainInfo.progress++;
			btl_playseq.btlPlaySeq.InitSeqAll();
			btlChrMan.ResetSeqAll(scene);
			// Status visuals are rechecked from round 1 onward. Round 0 instead refreshes the
			// group pose matrices once.
			if (btlMainInfo.round > 0)
			{
				btl_ext_func.CheckNowStatusAll(scene);
			}
			btlMainInfo.idoling = true;
			if (btlMainInfo.round == 0)
			{
				btlChrMan.UpdateGroupPoseInfo(ref btlMainInfo.field_trans, ref btlMainInfo.world_trans);
			}
			if (btlMainInfo.clowd_parts != null)
			{
				btlMainInfo.clowd_parts.Show(is_on: false);
			}
			btl_script2.btlCamera2.ReqImpactRun(scene);
			btl_ext_func.ResetMonsterGuardMotion(scene);
			snd_mngr.sndSeAllStop(SND_PORT.ENEMY);
			break;
		}
		// Command input. Polls the menu until it returns a result, then closes it over two frames
		// and finishes the command. After that it waits until the load stage value is negative,
		// rewinds the action table, resets the party's base motions, and moves to action playback
		// (30).
		case 21:
			if (!btlMainInfo.cmd_turn_end)
			{
				btlMainInfo.menu_result = dq_menu.DQCommandKey();
				if (btlMainInfo.menu_result != 0)
				{
					btlMainInfo.cmd_turn_end = true;
					btlMainInfo.menu_off_prog = 2;
					dq_menu_sub.Init_DQBattle_TargetFlag();
				}
				_EventBattleStep(scene);
				int prev_select = -1;
				int nowSelectEnemy = battle_cmd.GetNowSelectEnemy();
				if (nowSelectEnemy != prev_select)
				{
					ResetDrawTarget();
					prev_select = nowSelectEnemy;
				}
				if (!btlMainInfo.cmd_turn_end)
				{
					btlMainInfo.menu_off = false;
				}
				else
				{
					btlMainInfo.menu_off = true;
				}
			}
			else
			{
				// menu_off_prog was set to 2, so BtlFinishCommand runs on the second call after
				// input ends, unless the menu ended with the event turn end.
				if (0 < btlMainInfo.menu_off_prog)
				{
					btlMainInfo.menu_off_prog--;
					if (btlMainInfo.menu_off_prog <= 0 && btlMainInfo.menu_result != DQ_CMDLOOP.DQ_CMDLOOP_TURN_END_EVENT)
					{
						global::battle_cmd.BtlFinishCommand();
					}
					break;
				}
				if ((int)btlMainInfo.init_data_load >= 0)
				{
					break;
				}
				btl_turnhead.CheckSetDefTarget();
				btlMainInfo.menu_off_prog = 0;
				btlMainInfo.stack_read.Clear();
				btl_playdata.DQActionTable.Rewind();
				btlChrMan.CharaSyncObjSeqAll(scene);
				// Living party members get their base motion back, except in monster team battles
				// or outside the normal mode.
				for (int pi = 0; pi < user_param.CheckNowPartyExistNum(); pi++)
				{
					int partyCharaID = user_param.GetPartyCharaID(pi, 0);
					BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(partyCharaID);
					if (charaInfoPtrScene != null && charaInfoPtrScene.IsAlive() && btlMainInfo.mode == BTL_MODE.NORMAL && !btl_monsterteam.IsMonsterTeamEnable())
					{
						scene.SetActive(SCNID.CHARA, partyCharaID);
						btl_ext_func.BattleResetMotion(scene, partyCharaID);
						btl_ext_func.SetBaseMotion(scene, partyCharaID, MTN.NO_INT);
						btl_ext_func.BattleCharaMotionStep(scene, partyCharaID, 1f);
					}
				}
				if (btlMainInfo.chagos_scene_id > -1)
				{
					btl_ext_func.SetBaseMotion(scene, btlMainInfo.chagos_scene_id, MTN.NO_INT);
				}
				btlMainInfo.idoling = false;
				btlMainInfo.progress = 30;
				if (btl_motinfo.btlMotInfoMan != null)
				{
					btl_motinfo.btlMotInfoMan.DebugOutput();
				}
				btlChrMan.CharaSyncObjSeqAll(scene);
				btl_ext_func.CheckNowStatusRoundStart(scene);
				dq_battle_cond.btlConditionMan.ApplyConsumeCheese();
				btlMainInfo.camera_cmd_skip_flg = false;
				dq_btleffect.InitHitPointScore();
			}
			break;
		// Round result check once the play sequencer is empty. A loss while the monster team
		// stands in for the party goes to 70 to continue the fight. Any other result goes to the
		// pre-end state 39. An escape first starts the run-away sequence.
		case 60:
			if (!btl_playseq.btlPlaySeq.IsEmpty())
			{
				break;
			}
			end_inf = BtlResult.GetResult();
			if (btlMainInfo.btl_mode != DQ_BATTLE_MODE.BATTLEROAD && btl_monsterteam.IsMonsterTeamEnable() && end_inf.result == BTL_ROUND_RESULT.LOSE)
			{
				btlMainInfo.progress = 70;
				BtlResult.SetResultCode(BTL_ROUND_RESULT.NONE);
			}
			else
			{
				btlMainInfo.progress = 39;
				preend_prog = 0;
				btlmess_fast_input = false;
				reload_snd = false;
				victory_sound = 0;
				check_snd = 0;
				wait_time = GameDeltaFrame.TIMESPEED_ADJUSTRATE(30);
				btl_playseq.btlPlaySeq.ResetMesStack();
				if (end_inf.result == BTL_ROUND_RESULT.ESCAPE)
				{
					btl_playseq.btlPlaySeq.InitFlagAll();
					btl_playseqfunc.BPS_CTRL_START(0, 0, ACTION_LIST_E.RUNAWAY_P);
				}
			}
			break;
		// Plays the next action from the action table. Garbage is collected before each action. A
		// result with an escape, or any positive result whose next action has no actor, goes to
		// 60. A missing actor ends the round through 22.
		case 30:
		{
			file.ClearReadBG();
			GarbageCollectManager.CollectDirect();
			btlMainInfo.vis_com_obj = btl_playdata.DQActionTable.GetCurrentVisCOMMAND(0);
			end_inf = BtlResult.GetResult();
			if (end_inf.result == BTL_ROUND_RESULT.ESCAPE || ((int)end_inf.result > 0 && btlMainInfo.vis_com_obj != null && btlMainInfo.vis_com_obj.act_scene_id == -1))
			{
				btlMainInfo.progress = 60;
				break;
			}
			btlMainInfo.pre_win_camera = false;
			BTL_CHARA_INFO charaInfoPtrScene2 = btlChrMan.GetCharaInfoPtrScene(btlMainInfo.vis_com_obj.act_scene_id);
			if (!charaInfoPtrScene2)
			{
				btlMainInfo.progress = 22;
				BtlMess.RoundEnd();
				break;
			}
			int unit_id = charaInfoPtrScene2.unit_id;
			// Party units carry ids of 1000 plus their party order (see InitBtlPartyParam). For
			// example, 1002 is looked up as CheckPCUnitID(2).
			if (unit_id >= 1000)
			{
				unit_id = btl_ext_func.CheckPCUnitID(unit_id - 1000);
			}
			BtlMess.SetRegulation(btlMainInfo.vis_com_obj.unique_id);
			dq_btleffect.ResetDamageScore();
			// When the unit has motion info for this action, the full play sequencer runs it.
			// Otherwise the simple motion path below plays it directly.
			if (btl_motinfo.btlMotInfoMan.SearchActID(unit_id, btlMainInfo.vis_com_obj.action_tagid) != null)
			{
				dq_main.ChangeReadStreamingTiming(scene, eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_MODE_DEF);
				btl_script2.btlCamera2.SetAutoReadCheck(enable: true);
				btl_playseq.btlPlaySeq.Start(scene, btlMainInfo.vis_com_obj);
				btl_script2.btlCamera2.RequestMessStep();
				btlMainInfo.progress = 31;
			}
			else
			{
				// While simple motion sequence 37 is still running, the action is retried on the
				// next call.
				if (btl_motion.EzMosSearchSeq(37))
				{
					break;
				}
				btl_pcinfo.ZesicaMutiCtrl2(scene, BTL_WHIP.NRMON);
				global::battle_cmd.BattleActListSeqStep(out btlMainInfo.vis_com_obj);
				end_inf = BtlResult.GetResult();
				if (end_inf.result == BTL_ROUND_RESULT.ESCAPE || ((int)end_inf.result > 0 && btlMainInfo.vis_com_obj != null && btlMainInfo.vis_com_obj.act_scene_id == -1))
				{
					btlMainInfo.progress = 60;
					break;
				}
				if (btlMainInfo.vis_com_obj == null)
				{
					btlMainInfo.progress = 22;
					BtlMess.RoundEnd();
					break;
				}
				btlChrMan.ResetAngle(scene, btlMainInfo.vis_com_obj.act_scene_id);
				EZMOS_SEQ_ARG seq_arg = new EZMOS_SEQ_ARG();
				seq_arg.seq = btl_motion.EzMosGetSeq();
				seq_arg.visobj = btlMainInfo.vis_com_obj;
				// An action with the ATTACK threaten mode first queues a threaten sequence, and
				// the real action sequence is chained after it.
				if (btlMainInfo.vis_com_obj.threaten == THREATEN.ATTACK)
				{
					btl_motion.EZMOS_SET_THREATEN_ATTACK(scene, seq_arg);
					EZMOS_SEQ before_seq = seq_arg.seq;
					seq_arg.seq = btl_motion.EzMosGetSeq();
					seq_arg.seq.before_seq = before_seq;
				}
				int seq_ret;
				if (btlMainInfo.vis_com_obj.end_status == BTL_END_STAT.OK)
				{
					seq_ret = btl_motion.BTL_END_STAT_OK_ACTION(scene, seq_arg);
				}
				else
				{
					seq_ret = btl_motion.EZMOS_ENDSTAT_ERR_ACTION(scene, seq_arg, btlMainInfo.vis_com_obj.end_status);
				}
				// Sequence modes 6 and 27 do not advance the battle message.
				if (seq_arg.seq != null)
				{
					switch (seq_arg.seq.mode)
					{
					case 6:
					case 27:
						break;
					default:
						BtlMess.StepNext();
						break;
					}
				}
				// Only a zero return moves on to the wait state 31. Otherwise state 30 runs again
				// on the next call.
				if (seq_ret == 0)
				{
					btlMainInfo.progress = 31;
				}
				if (btlMainInfo.vis_com_obj.action_tagid == ACTION_LIST_E.GUARD)
				{
					int act_scene_id2 = btlMainInfo.vis_com_obj.act_scene_id;
					btlChrMan.ResetAngle(scene, act_scene_id2);
				}
				if (btlMainInfo.vis_com_obj.action_tagid == ACTION_LIST_E.ACCMULATE)
				{
					int act_scene_id3 = btlMainInfo.vis_com_obj.act_scene_id;
					btlChrMan.ResetAngle(scene, act_scene_id3);
				}
				if (btlMainInfo.vis_com_obj.action_tagid == ACTION_LIST_E.RUNAWAY_M)
				{
					int act_scene_id4 = btlMainInfo.vis_com_obj.act_scene_id;
					btlChrMan.ResetAngle(scene, act_scene_id4);
				}
			}
			break;
		}
		// Waits for the running action to finish. Sequencer actions need the turn to end, the HP
		// popups to finish and the action's message to end. Simple actions first mark the next
		// action's targets as safe to skip, then wait for the motion and message, and finish with
		// the charge-down step.
		case 31:
		{
			BTL_CHARA_INFO charaInfoPtrScene3 = btlChrMan.GetCharaInfoPtrScene(btlMainInfo.vis_com_obj.act_scene_id);
			if (!charaInfoPtrScene3)
			{
				btlMainInfo.progress = 22;
				BtlMess.RoundEnd();
				break;
			}
			int unit_id = charaInfoPtrScene3.unit_id;
			if (unit_id >= 1000)
			{
				unit_id = btl_ext_func.CheckPCUnitID(unit_id - 1000);
			}
			BtlMess.KeyInput();
			if (btl_motinfo.btlMotInfoMan.SearchActID(unit_id, btlMainInfo.vis_com_obj.action_tagid) != null)
			{
				if (!btl_playseq.btlPlaySeq.IsExitTurn() || !dq_btleffect.DQHitPointScoreCheckEnd() || !BtlMess.CheckEnd((int)btlMainInfo.vis_com_obj.unique_id))
				{
					break;
				}
				btl_playdata.DQActionTable.GetVISInfo();
				btlMainInfo.progress = 32;
			}
			else
			{
				int[] target_list = new int[16];
				int target_num = GetNextTargetList(ref target_list, 16);
				btl_motion.EzMosClearSkipSeq(target_list, target_num);
				if (!btl_motion.EzMosCheckActFinish() || !BtlMess.CheckEnd((int)btlMainInfo.vis_com_obj.unique_id))
				{
					break;
				}
				EZMOS_SEQ_ARG tame_arg = new EZMOS_SEQ_ARG();
				tame_arg.seq = btl_motion.EzMosGetSeq();
				tame_arg.visobj = btlMainInfo.vis_com_obj;
				btl_motion.EZMOS_SET_TAME_DOWN(scene, tame_arg);
				btlMainInfo.progress = 32;
			}
			break;
		}
		// After each action: if the action table is exhausted, a positive result ends the battle
		// (60), a defeated monster team goes to 70, and otherwise the round ends (22) and the
		// round counter rises. If actions remain, playback continues at 30, going first through
		// the outfit check at 101 when no monster team is active.
		case 32:
			btlMainInfo.turn_end_flg = false;
			dq_main.ChangeReadStreamingTiming(scene, eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_MODE_DEF);
			dq_main.SetCheckReadTimingFlag(is_on: true);
			btl_ext_func.ResetSeIdOffsetAll(scene);
			if (btl_playdata.DQActionTable.IsEndData())
			{
				end_inf = BtlResult.GetResult();
				if ((int)end_inf.result > 0)
				{
					btlMainInfo.progress = 60;
				}
				else if (btlMainInfo.btl_mode != DQ_BATTLE_MODE.BATTLEROAD && btl_monsterteam.IsMonsterTeamEnable() && btl_monsterteam.MonsterTeamStep() < 0)
				{
					btlMainInfo.progress = 70;
				}
				else
				{
					btlMainInfo.progress = 22;
					btlMainInfo.round++;
				}
			}
			else
			{
				btlMainInfo.progress = 30;
				btl_script2.btlCamera2.SetAutoReadCheck(enable: true);
				if (!btl_monsterteam.IsMonsterTeamEnable())
				{
					btlMainInfo.progress = 101;
				}
			}
			break;
		// Round end, once the sequencer and all simple sequences are idle. It ends message and
		// parameter rounds, writes battle HP, MP and state back to the save data, and advances the
		// GUI to the next turn. Without a monster team, a party member with tame level below 4 and
		// charadata bit 1 set gets an outfit change first.
		case 22:
			BtlMess.ResetRegulation();
			if (!btl_playseq.btlPlaySeq.IsEmpty())
			{
				break;
			}
			if (!btl_motion.EzMosSearchRunSeqAll())
			{
				break;
			}
			BtlMess.RoundEnd();
			btlChrMan.ParamRoundInit();
			UpdateBtlPartyParam(dq_main.SaveData, btlChrMan, 1);
			global::battle_cmd.DQCommandBattleTurnInit();
			btlMainInfo.progress = 20;
			BattleGUIMain.Instance.GoNextTurn();
			if (btl_monsterteam.IsMonsterTeamEnable())
			{
				break;
			}
			for (int pi2 = 0; pi2 < user_param.CheckNowPartyExistNum(); pi2++)
			{
				int partyCharaID2 = user_param.GetPartyCharaID(pi2, 0);
				BTL_CHARA_INFO charaInfoPtrScene4 = btlChrMan.GetCharaInfoPtrScene(partyCharaID2);
				if (charaInfoPtrScene4 != null && charaInfoPtrScene4.GetTameLevel() < 4 && (btlChrMan.GetCharaDataBit(partyCharaID2) & 1) != 0)
				{
					dress_change_chara_id = 0;
					btlMainInfo.progress = 90;
					if (!btlMainInfo.camera_cmd_skip_flg)
					{
						btl_script2.btlCamera2.RunScript(scene, btlMainInfo.camera_cmd);
						btlMainInfo.bl_alpha = 0f;
						btlChrMan.ResetAngleAll(scene);
						btlChrMan.ResetBasePosCmdAll(scene);
						btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: false);
					}
					break;
				}
			}
			break;
		// Starts the outfit change for the first eligible member at or after
		// dress_change_chara_id. The scan restarts there each time a change finishes in 91, and it
		// falls back to round start (20) when none is left.
		case 90:
			btlMainInfo.progress = 20;
			for (int pi3 = dress_change_chara_id; pi3 < user_param.CheckNowPartyExistNum(); pi3++)
			{
				int partyCharaID3 = user_param.GetPartyCharaID(pi3, 0);
				BTL_CHARA_INFO charaInfoPtrScene5 = btlChrMan.GetCharaInfoPtrScene(partyCharaID3);
				if (charaInfoPtrScene5 != null && charaInfoPtrScene5.GetTameLevel() < 4 && (btlChrMan.GetCharaDataBit(partyCharaID3) & 1) != 0)
				{
					btl_motion.InitDressChangeBase(partyCharaID3);
					scene.SetCharaBlur(partyCharaID3, enable: false);
					dress_change_chara_id = partyCharaID3;
					btlMainInfo.progress = 91;
					break;
				}
			}
			break;
		case 91:
			if (btl_motion.LoopDressChangeBase(scene))
			{
				btl_motion.InitDressChangeBase(-1);
				btlChrMan.SetCharaDataBit(dress_change_chara_id, 1, on: false);
				btlMainInfo.progress = 90;
			}
			break;
		// After an action, checks each party member among its targets that is below tame level 4
		// and has charadata bit 1, and starts that member's outfit change in 101. Otherwise
		// playback continues at 30.
		case 100:
			btlMainInfo.progress = 30;
			if (btlMainInfo.vis_com_obj != null)
			{
				for (int ti = 0; ti < btlMainInfo.vis_com_obj.target_idnum; ti++)
				{
					int target_scene_id2 = btlMainInfo.vis_com_obj.target_info[ti].target_scene_id;
					if (target_scene_id2 >= 4)
					{
						continue;
					}
					BTL_CHARA_INFO charaInfoPtrScene6 = btlChrMan.GetCharaInfoPtrScene(target_scene_id2);
					if (charaInfoPtrScene6 != null && btlMainInfo.vis_com_obj.target_info[ti].tame_level < 4 && (btlChrMan.GetCharaDataBit(target_scene_id2) & 1) != 0)
					{
						btl_motion.InitDressChangeBase(target_scene_id2);
						scene.SetCharaBlur(target_scene_id2, false, 1f, false);
						dress_change_chara_id = target_scene_id2;
						btlMainInfo.progress = 101;
						break;
					}
				}
			}
			break;
		case 101:
			if (btl_motion.LoopDressChangeBase(scene))
			{
				btl_motion.InitDressChangeBase(-1);
				btlChrMan.SetCharaDataBit(dress_change_chara_id, 1, on: false);
				btlMainInfo.progress = 100;
			}
			break;
		// Pre-end phase, stepped through preend_prog. It fades the BGM, restores outfits and
		// skins, waits for dead effects, hands the last message to the result screen, and on
		// defeat starts the defeat jingle and camera. It then moves to 40.
		case 39:
		{
			BtlMess.ResetRegulation();
			btlmess_fast_input = mainPadCtrl.Btn(16);
			int dress_chara = 0;
			switch (preend_prog)
			{
			// Effect teardown runs here unless a pre-win camera is in use, in which case it runs
			// later in sub-step 12.
			case 0:
				if (!btlMainInfo.pre_win_camera)
				{
					common_battle_exit_func(scene);
				}
				bgm_fade_out_cnt = 18;
				if (dq_ctrl_ext.GetEventBattleMonsterGroupID() == EV_BTL.EV_BTL_BOSS_RAPUSON_01)
				{
					bgm_fade_out_cnt = 36;
				}
				scene.FadeOutBGM(bgm_fade_out_cnt);
				// Converts the fade length into frames at the target frame rate. At 60 frames per
				// second, 18 becomes 18*60/30 + 12 = 48 frames, and the boss value 36 becomes 84.
				bgm_fade_out_cnt = bgm_fade_out_cnt * UnityEngine.Application.targetFrameRate / 30 + (int)((float)UnityEngine.Application.targetFrameRate * 0.2f);
				preend_prog++;
				break;
			case 1:
				bgm_fade_out_cnt--;
				if (bgm_fade_out_cnt <= 0)
				{
					preend_prog++;
				}
				break;
			case 2:
				// Normal monster team battles restore the players' info. Those not started from
				// the player's own team go through the skin reload (20). Battle-load fights skip
				// to 12, and everything else checks outfits at 10.
				if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.NORMAL && btl_monsterteam.IsMonsterTeamEnable())
				{
					btl_ext_func.SetBaseMotionAll(scene, MTN.NO_INT);
					btl_monsterteam.DeleteMonsterTeam_Re_RegistPlayersInfo(btlChrMan);
				}
				if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.NORMAL && !btlMainInfo.btl_myteam && btl_monsterteam.IsMonsterTeamEnable())
				{
					preend_prog = 20;
					break;
				}
				else if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
				{
					preend_prog = 12;
					break;
				}
				preend_prog = 10;
				break;
			// Starts an outfit change for each party member with charadata bit 1. dress_chara ends
			// as the last one found, and 11 runs the change until it completes.
			case 10:
			{
				bool dress_change = false;
				for (int m = 0; m < 4; m++)
				{
					if ((btlChrMan.GetCharaDataBit(m) & 1) != 0)
					{
						btl_motion.InitDressChangeBase(m);
						dress_chara = m;
						dress_change = true;
					}
				}
				if (dress_change)
				{
					preend_prog = 11;
					break;
				}
				if (btlMainInfo.pre_win_camera)
				{
					btl_script2.ResetCameraScript(BytePtr.Null);
					btl_script2.btlCamera2.RunScript(1);
				}
				preend_prog = 12;
				break;
			}
			// While the changing character is inactive, the screen is captured and cross-faded
			// over 8 frames to hide the swap.
			case 11:
				if (btl_motion.LoopDressChangeBase(scene))
				{
					preend_prog = 10;
					btl_motion.InitDressChangeBase(-1);
				}
				else if (!scene.IsActive(SCNID.CHARA, dress_chara))
				{
					scene.CaptureCFadeScreen();
					scene.CrossFade(8, 1f);
				}
				break;
			// Waits for simple sequence 3 and the dead effects. It then locks message input for a
			// non-defeat result, stops and closes the battle BGM, restarts the background reader,
			// and on defeat starts the defeat jingle and camera.
			case 12:
				if (btl_motion.EzMosSearchSeq(3))
				{
					break;
				}
				if (dq_btleffect.IsDrawDeadEffect() != 0)
				{
					break;
				}
				if (end_inf.result != BTL_ROUND_RESULT.LOSE)
				{
					MessageWindowUtility.StartLockInput(1);
				}
				BtlMess.StepNext();
				if (end_inf.result != BTL_ROUND_RESULT.LOSE)
				{
					AfterBattle afterBattle = StateFlowBaseTemplate<AfterBattle, AfterBattleStatus>.Get();
					MessageWindowControl controller = MessageWindowManager.Instance.Controller;
					controller.AutoClose = true;
					afterBattle.CheckLastMessagePhase();
					if (afterBattle.GetLastMessagePhase() != 0)
					{
						controller.ForceDispSendPageCursor();
					}
				}
				if (end_inf.result == BTL_ROUND_RESULT.LOSE || end_inf.result == BTL_ROUND_RESULT.ESCAPE)
				{
					UICamera.LockInput("LoseOrEscape");
				}
				scene.StopBGM();
				if (scene.GetActiveBtlBgmNo() != 0 && !scene.IsBtlBgmLoadCancel())
				{
					scene.CloseStreamBGM(eSTRM_SYNC_MODE.STRM_SYNC_WAIT);
				}
				scene.SetActiveBGM(0);
				btlMainInfo.stack_read.Clear();
				file.BreakReadBG();
				file.StartReadBG();
				if (end_inf.result == BTL_ROUND_RESULT.LOSE)
				{
					BGM_INFO activeBgmInfo = scene.GetActiveBgmInfo();
					if (activeBgmInfo != null)
					{
						activeBgmInfo.NowFadeBgmVol = 0.55f;
					}
					scene.FadeOutBGM(6);
					dq_sound.OpenStreamingMe(57, flag: false);
					BtlWinLooseCameraBoot(scene);
				}
				// With a pre-win camera the effects are released now, and outside monster team
				// battles the living party is placed, armed and given the win motion here. The
				// later win motion is then skipped.
				if (btlMainInfo.pre_win_camera)
				{
					common_battle_exit_func(scene);
					btl_script2.btlCamera2.RunScript(scene, 32);
					btl_ext_func.SetPartyCharaStartPosition(scene, 0.8f, 0.6f);
					if (!btl_monsterteam.IsMonsterTeamEnable())
					{
						for (int n = 0; n < 4; n++)
						{
							BTL_CHARA_INFO charaInfoPtrScene7 = btlChrMan.GetCharaInfoPtrScene(n);
							CCharacter2 character2 = scene.GetCharacter(n);
							if (charaInfoPtrScene7 != null && !(character2 == null) && charaInfoPtrScene7.IsAlive())
							{
								scene.SetActive(SCNID.CHARA, n);
								character2.TexAnimeAllOff();
								character2.SetRotation(0f, charaInfoPtrScene7.pos_info.baserot, 0f);
								btl_pcinfo.btlPCInfo[n].ChangeWeapon(0);
							}
						}
						btl_ext_func.SetLightShamsheer(scene, enable: false);
						btl_playseqfunc.SetWinMotion(scene);
						btlMainInfo.win_motion_flg = false;
					}
					btlMainInfo.pre_win_camera = false;
				}
				menuutil.DqSetMenuKeyCtrlEnv();
				BuildMainCharaExtData(scene);
				preend_prog = 13;
				break;
			// A win resets the jingle state and queues the victory jingle for case 40.
			case 13:
				if (end_inf.result == BTL_ROUND_RESULT.WIN)
				{
					scene.InitSeMe();
					m_fVictryMeWait = 2.3333333f;
					victory_sound = 1;
				}
				btlMainInfo.progress = 40;
				break;
			// Fades out characters 160 to 165 and queues the outfit or skin file of every party
			// member that needs one, back to back in stack_read.
			case 20:
			{
				for (int l = 0; l < 6; l++)
				{
					btl_playseqfunc.SET_CHARA_FADE(scene, 160 + l, 1f, 0f, 10, is_force: true);
				}
				btlMainInfo.stack_read.Clear();
				file.StartReadBG();
				for (int pc = 0; pc < 4; pc++)
				{
					scene.ResetActive(SCNID.CHARA, pc);
					if ((btlChrMan.GetCharaDataBit(pc) & 1) != 0 || btl_pcinfo.btlPCInfo[pc].GetDelSkinFlag())
					{
						btl_pcinfo.btlPCInfo[pc].ChangeWeapon(1);
						int size = 0;
						FileBytePtr adr = (FileBytePtr)btlMainInfo.stack_read.GetAddress();
						string filename = string.Empty;
						string filepath = string.Empty;
						dq_mainchara.GetDressFileName(ref filepath, pc, dq_mainchara.CheckDressChange(pc));
						filename = btl_file.ConvCharacterFilePath(filepath);
						file.LoadFileBG(filename, ref adr, out size);
						btlMainInfo.stack_read.Alloc((size >> 4) + 1);
						btlMainInfo.stack_read.Align64();
					}
				}
				preend_prog++;
				break;
			}
			// Waits until the fade-in sequences and the file reads have finished, then removes the
			// monster team and deactivates the party.
			case 21:
				if (btl_playseq.btlPlaySeq.SearchSeq(BTL_PLAY_SEQ_ID.BPS_CHARA_FADE_IN) > 0 || dq_main.dqReadBGSync())
				{
					break;
				}
				btl_monsterteam.DeleteMonsterTeam(scene, btlChrMan);
				for (int k = 0; k < 4; k++)
				{
					scene.ResetActive(SCNID.CHARA, k);
				}
				preend_prog++;
				break;
			// Rebuilds each queued skin into the member's dress stack and reattaches equipment.
			// Members above 0 HP are then marked alive, and the party fades back in with the
			// standing motion before continuing at 12.
			case 22:
			{
				for (int i = 0; i < 4; i++)
				{
					if ((btlChrMan.GetCharaDataBit(i) & 1) != 0 || btl_pcinfo.btlPCInfo[i].GetDelSkinFlag())
					{
						CCharacter2 pc_chr = scene.GetCharacter(i);
						pc_chr.DeleteImage();
						btl_pcinfo.BtlPCAddPartsDelete(i);
						string filepath2 = string.Empty;
						dq_mainchara.GetDressFileName(ref filepath2, i, dq_mainchara.CheckDressChange(i));
						string fname = btl_file.ConvCharacterFilePath(filepath2);
						BG_READ_INFO readBGFile = file.GetReadBGFile(fname);
						if (readBGFile != null)
						{
							mgCStack dressStack = dq_mainchara.GetDressStack(i);
							dressStack.Clear();
							btl_cmn.sLoadInfo.Init();
							btl_cmn.sLoadInfo.pack = readBGFile.GetFileBytePtr();
							btl_cmn.sLoadInfo.info = mloop._chara_build_cfgname;
							btl_cmn.sLoadInfo.model_stack = dressStack;
							btl_cmn.sLoadInfo.motion_stack = dressStack;
							btl_cmn.sLoadInfo.ol_flag = true;
							pc_chr.LoadSkinFile(btl_cmn.sLoadInfo);
							dq_mainchara.AttachMainCharaEquipment(scene, i);
							btl_pcinfo.btlPCInfo[i].SetDelSkinFlag(flag: false);
						}
					}
				}
				for (int j = 0; j < 4; j++)
				{
					BTL_CHARA_INFO pc_inf = btlChrMan.GetCharaInfoPtrScene(j);
					if (pc_inf != null && pc_inf.sts_param.hp[1] > 0)
					{
						pc_inf.alive = true;
						btl_pcinfo.btlPCInfo[j].SetCoffinState(pc_inf.sts_param.hp[1]);
					}
				}
				for (int pc = 0; pc < 4; pc++)
				{
					BTL_CHARA_INFO charaInfoPtrScene8 = btlChrMan.GetCharaInfoPtrScene(pc);
					if (charaInfoPtrScene8 != null)
					{
						btl_playseqfunc.SET_CHARA_FADE(scene, pc, 0f, 1f, 10, is_force: false);
						scene.SetActive(SCNID.CHARA, pc);
						scene.SetCharaBlur(pc, enable: false);
						btl_ext_func.BattleChangeMotion(scene, pc, "立ち", MTN.NO_INT);
						btl_pcinfo.btlPCInfo[pc].ChangeWeapon(0);
					}
				}
				preend_prog = 12;
				break;
			}
			}
			break;
		}
		// Result screen. It starts the victory jingle, and once the jingle and reads are done, it
		// reloads sound and either starts the defeat sequence or the field map recovery. The BGM
		// then returns once the sounds are loaded and wait_time has passed the adjusted -48.
		case 40:
			if (victory_sound == 1 && wait_time <= GameDeltaFrame.TIMESPEED_ADJUSTRATE(27))
			{
				GUISound.PlayMeLimit(53, m_fVictryMeWait, false);
				victory_sound = 0;
			}
			if (!reload_snd)
			{
				btlmess_fast_input = mainPadCtrl.Btn(16);
				// Runs once, when reload_snd goes true: the reader must be idle, wait_time under
				// 3, no jingle queued and none playing.
				if (!dq_main.dqReadBGSync() && wait_time < 3 && victory_sound == 0 && !GUISound.IsPlayMe())
				{
					check_snd = 1;
					reload_snd = true;
					if (dq_ctrl_ext.IsRunEventBattle())
					{
						snd_mngr.sndInitPort(SND_PORT.ENEMY);
					}
					btlMainInfo.battle_result = end_inf.result;
					// Defeat stops the BGM, plays the streamed defeat jingle, unlocks input and
					// arms the 210-frame wait. Every other result starts restoring the field map
					// and sets reload_fld.
					if (btlMainInfo.battle_result == BTL_ROUND_RESULT.LOSE)
					{
						scene.StopBGM();
						dq_sound.PlayStreamingMe();
						UICamera.UnlockInput("LoseOrEscape");
						check_gameover_cnt = 210;
						zenmetsu = 1;
						check_snd = 2;
					}
					else
					{
						dq_fieldmap.RecoverFieldMapStart();
						btl_script2.btlCamera2.SetAutoReadCheck(enable: false);
						dq_main.ChangeReadStreamingTiming(scene, eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_BTLINOUT);
						reload_fld = true;
					}
					// Unless the party escaped, the simple motions are reset, and a win or draw
					// sets up the final camera or poses. A win in a normal monster team battle
					// first removes the team and brings the living party back at their start
					// positions.
					if (end_inf.result != BTL_ROUND_RESULT.ESCAPE)
					{
						btl_motion.EzMosInitAll();
					}
					btl_ext_func.TermBattleIdlingMotion();
					btlMainInfo.stack_read.Clear();
					if (end_inf.result != BTL_ROUND_RESULT.ESCAPE)
					{
						if (end_inf.result == BTL_ROUND_RESULT.LOSE && btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
						{
							btl_monsterteam.DeleteMonsterTeam(scene, btlChrMan);
						}
						if (end_inf.result == BTL_ROUND_RESULT.WIN && btlMainInfo.btl_mode == DQ_BATTLE_MODE.NORMAL && btl_monsterteam.IsMonsterTeamEnable())
						{
							btl_monsterteam.DeleteMonsterTeam(scene, btlChrMan);
							for (int pc = 0; pc < 4; pc++)
							{
								BTL_CHARA_INFO charaInfoPtrScene9 = btlChrMan.GetCharaInfoPtrScene(pc);
								if (charaInfoPtrScene9 != null && charaInfoPtrScene9.IsAlive())
								{
									scene.SetActive(SCNID.CHARA, pc);
									CCharacter2 character3 = scene.GetCharacter(pc);
									if (character3 != null)
									{
										btl_ext_func.BattleChangeMotion(scene, pc, "立ち", MTN.NO_INT);
										character3.TexAnimeAllOff();
										character3.SetRotation(0f, charaInfoPtrScene9.pos_info.baserot, 0f);
									}
								}
							}
							btl_ext_func.SetPartyCharaStartPosition(scene, 0.8f, 0.6f);
							btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: true);
							btl_ext_func.SetActivePlayerAll(scene, flag: true);
						}
						if (end_inf.result == BTL_ROUND_RESULT.WIN)
						{
							BtlWinLooseCameraBoot(scene);
						}
						else if (end_inf.result == BTL_ROUND_RESULT.HIKIWAKE)
						{
							for (int mid = 128; mid < 144; mid++)
							{
								btl_ext_func.SetBaseMotion(scene, mid, MTN.NO_INT);
							}
							for (int nid = 160; nid < 163; nid++)
							{
								btl_ext_func.SetBaseMotion(scene, nid, MTN.NO_INT);
							}
							btl_script2.btlCamera2.RunScript(scene, 22);
							btl_monsterteam.SaveMonsterTeamMemberInfoDirectAll(btlChrMan);
						}
					}
					if (dq_battle_cond.btlConditionMan.BattleLoadInMyParty())
					{
						btl_monsterteam.SaveMonsterTeamMemberInfoDirectAll(btlChrMan);
					}
					// Records whether the party leader changed during the battle, so its extra
					// motion pack can be reloaded from stack_read.
					CheckBattlePartyLine(scene, btlMainInfo.stack_read.GetAddress(), loadbg: true);
					if (end_inf.result == BTL_ROUND_RESULT.WIN)
					{
						if (btlMainInfo.win_motion_flg)
						{
							btl_playseqfunc.SetWinMotion(scene);
						}
						if (dq_main.SaveData.UserData.GetNowEquipNo(3, 0) == 28)
						{
							CCharacter2 character = scene.GetCharacter(17);
							if ((bool)character)
							{
								mgCFrame frame = character.GetFrame();
								if ((bool)frame)
								{
									mgCFrame head_frame = frame.SearchFrame("h");
									if ((bool)head_frame)
									{
										head_frame.SetDrawAttr(MGDRAW_ATTR.ATTR_SPEC);
									}
								}
							}
						}
					}
				}
			}
			// wait_time keeps running below 0 so the BGM check further down can compare it with a
			// negative threshold. The -10000 clamp keeps it from wrapping.
			wait_time--;
			if (wait_time < -10000)
			{
				wait_time = -10000;
			}
			check_gameover_cnt--;
			if (check_gameover_cnt < 0)
			{
				check_gameover_cnt = 0;
			}
			// The field BGM is resumed (or started, if the battle BGM load was cancelled) and the
			// result screen is told, which sets check_snd to 2.
			if (check_snd == 1 && !dq_sound.LoadSoundSync(force: false) && wait_time <= GameDeltaFrame.TIMESPEED_ADJUSTRATE(-48))
			{
				BtlMess.StepMesKinshiOff();
				dq_main.gChangeStrmTiming(0.25f);
				if (!scene.IsBtlBgmLoadCancel())
				{
					int bgmNo = scene.GetBgmNo();
					BattleDebug.Log("bgm_no:" + bgmNo + "\n");
					snd_strm.VolFadeIn(scene);
					scene.RePlayBGM();
					dqCScene.BGM_STATUS bgm_status = new dqCScene.BGM_STATUS();
					scene.GetActiveBgmStatus(bgm_status);
					if (bgm_status.BgmVolMode)
					{
						scene.FadeInBGM(15);
					}
				}
				else
				{
					scene.PlayBGM();
				}
				check_snd = 2;
				StateFlowBaseTemplate<AfterBattle, AfterBattleStatus>.Get().SetStartBGM(start_bgm_play: true);
			}
			if (check_snd == 2 && !reload_fld)
			{
				reload_fld = true;
			}
			break;
		// Event message state. Waits for message window 4 to be closed or missing and the confirm
		// input, then fades out over 30 frames, closes the voice stream and goes to 51. Page
		// advance is also handled here.
		case 50:
		{
			CMessage message = scene.GetMessage(4);
			bool can_close = false;
			if (!message)
			{
				can_close = true;
			}
			if ((bool)message)
			{
				if (message.State() == 3)
				{
					can_close = true;
				}
				if (message.State() == 5 && mloop.GamePad.Down(96))
				{
					message.GoNextPage();
				}
			}
			if (can_close && mloop.GamePad.Down(240))
			{
				scene.FadeOut(30, 0f, 0f, 0f);
				mloop.GetStrmManager().CloseStrm(eSTRMHDL_ID.STRM_HDL_ID_5);
				btlMainInfo.progress = 51;
			}
			break;
		}
		// After the fade and the reads finish, releases the battle effects, resumes the field BGM,
		// closes the message window and requests the battle exit.
		case 51:
			if (scene.FadeCheck() && !dq_main.dqReadBGSync())
			{
				common_battle_exit_func(scene);
				btl_strm.SyncBtlStream();
				scene.StopBGM();
				scene.SetActiveBGM(0);
				snd_strm.VolFadeIn(scene);
				scene.RePlayBGM();
				scene.FadeInBGM(20);
				scene.AutoChangeBGMVol();
				CMessage message2 = scene.GetMessage(4);
				if ((bool)message2)
				{
					message2.CloseMesWin();
				}
				btlMainInfo.battle_exit = true;
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: true);
			}
			break;
		// A defeated monster team hands control back with a placeholder command whose actor is 0,
		// then runs a fixed effect sequence. 71 waits for its turn to end and then ends the round.
		case 70:
			if (btlMainInfo.vis_com_obj != null)
			{
				btlMainInfo.vis_com_obj = new VIS_COMMAND_OBJ
				{
					act_scene_id = 0
				};
			}
			btl_playseqfunc.BPS_CTRL_START(10000, 0, ACTION_LIST_E.KAENGIRI_EFFECT_2);
			btlMainInfo.progress++;
			break;
		case 71:
			if (!btl_playseq.btlPlaySeq.IsExitTurn())
			{
				break;
			}
			btlMainInfo.cmd_turn_end = false;
			btlMainInfo.progress = 22;
			break;
		}
		// Exit check for progress 39 and 40, which runs once wait_time has reached 0. On defeat it
		// waits for the messages, fades out, waits for the game-over count, then queues the leader
		// motion load and exits. On other results it exits once the level-up flow, the sound
		// reload and the field map recovery are all done.
		switch (btlMainInfo.progress)
		{
		case 39:
		case 40:
			if (wait_time > 0)
			{
				break;
			}
			bool go_exit = false;
			if (btlMainInfo.battle_result == BTL_ROUND_RESULT.LOSE)
			{
				if (btlMainInfo.battle_exit)
				{
					break;
				}
				if (zenmetsu == 1)
				{
					if (BtlMess.CheckAllEnd())
					{
						scene.FadeOut(80, 0f, 0f, 0f);
						zenmetsu = 2;
					}
					BtlMess.KeyInput();
					if ((int)BtlMess.CheckEnd() != 0)
					{
						BtlMess.StepNext();
					}
				}
				else if (zenmetsu == 2 && check_gameover_cnt <= 0 && scene.FadeCheck())
				{
					dq_sound.CloseStreamingMe();
					dq_sound.SyncStreamingMe();
					Battle_ExtMot_LoadType = 1;
					BeginMainCharaExtLoad();
					go_exit = true;
				}
				else if (zenmetsu == 3)
				{
					BtlMessKeyWaitFrame--;
					if (mloop.GamePad.Down(0) && BtlMessKeyWaitFrame < 1)
					{
						zenmetsu = 10;
					}
				}
				else if (zenmetsu == 10)
				{
					go_exit = true;
				}
			}
			else
			{
				BattleGUIMain.Instance.LevelUpStart();
				if (BattleGUIMain.Instance.IsLevelUpFlowEnd() && check_snd == 2 && reload_fld && dq_fieldmap.CheckRecoverFieldMap())
				{
					go_exit = true;
				}
			}
			// An exit request in an event battle also starts a single 30-frame fade-out.
			// BattleLoopMain waits for that fade before ending the battle.
			if (go_exit)
			{
				btlMainInfo.battle_exit = true;
				if (dq_ctrl_ext.IsRunEventBattle() && !event_fade)
				{
					scene.FadeOut(30, 0f, 0f, 0f);
					event_fade = true;
				}
			}
			break;
		}
		if (btlmess_fast_input)
		{
			BtlMess.OkuriCursorSwitch(off: false);
		}
	}

	/// <summary>
	/// During command input in the Poruku event battle, a selected command switches to the event
	/// message (progress 50). Message 100 is shown from the loaded event text, the BGM drops to
	/// 0.55 and fades out, and the voice stream is played.
	/// </summary>
	public static void _EventBattleStep(dqCScene scene)
	{
		if (!dq_ctrl_ext.IsRunEventBattle() || dq_ctrl_ext.GetEventBattleMonsterGroupID() != EV_BTL.EV_BTL_PORUKU || !dq_menu.CmdEventInfo.btlcmd_select)
		{
			return;
		}
		btlMainInfo.progress = 50;
		btlMainInfo.event_mode = true;
		btlMainInfo.menu_off = true;
		CMessage message = scene.GetMessage(4);
		if ((bool)message)
		{
			message.SetVoiceStreamFlag(is_on: true);
			string mesFileBuff = message.GetMesFileBuff();
			int mesFileSize = message.GetMesFileSize();
			string buffMesIdPtr = CMessage.GetBuffMesIdPtr(mesFileBuff, mesFileSize, 100);
			message.SetMesMakePtr(buffMesIdPtr);
			string mesMakePtr = message.GetMesMakePtr();
			message.MakeMesWin2(mesMakePtr);
			BGM_INFO activeBgmInfo = scene.GetActiveBgmInfo();
			if (activeBgmInfo != null)
			{
				activeBgmInfo.NowFadeBgmVol = 0.55f;
			}
			scene.FadeOutBGM(30);
			btlMainInfo.stack_read.Clear();
			CStrmManager strmManager = mloop.GetStrmManager();
			strmManager.OpenStrm(eSTRMHDL_ID.STRM_HDL_ID_5, "02010060.mwv", loop: false);
			strmManager.PlayStrm(eSTRMHDL_ID.STRM_HDL_ID_5, 1f);
		}
	}

	/// <summary>
	/// Background load chain keyed by init_data_load. Each LOAD stage clears stack_read and queues
	/// reads into it, and the matching BUILD stage waits while dqReadBGSync reports a read in
	/// progress, then builds from the loaded files. The order is weapons, monsters, party extra
	/// motions, default motion info, common effects, battle effects, event text, and the status
	/// effect pictures.
	/// </summary>
	public static void BattleInitDataLoadThread(dqCScene scene)
	{
		mgCStack stack_read = btlMainInfo.stack_read;
		sBgInfo.Init();
		int size = 0;
		switch (btlMainInfo.init_data_load)
		{
		// Battle-load fights have no party weapons to load, so they go straight to the monsters.
		case INIT_BTLDATA.WEAPON_LOAD:
			stack_read.Clear();
			file.StartReadBG();
			if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.NORMAL)
			{
				for (int pi = 0; pi < user_param.CheckNowPartyExistNum(); pi++)
				{
					int partyCharaID = user_param.GetPartyCharaID(pi, 0);
					btl_pcinfo.btlPCInfo[partyCharaID].LoadBGWeapon(stack_read);
				}
				btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.WEAPON_BUILD);
			}
			else
			{
				btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.MONS_LOAD);
			}
			iOSMemoryLog("LoadBG-1 Weapon Load Start");
			break;
		case INIT_BTLDATA.WEAPON_BUILD:
		{
			if (dq_main.dqReadBGSync())
			{
				break;
			}
			for (int j = 0; j < user_param.CheckNowPartyExistNum(); j++)
			{
				int partyCharaID2 = user_param.GetPartyCharaID(j, 0);
				CBtlPCInfo pcInfo = btl_pcinfo.btlPCInfo[partyCharaID2];
				pcInfo.BuildWeapon(scene);
				// With a battle-in, weapons are shown in mode 1. Without one, they start hidden in
				// mode 0.
				if (btlMainInfo.btl_in)
				{
					pcInfo.SetWeaponDrawFlag(bDraw: true);
					pcInfo.ChangeWeapon(1);
				}
				else
				{
					pcInfo.SetWeaponDrawFlag(bDraw: false);
					pcInfo.ChangeWeapon(0);
				}
			}
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.MONS_LOAD);
			iOSMemoryLog("LoadBG-2 Weapon Load & Build End");
			break;
		}
		case INIT_BTLDATA.MONS_LOAD:
			buildMonster.btlBuildMonster.Load(btlChrMan, btlMainInfo.stack_monster);
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.MONS_BUILD);
			iOSMemoryLog("LoadBG-3 Monster Load Start");
			break;
		// Builds monsters a step at a time until IsDone, then places them, gives them sound, stand
		// motion and status visuals, registers wings, idle motions and status icons, attaches the
		// barrier to the rapuson boss model, and queues the party extra motion files.
		case INIT_BTLDATA.MONS_BUILD:
		{
			buildMonster.btlBuildMonster.Step(scene, btlMainInfo.stack_read);
			if (!buildMonster.btlBuildMonster.IsDone())
			{
				break;
			}
			iOSMemoryLog("LoadBG-4 Monster Load End");
			btl_putmons.btlPutMons.SetTileNo(Encount_TileNo);
			btl_putmons.btlPutMons.Put(scene);
			btlChrMan.UpdateGroupPoseInfo(ref btlMainInfo.field_trans, ref btlMainInfo.world_trans);
			for (int k = 0; k < 16; k++)
			{
				if (!scene.IsActive(SCNID.CHARA, k + 128))
				{
					continue;
				}
				CCharacter2 character = scene.GetCharacter(k + 128);
				if (character == null)
				{
					continue;
				}
				BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(k + 128);
				if (charaInfoPtrScene != null && charaInfoPtrScene.IsSide() == GROUP_ABSID.MONSTER)
				{
					character.SetExSoundID(btlMainInfo.BasicSndID);
					BTL_MOTION_PARAM btlMotionParam = btl_ext_func.GetBtlMotionParam(128 + k);
					if (btlMotionParam != null)
					{
						btl_ext_func.BattleChangeMotion(scene, 128 + k, BTL_MOT_NAME.STAND, MTN.NO_INT);
						btl_ext_func.SetRandomMotionStep(character);
					}
					btl_ext_func.CheckNowStatus(scene, charaInfoPtrScene.scene_id, charaInfoPtrScene.ai_params.status_flag, charaInfoPtrScene.ai_params.substatus[1]);
					btl_ext_func.SetBaseMotion(scene, charaInfoPtrScene.scene_id, MTN.NO_INT);
				}
			}
			btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.MONSTER, opposite: false);
			dq_btleffect.EnterCharaWingInfo(scene, btlChrMan.GetCharaInfoPtr(), btlChrMan.GetCharaInfoNum());
			btl_ext_func.SetInfoBattleIdlingMotion(scene);
			if (StatusInfoEffectMan != null)
			{
				BTL_CHARA_INFO[] charaInfoPtr = btlChrMan.GetCharaInfoPtr();
				for (int l = 0; l < 32; l++)
				{
					if (charaInfoPtr[l].IsEnable() && StatusInfoEffectMan.EnterEffectInfo(charaInfoPtr[l].scene_id) == 0)
					{
						StatusInfoEffectMan.SetDrawFlagScene(charaInfoPtr[l].scene_id, on: true);
					}
				}
			}
			btlMainInfo.camera_zoom = false;
			btlMainInfo.target_check_rot = 0f;
			CMapParts barrier = btl_ext_func.SearchBtlMapParts(scene, "barrier");
			if (barrier != null)
			{
				BTL_CHARA_INFO charaInfoPtrScene2 = btlChrMan.GetCharaInfoPtrScene(128);
				if (charaInfoPtrScene2 != null && (charaInfoPtrScene2.unit_id == 441 || charaInfoPtrScene2.unit_id == 442))
				{
					CCharacter2 boss_chr = null;
					mgCFrame boss_frame = null;
					boss_chr = scene.GetCharacter(charaInfoPtrScene2.scene_id);
					if (boss_chr != null)
					{
						boss_frame = boss_chr.GetFrame();
					}
					if (boss_frame != null)
					{
						barrier.SetReference(boss_frame);
						// The barrier is parented to the boss frame at a fixed offset and shown.
						// BattleLoopMain then toggles it through switchLapsoonBarrier.
						barrier.SetPosition(0f, -550f, -180f);
						barrier.Show(is_on: true);
					}
				}
				else
				{
					barrier.Show(is_on: false);
				}
			}
			iOSMemoryLog("LoadBG-5 Monster Build End");
			btlMainInfo.stack_read.Clear();
			file.StartReadBG();
			if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.NORMAL)
			{
				App.assetManager.PushGroup(AssetManager.Group.BattleIni);
				StartLoadBgPcExtMot(scene);
				App.assetManager.PopGroup();
			}
			else if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
			{
				btl_monsterteam.InitCallMonsterTeamInfo(dq_ctrl_ext.GetRunEventBtlInfo().val[0], dq_main.SaveData.MonsterTeam, dq_battle_data.btlMonsterTeamInfoEx, dq_battle_data.btlMonsterID);
				btl_monsterteam.LoadMonsterTeam(btlMainInfo.stack_read, dq_battle_data.btlMonsterID);
			}
			btlChrMan.ResetBasePosCmdAll(scene);
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.PCMOT_BUILD);
			break;
		}
		// Normal battles build the party's extra motions one member per call, in party order. The
		// read wait is checked only while buildCounter is 0, so later calls of this stage skip it.
		// Battle-load fights build and place the monster team instead.
		case INIT_BTLDATA.PCMOT_BUILD:
			if (btlMainInfo.buildCounter == 0)
			{
				if (dq_main.dqReadBGSync())
				{
					break;
				}
				iOSMemoryLog("LoadBG-6 ExMotion Load End");
			}
			if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.NORMAL)
			{
				if (btlMainInfo.buildCounter < user_param.CheckNowPartyExistNum())
				{
					BuildLoadBgPcExtMot(scene, dq_main.SaveData.UserData.GetPartyOrder(btlMainInfo.buildCounter));
					btlMainInfo.buildCounter++;
					break;
				}
			}
			else if (btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD)
			{
				btl_monsterteam.BuildMonsterTeam(scene, btlMainInfo.stack_extmotall, dq_battle_data.btlMonsterID);
				btl_monsterteam.BuildMonsterTeamUnitInfoEx(dq_battle_data.btlMonsterTeamInfoEx);
				btlChrMan.CharaSyncObjSeqAll(scene);
				btl_monsterteam.PutMT(scene);
				btl_monsterteam.SavePlayersInfoToMonsterTeamInfo(btlChrMan, is_save_hppcmc: true);
				btlChrMan.ResetAngleAll(scene);
				btlChrMan.SetCharaDrawSide(scene, GROUP_ABSID.PLAYER, opposite: false);
			}
			App.assetManager.RemoveAsset(AssetManager.Group.BattleIni);
			iOSMemoryLog("LoadBG-7 ExMotion Build End");
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.DEFMOT_LOAD);
			break;
		case INIT_BTLDATA.DEFMOT_LOAD:
			file.BreakReadBG();
			file.StartReadBG();
			stack_read.Clear();
			FileBytePtr adr3 = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG(btl_motinfo.GetDefMotInfoPackFilePath(), ref adr3, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.DEFMOT_BUILD);
			break;
		case INIT_BTLDATA.DEFMOT_BUILD:
			if (dq_main.dqReadBGSync())
			{
				break;
			}
			btl_motinfo.btlMotInfoMan.BuildDefMotInfo();
			iOSMemoryLog("LoadBG-8 def_motinfo_jp.pak Load End");
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.SPLMHO_LOAD);
			break;
		// Five effect files are queued back to back. Each one starts at the current stack address
		// and reserves its size in units plus one before aligning.
		case INIT_BTLDATA.SPLMHO_LOAD:
		{
			file.BreakReadBG();
			file.StartReadBG();
			stack_read.Clear();
			FileBytePtr adr2 = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG("effect/magic_enemy.chr", ref adr2, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			FileBytePtr adr = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG("effect/eff_mahokan.chr", ref adr, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			FileBytePtr adr4 = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG("effect/ts_btstatus.chr", ref adr4, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			FileBytePtr adr5 = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG("effect/ts_super.chr", ref adr5, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			FileBytePtr adr6 = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG("effect/ts_hit.chr", ref adr6, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.SPLMHO_BUILD);
			break;
		}
		case INIT_BTLDATA.SPLMHO_BUILD:
			if (btlMainInfo.buildCounter == 0)
			{
				if (dq_main.dqReadBGSync())
				{
					break;
				}
				iOSMemoryLog("LoadBG-9 CommonEffect Load End");
			}
			if (!BuildEffectInPreBattle(scene))
			{
				break;
			}
			iOSMemoryLog("LoadBG-10 CommonEffect Build End");
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.BTLEFF_LOAD);
			break;
		case INIT_BTLDATA.BTLEFF_LOAD:
		{
			file.BreakReadBG();
			file.StartReadBG();
			stack_read.Clear();
			FileBytePtr adr = (FileBytePtr)stack_read.GetAddress();
			file.LoadFileBG("chara/btleff2.chr", ref adr, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.BTLEFF_BUILD);
			break;
		}
		case INIT_BTLDATA.BTLEFF_BUILD:
			if (btlMainInfo.buildCounter == 0)
			{
				if (dq_main.dqReadBGSync())
				{
					break;
				}
				iOSMemoryLog("LoadBG-11 BattleEffect Load End");
			}
			if (!BuildBattleEffectInPreBattle(scene))
			{
				break;
			}
			iOSMemoryLog("LoadBG-12 BattleEffect Build End");
			dq_menuwin.SetChrStatusWindow();
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.E201_B_MSG_LOAD);
			break;
		// Event text is loaded for an event battle or when the group is Poruku. Any other battle
		// goes straight to the effect wait.
		case INIT_BTLDATA.E201_B_MSG_LOAD:
		{
			if (!dq_ctrl_ext.IsRunEventBattle() && dq_ctrl_ext.GetEventBattleMonsterGroupID() != EV_BTL.EV_BTL_PORUKU)
			{
				btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.EFFECT_BUILD_WAIT);
				break;
			}
			file.BreakReadBG();
			file.StartReadBG();
			stack_read.Clear();
			FileBytePtr adr2 = (FileBytePtr)stack_read.GetAddress();
			lang_func.ConvertLanguageFilePath("event/text/event_text.pac", out var filename);
			file.LoadFileBG(filename, ref adr2, out size);
			stack_read.Alloc((size >> 4) + 1);
			stack_read.Align64();
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.E201_B_MSG_BUILD);
			break;
		}
		// Copies the e201_b.txt entry out of the event text pack into its own array and gives it
		// to message window 4, so stack_read can be cleared right after.
		case INIT_BTLDATA.E201_B_MSG_BUILD:
		{
			if (dq_main.dqReadBGSync())
			{
				break;
			}
			iOSMemoryLog("LoadBG-13 BattleEventText Load End");
			lang_func.ConvertLanguageFilePath("event/text/event_text.pac", out var filename2);
			BG_READ_INFO readBGFile = file.GetReadBGFile(filename2);
			FileBytePtr packFile = file.GetPackFile(readBGFile.GetFileBytePtr(), "e201_b.txt", out var size2);
			BytePtr bytePtr = new BytePtr(new byte[size2]);
			CMessage message = scene.GetMessage(4);
			if ((bool)packFile && (bool)bytePtr)
			{
				Conversion.memcpy(bytePtr, packFile, size2);
			}
			if ((bool)bytePtr && (bool)message)
			{
				message.SetMesFileBuff(bytePtr.bytes, size2);
			}
			stack_read.Clear();
			btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.EFFECT_BUILD_WAIT);
			break;
		}
		// The chain reaches END once the status effect pictures are ready.
		case INIT_BTLDATA.EFFECT_BUILD_WAIT:
			if (StatusInfoEffectMan.WaitPicture())
			{
				StatusInfoEffectMan.SetPicture();
				dq_main.ChangeReadStreamingTiming(scene, eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_MODE_DEF);
				dq_main.SetCheckReadTimingFlag(is_on: true);
				iOSMemoryLog("LoadBG-14 StatusEffect Load & Build End");
				btlMainInfo.SetTask_InitDataLoad(INIT_BTLDATA.END);
			}
			break;
		}
	}

	/// <summary>
	/// With the counter at 0, it builds the spell, reflect, bad status, aura and hit effects in one
	/// call and returns true. With any other counter value, it only advances the counter and
	/// returns false.
	/// </summary>
	private static bool BuildEffectInPreBattle(dqCScene scene)
	{
		switch (btlMainInfo.buildCounter)
		{
		case 0:
			btl_ext_func.BuildMonsterSpellEffect(scene);
			btl_ext_func.BuildEffMahokanta(scene);
			btl_ext_func.BuildEffBadstatus(scene);
			btl_ext_func.BuildEffShtAura(scene);
			btl_ext_func.BuildHitEffect(scene);
			return true;
		default:
			btlMainInfo.buildCounter++;
			return false;
		}
	}

	/// <summary>
	/// Builds the battle effects from btleff2.chr over several calls, one step per call at counter
	/// values 0 to 3. It returns false after each step and true on the fifth call, so the caller
	/// moves on only when all steps are done.
	/// </summary>
	private static bool BuildBattleEffectInPreBattle(dqCScene scene)
	{
		BG_READ_INFO readBGFile = file.GetReadBGFile("chara/btleff2.chr");
		FileBytePtr fileBytePtr = readBGFile.GetFileBytePtr();
		mgCStack stack_monster = btlMainInfo.stack_monster;
		switch (btlMainInfo.buildCounter)
		{
		case 0:
			if (StatusInfoEffectMan != null)
			{
				for (int pc = 0; pc < 4; pc++)
				{
					BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(pc);
					if (charaInfoPtrScene != null)
					{
						StatusInfoEffectMan.SetStatusEffectScene(pc, charaInfoPtrScene.GetState());
					}
				}
			}
			btl_ext_func.CheckNowStatusAll(scene);
			break;
		case 1:
			dq_btleffect.BattleSpellBuild(stack_monster, 384, fileBytePtr);
			dq_btleffect.BattleSpellEffectSetFlag(scene, set: false);
			break;
		case 2:
			btl_ext_func.SetBtlHitTexture(fileBytePtr);
			dq_btleffect.BuildDeadHitEffect(fileBytePtr, stack_monster, 387);
			break;
		case 3:
		{
			// The dead-effect source is built only if some enabled monster has action parameters.
			bool bSrcDeadMotion = false;
			BTL_CHARA_INFO[] charaInfoPtr = btlChrMan.GetCharaInfoPtr();
			for (int i = 0; i < 32; i++)
			{
				if (charaInfoPtr[i].IsEnable() && charaInfoPtr[i].IsSide() == GROUP_ABSID.MONSTER && charaInfoPtr[i].act_param != null)
				{
					bSrcDeadMotion = true;
				}
			}
			if (bSrcDeadMotion)
			{
				dq_btleffect.BuildDeadEffectSrc(fileBytePtr, stack_monster, 385);
			}
			dq_btleffect.BuildDeadEffect(stack_monster);
			break;
		}
		default:
			return true;
		}
		btlMainInfo.buildCounter++;
		return false;
	}

	/// <summary>
	/// Queues each party member's extra battle motion file and then bt_com.chr into stack_read,
	/// back to back. BuildLoadBgPcExtMot later finds them by file name.
	/// </summary>
	public static void StartLoadBgPcExtMot(dqCScene scene)
	{
		string filename = string.Empty;
		int size;
		for (int i = 0; i < user_param.CheckNowPartyExistNum(); i++)
		{
			int partyOrder = dq_main.SaveData.UserData.GetPartyOrder(i);
			dq_mainchara.GetBattleExtMotionFile(partyOrder, out filename);
			FileBytePtr adr = (FileBytePtr)btlMainInfo.stack_read.GetAddress();
			file.LoadFileBG(filename, ref adr, out size);
			btlMainInfo.stack_read.Alloc((size >> 4) + 1);
			btlMainInfo.stack_read.Align64();
		}
		FileBytePtr adr2 = (FileBytePtr)btlMainInfo.stack_read.GetAddress();
		file.LoadFileBG("chara/bt_com.chr", ref adr2, out size);
		btlMainInfo.stack_read.Alloc((size >> 4) + 1);
		btlMainInfo.stack_read.Align64();
	}

	/// <summary>
	/// Rebuilds all party members' extra motions at once. It clears every stack and removes the old
	/// battle motion data first, then builds each member's motion pack, blade and common motions
	/// from the files read by StartLoadBgPcExtMot.
	/// </summary>
	public static void BuildLoadBgPcExtMot(dqCScene scene)
	{
		string filename = string.Empty;
		CUserData userData = dq_main.SaveData.UserData;
		btlMainInfo.stack_extmotcom.Clear();
		for (int i = 0; i < user_param.CheckNowPartyExistNum(); i++)
		{
			int partyOrder = userData.GetPartyOrder(i);
			btlMainInfo.stack_extmot[partyOrder].Clear();
			CCharacter2 character = scene.GetCharacter(partyOrder);
			if (!(character == null))
			{
				dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTLBASE);
				dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTL_CMN);
			}
		}
		BG_READ_INFO readBGFile = file.GetReadBGFile("chara/bt_com.chr");
		for (int j = 0; j < user_param.CheckNowPartyExistNum(); j++)
		{
			int partyOrder2 = userData.GetPartyOrder(j);
			dq_mainchara.GetBattleExtMotionFile(partyOrder2, out filename);
			BuildExtMotionBG(scene, btlMainInfo.stack_extmot[partyOrder2], partyOrder2, filename, del_mot_info: true, texanm_rebuild: true);
			BG_READ_INFO readBGFile2 = file.GetReadBGFile(filename);
			if (readBGFile2 != null)
			{
				BuildBlade(scene, readBGFile2.GetFileBytePtr(), partyOrder2);
			}
			if ((bool)readBGFile && partyOrder2 >= 0 && partyOrder2 < 4)
			{
				FileBytePtr packFile = file.GetPackFile(readBGFile.GetFileBytePtr(), btl_file.CXXX_BTCOM_CHR[partyOrder2]);
				if ((bool)packFile)
				{
					BuildExtMotion(scene, btlMainInfo.stack_extmotcom, partyOrder2, packFile, del_mot_info: false);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds ext motions for a single character. The shared common stack is cleared only for the
	/// first party member, so members built after it add their common motions to it.
	/// </summary>
	public static void BuildLoadBgPcExtMot(dqCScene scene, int cid)
	{
		string filename = string.Empty;
		if (cid == dq_main.SaveData.UserData.GetPartyOrder(0))
		{
			btlMainInfo.stack_extmotcom.Clear();
		}
		btlMainInfo.stack_extmot[cid].Clear();
		CCharacter2 character = scene.GetCharacter(cid);
		if (character != null)
		{
			dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTLBASE);
			dq_mainchara.DeleteExtCharaData(character, DEF_DQ_MOTID.DQ_MOTID_BTL_CMN);
			BG_READ_INFO readBGFile = file.GetReadBGFile("chara/bt_com.chr");
			dq_mainchara.GetBattleExtMotionFile(cid, out filename);
			BuildExtMotionBG(scene, btlMainInfo.stack_extmot[cid], cid, filename, del_mot_info: true, texanm_rebuild: true);
			BG_READ_INFO readBGFile2 = file.GetReadBGFile(filename);
			if (readBGFile2 != null)
			{
				BuildBlade(scene, readBGFile2.GetFileBytePtr(), cid);
			}
			if ((bool)readBGFile && cid >= 0 && cid < 4)
			{
				FileBytePtr packFile = file.GetPackFile(readBGFile.GetFileBytePtr(), btl_file.CXXX_BTCOM_CHR[cid]);
				if ((bool)packFile)
				{
					BuildExtMotion(scene, btlMainInfo.stack_extmotcom, cid, packFile, del_mot_info: false);
				}
			}
		}
	}

	/// <summary>
	/// Runs camera script 13 without message stepping, resets base positions and turns off the
	/// party's texture animations for the win or defeat shot.
	/// </summary>
	public static void BtlWinLooseCameraBoot(dqCScene scene)
	{
		btl_script2.btlCamera2.mess_step_flg = false;
		btl_script2.btlCamera2.RunScript(scene, 13);
		btlChrMan.ResetBasePosCmdAll(scene);
		for (int i = 0; i < 4; i++)
		{
			CCharacter2 character = scene.GetCharacter(i);
			if (!(character == null))
			{
				character.TexAnimeAllOff();
			}
		}
	}

	/// <summary>
	/// Sets the number of wait units before BattleLoopMain polls the background reader again.
	/// </summary>
	public static void SetBattleReadBGWaitCount(int count)
	{
		BtlReadBGWaitCount = count;
	}

	/// <summary>
	/// Loads a motion pack into a character, using the given stack for models and motions. It then
	/// registers the pack's motinfo.bin under the character's unit id. Returns false for a null
	/// pack or a missing character, otherwise true, even without motion info.
	/// </summary>
	public static bool BuildExtMotion(dqCScene scene, mgCStack stack, int scene_id, FileBytePtr pack, bool del_mot_info = true, bool texanm_rebuild = false)
	{
		if (pack.isNull)
		{
			return false;
		}
		CCharacter2 character = scene.GetCharacter(scene_id);
		if (character == null)
		{
			return false;
		}
		bool is_pc = scene_id < 4;
		btl_cmn.sLoadInfo.Init();
		btl_cmn.sLoadInfo.pack = pack;
		btl_cmn.sLoadInfo.pack.filepath = pack.filepath;
		btl_cmn.sLoadInfo.info = mloop._chara_build_cfgname;
		btl_cmn.sLoadInfo.model_stack = stack;
		btl_cmn.sLoadInfo.motion_stack = stack;
		btl_cmn.sLoadInfo.ol_flag = true;
		character.LoadChrFile(btl_cmn.sLoadInfo);
		BTL_CHARA_INFO charaInfoPtrScene = btlChrMan.GetCharaInfoPtrScene(scene_id);
		if (charaInfoPtrScene != null)
		{
			int unit_id = charaInfoPtrScene.unit_id;
			FileBytePtr packFile = file.GetPackFile(pack, "motinfo.bin", out var size);
			if (is_pc && btl_motinfo.btlMotInfoMan != null && del_mot_info)
			{
				// Party slots own ten motion info ids each, starting at 10*(slot+1). Slot 2, for
				// example, clears ids 30 to 39 before the new info is set.
				int top_id = 10 * (scene_id + 1);
				for (int i = 0; i < 10; i++)
				{
					btl_motinfo.btlMotInfoMan.Delete(top_id + i);
				}
			}
			if (btl_motinfo.btlMotInfoMan != null && !packFile.isNull)
			{
				unit_id = btl_ext_func.CheckPCUnitID(unit_id);
				btl_motinfo.btlMotInfoMan.Set(unit_id, packFile, size);
			}
		}
		return true;
	}

	/// <summary>
	/// Builds from a file already read by the background reader. Returns false if that file has not
	/// been read.
	/// </summary>
	public static bool BuildExtMotionBG(dqCScene scene, mgCStack stack, int scene_id, string filename, bool del_mot_info = true, bool texanm_rebuild = false)
	{
		FileBytePtr adr = (FileBytePtr)BytePtr.Null;
		BG_READ_INFO readBGFile = file.GetReadBGFile(filename);
		if (readBGFile == null)
		{
			return false;
		}
		adr = readBGFile.GetFileBytePtr();
		return BuildExtMotion(scene, stack, scene_id, adr, del_mot_info, texanm_rebuild);
	}

	/// <summary>
	/// Replaces a party member's blade model at scene id 185 + slot. The old texture block and
	/// character are removed before any check, so a failed build leaves no blade. The new blade is
	/// loaded into the member's blade stack, left inactive, and parented to the body frame.
	/// </summary>
	public static bool BuildBlade(dqCScene scene, FileBytePtr pack_buff, int scene_id)
	{
		if (scene_id < 0 || 4 <= scene_id)
		{
			return false;
		}
		mgCTextureManager texman = mglib.mgGetTextureManager();
		texman.DeleteBlock(391 + scene_id);
		scene.DeleteChara(185 + scene_id);
		if (pack_buff.isNull)
		{
			return false;
		}
		if (scene == null)
		{
			return false;
		}
		CCharacter2 character = scene.GetCharacter(scene_id);
		if (character == null)
		{
			return false;
		}
		mgCFrame frame = character.GetFrame();
		if (frame == null)
		{
			return false;
		}
		FileBytePtr packFile = file.GetPackFile(pack_buff, "blade.chr", out var _);
		if (packFile.isNull)
		{
			return false;
		}
		// The blade's file path is rebuilt from the directory of the blade entry plus "kiseki_"
		// and the pack's file name. A directory "a/b" with pack "c.chr" gives "a/b/kiseki_c.chr".
		string directoryName = Path.GetDirectoryName(packFile.filepath);
		string fileName = Path.GetFileName(pack_buff.filepath);
		string filepath = directoryName + "/kiseki_" + fileName;
		packFile.filepath = filepath;
		CBtlPCInfo pcInfo = btl_pcinfo.btlPCInfo[scene_id];
		pcInfo.b_stack.Clear();
		// Texture names get the "blade" suffix only while the blade loads, and the suffix is
		// cleared right after.
		texman.TextureNameCat("blade");
		scene.LoadChara(185 + scene_id, packFile, mloop._chara_build_cfgname, pcInfo.b_stack);
		scene.ResetActive(SCNID.CHARA, 185 + scene_id);
		texman.TextureNameCat();
		CCharacter2 blade_chr = scene.GetCharacter(185 + scene_id);
		mgCFrame blade_frame = blade_chr.GetFrame();
		if (blade_frame == null)
		{
			return false;
		}
		blade_frame.SetReference(frame, null);
		return true;
	}

	public static void ResetDrawTarget()
	{
		blink_cursor = 0f;
	}

	/// <summary>
	/// Advances blink_cursor by π/16 per call, wrapping at π, while any of the 16 monster target
	/// flags is set.
	/// </summary>
	public static void DrawTargetCursor(dqCScene scene)
	{
		CFollowCamera camera = (CFollowCamera)scene.GetActiveCamera();
		if (!camera)
		{
			return;
		}
		int target_num = 0;
		for (int i = 0; i < 16; i++)
		{
			if (dq_menu_sub.DQBattle_TargetFlag[i])
			{
				target_num++;
			}
		}
		if (target_num >= 1)
		{
			blink_cursor += 0.19634955f;
			if (blink_cursor > 3.14159274f)
			{
				blink_cursor -= 3.14159274f;
			}
		}
	}

	/// <summary>
	/// Returns the number of living monsters that have a point light entry and a scene character,
	/// and sets get_pos to a light position for them, or 0 with a zero position. dst_info is the
	/// entry of the last such monster.
	/// </summary>
	public static int GetEnemyStayLightPosition(dqCScene scene, out Vector3 get_pos, out DQ_CHARA_POINT_LIGHT_INFO dst_info)
	{
		get_pos = Vector3.zero;
		dst_info = new DQ_CHARA_POINT_LIGHT_INFO();
		if (!scene)
		{
			return 0;
		}
		int count = 0;
		Vector3[] positions = new Vector3[32];
		float height_sum = 0f;
		BTL_CHARA_INFO[] charaInfoPtr = btlChrMan.GetCharaInfoPtr();
		for (int i = 0; i < 32; i++)
		{
			BTL_CHARA_INFO inf = charaInfoPtr[i];
			if (inf.unit_id >= 0 && inf.base_motion_type != BTLBASE_MOT_TYPE.BTLBASE_MOT_DEAD && inf.IsSide() == GROUP_ABSID.MONSTER)
			{
				DQ_CHARA_POINT_LIGHT_INFO light_info = dq_btleffect.SearchBtlCharaPLightInfo(inf.unit_id);
				if (!light_info.isNull())
				{
					CCharacter2 character = scene.GetCharacter(inf.scene_id);
					if (!character)
					{
						continue;
					}
					positions[count] = character.GetPosition();
					height_sum += character.GetHeight();
					dst_info = light_info;
					count++;
				}
			}
		}
		if (count < 1)
		{
			return 0;
		}
		for (int j = 0; j < count; j++)
		{
			mg_calc.mgVu0AddVector(out get_pos, get_pos, positions[j]);
		}
		// The light is the mean position pulled 3% toward the origin, raised to twice the mean
		// height. For monsters at x = 10 and x = 20 with heights 2 and 4, it sits at x = 14.55, y
		// = 6.
		get_pos /= (float)count;
		mg_calc.mgVu0ScaleVector(out get_pos, get_pos, 0.97f);
		get_pos.y = height_sum * 2f / (float)count;
		return count;
	}

	/// <summary>
	/// Resets the leader motion reload, then records one if the living party top differs from the
	/// controlled character. In that case, both characters' extra motions are deleted and phase 1
	/// is set. Returns false only for a missing scene or a control id above 4.
	/// </summary>
	public static bool CheckBattlePartyLine(dqCScene scene, BytePtr read_adr, bool loadbg)
	{
		Battle_ExtMot_ReadAdr = (FileBytePtr)BytePtr.Null;
		Battle_ExtMot_LoadPhase = 2;
		Battle_ExtMot_LoadType = 0;
		Battle_NewPartyTop = -1;
		if (!scene)
		{
			return false;
		}
		if (4 < btlMainInfo.control_id)
		{
			return false;
		}
		int controlCharaID = scene.GetControlCharaID();
		int new_top = controlCharaID;
		if ((bool)dq_main.SaveData.UserData)
		{
			new_top = user_param.GetPartyLiveTop();
		}
		if (new_top != controlCharaID)
		{
			Battle_NewPartyTop = (sbyte)new_top;
			dq_mainchara.DeleteControlCharaExtMot(scene.GetCharacter(controlCharaID));
			dq_mainchara.DeleteControlCharaExtMot(scene.GetCharacter(new_top));
			Battle_ExtMot_ReadAdr = (FileBytePtr)read_adr;
			Battle_ExtMot_LoadType = (short)(loadbg ? 1 : 0);
			Battle_ExtMot_LoadPhase = 1;
		}
		return true;
	}

	/// <summary>
	/// Issues the background read recorded by CheckBattlePartyLine into the saved address and marks
	/// phase 2. It does nothing and returns false unless phase 1 is pending.
	/// </summary>
	public static bool BeginMainCharaExtLoad()
	{
		if (Battle_ExtMot_LoadPhase == 1)
		{
			file.StartReadBG();
			int size = 0;
			string filename;
			dq_mainchara.GetControlCharaExtPackFile(Battle_NewPartyTop, out filename);
			Debug.Assert(Battle_ExtMot_LoadType != 0);
			file.LoadFileBG(filename, ref Battle_ExtMot_ReadAdr, out size);
			Battle_ExtMot_LoadPhase = 2;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the leader's pack once the read was issued and makes that character the controlled
	/// one. The address and party top are cleared in every case, so a second call does nothing.
	/// </summary>
	public static bool BuildMainCharaExtData(dqCScene scene)
	{
		bool result = false;
		if (Battle_ExtMot_LoadPhase == 2 && !Battle_ExtMot_ReadAdr.isNull)
		{
			dq_mainchara.BuildControlCharaPack(scene, Battle_ExtMot_ReadAdr, Battle_NewPartyTop);
			scene.ChangeChara(Battle_NewPartyTop);
			result = true;
		}
		Battle_ExtMot_ReadAdr = (FileBytePtr)BytePtr.Null;
		Battle_NewPartyTop = -1;
		return result;
	}

	/// <summary>
	/// Finds the first queued action with a non-negative actor and action id and copies up to
	/// list_num of its target scene ids into list. Returns the count, or 0 when there is no such
	/// action or no current command.
	/// </summary>
	public static int GetNextTargetList(ref int[] list, int list_num)
	{
		VIS_COMMAND_OBJ next_com = null;
		int idx = 0;
		while (true)
		{
			VIS_COMMAND_OBJ currentVisCOMMAND = btl_playdata.DQActionTable.GetCurrentVisCOMMAND(idx);
			if (!currentVisCOMMAND)
			{
				break;
			}
			if (currentVisCOMMAND.act_scene_id < 0)
			{
				idx++;
				continue;
			}
			if ((int)currentVisCOMMAND.action_tagid < 0)
			{
				idx++;
				continue;
			}
			next_com = currentVisCOMMAND;
			break;
		}
		if (!next_com || !btlMainInfo.vis_com_obj)
		{
			return 0;
		}
		int count = 0;
		for (int i = 0; i < next_com.target_idnum && i < list_num; i++)
		{
			if (next_com.act_scene_id < 0)
			{
				break;
			}
			list[count++] = next_com.target_info[i].target_scene_id;
		}
		return count;
	}

	public static void LoadBtlCameraScript(BytePtr read_buff)
	{
	}

	/// <summary>
	/// Resets the encounter data, then loads encounters, the battle script and player AI from one
	/// data buffer. With a null buffer only the reset happens, and the debug encounter settings are
	/// kept.
	/// </summary>
	public static void LoadBattleDataFile(FileBytePtr read_buff)
	{
		EncountMonsters.Initialize();
		if (!read_buff)
		{
			return;
		}
		Debug_Encount_TileNo = -1;
		dbg_encount_list.Init();
		dbg_battle_first_attack = FIRST_ATTACK.NONE;
		EncountMonsters.initEncountStep();
		EncountMonsters.Load(read_buff);
		btl_script2.SecureMemoryBtlScript2();
		btl_script2.LoadBtlScriptFile2(read_buff);
		playerai_data.LoadAIFile(read_buff, null);
	}

	/// <summary>
	/// Forces the next encounter: tile_no is recorded, and enc_info is copied in, or a fresh list
	/// is created when it is null.
	/// </summary>
	public static void SetOrderEncount(int tile_no, ENCOUNT_MONSTER_LIST enc_info)
	{
		Debug_Encount_TileNo = tile_no;
		if (enc_info != null)
		{
			Conversion.memcpy(dbg_encount_list, enc_info);
		}
		else
		{
			dbg_encount_list = new ENCOUNT_MONSTER_LIST();
		}
	}

	/// <summary>
	/// Rolls the encounter for a tile at the given time band and starts the AI. A first attack
	/// already set in btl_cmn wins over the rolled one, and first_attack is true only for a player
	/// first attack.
	/// </summary>
	public static void SetEncountInfo(int tile_no, float time)
	{
		CEncountMonsters.TIMESLOT time_slot = EncountMonsters.EncountTimeBand(time);
		Encount_TileNo = tile_no;
		EncountMonsters.@set(tile_no, time_slot);
		EncountMonsters.executeEncountProcess();
		FIRST_ATTACK first = btl_cmn.GetFirstAttack();
		if (first == FIRST_ATTACK.NONE)
		{
			first = EncountMonsters.checkFirstAttack();
		}
		first_attack = first == FIRST_ATTACK.PLAYER;
		monsterAI.beginBattle(first, EncountMonsters.GetEncLevel());
		btl_cmn.PostEncount();
	}

	/// <summary>
	/// Turns special monster parameter codes into party values. -1 to -4 give the max HP of
	/// characters 0 to 3, -5 to -8 their max MP, and -9 the level of character 0 plus 111. Any
	/// other value is returned unchanged.
	/// </summary>
	public static int AdjustMonsterParam(int param)
	{
		ActionE action = ActionE.no_action;
		int result = 0;
		int chara_id = 0;
		int add = 0;
		switch (param)
		{
		case -1:
			action = ActionE.copy_hp;
			chara_id = 0;
			break;
		case -2:
			action = ActionE.copy_hp;
			chara_id = 1;
			break;
		case -3:
			action = ActionE.copy_hp;
			chara_id = 2;
			break;
		case -4:
			action = ActionE.copy_hp;
			chara_id = 3;
			break;
		case -5:
			action = ActionE.copy_mp;
			chara_id = 0;
			break;
		case -6:
			action = ActionE.copy_mp;
			chara_id = 1;
			break;
		case -7:
			action = ActionE.copy_mp;
			chara_id = 2;
			break;
		case -8:
			action = ActionE.copy_mp;
			chara_id = 3;
			break;
		case -9:
			action = ActionE.copy_level;
			chara_id = 0;
			add = 110;
			break;
		default:
			action = ActionE.no_action;
			break;
		}
		if (action == ActionE.no_action)
		{
			result = param;
		}
		else
		{
			DQ_PERSON_STATUS_PARAM unitParamCharaID = dq_main.SaveData.UserData.GetUnitParamCharaID(chara_id);
			switch (action)
			{
			case ActionE.copy_level:
				// The stored level is 0-based, so a value of 9 gives level 10 and, with -9, a
				// result of 9 + 1 + 110 = 120.
				result = unitParamCharaID.GetLevel() + 1 + add;
				break;
			case ActionE.copy_hp:
				result = unitParamCharaID.GetHpMax() + add;
				break;
			case ActionE.copy_mp:
				result = unitParamCharaID.GetMpMax() + add;
				break;
			case ActionE.copy_tikara:
				result = unitParamCharaID.GetCharaParam(0) + add;
				break;
			case ActionE.copy_agility:
				result = unitParamCharaID.GetCharaParam(1) + add;
				break;
			case ActionE.copy_stamina:
				result = unitParamCharaID.GetCharaParam(2) + add;
				break;
			case ActionE.copy_wizdom:
				result = unitParamCharaID.GetCharaParam(3) + add;
				break;
			case ActionE.copy_special:
				result = unitParamCharaID.GetCharaParam(4) + add;
				break;
			default:
				result = param;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Resets the save flags that count rounds for the listed special battles. Only the first stage
	/// of each pair is reset, so a B stage keeps counting from its A stage.
	/// </summary>
	public static void PrepareSpecialBattleRecordForBeginBattle()
	{
		EV_BTL eventBattleMonsterGroupID = dq_ctrl_ext.GetEventBattleMonsterGroupID();
		CDqSaveData saveData = dq_main.SaveData;
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_BOSS_RAPUSON_02)
		{
			saveData.SetShortFlag(39, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_1)
		{
			saveData.SetShortFlag(35, 0);
			saveData.SetShortFlag(36, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_2A)
		{
			saveData.SetShortFlag(37, 0);
			saveData.SetShortFlag(38, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_3A)
		{
			saveData.SetShortFlag(50, 0);
			saveData.SetShortFlag(44, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_4A)
		{
			saveData.SetShortFlag(51, 0);
			saveData.SetShortFlag(45, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_5A)
		{
			saveData.SetShortFlag(52, 0);
			saveData.SetShortFlag(46, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_6A)
		{
			saveData.SetShortFlag(53, 0);
			saveData.SetShortFlag(47, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_7A)
		{
			saveData.SetShortFlag(54, 0);
			saveData.SetShortFlag(48, 0);
			return;
		}
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8A)
		{
			saveData.SetShortFlag(55, 0);
			saveData.SetShortFlag(49, 0);
		}
	}

	/// <summary>
	/// Adds one to a special battle's round counter at every round start, including round 0. The A
	/// and B stages of each level share one counter.
	/// </summary>
	public static void UpdateSpecialBattleRecordForBeginRound()
	{
		EV_BTL eventBattleMonsterGroupID = dq_ctrl_ext.GetEventBattleMonsterGroupID();
		CDqSaveData saveData = dq_main.SaveData;
		if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_1)
		{
			saveData.AddShortFlag(35, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_2A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_2B)
		{
			saveData.AddShortFlag(37, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_3A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_3B)
		{
			saveData.AddShortFlag(50, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_4A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_4B)
		{
			saveData.AddShortFlag(51, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_5A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_5B)
		{
			saveData.AddShortFlag(52, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_6A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_6B)
		{
			saveData.AddShortFlag(53, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_7A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_7B)
		{
			saveData.AddShortFlag(54, 1);
		}
		else if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8A || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8B || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8C || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8D || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8E || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8F || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8G || eventBattleMonsterGroupID == EV_BTL.EV_BTL_URABOSS_RYUJINO_8H)
		{
			saveData.AddShortFlag(55, 1);
		}
	}

	public static void UpdateSpecialBattleRecordForWin()
	{
	}

	/// <summary>
	/// A defeat clears the round counters in the same way a new battle does.
	/// </summary>
	public static void UpdateSpecialBattleRecordForLose()
	{
		PrepareSpecialBattleRecordForBeginBattle();
	}

	/// <summary>
	/// Creates battle info for each monster of each encounter group. Group i gets GROUP_ID 2 + i,
	/// and a group stops at the first monster that cannot be created. Debug settings may add a
	/// status effect or set HP to 1.
	/// </summary>
	public static void AssignBattleMonster()
	{
		ENCOUNT_MONSTER_LIST list;
		if (0 < dbg_encount_list.groupCount)
		{
			list = dbg_encount_list;
			EncountMonsters.AdjustEncountMonstersInRange(list);
		}
		else
		{
			list = EncountMonsters.getMonsterList();
		}
		btlChrMan.initial_group_num = list.groupCount;
		for (int i = 0; i < list.groupCount; i++)
		{
			for (int j = 0; j < list.info[i].monsterCount; j++)
			{
				int monsterID = list.info[i].monsterID;
				GROUP_ID group_id = (GROUP_ID)(2 + i);
				int group_list_id = j;
				BTL_CHARA_INFO info = btlChrMan.MakeCharaInfoForMonster(monsterID, group_id, group_list_id);
				if (info == null)
				{
					break;
				}
				switch (BattleDebug.MonsterDefaultSTEFF)
				{
				case STATUS_EFF.POISON:
					monsterAI.statTurnOn(info, ACTION_LIST_E.NULL, ACTION_EFFECT_E.MOUDOKU, ACTION_SUBEFFECT_E.NULL, null);
					break;
				case STATUS_EFF.SLEEP:
					monsterAI.statTurnOn(info, ACTION_LIST_E.NULL, ACTION_EFFECT_E.NEMURI, ACTION_SUBEFFECT_E.NULL, null);
					break;
				case STATUS_EFF.PARALYZE:
					monsterAI.statTurnOn(info, ACTION_LIST_E.NULL, ACTION_EFFECT_E.MAHI, ACTION_SUBEFFECT_E.NULL, null);
					break;
				case STATUS_EFF.CONFUSE:
					monsterAI.statTurnOn(info, ACTION_LIST_E.NULL, ACTION_EFFECT_E.KONRAN, ACTION_SUBEFFECT_E.NULL, null);
					break;
				}
				if (DebugDefs.BATTLE_HP1_ENEMY)
				{
					info.sts_param.hp[1] = 1;
					info.sts_param.br_hp[1] = 1;
				}
			}
		}
	}

	/// <summary>
	/// True only for event battles of the three Argo boss groups and the Fats boss, where NPC unit
	/// 901 joins the fight.
	/// </summary>
	private static bool is_JoinTHEChagos()
	{
		if (dq_ctrl_ext.IsRunEventBattle())
		{
			EV_BTL eventBattleMonsterGroupID = dq_ctrl_ext.GetEventBattleMonsterGroupID();
			if (eventBattleMonsterGroupID == EV_BTL.EV_BTL_BOSS_ARGO || eventBattleMonsterGroupID == EV_BTL.EV_BTL_BOSS_ARGO_2 || eventBattleMonsterGroupID == EV_BTL.EV_BTL_BOSS_ARGO_3 || eventBattleMonsterGroupID == EV_BTL.EV_BTL_BOSS_FATS)
			{
				return true;
			}
		}
		return false;
	}

	public static void AssignBattleNPC()
	{
		if (is_JoinTHEChagos())
		{
			btlChrMan.MakeCharaInfoForMonster(901, GROUP_ID.NPC, 0);
		}
	}

	/// <summary>
	/// Clears the character manager and fills one hero entry per member in party order. Each entry
	/// gets unit id 1000 plus its party order, scene id equal to its party order, and zeroed tame,
	/// AI and escape values. It stops when no free entry is left.
	/// </summary>
	public static void InitBtlPartyParam(CDqSaveData sv, CBattleCharaMan bcm)
	{
		btlChrMan.Initialize();
		CUserData userData = sv.UserData;
		for (int i = 0; i < 4; i++)
		{
			int partyOrder = userData.GetPartyOrder(i);
			if (!userData.CheckCharaNowParty(partyOrder))
			{
				continue;
			}
			BTL_CHARA_INFO freeCharaInfo = btlChrMan.GetFreeCharaInfo();
			if (!freeCharaInfo)
			{
				break;
			}
			freeCharaInfo.unit_id = 1000 + partyOrder;
			freeCharaInfo.first_unit_id = freeCharaInfo.unit_id;
			freeCharaInfo.begin_unit_id = freeCharaInfo.unit_id;
			freeCharaInfo.scene_id = (short)partyOrder;
			freeCharaInfo.group_id = GROUP_ID.HEROES;
			freeCharaInfo.group_list_id = (short)i;
			freeCharaInfo.monster_sub_id = 0;
			freeCharaInfo.charadata_bit = 0;
			freeCharaInfo.act_param = dq_battle_data.btlActParam.GetBattleActionParam(partyOrder);
			freeCharaInfo.sts_param.tame_level = 0;
			freeCharaInfo.sts_param.tame_before = 0;
			freeCharaInfo.sts_param.tame_count = 0;
			freeCharaInfo.sts_param.tame_total = 0;
			freeCharaInfo.ai_params.Copy(dq_monster_ai.zeroAIParam);
			freeCharaInfo.escape = false;
			freeCharaInfo.kaishin_count = 0;
		}
	}

	/// <summary>
	/// Copies party values between the save data and battle info. Direction 0 fills battle levels,
	/// HP, MP, stats and state from the save, recalculates derived values, and sets alive and
	/// coffin state from HP. Direction 1 writes HP, MP and state back. Members not in the party, or
	/// without data, are skipped.
	/// </summary>
	public static void UpdateBtlPartyParam(CDqSaveData save_data, CBattleCharaMan btl_chr_man, int dir)
	{
		if (save_data == null)
		{
			return;
		}
		if (btl_chr_man == null)
		{
			return;
		}
		CUserData userData;
		if ((userData = save_data.UserData) == null)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			if (!userData.CheckCharaNowParty(i))
			{
				continue;
			}
			DQ_PERSON_STATUS_PARAM unitParamCharaID;
			if ((unitParamCharaID = userData.GetUnitParamCharaID(i)) == null)
			{
				continue;
			}
			BTL_CHARA_INFO charaInfoPtrScene;
			if ((charaInfoPtrScene = btl_chr_man.GetCharaInfoPtrScene(i)) == null)
			{
				continue;
			}
			BTL_STS_PARAM sts_param = charaInfoPtrScene.sts_param;
			if (dir == 0)
			{
				// The save level is 0-based, so 1 is added, as AdjustMonsterParam also does.
				sts_param.level = (short)(unitParamCharaID.GetLevel() + 1);
				sts_param.hp[0] = userData.GetHpMax(i);
				sts_param.hp[1] = userData.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW);
				sts_param.mp[0] = (short)userData.GetMpMax(i);
				sts_param.mp[1] = (short)userData.GetMp(i, GETUSER_PARAM.GETUSER_PARAM_NOW);
				int[] values = new int[7];
				userData.GetCharaParam(i, values);
				sts_param.tikara[0] = values[0];
				sts_param.tikara[1] = values[0];
				sts_param.agility[0] = (short)values[1];
				sts_param.agility[1] = (short)values[1];
				sts_param.luck[0] = (short)values[4];
				sts_param.luck[1] = (short)values[4];
				sts_param.stamina[0] = (short)values[2];
				sts_param.stamina[1] = (short)values[2];
				sts_param.wisdom[0] = (short)values[3];
				sts_param.wisdom[1] = (short)values[3];
				sts_param.agility_mod = 0;
				sts_param.defence_mod = 0;
				charaInfoPtrScene.CalcHpMax();
				charaInfoPtrScene.CalcMpMax();
				charaInfoPtrScene.CalcPower();
				charaInfoPtrScene.CalcAgility();
				charaInfoPtrScene.CalcDefence();
				charaInfoPtrScene.AnalyzeSkillEffect();
				charaInfoPtrScene.SetState(unitParamCharaID.GetStatusInfo());
				if (sts_param.hp[1] > 0)
				{
					charaInfoPtrScene.alive = true;
				}
				else
				{
					charaInfoPtrScene.alive = false;
				}
				btl_pcinfo.btlPCInfo[i].SetCoffinState(sts_param.hp[1]);
			}
			if (dir != 1)
			{
				continue;
			}
			unitParamCharaID.SetHp(sts_param.hp[1], userData.GetHpMaxDiff(i));
			unitParamCharaID.SetMp(sts_param.mp[1], userData.GetMpMaxDiff(i));
			// The saved state is first passed with all low 31 bits in mode 0, then the battle
			// state, plus the curse bit when NowCurseEquipAll is nonzero, in mode 1.
			userData.SetStatusInfo(i, 2147483647L, 0);
			long state = charaInfoPtrScene.GetState();
			if (user_param.NowCurseEquipAll(i) != 0)
			{
				state |= 0x2000000;
			}
			userData.SetStatusInfo(i, state, 1);
		}
	}

	/// <summary>
	/// Stores every character's current position as its base position, then resets their angles.
	/// </summary>
	public static void SaveCharaPoseAll(dqCScene scene)
	{
		btlChrMan.SaveBasePosAll();
		btlChrMan.ResetAngleAll(scene);
	}

	public static bool IsBattleSkipMode()
	{
		return false;
	}

	public static ENCOUNT_MONSTER_LIST get_encount_list()
	{
		return dbg_encount_list;
	}

	public static CVersionInfo GetEncountTileVersionInfo()
	{
		return EncountMonsters.GetVersionInfo();
	}

	/// <summary>
	/// Handler for each MN entry of the monster name script. It reads id, name and sort key from
	/// the stack and, as the flags allow, sets the monster parameter name and the dictionary sort
	/// key. It always returns 0.
	/// </summary>
	public static int _btMONS_NAME(SPI_STACK st, int n)
	{
		int mons_id = strinput.spiGetStackInt(st++);
		string name = strinput.spiGetStackString(st++);
		int sort_id = strinput.spiGetStackInt(st++);
		if (update_monster_param_flag)
		{
			BTL_MONSTER_PARAM monsterParam = dq_battle_data.btlMonsterParam.GetMonsterParam(mons_id);
			if ((bool)monsterParam)
			{
				int len = name.Length;
				monsterParam.name = string.Empty;
				if (len > monsterParam.name.Length - 1)
				{
					len = monsterParam.name.Length - 1;
				}
				Conversion.strncpy(out monsterParam.name, name, name.Length);
			}
		}
		if (update_mons_dic_info_flag)
		{
			MONC_DIC_LISTINFO monsterZukanInfo = mons_dic_data.GetMonsterZukanInfo(mons_id);
			if (monsterZukanInfo != null)
			{
				monsterZukanInfo.sort_id_aiueo = (short)sort_id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Reads monster_name.txt through the language loader and runs it with the MN tag. A dir of
	/// "data/" reads "data/monster_name.txt", and a null dir reads the bare name. Returns false if
	/// the file could not be loaded.
	/// </summary>
	public static bool LoadMonsterName(FileBytePtr read_buff, bool update_monster_param, bool update_mons_dic_info, string dir)
	{
		string fname = "monster_name.txt";
		string path = string.Empty;
		bool result = false;
		update_monster_param_flag = update_monster_param;
		update_mons_dic_info_flag = update_mons_dic_info;
		if (dir != null)
		{
			path += dir;
		}
		path += fname;
		int size = 0;
		if (lang_func.LoadFile2_Lang(path, ref read_buff, out size))
		{
			CScriptInterpreter interpreter = new CScriptInterpreter();
			interpreter.SetTag(spi_tag_LoadMonsterName);
			interpreter.SetScript(read_buff, size);
			interpreter.Run();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Turns each queued character toward the active camera once its count reaches 0, then frees
	/// the slot. Queued entries turn on the second call after AddDelayRotate. Once
	/// common_battle_exit_func has nulled the slots, nothing happens.
	/// </summary>
	public static void DelayRotate(dqCScene scene)
	{
		if (m_delayEffectList[0] == null)
		{
			return;
		}
		for (int i = 0; i < 8; i++)
		{
			if (m_delayEffectList[i].sceneid != -1 && --m_delayEffectList[i].count <= 0)
			{
				CCharacter2 character = scene.GetCharacter(m_delayEffectList[i].sceneid);
				Vector3 position = character.GetPosition();
				Vector3 pos = Conversion.ToDQ8Pos(App.cameraManager.GetActiveUnityCamera().transform.localPosition);
				// The yaw is atan2 of the X and Z offsets from character to camera, limited to the
				// engine's angle range.
				float y = mg_calc.mgAngleLimit(Conversion.atan2f(pos.x - position.x, pos.z - position.z));
				character.SetRotation(0f, y, 0f);
				m_delayEffectList[i].sceneid = -1;
				m_delayEffectList[i].count = 0;
			}
		}
	}

	/// <summary>
	/// Queues a camera-facing turn for a scene id in the first free slot, with a count of 2. When
	/// all eight slots are busy, the request is dropped.
	/// </summary>
	public static void AddDelayRotate(int id)
	{
		for (int i = 0; i < 8; i++)
		{
			if (m_delayEffectList[i].sceneid == -1)
			{
				m_delayEffectList[i].sceneid = id;
				m_delayEffectList[i].count = 2;
				break;
			}
		}
	}
}
