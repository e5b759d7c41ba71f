using UnityEngine;

/// <summary>
/// The battle loop's state (dq_battle.btlMainInfo): the round's progress, the background load
/// stage, the battle's memory stacks, the field it is fought on, the map parts it uses and its
/// flags.
/// </summary>
public class DQ_BATTLE_INFO : CppClass
{
	// Progress
	public int progress;
	public BTL_MODE mode;
	public DQ_BATTLE_MODE btl_mode;
	public int round;
	public bool battle_exit;
	public BTL_ROUND_RESULT battle_result;
	public VIS_COMMAND_OBJ vis_com_obj;
	public bool event_mode;
	public bool turn_end_flg;

	// Background load
	public INIT_BTLDATA init_data_load = INIT_BTLDATA.END;
	public int buildCounter;

	// Command input
	public bool cmd_turn_end;
	public bool menu_off;
	public int menu_off_prog;
	public DQ_CMDLOOP menu_result;
	public int control_id;

	// Memory
	public int stack_main_id;
	public mgCStack stack_main = new mgCStack();
	public mgCStack stack_extmotall = new mgCStack();
	public mgCStack[] stack_extmot = { new mgCStack(), new mgCStack(), new mgCStack(), new mgCStack() };
	public mgCStack stack_extmotcom = new mgCStack();
	public mgCStack stack_monster = new mgCStack();
	public mgCStack stack_read = new mgCStack();
	public mgCStack stack_cmn_eff = new mgCStack();
	public bool field_map;

	// Field
	public float field_angle;
	public Matrix4x4 field_trans = Matrix4x4.identity;
	public Matrix4x4 world_trans = Matrix4x4.identity;
	public Vector4[] abs_dir = new Vector4[2];
	public float target_check_rot;
	public float[] scale_atkput = new float[2];

	// Camera
	public int camera_cmd;
	public int camera_cmd_in;
	public bool camera_cmd_skip_flg;
	public bool camera_zoom;
	public bool pre_win_camera;
	public bool dead_camera_enable;

	// Entry, NPC and boss
	public bool btl_in;
	public bool btl_myteam;
	public bool boss_flag;
	public int chagos_unit_id = -1;
	public int chagos_scene_id = -1;
	public bool idoling;
	public bool win_motion_flg;
	public bool load_skin_exit_btlRoad;

	// Map parts the battle uses
	public DQ_RETHIS_MODE rethis;
	public CMapParts rethis_parts;
	public CMapPiece rethis_piece;
	public DQ8Transform[] rethis_frame = new DQ8Transform[9];
	public bool rap_cam;
	public CMapParts rap_cam_parts;
	public CMapPiece rap_cam_piece;
	public DQ8Transform rap_cam_pos;
	public DQ8Transform rap_cam_ref;
	public DQ8Transform rap_cam_rethis;
	public CMapPiece tue_piece;
	public CMapParts clowd_parts;

	// Drawing
	public float scene_step = 1f;
	public int scene_ctrl_flag;
	public float main_chara_alpha = 1f;
	public float bl_alpha;
	public bool blur_func;
	public bool draw_shadow_flag;
	public bool draw_hiteff_flag;
	public bool draw_outline_flag;
	public bool draw_range_flag;
	public TEXB[] texb_no = new TEXB[2];
	public int[] texb_num = new int[2];

	// Effects
	public int[] effect_script_id = new int[8];
	public CCharacter2[] chr_mahokanta = new CCharacter2[12];
	public CCharacter2[] chr_badstatus = new CCharacter2[24];
	public CCharacter2[] chr_shtaura = new CCharacter2[12];
	public CCharacter2[] chr_hiteffect = new CCharacter2[16];

	// Sound
	public SND_ID BasicSndID = SND_ID.NONE;
	public SND_ID BasicBtlSndID = SND_ID.NONE;

	/// <summary>Moves the background load to a stage; each stage builds from its first frame (buildCounter 0).</summary>
	public void SetTask_InitDataLoad(INIT_BTLDATA task)
	{
		init_data_load = task;
		buildCounter = 0;
	}

	/// <summary>True when one of the flag's bits is set in scene_ctrl_flag (bit 1 freezes the characters).</summary>
	public bool CheckSceneCtrlFlag(int flag)
	{
		return (scene_ctrl_flag & flag) != 0;
	}

	/// <summary>Empties the battle's stacks and drops their buffers.</summary>
	public void ReleaseAllStacks()
	{
		stack_main.Init();
		stack_extmotall.Init();
		for (int i = 0; i < stack_extmot.Length; i++) {
			stack_extmot[i].Init();
		}
		stack_extmotcom.Init();
		stack_monster.Init();
		stack_read.Init();
		stack_cmn_eff.Init();
	}
}
