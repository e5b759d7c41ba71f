// Plain stand-in for the battle's camera scripts and scene-object sequences (the original renderer's battle camera): it keeps the script each runs, its frames, and the camera pose it sets; nothing is drawn.
using UnityEngine;

/// <summary>
/// The battle's scripts. btlCamera2 runs the camera scripts (a pose for the battle camera that
/// lasts SCRIPT_FRAMES frames); btlScript2 runs the battle scripts, of which script 100 starts
/// the play sequence of the action being shown.
/// </summary>
public static class btl_script2
{
	/// <summary>How many frames (30 fps) a camera script runs.</summary>
	public const int SCRIPT_FRAMES = 30;

	/// <summary>The battle script that starts the play sequence of the current action.</summary>
	public const int SCRIPT_PLAY_SEQ_START = 100;

	public const int REQ_BASE_MAX = 8;

	/// <summary>The battle scripts.</summary>
	public class CBtlScript2
	{
		public int script_id = -1;
		public int frame;

		/// <summary>Runs a battle script: 100 starts the play sequence of the action being shown.</summary>
		public void RunScript(int id)
		{
			script_id = id;
			frame = 0;
			if (id == SCRIPT_PLAY_SEQ_START) {
				VIS_COMMAND_OBJ vis = dq_battle.btlMainInfo.vis_com_obj;
				if (vis != null && vis.act_scene_id >= 0) {
					BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(vis.act_scene_id);
					int unit_id = inf != null ? inf.unit_id : -1;
					if (unit_id >= 1000) {
						unit_id = btl_ext_func.CheckPCUnitID(unit_id - 1000);
					}
					btl_playseqfunc.BPS_CTRL_START(unit_id, vis.act_scene_id, vis.action_tagid);
				}
			}
		}

		public void Step()
		{
			if (script_id >= 0) {
				frame++;
			}
		}
	}

	/// <summary>The battle camera's scripts: each sets the camera's pose for the kind of shot it is.</summary>
	public class CBtlCamera2
	{
		public int script_id = -1;
		public int frame;
		public bool put_monster_flg;
		public bool mess_step_flg;
		public bool auto_read_check;
		public bool impact_req;
		public mgCFrame motcam_frm;
		public int req_base_num;
		public int[] req_base_id = new int[REQ_BASE_MAX];

		/// <summary>Runs a camera script on the scene's battle camera.</summary>
		public void RunScript(dqCScene scene, int id)
		{
			script_id = id;
			frame = 0;
			btl_cam_flg = 2;
			scene.SetActiveCameraID(CameraID.BATTLE);
			CCameraControl cam = scene.GetActiveCamera();
			SetShot(cam, id);
		}

		/// <summary>Runs a camera script on the main scene.</summary>
		public void RunScript(int id)
		{
			RunScript(mloop.GetMainScene(), id);
		}

		/// <summary>
		/// The camera's pose for a script: behind the party looking at the monsters for the round
		/// (10) and the way in (11, 70, 71), in front of the party for the win or loss (13, 22, 32).
		/// </summary>
		static void SetShot(CCameraControl cam, int id)
		{
			if (cam == null) {
				return;
			}
			bool front = id == 13 || id == 22 || id == 32 || id == 1;
			Vector3 pos = front ? new Vector3(0f, 60f, 120f) : new Vector3(80f, 90f, -420f);
			Vector3 look = front ? new Vector3(0f, 30f, -180f) : new Vector3(0f, 30f, 120f);
			cam.SetTransMatrix(Matrix4x4.identity);
			cam.SetPos(btl_ext_func.BattleToField(pos));
			cam.SetRef(btl_ext_func.BattleToField(look));
		}

		public void SetAutoReadCheck(bool enable)
		{
			auto_read_check = enable;
		}

		/// <summary>The script's frames run; the camera stays on the shot once they are over.</summary>
		public void Step(dqCScene scene)
		{
			if (script_id < 0) {
				return;
			}
			frame++;
			if (frame >= GameDeltaFrame.TIMESPEED_ADJUSTRATE(SCRIPT_FRAMES)) {
				btl_cam_flg = 0;
			}
		}

		/// <summary>Asks for the camera's shake on the next hit.</summary>
		public void ReqImpactRun(dqCScene scene)
		{
			impact_req = false;
		}

		/// <summary>The camera steps the battle message along with its script.</summary>
		public void RequestMessStep()
		{
			mess_step_flg = true;
		}

		/// <summary>Gives the camera back the whole screen after a camera model used part of it.</summary>
		public void ResetCameraFrame(CCameraControl cam)
		{
			motcam_frm = null;
		}

		/// <summary>Asks a character to keep its base motion while a script moves it.</summary>
		public void RequestBaseMotion(int scene_id)
		{
			if (req_base_num < REQ_BASE_MAX) {
				req_base_id[req_base_num++] = scene_id;
			}
		}
	}

	public static CBtlScript2 btlScript2 = new CBtlScript2();
	public static CBtlCamera2 btlCamera2 = new CBtlCamera2();

	/// <summary>2 while a camera script moves the camera.</summary>
	public static int btl_cam_flg;

	static bool s_scriptLoaded;
	static int s_objSeqFrame;
	static bool s_objSeqOn;

	public static void SecureMemoryBtlScript2()
	{
		s_scriptLoaded = false;
	}

	/// <summary>Takes the battle's scripts from the battle data (they are built in here).</summary>
	public static void LoadBtlScriptFile2(FileBytePtr read_buff)
	{
		s_scriptLoaded = true;
	}

	public static void SetupBtlScript2()
	{
		btlScript2 = new CBtlScript2();
		btlCamera2 = new CBtlCamera2();
		btl_cam_flg = 0;
	}

	public static void ExitBtlScript2()
	{
		btlScript2.script_id = -1;
		btlCamera2.script_id = -1;
		btl_cam_flg = 0;
	}

	/// <summary>Drops a running camera script (a script buffer may be given to run instead; Null: none).</summary>
	public static void ResetCameraScript(BytePtr script)
	{
		btlCamera2.req_base_num = 0;
		btlCamera2.impact_req = false;
	}

	public static void InitBtlSeq()
	{
		s_objSeqFrame = 0;
		s_objSeqOn = true;
	}

	/// <summary>Steps the sequences of the scene objects the scripts move.</summary>
	public static void BtlObjSeqStep()
	{
		if (s_objSeqOn) {
			s_objSeqFrame++;
		}
	}

	public static void ExitBtlObjSeq()
	{
		s_objSeqOn = false;
	}

	/// <summary>How many monsters still stand (the boss fight of ZESICA moves its camera while any do).</summary>
	public static int GetMazesica()
	{
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[CBattleCharaMan.CHARA_INFO_MAX];
		return dq_battle.btlChrMan.ChooseSide(GROUP_ABSID.MONSTER, list, list.Length, true, false, false, -1, false);
	}
}
