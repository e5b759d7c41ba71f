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
	/// its event number). Returns cNaviWin.Update's result.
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
		return ret;
	}
}
