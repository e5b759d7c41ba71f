using UnityEngine;

/// <summary>
/// The field control of the player: how the field is viewed, the navigation buffer of what the
/// player carries, the barrel held, the party's run motion, and the navigation of a frame
/// (NaviStep: the balloons and prompts near the control character, and what a pressed one does).
/// </summary>
public static class dq_ctrl
{
	/// <summary>The motion the party runs with.</summary>
	public const string RUN_MOTION = "走り";

	public static MAINVIEW MainViewMode = MAINVIEW.MAINVIEW_NORMAL;

	/// <summary>What the player carries, for the throw prompt.</summary>
	public static sNaviInfo naviInfo_buf;

	static CTaru activeTaru;
	static CSceneEventData[] edata = new CSceneEventData[cNaviWin.NAVIWIN_MAX];
	static Vector3 lastPos;

	public static MAINVIEW DqGetViewMode()
	{
		return MainViewMode;
	}

	public static string GetRunMotion()
	{
		return RUN_MOTION;
	}

	/// <summary>The barrel the player holds (null when none).</summary>
	public static CTaru pGetActiveTaru()
	{
		return activeTaru;
	}

	public static void SetActiveTaru(CTaru taru)
	{
		activeTaru = taru;
	}

	/// <summary>
	/// The navigation of a frame: cNaviWin.Update for the control character (moving when its
	/// position changed since the last frame). A pressed villager balloon closes the windows and
	/// boots the villager's talk, a pressed function point's balloon its event (event script of
	/// its event number). A pressed barrel's (pot's, watering can's) balloon lifts it: it is held
	/// (navi_use 103) and the throw prompt shows until its OK, or a tap anywhere, throws it.
	/// Returns cNaviWin.Update's result.
	/// </summary>
	public static int NaviStep(dqCScene scene)
	{
		CCharacter2 player = scene.GetControlChara();
		if (player == null) {
			return 0;
		}
		Vector3 pos = player.GetPosition();
		Vector3 velo = pos - lastPos;
		lastPos = pos;
		int chk_move = (velo.sqrMagnitude > 0f) ? 1 : 0;
		int ret = cNaviWin.Update(scene, pos, velo, edata, chk_move, cNaviWin.navi_use);
		if (ret == 0) {
			return 0;
		}
		sNaviInfo info;
		cNaviWin.GetNaviInfo(out info, cNaviWin.GetPressNum());
		Debug.Log("[field] navigation " + ret + ": " + info.kind + " " + (info.kind == eNaviKind.NPC ? "chara " + info.npc_id : info.obj_name));
		if (info.kind == eNaviKind.NPC && (ret == 1 || ret == 3)) {
			CVillEvent ev = new CVillEvent();
			ev.scene = scene;
			ev.chara_id = info.npc_id;
			ev.unique_id = scene.VillagerMan.ConvertCharaIDtoUniqueID(info.npc_id);
			CVillage_load_stateinfo vinfo = scene.VillagerMan.GetVillagerInfoUniqueID(ev.unique_id);
			ev.action = (vinfo != null) ? vinfo.script.action : 0;
			cNaviWin.NaviWinClean();
			dq_main.EvBoot.SetTalkTask(ev);
		}
		if (info.obj_type == eNaviObj.MAPEVENT && ret == 1) {
			cNaviWin.NaviWinClean();
			dq_main.EvBoot.SetBootTask(1, info.edata.param.no);
		}
		if ((info.kind == eNaviKind.TARU || info.kind == eNaviKind.TSUBO || info.kind == eNaviKind.JYORO) && ret == 1) {
			// The part leaves its place for the player's hands; the throw prompt opens next frame.
			CTaru taru = new CTaru();
			taru.status = CTaru.BRL.BRL_HOLD;
			SetActiveTaru(taru);
			naviInfo_buf = info;
			info.mparts.Show(false);
			cNaviWin.NaviWinClean();
			cNaviWin.navi_use = 103;
			Debug.Log("[field] " + info.mparts.GetPartsName() + " lifted");
		} else if (ret == 2 && cNaviWin.navi_use == 103) {
			// Thrown, the part breaks: it stays off the map.
			Debug.Log("[field] " + naviInfo_buf.mparts.GetPartsName() + " thrown");
			activeTaru.status = CTaru.BRL.BRL_NULL;
			SetActiveTaru(null);
			naviInfo_buf = default(sNaviInfo);
			cNaviWin.navi_use = 0;
			cNaviWin.NaviWinClean();
		}
		return ret;
	}
}
