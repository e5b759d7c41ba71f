/*
 * Drives the field's touch prompts through eight slots, each shown as a balloon over a target or
 * as the single navigation window with an OK button. Each frame Update calls SearchNaviObeject,
 * which fills the shared NaviSrchTbl from map events, throwable and pushable parts and NPCs, sorts
 * them by player distance, keeps the nearest eight and ranks them by camera distance. Update then
 * reopens slots whose target changed, closes surplus slots and asks UpdateNaviWindow for presses.
 * GUI callbacks only latch flags, and the next update consumes them and returns them as codes 1 to
 * 3. UpdatePartyTalk runs the same cycle for party members, and Init must run before either
 * update.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public static class cNaviWin
{
	/// <summary>
	/// Kind of talk target held in navi_talk, which starts at None.
	/// </summary>
	public enum Talk
	{
		None,
		NPC,
		AccompaniedNPC,
		PartyMember
	}

	/// <summary>
	/// Constants matching literals used below: autotalk_r is multiplied by 20, 35 is the fallback
	/// talk radius, 1225 is 35 squared for squared-distance tests, and 80 is the range passed to
	/// npcload.CheckNPCTalkID2.
	/// </summary>
	private const float Ps2Scale = 20f;
	private const float TALK_RAD = 35f;
	private const float TALK_RAD2 = 1225f;
	private const float TALK_SRANGE = 80f;

	/// <summary>
	/// Slot count; the loops over NaviWinInfo, BalloonPressFlg and balloon indices use the literal
	/// 8, so those must change together with this value.
	/// </summary>
	public const int NAVIWIN_MAX = 8;

	/// <summary>
	/// Navigation window control, taken from FieldGUIManager in Init and nulled by Destroy.
	/// </summary>
	private static FieldGUISmallMessage pNaviWin;

	/// <summary>
	/// Balloon control shared by all eight slots, each addressed by its slot index.
	/// </summary>
	private static TalkBalloonControl pBalloon;

	/// <summary>
	/// Scratch table of 32 candidates rewritten by each search; entries past the current count keep
	/// whatever an earlier frame left there.
	/// </summary>
	private static sNaviSrchInfo[] NaviSrchTbl;

	/// <summary>
	/// State of the eight visible slots; status NONE marks a free slot, and info is what
	/// OpenNaviWindow stored, compared each frame by CmpNaviInfo.
	/// </summary>
	private static sNaviWinInfo[] NaviWinInfo;

	/// <summary>
	/// Per-slot press latches, set by the balloon callbacks and cleared when a slot update reports
	/// them.
	/// </summary>
	private static bool[] BalloonPressFlg = new bool[8];

	/// <summary>
	/// Latch set by the navigation window's OK callback; the first slot update that sees it clears
	/// it and returns 2.
	/// </summary>
	private static bool NaviWinPressFlg;

	/// <summary>
	/// Slot reported by GetPressNum; set to -1 at the start of each update loop.
	/// </summary>
	private static int BalloonPressNum;

	/// <summary>
	/// Slot whose NPC owns the area circle this frame; reset to -1 before the slot loop so only the
	/// first qualifying slot can claim the circle.
	/// </summary>
	private static int AreaCircleNum;

	/// <summary>
	/// Ring drawn around the talk target, created on first use by UseNaviAreaCircle and deleted in
	/// Destroy.
	/// </summary>
	private static AreaCircle NaviAreaCircle;

	public static int navi_action = 0;

	/// <summary>
	/// Mode code: Init sets 103 while the active CTaru is held, UpdatePushing acts only at 1003,
	/// and GetNaviWindowMessage and IsNaviWinActStop branch on it.
	/// </summary>
	public static int navi_use = 0;

	/// <summary>
	/// When false, UpdatePartyTalk returns -1 at once without touching any slot.
	/// </summary>
	public static bool onPartyTalk = true;

	public static Talk navi_talk = Talk.None;

	/// <summary>
	/// Read by UpdateNaviWindow: nonzero allows the automatic press (code 3); zero keeps a near
	/// NPC's balloon on pattern A while the player stands still.
	/// </summary>
	public static int fst_move = 0;

	/// <summary>
	/// NPC id recorded by NaviWinClean, -1 for none; while set, that NPC gets no automatic press
	/// and near NPC balloons stay on pattern A.
	/// </summary>
	public static int VillTalkId_jn = -1;

	/// <summary>
	/// NPC id the area circle is attached to, or -1 when it is not attached.
	/// </summary>
	private static int Circle_npc_id;

	/// <summary>
	/// Pattern code written by each slot update: 0 or 1 for NPC pattern A or B, 2 or 3 for other
	/// balloons, 4 for the navigation window, -1 for none; every close resets it.
	/// </summary>
	private static int baloon_ptn;

	/// <summary>
	/// Handshake read by UpdateNaviWindow: at 1 a frame with no press moves it to 2, and a press
	/// returns it to 0.
	/// </summary>
	public static int auto_event = 0;

	/// <summary>
	/// Snapshot of an automatic event, filled by SetmAutoEventData.
	/// </summary>
	public static CSceneEventData mAutoEventData;

	/// <summary>
	/// Party-talk slot of the member riding the horse, or -1; set by SearchPartyTalkFunction and
	/// used to shift that balloon.
	/// </summary>
	private static int ridingHorseTordeNaviIndex = -1;

	public static int naviwinActStat = 0;

	/// <summary>
	/// Door tracking from SearchMapFunction: 0 no door event within range, 1 a door event newly
	/// stored in mDoorEventData, 2 the same funceventstr as the stored one found again.
	/// </summary>
	public static int mDoorExist;

	/// <summary>
	/// Own copy of the door event, so it outlives the caller's edata array; cleared when no door
	/// event is found.
	/// </summary>
	public static CSceneEventData mDoorEventData;

	/// <summary>
	/// Read-only quarter-turn angles in radians: 0, π/2, π and 3π/2.
	/// </summary>
	private static ReadOnlyCollection<float> tboxTgtAng = Array.AsReadOnly<float>(new float[4]
	{
		0f,
		(float)Math.PI / 2f,
		(float)Math.PI,
		(float)Math.PI * 3f / 2f
	});

	/// <summary>
	/// One press callback per party member; OpenPartyTalkNaviWindow indexes it with partyTalkIndex,
	/// so that index must lie in 0 to 5.
	/// </summary>
	private static BalloonPressDelegate[] pressTalkTBL = new BalloonPressDelegate[6]
	{
		PartyTalkBalloonPress0,
		PartyTalkBalloonPress1,
		PartyTalkBalloonPress2,
		PartyTalkBalloonPress3,
		PartyTalkBalloonPress4,
		PartyTalkBalloonPress5
	};

	/// <summary>
	/// Builds a new event record from the function point's transform and a shallow copy of its
	/// event data, so later edits to the copy's fields leave fc.event_data's own fields alone.
	/// m_distance is the distance from pos to the fourth column of ev_info.mat.
	/// </summary>
	public static void SetmAutoEventData(CFuncPoint fc, MapEventInfo ev_info, Vector3 pos)
	{
		mAutoEventData = new CSceneEventData();
		mAutoEventData.pos = fc.GetPosition();
		mAutoEventData.rot = fc.GetRotation();
		mAutoEventData.scale = fc.GetScale();
		mAutoEventData.param = (CFuncEventData)fc.event_data.ShallowCopy();
		mAutoEventData.SetFuncPoint(fc);
		mAutoEventData.info = ev_info;
		mAutoEventData.m_distance = mg_calc.mgDistVector(pos, ev_info.mat.GetColumn(3));
	}

	/// <summary>
	/// Allocates both tables, clears every press latch and the circle slot, and makes sure the area
	/// circle exists at its default radius. If the active CTaru reports BRL_HOLD, navi_use becomes
	/// 103; otherwise navi_use is 0 and dq_ctrl.naviInfo_buf, which the hmode 103 path copies from,
	/// is cleared.
	/// </summary>
	public static void Init()
	{
		NaviSrchTbl = new sNaviSrchInfo[32];
		NaviWinInfo = new sNaviWinInfo[8];
		pNaviWin = FieldGUIManager.GUISmallMsg;
		pBalloon = FieldGUIManager.GUIBalloon;
		NaviWinPressFlg = false;
		for (int i = 0; i < 8; i++)
		{
			BalloonPressFlg[i] = false;
		}
		BalloonPressNum = -1;
		AreaCircleNum = -1;
		// A non-positive radius selects the default, and this creates the circle on the first run.
		UseNaviAreaCircle(-1f);
		CTaru activeTaru = dq_ctrl.pGetActiveTaru();
		CTaru.BRL bRL = CTaru.BRL.BRL_NULL;
		// The cast to CppClass acts as the presence test; with no active CTaru the status stays
		// BRL_NULL.
		if ((CppClass)activeTaru)
		{
			bRL = activeTaru.GetStatus();
		}
		if (bRL == CTaru.BRL.BRL_HOLD)
		{
			UIDebug.Log("I get JYORO");
			navi_use = 103;
		}
		else
		{
			navi_use = 0;
			dq_ctrl.naviInfo_buf = default(sNaviInfo);
		}
		mDoorExist = 0;
	}

	public static void ResetBalloonPressFlg()
	{
		for (int i = 0; i < 8; i++)
		{
			BalloonPressFlg[i] = false;
		}
	}

	/// <summary>
	/// A radius of zero or less falls back to 1.75. The first call creates the circle and clears
	/// Circle_npc_id; later calls only change its radius.
	/// </summary>
	public static void UseNaviAreaCircle(float circleRadius)
	{
		if (circleRadius <= 0f)
		{
			circleRadius = 1.75f;
		}
		if (NaviAreaCircle == null)
		{
			NaviAreaCircle = AreaCircle.Create();
			NaviAreaCircle.circleRadius = circleRadius;
			Circle_npc_id = -1;
		}
		else
		{
			NaviAreaCircle.circleRadius = circleRadius;
		}
	}

	/// <summary>
	/// Resets the shared balloon control, passing flg through unchanged.
	/// </summary>
	public static void BalloonReset(bool flg = false)
	{
		pBalloon.Reset(flg);
	}

	/// <summary>
	/// Per-frame entry. Returns 0 early, before touching any slot, when the field UI debug switch
	/// is on or the view is MAINVIEW_EYE. Otherwise returns the first nonzero code from the slot
	/// updates: 1 balloon press, 2 navigation OK, 3 automatic NPC press. For codes 1 and 2
	/// BalloonPressNum becomes the balloon's pressIndex; for code 3 it stays the slot number.
	/// </summary>
	public static int Update(dqCScene scene, Vector3 pos, Vector3 velo, CSceneEventData[] edata, int chk_move, int hmode)
	{
		if (DebugDefs.UI_FIELDNGUI_SCENE_OFF)
		{
			return 0;
		}
		if (dq_ctrl.MainViewMode == MAINVIEW.MAINVIEW_EYE)
		{
			return 0;
		}
		sNaviWinInfo[] navinfo;
		int num2 = SearchNaviObeject(out navinfo, scene, pos, velo, edata, chk_move, hmode);
		if (num2 > 0)
		{
			// Any pad movement while chk_move is 1 resets the balloon control before the slots are
			// refreshed.
			if (chk_move == 1 && FieldGUIManager.GUIPad.isAnyMove)
			{
				pBalloon.Reset();
			}
			for (int i = 0; i < num2; i++)
			{
				// A slot is rebuilt when it is closed or its target differs; CloseNaviWindowChg
				// frees the slot because OpenNaviWindow only fills a NONE slot.
				if (!CheckOpenNaviWindow(i) || !CmpNaviInfo(navinfo[i], NaviWinInfo[i]))
				{
					CloseNaviWindowChg(i);
					OpenNaviWindow(navinfo[i].info, scene, i);
				}
				else
				{
					// Same target: only the position is refreshed so the balloon follows a moving
					// object without being reopened.
					NaviWinInfo[i].info.pos = navinfo[i].info.pos;
					if (navinfo[i].info.obj_type == eNaviObj.MAPEVENT && NaviWinInfo[i].info.pos != NaviWinInfo[i].info.edata.matPos)
					{
						Debug.Log("Wrong pos");
					}
				}
				// A door event flagged balloon_off in an open slot is closed instead of being
				// updated; every other slot gets its camera rank.
				if (navinfo[i].info.edata == null || !CheckOpenNaviWindow(i) || !navinfo[i].info.edata.balloon_off)
				{
					pBalloon.UpdateNearNo(i, i, navinfo[i].camnear);
				}
				else
				{
					CloseNaviWindow(i);
				}
			}
			// Slots beyond the new candidate count are closed so no stale balloon stays on screen.
			for (int j = num2; j < 8; j++)
			{
				if (CheckOpenNaviWindow(j))
				{
					CloseNaviWindow(j);
				}
			}
		}
		else
		{
			// Nothing found: with hmode 0 every open slot closes. With hmode > 0 and hmode % 100
			// == 3 (for example 103) all slots are left as they are; other hmode values close the
			// open slots just as hmode 0 does.
			for (int k = 0; k < 8; k++)
			{
				if (hmode > 0)
				{
					if (hmode % 100 == 3)
					{
						continue;
					}
					if (!CheckOpenNaviWindow(k))
					{
						continue;
					}
				}
				if (CheckOpenNaviWindow(k))
				{
					CloseNaviWindow(k);
				}
			}
		}
		int num3 = 0;
		BalloonPressNum = -1;
		AreaCircleNum = -1;
		// Every slot is updated even after a press is found, so each balloon keeps its position
		// and pattern; only the first nonzero code is kept.
		for (int l = 0; l < 8; l++)
		{
			int num4 = UpdateNaviWindow(scene, pos, chk_move, l);
			if (num3 == 0 && num4 != 0)
			{
				BalloonPressNum = l;
				num3 = num4;
			}
		}
		if (num3 > 0 && num3 < 3)
		{
			BalloonPressNum = pBalloon.pressIndex;
		}
		return num3;
	}

	/// <summary>
	/// Active only when navi_use is 1003; any other value returns 0 with no change. It keeps slot
	/// num as a PUSH navigation window: an empty slot is opened, an existing PUSH window only gets
	/// pos, and any other content is closed and reopened as PUSH. Returns 2 once after the OK latch
	/// was set, clearing it.
	/// </summary>
	public static int UpdatePushing(dqCScene scene, Vector3 pos, int num)
	{
		int result = 0;
		if (navi_use == 1003)
		{
			// Type and kind are set on this local before OpenNaviWindow stores it into the slot.
			sNaviWinInfo sNaviWinInfo = NaviWinInfo[num];
			if (sNaviWinInfo.status == eNaviStatus.NONE)
			{
				sNaviWinInfo.info.type = eNaviType.NAVI;
				sNaviWinInfo.info.kind = eNaviKind.PUSH;
				OpenNaviWindow(sNaviWinInfo.info, scene, num);
			}
			else if (sNaviWinInfo.status == eNaviStatus.NAVI)
			{
				if (NaviWinInfo[num].info.type == eNaviType.NAVI && NaviWinInfo[num].info.kind == eNaviKind.PUSH)
				{
					NaviWinInfo[num].info.pos = pos;
				}
				else
				{
					sNaviWinInfo.info.type = eNaviType.NAVI;
					sNaviWinInfo.info.kind = eNaviKind.PUSH;
					CloseNaviWindow(num);
					OpenNaviWindow(sNaviWinInfo.info, scene, num);
				}
			}
			else
			{
				sNaviWinInfo.info.type = eNaviType.NAVI;
				sNaviWinInfo.info.kind = eNaviKind.PUSH;
				CloseNaviWindow(num);
				OpenNaviWindow(sNaviWinInfo.info, scene, num);
			}
			if (NaviWinPressFlg)
			{
				NaviWinPressFlg = false;
				result = 2;
			}
		}
		return result;
	}

	/// <summary>
	/// Collects candidates and returns how many slots to show, at most 8. Map events are always
	/// searched, which keeps the door tracking current; parts and NPCs are searched only with hmode
	/// 0, NPCs not in MAINVIEW_TOPO, and any nonzero hmode discards the count. hmode 103 instead
	/// returns one JNAGE navigation entry built from dq_ctrl.naviInfo_buf.
	/// </summary>
	private static int SearchNaviObeject(out sNaviWinInfo[] navinfo, dqCScene scene, Vector3 pos, Vector3 velo, CSceneEventData[] edata, int chk_move, int hmode)
	{
		int num = 0;
		sNaviSrchInfo sNaviSrchInfo = default(sNaviSrchInfo);
		num = 0;
		SearchMapFunction(ref num, scene, pos, velo, edata, chk_move);
		if (hmode == 0)
		{
			SearchPartsThrow(ref num, scene, pos, chk_move);
			SearchPartsPush(ref num, scene, pos, chk_move);
			if (dq_ctrl.DqGetViewMode() != MAINVIEW.MAINVIEW_TOPO)
			{
				SearchNpc(ref num, scene, pos, chk_move);
			}
		}
		else
		{
			num = 0;
		}
		if (hmode == 103)
		{
			navinfo = new sNaviWinInfo[1];
			navinfo[0].status = eNaviStatus.NONE;
			navinfo[0].info = dq_ctrl.naviInfo_buf;
			navinfo[0].info.type = eNaviType.NAVI;
			navinfo[0].info.kind = eNaviKind.JNAGE;
			return 1;
		}
		sNaviSrchInfo = default(sNaviSrchInfo);
		// Searches keep counting past the table size even when SetNaviWinTbl refuses an entry, so
		// the count is clamped before the table is read.
		if (num > NaviSrchTbl.Length)
		{
			num = NaviSrchTbl.Length;
		}
		// Exchange sort by player distance, ascending, so the first eight entries are the nearest
		// ones.
		for (int i = 0; i < num - 1; i++)
		{
			for (int j = i + 1; j < num; j++)
			{
				if (NaviSrchTbl[i].dis > NaviSrchTbl[j].dis)
				{
					sNaviSrchInfo = NaviSrchTbl[i];
					NaviSrchTbl[i] = NaviSrchTbl[j];
					NaviSrchTbl[j] = sNaviSrchInfo;
				}
			}
		}
		if (num > 8)
		{
			num = 8;
		}
		navinfo = new sNaviWinInfo[num];
		CCameraControl activeCamera = scene.GetActiveCamera();
		sNaviSrchInfo[] array = new sNaviSrchInfo[num];
		// The kept entries get their table position as index, and a parallel array records camera
		// distance for ranking.
		for (int k = 0; k < num; k++)
		{
			array[k].dis = mg_calc.mgDistVector(activeCamera.GetCameraPos(), NaviSrchTbl[k].info.pos);
			array[k].index = (NaviSrchTbl[k].index = k);
		}
		for (int l = 0; l < num - 1; l++)
		{
			for (int m = l + 1; m < num; m++)
			{
				if (array[l].dis > array[m].dis)
				{
					sNaviSrchInfo = array[l];
					array[l] = array[m];
					array[m] = sNaviSrchInfo;
				}
			}
		}
		// camnear is the entry's rank by camera distance. Example: player order A, B, C with
		// camera distances 50, 20, 30 sorts the array to B, C, A, giving A camnear 2, B 0 and C 1.
		for (int n = 0; n < num; n++)
		{
			navinfo[n].status = eNaviStatus.NONE;
			navinfo[n].info = NaviSrchTbl[n].info;
			navinfo[n].camnear = num;
			for (int num2 = 0; num2 < num; num2++)
			{
				if (NaviSrchTbl[n].index == array[num2].index)
				{
					navinfo[n].camnear = num2;
					break;
				}
			}
			if (num > 0)
			{
				// Map event entries get their own copy of the event data, so the caller's edata
				// array can be reused next frame without changing the stored slot.
				if (navinfo[n].info.obj_type == eNaviObj.MAPEVENT)
				{
					navinfo[n].info.edata = new CSceneEventData();
					navinfo[n].info.edata.CopyFrom(NaviSrchTbl[n].info.edata);
				}
				else if (navinfo[n].info.obj_type == eNaviObj.MAPPARTS)
				{
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Turns nearby map events into candidates at nw_n, which it advances, and updates the door
	/// tracking. Each event must pass a sight test, a treasure-state test for code 800, and a
	/// reachability or height test chosen by param.no, and is then classified by the prefix of its
	/// function name. Returns the count from GetMapEvent, not the number added.
	/// </summary>
	private static int SearchMapFunction(ref int nw_n, dqCScene scene, Vector3 pos, Vector3 velo, CSceneEventData[] edata, int chk_move)
	{
		int num = 0;
		float m_distance = 0f;
		string text = null;
		int flg_near = 0;
		// Fills edata with up to edata.Length events around pos; none found also clears the door
		// tracking.
		num = scene.GetMapEvent(pos, 1, edata, edata.Length, 4f);
		if (num <= 0)
		{
			mDoorExist = 0;
			mDoorEventData = null;
			return num;
		}
		int num2 = 0;
		for (int i = 0; i < num; i++)
		{
			CSceneEventData cSceneEventData = edata[i];
			cSceneEventData.balloon_off = false;
			// In MAINVIEW_TOPO the sight test uses a target height of 0.01 instead of the default
			// 10, and door tracking is skipped.
			if (dq_ctrl.DqGetViewMode() == MAINVIEW.MAINVIEW_TOPO)
			{
				if (!InSightCheck(scene, cSceneEventData.matPos, 0.01f))
				{
					continue;
				}
			}
			else if (num2 != 0)
			{
				if (!InSightCheck(scene, cSceneEventData.matPos))
				{
					continue;
				}
			}
			else
			{
				int num3 = cSceneEventData.param.no;
				// A door code within 30 units sets num2. mDoorExist becomes 2 when its
				// funceventstr equals the stored door's; otherwise it becomes 1 and this event is
				// copied into mDoorEventData.
				if (cSceneEventData.m_distance < 30f)
				{
					if (num3 == 200 || num3 == 250 || num3 == 251 || num3 == 252)
					{
						num2 = 1;
						if (mDoorExist == 0)
						{
							mDoorExist = 1;
						}
						else if (mDoorEventData.param.funceventstr == cSceneEventData.param.funceventstr)
						{
							mDoorExist = 2;
						}
						else
						{
							mDoorExist = 1;
						}
						if (mDoorExist == 1)
						{
							mDoorEventData = new CSceneEventData();
							mDoorEventData.CopyFrom(cSceneEventData);
						}
					}
				}
				// An out-of-sight event is dropped unless it is the door just found, which stays
				// listed with balloon_off so Update closes its balloon rather than losing the
				// door.
				if (!InSightCheck(scene, cSceneEventData.matPos))
				{
					if (num2 == 0)
					{
						continue;
					}
					if (num2 == 1)
					{
						cSceneEventData.balloon_off = true;
					}
				}
			}
			// Code 800: with the field background loaded, a disabled function point is skipped
			// while field treasure is enabled; otherwise the placed part's treasure is looked up
			// and an already opened box is skipped.
			if (cSceneEventData.param.no == 800)
			{
				if (dq_fieldmap.IsFieldLoadBG())
				{
					if (field_sub.IsFieldTrasureEnable() && cSceneEventData.GetFc_on_flg() == 0)
					{
						continue;
					}
				}
				else
				{
					CTreasureManager treasureManager = ScriptFunc.GetTreasureManager();
					CMap mainMap = scene.GetMainMap();
					if (mainMap == null)
					{
						Debug.Log("scene.GetMainMap() is Null");
						continue;
					}
					CMapParts placeParts = mainMap.GetPlaceParts(cSceneEventData.info.parts_id);
					if (placeParts != null)
					{
						CTreasure treasure = treasureManager.GetTreasure(placeParts.GetPartsID());
						if (treasure != null && treasure.status == CTreasure.STATUS.STATUS_OPENBOX)
						{
							continue;
						}
					}
				}
			}
			// Each listed code computes where the player would stand to use the object and drops
			// the event if ChkPlMove finds map collision on the way there.
			switch (cSceneEventData.param.no)
			{
			case 250:
			{
				GetPlPosOpenDoor(scene, cSceneEventData, pos, out var mv_pos6);
				if (ChkPlMove(pos, mv_pos6) == 1)
				{
					continue;
				}
				break;
			}
			case 251:
			{
				GetPlPosOpenDoor(scene, cSceneEventData, pos, out var mv_pos5);
				if (ChkPlMove(pos, mv_pos5) == 1)
				{
					continue;
				}
				break;
			}
			case 252:
			{
				GetPlPosOpenDoor(scene, cSceneEventData, pos, out var mv_pos4);
				if (ChkPlMove(pos, mv_pos4) == 1)
				{
					continue;
				}
				break;
			}
			case 200:
			{
				GetPlPosOpenDoorMpJmp(scene, cSceneEventData, pos, out var mv_pos8);
				if (ChkPlMove(pos, mv_pos8) == 1)
				{
					continue;
				}
				break;
			}
			case 700:
			{
				GetPlPosDefault(scene, cSceneEventData, pos, out var mv_pos10);
				if (ChkPlMove(pos, mv_pos10) == 1)
				{
					continue;
				}
				break;
			}
			case 800:
			{
				GetPlPosOpenTBox(scene, cSceneEventData, pos, out var mv_pos2);
				if (ChkPlMove(pos, mv_pos2) == 1)
				{
					continue;
				}
				break;
			}
			case 804:
			{
				GetPlPosOpenSack(scene, cSceneEventData, pos, out var mv_pos9);
				if (ChkPlMove(pos, mv_pos9) == 1)
				{
					continue;
				}
				break;
			}
			case 801:
			case 802:
			{
				GetPlPosWardrobe(scene, cSceneEventData, pos, out var mv_pos3);
				if (ChkPlMove(pos, mv_pos3) == 1)
				{
					continue;
				}
				break;
			}
			case 803:
			{
				GetPlPosBookRack(scene, cSceneEventData, pos, out var mv_pos7);
				if (ChkPlMove(pos, mv_pos7) == 1)
				{
					continue;
				}
				break;
			}
			case 805:
			{
				GetPlPosPickUpItem(scene, cSceneEventData, pos, out var mv_pos11);
				if (ChkPlMove(pos, mv_pos11) == 1)
				{
					continue;
				}
				break;
			}
			// Code 0 is used for ladders: a height gap over 30 units drops the event, and only the
			// bottom end gets the reachability test.
			case 0:
				if ((cSceneEventData.param.type & EventTypeFlag.EV_LADDER_B) != 0 || (cSceneEventData.param.type & EventTypeFlag.EV_LADDER_T) != 0)
				{
					float num4 = cSceneEventData.matPos.y - pos.y;
					if (num4 < 0f)
					{
						num4 *= -1f;
					}
					if (num4 > 30f)
					{
						continue;
					}
					if ((cSceneEventData.param.type & EventTypeFlag.EV_LADDER_B) != 0)
					{
						GetPlPos2ladder(cSceneEventData, out var mv_pos);
						if (ChkPlMove(pos, mv_pos) == 1)
						{
							continue;
						}
					}
				}
				else
				{
					Debug.Log("はしご以外のイベント番号0の機能点があります");
				}
				break;
			// Other codes: a height gap over 30 units drops the event, and unless the debug switch
			// is on a sight ray at 10 units height toward the standing point must be clear.
			default:
			{
				float num5 = cSceneEventData.matPos.y - pos.y;
				if (num5 < 0f)
				{
					num5 *= -1f;
				}
				if (num5 > 30f)
				{
					continue;
				}
				if (!DebugDefs.FUNCPOINT_WALLCHK_OFF)
				{
					GetPlPosDefault(scene, cSceneEventData, pos, out var mv_pos12);
					if (ChkPlSight(pos, mv_pos12) == 1)
					{
						continue;
					}
				}
				break;
			}
			}
			text = cSceneEventData.GetFuncName();
			Vector3 matPos = cSceneEventData.matPos;
			m_distance = cSceneEventData.m_distance;
			if (cSceneEventData.info.block_sqr_dist < 1f)
			{
				if (chk_move == 0)
				{
					flg_near = 0;
				}
				else
				{
					flg_near = 0;
				}
			}
			else
			{
				flg_near = 0;
			}
			// Prefix order matters: the first matching prefix sets the kind, and names matching
			// none of the checks fall through to the ladder test, the topo check and finally
			// DEBUG.
			if (text.StartsWith("door"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.DOOR, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			if (text.StartsWith("din"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.DOOR, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			if (text.StartsWith("dout"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.DOOR, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			if (text.StartsWith("ibox_func"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.TAKARA, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			if (text.StartsWith("tansu"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.TANSU, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			if (text.StartsWith("tance"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.TANSU, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			if (text.StartsWith("fuda"))
			{
				SetNaviWinTbl(nw_n, eNaviKind.FUDA, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			// The ladder check receives the event by ref, so the stored entry is whatever the
			// check leaves in cSceneEventData; an exact EV_LADDER_B type gives LADDER_B and
			// anything else LADDER_T.
			if (dq_ctrl_ext.CheckLadderFunctionPoint(scene, ref cSceneEventData, pos, velo))
			{
				if (cSceneEventData.param.type == EventTypeFlag.EV_LADDER_B)
				{
					SetNaviWinTbl(nw_n, eNaviKind.LADDER_B, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				}
				else
				{
					SetNaviWinTbl(nw_n, eNaviKind.LADDER_T, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				}
				nw_n++;
				continue;
			}
			if (IsMapFunctionTopoExtra(scene, text))
			{
				SetNaviWinTbl(nw_n, eNaviKind.TOPOEXTRA, eNaviObj.MAPEVENT, m_distance, flg_near, matPos, cSceneEventData);
				nw_n++;
				continue;
			}
			SetNaviWinTbl(nw_n, eNaviKind.DEBUG, eNaviObj.MAPEVENT, cSceneEventData.m_distance, flg_near, matPos, cSceneEventData);
			nw_n++;
		}
		// Door state from an earlier frame is cleared when this frame found no door event within
		// range.
		if (num2 == 0)
		{
			mDoorExist = 0;
			mDoorEventData = null;
		}
		return num;
	}

	/// <summary>
	/// True only on the map named "m02t01" for the function names "event501-rng" or "event300".
	/// </summary>
	private static bool IsMapFunctionTopoExtra(dqCScene scene, string funcName)
	{
		bool result = false;
		int nowMapNo = scene.GetNowMapNo();
		string mapName = dq_mapinfo.GetMapName(nowMapNo);
		if (mapName == "m02t01" && (funcName == "event501-rng" || funcName == "event300"))
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds throwable parts as candidates. SearchEnableThrowObj fills dq_ctrl_ext.MapPartsList,
	/// which SearchPartsPush refills afterwards, so the two must run in this order. Out-of-sight
	/// parts are skipped and the kind comes from the part name prefix, unmatched names becoming
	/// DEBUG; the result reflects only the last prefix-matched entry.
	/// </summary>
	private static bool SearchPartsThrow(ref int nw_n, dqCScene scene, Vector3 pos, int chk_move)
	{
		float ldis = 0f;
		string text = null;
		int near = 0;
		bool result = false;
		Vector3 position = default(Vector3);
		dq_ctrl_ext.SearchEnableThrowObj(scene, scene.GetControlChara(), 2f);
		if (dq_ctrl_ext.MapPartsList.Count > 0)
		{
			for (int i = 0; i < dq_ctrl_ext.MapPartsList.Count; i++)
			{
				text = dq_ctrl_ext.MapPartsList[i].GetPartsName();
				position = dq_ctrl_ext.MapPartsList[i].GetPosition();
				ldis = Vector3.Distance(pos, position);
				if (!InSightCheck(scene, position))
				{
					continue;
				}
				if (ldis < 30f)
				{
					if (chk_move == 0)
					{
						near = 0;
					}
					else
					{
						near = 0;
					}
				}
				else
				{
					near = 0;
				}
				if (text.StartsWith("p_tsubo"))
				{
					result = SetNaviWinTbl(nw_n, eNaviKind.TSUBO, eNaviObj.MAPPARTS, ldis, near, position, dq_ctrl_ext.MapPartsList[i]);
					nw_n++;
				}
				else if (text.StartsWith("p_taru"))
				{
					result = SetNaviWinTbl(nw_n, eNaviKind.TARU, eNaviObj.MAPPARTS, ldis, near, position, dq_ctrl_ext.MapPartsList[i]);
					nw_n++;
				}
				else if (text.StartsWith("p_kibako"))
				{
					result = SetNaviWinTbl(nw_n, eNaviKind.TARU, eNaviObj.MAPPARTS, ldis, near, position, dq_ctrl_ext.MapPartsList[i]);
					nw_n++;
				}
				else if (text.StartsWith("p_joro"))
				{
					result = SetNaviWinTbl(nw_n, eNaviKind.JYORO, eNaviObj.MAPPARTS, ldis, near, position, dq_ctrl_ext.MapPartsList[i]);
					nw_n++;
				}
				else
				{
					SetNaviWinTbl(nw_n, eNaviKind.DEBUG, eNaviObj.MAPPARTS, ldis, near, position, dq_ctrl_ext.MapPartsList[i]);
					nw_n++;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Adds pushable parts as PUSH entries from a fresh fill of dq_ctrl_ext.MapPartsList using the
	/// controlled character's velocity, and appends "(obj2)" to each stored entry's obj_name.
	/// </summary>
	private static bool SearchPartsPush(ref int nw_n, dqCScene scene, Vector3 pos, int chk_move)
	{
		float ldis = 0f;
		string text = null;
		int near = 0;
		bool result = false;
		CCharacter2 controlChara = scene.GetControlChara();
		Vector3 velo = controlChara.GetVelo();
		dq_ctrl_ext.SearchEnablePushObj(scene, controlChara, pos, velo, 4f);
		if (dq_ctrl_ext.MapPartsList.Count > 0)
		{
			Vector3 position = default(Vector3);
			for (int i = 0; i < dq_ctrl_ext.MapPartsList.Count; i++)
			{
				text = dq_ctrl_ext.MapPartsList[i].GetPartsName();
				position = dq_ctrl_ext.MapPartsList[i].GetPosition();
				ldis = Vector3.Distance(pos, position);
				if (!InSightCheck(scene, position))
				{
					return false;
				}
				if (ldis < 30f)
				{
					if (chk_move == 0)
					{
						near = 0;
					}
					else
					{
						near = 0;
					}
				}
				else
				{
					near = 0;
				}
				if (SetNaviWinTbl(nw_n, eNaviKind.PUSH, eNaviObj.PUSH, ldis, near, position, dq_ctrl_ext.MapPartsList[i]))
				{
					NaviSrchTbl[nw_n].info.obj_name = text + "(obj2)";
				}
				nw_n++;
			}
		}
		return result;
	}

	/// <summary>
	/// Adds NPCs found by npcload.CheckNPCTalkID2, which fills the parallel NpcSearchList and
	/// NpcCounterList. Missing or out-of-sight characters are skipped. near_stat is 1 inside the
	/// talk radius, autotalk_r × 20 or 35 when that is not positive, and 0 outside; for example
	/// autotalk_r 2 gives 40 units. Returns true when at least one NPC was added.
	/// </summary>
	private static bool SearchNpc(ref int nw_n, dqCScene scene, Vector3 pos, int chk_move)
	{
		int npc_id = 0;
		int counter = 0;
		float ldis = 0f;
		int near = 0;
		bool result = false;
		npc_id = npcload.CheckNPCTalkID2(scene, 0f, out counter, 80f);
		if (npcload.NpcSearchList.Count > 0)
		{
			for (int i = 0; i < npcload.NpcSearchList.Count; i++)
			{
				npc_id = npcload.NpcSearchList[i];
				counter = npcload.NpcCounterList[i];
				CCharacter2 character = scene.GetCharacter(npc_id);
				if (character == null)
				{
					continue;
				}
				Vector3 position = character.GetPosition();
				ldis = Vector3.Distance(pos, position);
				if (!InSightCheck(scene, position))
				{
					continue;
				}
				int unique_id = scene.VillagerMan.ConvertCharaIDtoUniqueID(npc_id);
				CVillage_load_stateinfo villager = scene.VillagerMan.GetVillagerInfoUniqueID(unique_id);
				float talk_radius = -1f;
				if (villager != null)
				{
					talk_radius = villager.autotalk_r * 20f;
				}
				if (talk_radius <= 0f)
				{
					talk_radius = 35f;
				}
				if (ldis < talk_radius)
				{
					if (chk_move == 0)
					{
						if (villager == null)
						{
							Debug.Log("Canot find unique_id=" + unique_id + " : npc_id=" + npc_id);
							near = 1;
						}
						else if (villager.VillTalkStat != null)
						{
							if (villager.VillTalkStat.kind != -1 && counter != 0)
							{
								near = 1;
							}
							else if (villager.VillTalkStat.kind == 3)
							{
								near = 1;
							}
							else
							{
								near = 1;
							}
						}
						else
						{
							near = 1;
						}
					}
					else
					{
						near = 1;
					}
				}
				else
				{
					near = 0;
				}
				// npc_id and counter are stored only when the table had room for the entry.
				if (SetNaviWinTbl(nw_n, eNaviKind.NPC, eNaviObj.MAPPARTS, ldis, near, position))
				{
					NaviSrchTbl[nw_n].info.npc_id = npc_id;
					NaviSrchTbl[nw_n].info.counter = counter;
				}
				nw_n++;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Writes a candidate at n when n is below the table size, otherwise asserts and returns false.
	/// near 2 selects a navigation window and any other value a balloon. edata is cleared, so the
	/// overloads attach event data or a part after this call succeeds.
	/// </summary>
	private static bool SetNaviWinTbl(int n, eNaviKind kind, eNaviObj obj_type, float ldis, int near, Vector3 pos)
	{
		bool result = false;
		if (n < NaviSrchTbl.Length)
		{
			NaviSrchTbl[n].info.type = (near == 2) ? eNaviType.NAVI : eNaviType.BALLOON;
			NaviSrchTbl[n].info.kind = kind;
			NaviSrchTbl[n].info.obj_type = obj_type;
			NaviSrchTbl[n].info.pos = pos;
			NaviSrchTbl[n].dis = ldis;
			NaviSrchTbl[n].info.near_stat = near;
			NaviSrchTbl[n].info.outside = true;
			NaviSrchTbl[n].info.edata = null;
			result = true;
		}
		else
		{
			Debug.AssertMsg(false, "ナビゲーションウィンドウ表示のための探索テーブルが足りません");
			result = false;
		}
		return result;
	}

	private static bool SetNaviWinTbl(int n, eNaviKind kind, eNaviObj obj_type, float ldis, int near, Vector3 pos, CSceneEventData ed)
	{
		bool result = SetNaviWinTbl(n, kind, obj_type, ldis, near, pos);
		if (result)
		{
			NaviSrchTbl[n].info.edata = ed;
		}
		return result;
	}

	private static bool SetNaviWinTbl(int n, eNaviKind kind, eNaviObj obj_type, float ldis, int near, Vector3 pos, CMapParts mp)
	{
		bool result = SetNaviWinTbl(n, kind, obj_type, ldis, near, pos);
		if (result)
		{
			NaviSrchTbl[n].info.mparts = mp;
		}
		return result;
	}

	/// <summary>
	/// Sets the outside flag of candidate n, which OpenNaviWindow passes to the balloon display
	/// type.
	/// </summary>
	private static void SetNaviWinOutSideFlg(int n, bool outside)
	{
		NaviSrchTbl[n].info.outside = outside;
	}

	/// <summary>
	/// Decides whether an open slot still shows the same target. Type and kind must match; NPCs
	/// then match on npc_id alone, and other targets need equal position and near_stat, with each
	/// map event side also needing its position equal to its edata.matPos.
	/// </summary>
	private static bool CmpNaviInfo(sNaviWinInfo nvia, sNaviWinInfo nvib)
	{
		bool result = false;
		if (nvia.info.type == nvib.info.type && nvia.info.kind == nvib.info.kind)
		{
			if (nvia.info.kind == eNaviKind.NPC)
			{
				if (nvia.info.npc_id == nvib.info.npc_id)
				{
					result = true;
				}
			}
			else if (nvia.info.pos == nvib.info.pos && nvia.info.near_stat == nvib.info.near_stat)
			{
				result = true;
				if (nvia.info.obj_type == eNaviObj.MAPEVENT && nvia.info.edata.matPos != nvia.info.pos)
				{
					result = false;
					Debug.Log("Wrong2");
				}
				if (nvib.info.obj_type == eNaviObj.MAPEVENT && nvib.info.edata.matPos != nvib.info.pos)
				{
					result = false;
					Debug.Log("Wrong3");
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Fills slot num only if it is free and returns whether it opened anything. A balloon gets the
	/// shared press callback, a display type from its kind and the outside flag. A navigation
	/// window enables any-touch input, installs the OK callback and opens with a message picked by
	/// navi_use and a cancel button picked by kind.
	/// </summary>
	public static bool OpenNaviWindow(sNaviInfo navinfo, dqCScene scene, int num)
	{
		bool result = false;
		if (NaviWinInfo[num].status == eNaviStatus.NONE)
		{
			NaviWinInfo[num].info = navinfo;
			if (navinfo.type == eNaviType.BALLOON)
			{
				pBalloon.SetPressDelegate(dgCallbackBalloonPress, num);
				BalloonType btype = GetBalloonType(num);
				pBalloon.SetDisplayType(btype, num, NaviWinInfo[num].info.outside);
				pBalloon.EnableDisplay(true, num, false);
				NaviWinInfo[num].status = eNaviStatus.BALLOON;
				result = true;
			}
			else if (navinfo.type == eNaviType.NAVI)
			{
				if (FieldGUIManager.GUIAnyTouch != null)
				{
					FieldGUIManager.GUIAnyTouch.EnableAnyTouchInput(true, AnyTouchInput.TouchType.Navi);
				}
				pNaviWin.SetPressOKDelegate(dgCallbackNaviWinPressOk);
				string message = GetNaviWindowMessage(scene, num);
				bool cancelBtn = GetNaviWindowBtn(num);
				pNaviWin.Open(message, cancelBtn);
				NaviWinInfo[num].status = eNaviStatus.NAVI;
				result = true;
			}
		}
		if (NaviWinInfo[num].info.obj_type == eNaviObj.MAPEVENT && NaviWinInfo[num].info.pos != NaviWinInfo[num].info.edata.matPos)
		{
			Debug.Log("Wrong open");
		}
		return result;
	}

	/// <summary>
	/// Hides the slot's balloon or navigation window and frees it, returning false if it was
	/// already free. Unlike CloseNaviWindowChg it also disables any-touch input for a navigation
	/// window and, when this slot's npc_id owns the area circle, resets the radius and closes the
	/// circle.
	/// </summary>
	public static bool CloseNaviWindow(int num, bool quick = false)
	{
		bool result;
		if (NaviWinInfo[num].status == eNaviStatus.BALLOON)
		{
			pBalloon.EnableDisplay(false, num, quick);
			NaviWinInfo[num].status = eNaviStatus.NONE;
			result = true;
		}
		else if (NaviWinInfo[num].status == eNaviStatus.NAVI)
		{
			if (FieldGUIManager.GUIAnyTouch != null)
			{
				FieldGUIManager.GUIAnyTouch.EnableAnyTouchInput(false, AnyTouchInput.TouchType.Navi);
			}
			pNaviWin.Close();
			NaviWinInfo[num].status = eNaviStatus.NONE;
			result = true;
		}
		else
		{
			result = false;
		}
		if (Circle_npc_id == NaviWinInfo[num].info.npc_id)
		{
			UseNaviAreaCircle(-1f);
			if (Circle_npc_id > 0)
			{
				NaviAreaCircle.SetState(AreaCircle.State.Close);
				Circle_npc_id = -1;
			}
		}
		baloon_ptn = -1;
		return result;
	}

	/// <summary>
	/// Closes every open slot with the same quick flag.
	/// </summary>
	public static void CloseNaviWindow(bool quick = false)
	{
		for (int i = 0; i < 8; i++)
		{
			if (CheckOpenNaviWindow(i))
			{
				CloseNaviWindow(i, quick);
			}
		}
	}

	/// <summary>
	/// Lighter close used right before a slot is reopened: it frees the slot but leaves any-touch
	/// input and the area circle alone.
	/// </summary>
	public static bool CloseNaviWindowChg(int num, bool quick = false)
	{
		bool result;
		if (NaviWinInfo[num].status == eNaviStatus.BALLOON)
		{
			pBalloon.EnableDisplay(false, num, quick);
			NaviWinInfo[num].status = eNaviStatus.NONE;
			result = true;
		}
		else if (NaviWinInfo[num].status == eNaviStatus.NAVI)
		{
			pNaviWin.Close();
			NaviWinInfo[num].status = eNaviStatus.NONE;
			result = true;
		}
		else
		{
			result = false;
		}
		baloon_ptn = -1;
		return result;
	}

	/// <summary>
	/// Refreshes one slot and returns 0, 1 for a latched balloon press, 2 for a latched OK press or
	/// 3 for an automatic NPC press. A balloon is lifted, converted to Unity space and projected to
	/// touch-GUI coordinates; its pattern depends on kind, distance and movement. The first NPC
	/// slot of the frame also claims the area circle.
	/// </summary>
	public static int UpdateNaviWindow(dqCScene scene, Vector3 pos, int chk_move, int num)
	{
		int result = 0;
		baloon_ptn = -1;
		if (NaviWinInfo[num].status == eNaviStatus.BALLOON)
		{
			Vector3 v = RepositionBalloonPos(NaviWinInfo[num].info.pos, num);
			v = Conversion.DQ8ToUnityPos(v);
			v = Utility.WorldToTouchGUIForDownResolution(App.cameraManager.GetActiveUnityCamera(), v);
			pBalloon.SetPosition(v, num);
			if (NaviWinInfo[num].info.kind == eNaviKind.NPC)
			{
				int npc_id = NaviWinInfo[num].info.npc_id;
				int num2 = scene.VillagerMan.ConvertCharaIDtoUniqueID(npc_id);
				CVillage_load_stateinfo villagerInfoUniqueID = scene.VillagerMan.GetVillagerInfoUniqueID(num2);
				// Squared talk radius for the NPC: autotalk_r 1.5 gives 30, squared 900; a
				// non-positive value falls back to 1225, which is 35 squared.
				float num3 = -1f;
				if (villagerInfoUniqueID != null)
				{
					num3 = villagerInfoUniqueID.autotalk_r * 20f;
				}
				if (num3 <= 0f)
				{
					num3 = 1225f;
				}
				else
				{
					num3 *= num3;
				}
				// Automatic press: a non-recorded NPC within the radius while the player is still
				// and fst_move is nonzero presses the balloon and returns 3, unless a latched
				// press below overrides it.
				if (VillTalkId_jn != NaviWinInfo[num].info.npc_id)
				{
					float sqrMagnitude = (pos - NaviWinInfo[num].info.pos).sqrMagnitude;
					if (sqrMagnitude < num3 && chk_move == 0 && fst_move != 0)
					{
						pBalloon.Press(num, true);
						result = 3;
					}
				}
				float sqrMagnitude2 = (pos - NaviWinInfo[num].info.pos).sqrMagnitude;
				if (sqrMagnitude2 < num3)
				{
					if (VillTalkId_jn != -1)
					{
						pBalloon.ChangeBalloonPtn(BalloonPtn.A, num);
						baloon_ptn = 0;
					}
					else if (chk_move == 0 && fst_move == 0)
					{
						pBalloon.ChangeBalloonPtn(BalloonPtn.A, num);
						baloon_ptn = 0;
					}
					else
					{
						pBalloon.ChangeBalloonPtn(BalloonPtn.B, num);
						baloon_ptn = 1;
					}
				}
				else
				{
					pBalloon.ChangeBalloonPtn(BalloonPtn.A, num);
					baloon_ptn = 0;
				}
			}
			else if (NaviWinInfo[num].info.near_stat == 0)
			{
				pBalloon.ChangeBalloonPtn(BalloonPtn.A, num);
				baloon_ptn = 2;
			}
			else if (NaviWinInfo[num].info.near_stat == 1)
			{
				pBalloon.ChangeBalloonPtn(BalloonPtn.B, num);
				baloon_ptn = 3;
			}
		}
		else if (NaviWinInfo[num].status == eNaviStatus.NAVI)
		{
			baloon_ptn = 4;
		}
		int num4 = 0;
		// AreaCircleNum < 0 limits this to the first NPC slot per update. The circle is attached
		// only when it belongs to another NPC, using the villager's raw autotalk_r as its radius
		// and circle_h as its distance.
		if ((NaviWinInfo[num].status == eNaviStatus.BALLOON || NaviWinInfo[num].status == eNaviStatus.NAVI) && NaviWinInfo[num].info.kind == eNaviKind.NPC && AreaCircleNum < 0)
		{
			if (Circle_npc_id != NaviWinInfo[num].info.npc_id)
			{
				CCharacter2 character = dq_main.GetActiveScene().GetCharacter(NaviWinInfo[num].info.npc_id);
				CCharacter2 controlChara = scene.GetControlChara();
				if (character != null && controlChara != null)
				{
					float circleRad = -1f;
					float circleDistance = 0f;
					int npc_id2 = scene.VillagerMan.ConvertCharaIDtoUniqueID(NaviWinInfo[num].info.npc_id);
					CVillage_load_stateinfo villagerInfoUniqueID2 = scene.VillagerMan.GetVillagerInfoUniqueID(npc_id2);
					if (villagerInfoUniqueID2 != null)
					{
						circleRad = villagerInfoUniqueID2.autotalk_r;
						circleDistance = villagerInfoUniqueID2.circle_h;
					}
					UseNaviAreaCircle(circleRad);
					NaviAreaCircle.Attach(character, circleDistance);
					NaviAreaCircle.SetState(AreaCircle.State.Open);
					num4 = 1;
					Circle_npc_id = NaviWinInfo[num].info.npc_id;
				}
			}
			else
			{
				num4 = 2;
			}
			AreaCircleNum = num;
		}
		// The OK latch is global, so the first slot updated after the press, slot 0, reports it.
		if (NaviWinPressFlg)
		{
			NaviWinPressFlg = false;
			result = 2;
		}
		else if (BalloonPressFlg[num])
		{
			BalloonPressFlg[num] = false;
			result = 1;
		}
		// With auto_event at 1 a frame without a press sets it to 2 and returns 0; a press resets
		// it to 0 and is reported.
		if (auto_event == 1)
		{
			if (result == 0)
			{
				auto_event = 2;
				return 0;
			}
			auto_event = 0;
		}
		return result;
	}

	/// <summary>
	/// Picks a common message by navi_use: 101, 102 and 103 read number 60599 + 22 = 60621, 1003
	/// reads 60599 + 31 = 60630, and any other value returns the text "no mes".
	/// </summary>
	private static string GetNaviWindowMessage(dqCScene scene, int num)
	{
		string result = "no mes";
		if (navi_use == 101)
		{
			int num2 = 22;
			int msgNo = 60599 + num2;
			result = MessageManager.GetCommonMsgBody(msgNo, true);
		}
		else if (navi_use == 102)
		{
			int num3 = 22;
			int msgNo2 = 60599 + num3;
			result = MessageManager.GetCommonMsgBody(msgNo2, true);
		}
		else if (navi_use == 103)
		{
			int num4 = 22;
			int msgNo3 = 60599 + num4;
			result = MessageManager.GetCommonMsgBody(msgNo3, true);
		}
		else if (navi_use == 1003)
		{
			int num5 = 31;
			int msgNo4 = 60599 + num5;
			result = MessageManager.GetCommonMsgBody(msgNo4, true);
		}
		return result;
	}

	/// <summary>
	/// Whether the navigation window shows a cancel button: false only for NAGE, JNAGE and PUSH,
	/// true for every other kind.
	/// </summary>
	private static bool GetNaviWindowBtn(int num)
	{
		bool result = false;
		switch (NaviWinInfo[num].info.kind)
		{
		default:
			result = true;
			break;
		case eNaviKind.DOOR:
		case eNaviKind.TARU:
		case eNaviKind.TSUBO:
		case eNaviKind.JYORO:
		case eNaviKind.TAKARA:
		case eNaviKind.LADDER_B:
		case eNaviKind.LADDER_T:
		case eNaviKind.TANSU:
		case eNaviKind.FUDA:
		case eNaviKind.NPC:
			result = true;
			break;
		case eNaviKind.DEBUG:
			result = true;
			break;
		case eNaviKind.NAGE:
		case eNaviKind.JNAGE:
		case eNaviKind.PUSH:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// False when the field UI debug switch is on, so every open test then fails and no slot is
	/// closed through it.
	/// </summary>
	private static bool CheckOpenNaviWindow(int num)
	{
		if (DebugDefs.UI_FIELDNGUI_SCENE_OFF)
		{
			return false;
		}
		if (NaviWinInfo[num].status == eNaviStatus.NONE)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// NPC slots get the talk balloon style; every other kind gets the generic style.
	/// </summary>
	private static BalloonType GetBalloonType(int num)
	{
		return NaviWinInfo[num].info.kind switch
		{
			eNaviKind.NPC => BalloonType.Talk, 
			_ => BalloonType.Other, 
		};
	}

	/// <summary>
	/// Raises the anchor above the target: 30 units for NPCs, 25 for other kinds, then 20 lower in
	/// MAINVIEW_TOPO, so an NPC in that view sits 10 units up.
	/// </summary>
	private static Vector3 RepositionBalloonPos(Vector3 pos, int num)
	{
		switch (NaviWinInfo[num].info.kind)
		{
		case eNaviKind.NPC:
			pos.y += 30f;
			break;
		default:
			pos.y += 25f;
			break;
		}
		if (dq_ctrl.DqGetViewMode() == MAINVIEW.MAINVIEW_TOPO)
		{
			pos.y -= 20f;
		}
		return pos;
	}

	/// <summary>
	/// Only latches the press; the slot update consumes it on the next update.
	/// </summary>
	private static void dgCallbackNaviWinPressOk()
	{
		NaviWinPressFlg = true;
	}

	/// <summary>
	/// Latches a press for the balloon's pressIndex only when that slot is open, so a press on a
	/// freed slot is ignored.
	/// </summary>
	private static void dgCallbackBalloonPress()
	{
		if (CheckOpenNaviWindow(pBalloon.pressIndex))
		{
			BalloonPressFlg[pBalloon.pressIndex] = true;
		}
	}

	/// <summary>
	/// Peeks at a latch without clearing it: flg 0 reads the OK latch, any other value reads the
	/// latch of the balloon's pressIndex. Returns 1 when set, else 0.
	/// </summary>
	public static int GetNaviWinPress(int flg = 0)
	{
		if (flg == 0)
		{
			if (NaviWinPressFlg)
			{
				return 1;
			}
		}
		else if (BalloonPressFlg[pBalloon.pressIndex])
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Copies slot num's stored info out; the slot must be within 0 to 7.
	/// </summary>
	public static void GetNaviInfo(out sNaviInfo navinfo, int num)
	{
		navinfo = NaviWinInfo[num].info;
	}

	/// <summary>
	/// Returns the slot found by the last update, logging and returning 0 when none was found, so a
	/// caller cannot tell that case from slot 0.
	/// </summary>
	public static int GetPressNum()
	{
		if (BalloonPressNum < 0)
		{
			Debug.Log("BalloonPressNum :" + BalloonPressNum);
			return 0;
		}
		return BalloonPressNum;
	}

	/// <summary>
	/// Releases the controls, tables and area circle; Init must run again before any update or open
	/// call, since those index the nulled tables.
	/// </summary>
	public static void Destroy()
	{
		pNaviWin = null;
		pBalloon = null;
		NaviSrchTbl = null;
		NaviWinInfo = null;
		AreaCircle.Delete(NaviAreaCircle);
		NaviAreaCircle = null;
		mAutoEventData = null;
		mDoorEventData = null;
	}

	/// <summary>
	/// False when navi_use is 0 or leaves remainder 3 when divided by 100, which covers 103 and
	/// 1003; true for every other value.
	/// </summary>
	public static bool IsNaviWinActStop()
	{
		if (navi_use == 0)
		{
			return false;
		}
		if (navi_use % 100 == 3)
		{
			return false;
		}
		if (navi_use == 1003)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Closes all slots quickly. An NPC balloon slot is recorded in VillTalkId_jn only if
	/// baloon_ptn is 1 at that moment; each close resets baloon_ptn to -1, so later slots see -1.
	/// </summary>
	public static void NaviWinClean()
	{
		if (NaviWinInfo != null)
		{
			for (int i = 0; i < 8; i++)
			{
				if (NaviWinInfo[i].status == eNaviStatus.BALLOON && NaviWinInfo[i].info.kind == eNaviKind.NPC && baloon_ptn == 1)
				{
					VillTalkId_jn = NaviWinInfo[i].info.npc_id;
					Debug.Log("VillTalkId_jn:" + VillTalkId_jn);
				}
				CloseNaviWindow(i, quick: true);
			}
		}
	}

	/// <summary>
	/// Standing point in front of a door, 18 units from its position. The door's forward axis comes
	/// from its Y rotation (row 2 with x negated); the dot product picks which side the player is
	/// on, and the angle is the yaw minus π plus 0.4 or the yaw minus 0.4. Without the field
	/// background, a placed part at a nonzero position supplies the rotation.
	/// </summary>
	public static void GetPlPosOpenDoor(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		Vector3 vector = ed.matPos;
		Vector3 vector2 = ed.rot;
		if (!dq_fieldmap.IsFieldLoadBG())
		{
			CMap mainMap = scene.GetMainMap();
			CMapParts placeParts = mainMap.GetPlaceParts(ed.info.parts_id);
			if (placeParts.GetPosition() != Vector3.zero)
			{
				vector2 = placeParts.GetRotation();
			}
		}
		mg_calc.mgRotMatrixY(out var mat, vector2[1]);
		Vector3 lhs = mat.GetRow(2);
		lhs.x *= -1f;
		Vector3 rhs = pl_pos - vector;
		float num = 18f;
		float num2;
		if (Vector3.Dot(rhs, lhs) < 0f)
		{
			num2 = vector2.y - (float)Math.PI + 0.4f;
		}
		else
		{
			num2 = vector2.y - 0.4f;
		}
		num2 = mg_calc.mgAngleLimit(num2);
		mv_pos.x = Conversion.sin(num2) * num + vector.x;
		mv_pos.y = vector.y;
		mv_pos.z = Conversion.cos(num2) * num + vector.z;
	}

	/// <summary>
	/// Like GetPlPosOpenDoor but at 20 units, on the yaw or the yaw minus π with no 0.4 offset,
	/// always using the event's own position and rotation.
	/// </summary>
	public static void GetPlPosOpenDoorMpJmp(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		Vector3 matPos = ed.matPos;
		Vector3 rot = ed.rot;
		mg_calc.mgRotMatrixY(out var mat, rot.y);
		Vector3 lhs = mat.GetRow(2);
		lhs.x *= -1f;
		Vector3 rhs = pl_pos - matPos;
		float num = Vector3.Dot(lhs, rhs);
		float num2 = 20f;
		float num3 = ((!(num < 0f)) ? rot.y : (rot.y - (float)Math.PI));
		num3 = mg_calc.mgAngleLimit(num3);
		mv_pos.x = Conversion.sin(num3) * num2 + matPos.x;
		mv_pos.y = matPos.y;
		mv_pos.z = Conversion.cos(num3) * num2 + matPos.z;
	}

	/// <summary>
	/// Standing point 20 units from the box along the direction from the box toward the player,
	/// from atan2 of the x and z offsets. Without the field background the placed part gives
	/// position and rotation; the optional num is not read.
	/// </summary>
	public static void GetPlPosOpenTBox(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos, int num = 0)
	{
		mv_pos = new Vector3();
		Vector3 Pos;
		Vector3 vector;
		if (dq_fieldmap.IsFieldLoadBG())
		{
			Pos = ed.matPos;
			vector = ed.rot;
		}
		else
		{
			CMap mainMap = scene.GetMainMap();
			CMapParts placeParts = mainMap.GetPlaceParts(ed.info.parts_id);
			Pos = placeParts.GetPosition();
			vector = placeParts.GetRotation();
		}
		mg_calc.mgRotMatrixY(out var mat, vector.y);
		Vector3 lhs = mat.GetRow(2);
		lhs.x *= -1f;
		Vector3 rhs = pl_pos - Pos;
		float num2 = Vector3.Dot(lhs, rhs);
		float mv_len = 20f;
		float num3 = Conversion.atan2f(rhs.x, rhs.z);
		num3 = mg_calc.mgAngleLimit(num3);
		mv_pos.x = Conversion.sin(num3) * mv_len + Pos.x;
		mv_pos.y = Pos.y;
		mv_pos.z = Conversion.cos(num3) * mv_len + Pos.z;
	}

	/// <summary>
	/// Standing point 16 units from the sack along its own yaw, whichever side the player is on.
	/// </summary>
	public static void GetPlPosOpenSack(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		Vector3 Pos;
		Vector3 vector;
		if (dq_fieldmap.IsFieldLoadBG())
		{
			Pos = ed.matPos;
			vector = ed.rot;
		}
		else
		{
			CMap mainMap = scene.GetMainMap();
			CMapParts placeParts = mainMap.GetPlaceParts(ed.info.parts_id);
			Pos = placeParts.GetPosition();
			vector = placeParts.GetRotation();
		}
		mg_calc.mgRotMatrixY(out var mat, vector.y);
		Vector3 lhs = mat.GetRow(2);
		lhs.x *= -1f;
		Vector3 rhs = pl_pos - Pos;
		float num = Vector3.Dot(lhs, rhs);
		float num2 = 16f;
		float num3 = vector.y;
		num3 = mg_calc.mgAngleLimit(num3);
		mv_pos.x = Conversion.sin(num3) * num2 + Pos.x;
		mv_pos.y = Pos.y;
		mv_pos.z = Conversion.cos(num3) * num2 + Pos.z;
	}

	/// <summary>
	/// Standing point 23.5 units along the placed part's yaw. The part is always read from the main
	/// map, so parts_id must name a placed part.
	/// </summary>
	public static void GetPlPosWardrobe(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		CMap mainMap = scene.GetMainMap();
		CMapParts placeParts = mainMap.GetPlaceParts(ed.info.parts_id);
		Vector3 position = placeParts.GetPosition();
		Vector3 rotation = placeParts.GetRotation();
		mg_calc.mgRotMatrixY(out var mat, rotation.y);
		Vector3 lhs = mat.GetRow(2);
		lhs.x *= -1f;
		Vector3 rhs = pl_pos - position;
		float num = Vector3.Dot(lhs, rhs);
		float num2 = 23.5f;
		float num3 = rotation.y;
		num3 = mg_calc.mgAngleLimit(num3);
		mv_pos.x = Conversion.sin(num3) * num2 + position.x;
		mv_pos.y = position.y;
		mv_pos.z = Conversion.cos(num3) * num2 + position.z;
	}

	/// <summary>
	/// Standing point 24.3 units along the placed part's yaw, with the same parts_id requirement as
	/// GetPlPosWardrobe.
	/// </summary>
	public static void GetPlPosBookRack(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		CMap mainMap = scene.GetMainMap();
		CMapParts placeParts = mainMap.GetPlaceParts(ed.info.parts_id);
		Vector3 position = placeParts.GetPosition();
		Vector3 rotation = placeParts.GetRotation();
		mg_calc.mgRotMatrixY(out var mat, rotation.y);
		Vector3 lhs = mat.GetRow(2);
		lhs.x *= -1f;
		Vector3 rhs = pl_pos - position;
		float num = Vector3.Dot(lhs, rhs);
		float num2 = 24.3f;
		float num3 = rotation.y;
		num3 = mg_calc.mgAngleLimit(num3);
		mv_pos.x = Conversion.sin(num3) * num2 + position.x;
		mv_pos.y = position.y;
		mv_pos.z = Conversion.cos(num3) * num2 + position.z;
	}

	/// <summary>
	/// Point on the event's half-extent scaled toward the player. Example: object at the origin,
	/// player at (10,0,0), scale (8,4,6): the normalized direction (1,0,0) scaled by half of 8
	/// gives (4,0,0). A placed part at a nonzero position replaces the event position when the
	/// field background is not loaded.
	/// </summary>
	public static void GetPlPosDefault(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		Vector3 Pos = ed.matPos;
		if (!dq_fieldmap.IsFieldLoadBG() && ed.info.parts_id > 0)
		{
			Vector3 position;
			CMap mainMap = scene.GetMainMap();
			CMapParts placeParts = mainMap.GetPlaceParts(ed.info.parts_id);
			if (placeParts != null)
			{
				position = placeParts.GetPosition();
				if (position != Vector3.zero)
				{
					Pos = position;
				}
			}
		}
		Vector3 vector = (mv_pos = pl_pos - Pos);
		vector.Normalize();
		vector.x *= ed.scale.x / 2f;
		vector.y *= ed.scale.y / 2f;
		vector.z *= ed.scale.z / 2f;
		mv_pos = Pos + vector;
		Debug.DQ8DrawLine(mv_pos, pl_pos, Color.green);
	}

	public static void GetPlPosPickUpItem(dqCScene scene, CSceneEventData ed, Vector3 pl_pos, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		mv_pos = ed.matPos;
	}

	/// <summary>
	/// Point 4 units from the ladder along its yaw, at the ladder's height.
	/// </summary>
	public static void GetPlPos2ladder(CSceneEventData ed, out Vector3 mv_pos)
	{
		mv_pos = new Vector3();
		Vector3 matPos = ed.matPos;
		float mv_len = 4f;
		float num = ed.rot.y;
		num = mg_calc.mgAngleLimit(num);
		mv_pos.x = Conversion.sin(num) * mv_len + matPos.x;
		mv_pos.y = matPos.y;
		mv_pos.z = Conversion.cos(num) * mv_len + matPos.z;
	}

	/// <summary>
	/// Casts against map collision between the two points, both raised 4 units, and returns 1 when
	/// blocked, which makes SearchMapFunction drop the event.
	/// </summary>
	public static int ChkPlMove(Vector3 pl_pos, Vector3 mv_pos)
	{
		Vector3 vector = pl_pos;
		Vector3 vector2 = mv_pos;
		vector.y += 4f;
		vector2.y += 4f;
		COLATR_CHARA_PASS pass = COLATR_CHARA_PASS.CTRLCHRONLY;
		int num = -1;
		Debug.DQ8DrawLine(vector, vector2, Color.magenta);
		if (move.UnityCheckHit(COL_SELECT.CHARA, UNITY_COL_FLAG.Map, vector, vector2, out var hitInfo, through3dcol: true, pass))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Same test as ChkPlMove but raised 10 units, used as the line-of-sight check for events of
	/// other codes.
	/// </summary>
	public static int ChkPlSight(Vector3 pl_pos, Vector3 mv_pos)
	{
		Vector3 vector = pl_pos;
		Vector3 vector2 = mv_pos;
		vector.y += 10f;
		vector2.y += 10f;
		COLATR_CHARA_PASS pass = COLATR_CHARA_PASS.CTRLCHRONLY;
		int num = -1;
		Debug.DQ8DrawLine(vector, vector2, Color.magenta);
		if (move.UnityCheckHit(COL_SELECT.CHARA, UNITY_COL_FLAG.Map, vector, vector2, out var hitInfo, through3dcol: true, pass))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// True only when the target, raised by tgt_y, lies within 20 degrees of the camera's view
	/// direction: the angle between the target-to-camera vector and the view direction must be at
	/// least 160 degrees.
	/// </summary>
	public static bool InSightCheck(dqCScene scene, Vector3 tgtpos, float tgt_y = 10f)
	{
		CCameraControl activeCamera = scene.GetActiveCamera();
		Vector3 cameraPos = activeCamera.GetCameraPos();
		Vector3 dir = activeCamera.GetDir();
		tgtpos.y += tgt_y;
		Vector3 normalized = (cameraPos - tgtpos).normalized;
		if (Vector3.Angle(normalized, dir) < 160f)
		{
			return false;
		}
		Debug.DQ8DrawLine(cameraPos, tgtpos, Color.green);
		return true;
	}

	/// <summary>
	/// Party-member version of Update with the same slot cycle and return codes, except that every
	/// slot gets its camera rank. After the slot updates, the balloon of the member riding the
	/// horse is shifted by AdjustRidingHorseTorode, overriding the position the update just set.
	/// </summary>
	public static int UpdatePartyTalk(dqCScene scene, Vector3 pos, Vector3 velo, CSceneEventData[] edata, int chk_move, int hmode)
	{
		if (!onPartyTalk)
		{
			return -1;
		}
		sNaviWinInfo[] navinfo;
		int num = SetPartyTalkObject(out navinfo, scene, pos, velo, edata, chk_move, hmode);
		if (num > 0)
		{
			if (chk_move == 1 && FieldGUIManager.GUIPad.isAnyMove)
			{
				pBalloon.Reset();
			}
			for (int i = 0; i < num; i++)
			{
				if (!CheckOpenNaviWindow(i) || !CmpNaviInfo(navinfo[i], NaviWinInfo[i]))
				{
					CloseNaviWindowChg(i);
					OpenPartyTalkNaviWindow(navinfo[i].info, scene, i, navinfo[i].partyTalkIndex);
				}
				else
				{
					NaviWinInfo[i].info.pos = navinfo[i].info.pos;
					if (navinfo[i].info.obj_type == eNaviObj.MAPEVENT && NaviWinInfo[i].info.pos != NaviWinInfo[i].info.edata.matPos)
					{
						Debug.Log("Wrong pos");
					}
				}
				pBalloon.UpdateNearNo(i, i, navinfo[i].camnear);
			}
			for (int j = num; j < 8; j++)
			{
				if (CheckOpenNaviWindow(j))
				{
					CloseNaviWindow(j);
				}
			}
		}
		else
		{
			for (int k = 0; k < 8; k++)
			{
				if (hmode > 0)
				{
					if (hmode % 100 == 3)
					{
						continue;
					}
					if (!CheckOpenNaviWindow(k))
					{
						continue;
					}
				}
				if (CheckOpenNaviWindow(k))
				{
					CloseNaviWindow(k);
				}
			}
		}
		int result = 0;
		BalloonPressNum = -1;
		AreaCircleNum = -1;
		for (int l = 0; l < 8; l++)
		{
			int num2 = UpdatePartyTalkNaviWindow(scene, pos, chk_move, l);
			if (result == 0 && num2 != 0)
			{
				BalloonPressNum = l;
				result = num2;
			}
		}
		TalkPartyMember talkPartyMember = TalkPartyMember.Get();
		if (talkPartyMember != null && talkPartyMember.IsRidingHorse && ridingHorseTordeNaviIndex >= 0)
		{
			AdjustBalloonPos(ridingHorseTordeNaviIndex, talkPartyMember.AdjustRidingHorseTorode);
		}
		if (result > 0 && result < 3)
		{
			BalloonPressNum = pBalloon.pressIndex;
		}
		return result;
	}

	/// <summary>
	/// Moves slot num's balloon by addPos on top of the position it already has.
	/// </summary>
	private static void AdjustBalloonPos(int num, Vector3 addPos)
	{
		Vector3 position = pBalloon.GetPosition(num);
		pBalloon.SetPosition(position + addPos, num);
	}

	/// <summary>
	/// Builds slot data from the party-member entries, capped at 8. Unlike SearchNaviObeject no
	/// distance sort is applied; each entry also carries partyTalkIndex, which selects its press
	/// callback.
	/// </summary>
	private static int SetPartyTalkObject(out sNaviWinInfo[] navinfo, dqCScene scene, Vector3 pos, Vector3 velo, CSceneEventData[] edata, int chk_move, int hmode)
	{
		int num = 0;
		sNaviSrchInfo sNaviSrchInfo = default(sNaviSrchInfo);
		num = 0;
		SearchPartyTalkFunction(ref num, scene, pos, velo, edata, chk_move);
		if (num > 8)
		{
			num = 8;
		}
		navinfo = new sNaviWinInfo[num];
		CCameraControl activeCamera = scene.GetActiveCamera();
		sNaviSrchInfo[] array = new sNaviSrchInfo[num];
		for (int i = 0; i < num; i++)
		{
			array[i].dis = mg_calc.mgDistVector(activeCamera.GetCameraPos(), NaviSrchTbl[i].info.pos);
			array[i].index = (NaviSrchTbl[i].index = i);
		}
		for (int j = 0; j < num; j++)
		{
			navinfo[j].status = eNaviStatus.NONE;
			navinfo[j].info = NaviSrchTbl[j].info;
			navinfo[j].camnear = num;
			navinfo[j].partyTalkIndex = NaviSrchTbl[j].partyTalkIndex;
			for (int k = 0; k < num; k++)
			{
				if (NaviSrchTbl[j].index == array[k].index)
				{
					navinfo[j].camnear = k;
					break;
				}
			}
			if (num > 0)
			{
				if (navinfo[j].info.obj_type == eNaviObj.MAPEVENT)
				{
					navinfo[j].info.edata = new CSceneEventData();
					navinfo[j].info.edata.CopyFrom(NaviSrchTbl[j].info.edata);
				}
				else if (navinfo[j].info.obj_type == eNaviObj.MAPPARTS)
				{
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Restarts the table at 0 and adds every party member whose charaID is not -1 as an NPC
	/// balloon at that member's position, with counter 0. The table position of the member at
	/// RidingHorseTorodeIndex is kept for the balloon shift.
	/// </summary>
	private static bool SearchPartyTalkFunction(ref int nw_n, dqCScene scene, Vector3 pos, Vector3 velo, CSceneEventData[] edata, int chk_move)
	{
		bool result = false;
		ridingHorseTordeNaviIndex = -1;
		nw_n = 0;
		TalkPartyMember talkPartyMember = TalkPartyMember.Get();
		if (talkPartyMember != null && talkPartyMember.edataPT != null)
		{
			for (int i = 0; i < talkPartyMember.edataPT.Length; i++)
			{
				if (talkPartyMember.edataPT[i].charaID == -1)
				{
					continue;
				}
				Vector3 charaPos = talkPartyMember.edataPT[i].charaPos;
				float ldis = Vector3.Distance(pos, charaPos);
				int near = 1;
				int npc_id = talkPartyMember.edataPT[i].charaID;
				int counter = 0;
				SetNaviWinTbl(nw_n, eNaviKind.NPC, eNaviObj.MAPPARTS, ldis, near, charaPos);
				NaviSrchTbl[nw_n].info.npc_id = npc_id;
				NaviSrchTbl[nw_n].info.counter = counter;
				if (talkPartyMember.IsRidingHorse && talkPartyMember.RidingHorseTorodeIndex == i)
				{
					ridingHorseTordeNaviIndex = nw_n;
				}
				NaviSrchTbl[nw_n].partyTalkIndex = talkPartyMember.edataPT[i].charIndex;
				nw_n++;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Positions the balloon as UpdateNaviWindow does but always uses pattern A for NPCs, and
	/// reports only balloon presses as 1; no automatic press, OK latch or area circle is handled
	/// here.
	/// </summary>
	public static int UpdatePartyTalkNaviWindow(dqCScene scene, Vector3 pos, int chk_move, int num)
	{
		int result = 0;
		baloon_ptn = -1;
		if (NaviWinInfo[num].status == eNaviStatus.BALLOON)
		{
			Vector3 v = RepositionBalloonPos(NaviWinInfo[num].info.pos, num);
			v = Conversion.DQ8ToUnityPos(v);
			v = Utility.WorldToTouchGUIForDownResolution(App.cameraManager.GetActiveUnityCamera(), v);
			pBalloon.SetPosition(v, num);
			if (NaviWinInfo[num].info.kind == eNaviKind.NPC)
			{
				int npc_id = NaviWinInfo[num].info.npc_id;
				int num2 = scene.VillagerMan.ConvertCharaIDtoUniqueID(npc_id);
				CVillage_load_stateinfo villagerInfoUniqueID = scene.VillagerMan.GetVillagerInfoUniqueID(num2);
				float num3 = -1f;
				if (villagerInfoUniqueID != null)
				{
					num3 = villagerInfoUniqueID.autotalk_r * 20f;
				}
				if (num3 <= 0f)
				{
					num3 = 1225f;
				}
				else
				{
					num3 *= num3;
				}
				pBalloon.ChangeBalloonPtn(BalloonPtn.A, num);
				baloon_ptn = 0;
			}
		}
		if (BalloonPressFlg[num])
		{
			BalloonPressFlg[num] = false;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Opens only balloon entries, and only in a free slot; the press callback comes from
	/// pressTalkTBL by tblIdx, so each member's balloon calls its own handler.
	/// </summary>
	public static bool OpenPartyTalkNaviWindow(sNaviInfo navinfo, dqCScene scene, int num, int tblIdx)
	{
		bool result = false;
		if (NaviWinInfo[num].status == eNaviStatus.NONE)
		{
			NaviWinInfo[num].info = navinfo;
			if (navinfo.type == eNaviType.BALLOON)
			{
				pBalloon.SetPressDelegate(pressTalkTBL[tblIdx], num);
				BalloonType btype = GetBalloonType(num);
				pBalloon.SetDisplayType(btype, num, NaviWinInfo[num].info.outside);
				pBalloon.EnableDisplay(true, num, false);
				NaviWinInfo[num].status = eNaviStatus.BALLOON;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// For an open slot, forwards the member's method name to TalkPartyMember.PressTalkButton and
	/// then latches the slot press for the next update.
	/// </summary>
	private static void PartyTalkBalloonPress(string methodName)
	{
		if (CheckOpenNaviWindow(pBalloon.pressIndex))
		{
			TalkPartyMember.PressTalkButton(methodName);
			BalloonPressFlg[pBalloon.pressIndex] = true;
		}
	}

	/// <summary>
	/// Handler for party index 0; the five that follow differ only in the name passed.
	/// </summary>
	private static void PartyTalkBalloonPress0()
	{
		PartyTalkBalloonPress("PlayTouch0");
	}

	private static void PartyTalkBalloonPress1()
	{
		PartyTalkBalloonPress("PlayTouch1");
	}

	private static void PartyTalkBalloonPress2()
	{
		PartyTalkBalloonPress("PlayTouch2");
	}

	private static void PartyTalkBalloonPress3()
	{
		PartyTalkBalloonPress("PlayTouch3");
	}

	private static void PartyTalkBalloonPress4()
	{
		PartyTalkBalloonPress("PlayTouch4");
	}

	private static void PartyTalkBalloonPress5()
	{
		PartyTalkBalloonPress("PlayTouch5");
	}
}
