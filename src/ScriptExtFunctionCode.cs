/*
 * Implements event-script commands for the camera, characters, village NPCs, BGM queries, resume
 * and suspend save data, and background file loading, along with protected helpers over the same
 * scene data. Each public command pops its inputs in order by post-incrementing the ScriptStack
 * and pushes its results with ScriptFunc.SetStack after those inputs. Bad arguments are reported
 * by throwing ScriptAssertException. Most commands reach the scene through mData.mEventScene,
 * while village commands may use the CVillEvent passed in obj instead. Work that spans several
 * calls, such as waiting, file reads and movie playback, is tracked through the ref retry value.
 */
using System;
using UnityEngine;
using MinigameManage;
using MapSnapshot;


public partial class ScriptExtFunctionCode
{
	// カメラの高さオフセットを現在の位置に合わせて再設定
	public bool _RESET_CTRLC_PARAM_HGTOFFS(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int	kind	= ScriptFunc.GetStackInt(stack++);
		CCameraControl	cam			= mData.mEventScene.GetActiveCamera();
		CameraParam		c_param		= cam.GetParam();
		
		UnityEngine.Vector3	ref_pos	= cam.GetRef();
		UnityEngine.Vector3	cam_pos	= cam.GetPos();
		
		// Vector3.Distance gives the full 3D distance between camera and reference point. It is
		// used to look up the height that the camera parameters give for that distance.
		float			dist_hrz	= DistVector(cam_pos, ref_pos);
		float			pos_height	= c_param.CalcDistHeight(dist_hrz);
		
		pos_height = c_param.CalcDistHeight(dist_hrz);
		// Negates the vertical gap plus the distance-based height. For example, ref y 10, camera y
		// 15 and height 3 give -(10 - 15 + 3) = 2.
		c_param.height_offset = -( ref_pos.y - cam_pos.y + pos_height );
		return true;
	}
	
	public bool _TOUCH_PAD_ALL_ONOFF(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int	kind = ScriptFunc.GetStackInt(stack++);
		
		// Only 0 disables the pad center; any other value enables it. The second argument is false
		// either way.
		if( kind == 0 ){
			FieldGUIManager.GUIPad.SetCenterEnableAtTalkCancelBlock(false, false);
		}else{
			FieldGUIManager.GUIPad.SetCenterEnableAtTalkCancelBlock(true, false);
		}
		
		return true;
	}

	public bool _GET_AUTOSAVE_MAPNAME(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		// Pushes the saved map number, an int, not a name string.
		ScriptFunc.SetStack(stack, dq_main.SaveData.SaveMapNo);
		return true;
	}

	public bool _RESET_CTRLC_PARAM_OLD_REF(ScriptStack stack, int argc, ref int retry, System.Object obj)
	{
		CCameraControl		cam			= mData.mEventScene.GetActiveCamera();
		UnityEngine.Vector3		cam_pos	= cam.GetPos();
		// The old reference is set to the camera's own position, not to its current reference
		// point.
		cam.SetOldRef(cam_pos);
		
		return true;
	}
	
	// アセットとメモリの解放
	public bool _RELEASE_ASSETS_AND_MEMORY(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		// Resources are unloaded first, and then garbage collection runs directly in the same
		// call.
		ResourceUnloader.CallDirect();
		GarbageCollectManager.CollectDirect();
		return true;
	}
	
	// BGMのループ部を含んだ再生時間を得る
	public bool _GET_BGM_TIME(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int		kind	= ScriptFunc.GetStackInt(stack++);
		char[]	sep		= new char[2]{'_', '.'};
		int		id;
		switch(kind) {
			case 0:
				// The id is taken from the second-to-last piece after splitting on '_' and '.'.
				// For example, "bgm_12.ogg" splits into bgm, 12 and ogg, giving 12. A name with no
				// separator has no such piece, so the index throws IndexOutOfRangeException.
				string[] bgmFileName = ScriptFunc.GetStackString(stack++).Split(sep);
				if(!int.TryParse(bgmFileName[bgmFileName.Length - 2], out id)) {
					// A non-numeric piece becomes -1 before the existence check.
					id = -1;
				}
				// Kind 0 pushes whether the field BGM exists, kind 1 pushes the total play time,
				// kind 2 pushes the elapsed time, and any other kind throws.
				ScriptFunc.SetStack(stack++, ((dqCScene)mData.mEventScene).IsFieldBGMExist(id));
				break;
			
			case 1:
				ScriptFunc.SetStack(stack++, ((dqCScene)mData.mEventScene).GetBGMPlayTime( ));
				break;
				
			case 2:
				ScriptFunc.SetStack(stack++, ((dqCScene)mData.mEventScene).GetBGMElapsedPlaybackTime( ));
				break;
			
			default:
				throw new ScriptAssertException("_GET_BGM_TIME: Invalid kind["+kind+"]");
		}
		return(true);
	}
	
	// 強制戦闘セーブの有効設定
	public bool _COMPULSION_BATTLE_SAVE(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		dq_mapjump.CompulsionBattleSave = ScriptFunc.GetStackBool(stack++);
		
		return(true);
	}
	
	// ボス再開用 マップオブジェクトID登録
	public bool _REGIST_RESUME_MAP_OBJ(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int	obj_no		= -1;
		string	label_name	= string.Empty;
		string	scene_label	= string.Empty;
		
		// The first argument is either an int object number or a string label. The other
		// identifier keeps its default of -1 or empty, so RegistMapObj gets exactly one meaningful
		// identifier.
		switch(stack.GetStackType()) {
		case SCRIPT_DATA_TYPE.TYPE_INT:
			obj_no = ScriptFunc.GetStackInt(stack++);
			break;
		case SCRIPT_DATA_TYPE.TYPE_STR:
			label_name = ScriptFunc.GetStackString(stack++);
			break;
		default:
			throw new ScriptAssertException("_REGIST_RESUME_MAP_OBJ: Invalid type[" + stack.GetStackType( ) + "]");
		}
		
		// A scene label is read only when argc is exactly 2; otherwise it stays empty.
		if(argc == 2) {
			scene_label = ScriptFunc.GetStackString(stack++);
		}
		
		ResumeExtensionData.RegistMapObj(obj_no, label_name, scene_label);
		return true;
	}
	
	// 指定したキャラクターが表示指定されるまで待つ
	public bool _WAIT_EOH_SYNC_CHARA(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int	char_no = ScriptFunc.GetStackInt(stack++);
		
		if(char_no < 0) {
			throw new ScriptAssertException("_WAIT_EOH_SYNC_CHARA: Invalid char_no[" + char_no +"]");
		}
		
		// While the character is missing, retry is set to 1. Once the character exists, retry
		// returns to 0. The command returns true in both cases, so waiting is signalled only
		// through retry.
		if(((dqCScene)mData.mEventScene).GetCharacter(char_no) == null) {
			retry = 1;
			return true;
		}
		
		retry = 0;
		return true;
	}
	
	
	// 再開地点の登録
	public bool _REGIST_RESUME_FUNC_POINT(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		string	label_name	= string.Empty;
		string	scene_label	= string.Empty;
		int		func_id	= -1;
		
		// Both forms pop two values: an int function id or a string label, followed by a scene
		// label. Any other stack type pops nothing, and the call goes ahead with the defaults.
		switch(stack.GetStackType()) {
		case SCRIPT_DATA_TYPE.TYPE_INT:
			func_id = ScriptFunc.GetStackInt(stack++);
			scene_label = ScriptFunc.GetStackString(stack++);
			break;
		case SCRIPT_DATA_TYPE.TYPE_STR:
			label_name = ScriptFunc.GetStackString(stack++);
			scene_label = ScriptFunc.GetStackString(stack++);
			break;
		}
		
		// 登録するポイントだけ再開地点配置
		if(!DebugDefs.SCRIPT_DISABLE_REGIST_RESUME_DATA) {
			// Only argc 4 makes the fourth parameter true; the extra argument's value is never
			// read. The whole call is skipped when the debug switch is set.
			ResumeExtensionData.SetFuncPointShow(func_id, label_name, scene_label, (argc == 4), false);
		}
		return true;
	}
	
	// ボス再開
	public bool _RESUME_BOSS_SAVE( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		ResumeExtensionData.Resume(dq_main.SaveData.SuspendData);
		
		return true;
	}
	
	// サスペンドデータ保存可否
	public bool _ENABLE_SUSPEND_SAVE( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		SaveCommonProcess.EnableSuspendSave(ScriptFunc.GetStackBool(stack++));
		return true;
	}
	
	// フィールド移動時の自動セーブを飛ばす
	public bool _SKIP_MAPJUMP_AUTO_SAVE( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		SaveCommonProcess.SkipMapJumpAutoSave = true;
		return true;
	}
	
	// フィールド移動時に常に自動セーブを行わない
	public bool _DISABLE_MAPJUMP_AUTO_SAVE( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		SaveCommonProcess.DisableMapJumpAutoSave = true;
		return true;
	}
	
	// 指定したマップオブジェクトの再開座標を取得する
	public bool _GET_SAVE_MAPOBJ_POS( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		UnityEngine.Vector3	pos	= UnityEngine.Vector3.zero;;
		int		obj_id		= -1;
		string	label_name	= string.Empty;
		string	scene_label	= string.Empty;
		
		switch(stack.GetStackType()) {
		case SCRIPT_DATA_TYPE.TYPE_INT:
			obj_id = ScriptFunc.GetStackInt(stack++);
			break;
		case SCRIPT_DATA_TYPE.TYPE_STR:
			label_name = ScriptFunc.GetStackString(stack++);
			break;
		}
		
		
		// argc counts the output slots as well as the inputs, as the commands below that check
		// argc 1 for a pure output show. With the four outputs pushed here (found result, x, y,
		// z), argc 6 means identifier, scene label and outputs.
		if(argc == 6) {
			scene_label = ScriptFunc.GetStackString(stack++);
		}
		
		// pos stays Vector3.zero unless the lookup fills it, and it is pushed after the lookup
		// result.
		ScriptFunc.SetStack(stack++, ResumeExtensionData.GetResumeEohPos(dq_main.SaveData.SuspendData, obj_id, label_name, scene_label, ref pos));
		ScriptFunc.SetStack(stack++, pos.x);
		ScriptFunc.SetStack(stack++, pos.y);
		ScriptFunc.SetStack(stack++, pos.z);
		
		return true;
	}
	
	// 再開地点が登録されているかを取得
	public bool _GET_SAVE_FUNCPOINT( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		string	label_name	= string.Empty;
		string	scene_label	= string.Empty;
		int		func_id		= -1;
		bool	is_show		= false;
		
		
		switch(stack.GetStackType()) {
		case SCRIPT_DATA_TYPE.TYPE_INT:
			func_id = ScriptFunc.GetStackInt(stack++);
			scene_label = ScriptFunc.GetStackString(stack++);
			break;
		case SCRIPT_DATA_TYPE.TYPE_STR:
			label_name = ScriptFunc.GetStackString(stack++);
			scene_label = ScriptFunc.GetStackString(stack++);
			break;
		}
		
		// Pushes the lookup result first and the is_show flag filled by it second.
		ScriptFunc.SetStack(stack++, ResumeExtensionData.GetResumeFuncPoint(dq_main.SaveData.SuspendData, func_id, label_name, scene_label, false, ref is_show));
		ScriptFunc.SetStack(stack++, is_show);
		return true;
	}
	
	// コントロールしているキャラクタIDを取得
	public bool _GET_CTRL_CHARA_ID( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		// The single counted slot is the output, so any input argument is rejected.
		if( argc != 1 ) {
			throw new ScriptAssertException("_GET_CTRL_CHARA_ID:Invalid arg num["+argc+"]");
		}

		int ctrl_id = mData.mEventScene.GetControlCharaID();
		
		ScriptFunc.SetStack(stack++, ctrl_id);        
	    return true;
	}
    
	// キャラクタのUnique IDに対応するCharaIDを戻す
	public bool _GET_UNI2CHRID(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int unique_id = ScriptFunc.GetStackInt(stack++);
		int chara_id;
		dqCScene scene;
		
		// With no event object, the active event scene is used. Otherwise obj must be a
		// CVillEvent, or the cast throws, and its own scene is used.
		if(obj == null) {
			scene = (dqCScene)mData.mEventScene;
		}else {
			scene = (dqCScene)((CVillEvent)obj).scene;
		}
		
		chara_id = scene.GetVillagerMan().GetSceneCharaID(unique_id);
		
		ScriptFunc.SetStack(stack++, chara_id);
	    return true;
	}

	// キャラクタのCharaIDに対応するUnique IDを戻す
	public bool _GET_CHRID2UNI(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int unique_id;
		int chara_id = ScriptFunc.GetStackInt(stack++);
		dqCScene scene;
		
		if(obj == null) {
			scene = (dqCScene)mData.mEventScene;
		}else {
			scene = (dqCScene)((CVillEvent)obj).scene;
		}
		
	    unique_id = scene.GetVillagerMan().ConvertCharaIDtoUniqueID(chara_id);
	    
		ScriptFunc.SetStack(stack++, unique_id);
	    return true;
	}
    
	// EVENTを起動する
	public bool _BOOT_EVENT(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int scriptno = ScriptFunc.GetStackInt(stack++);
		// Boots the script number through the boot task with the fixed first argument 1.
		dq_main.EvBoot.SetBootTask(1, scriptno);       
	    return true;
	}
	
	// 投げれるポイントを取得
	public bool _GET_THROW_POINT(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		UnityEngine.Vector3	disp;
		int	remain;

		// Pushes the remaining count and then the displacement, indexed 0 to 2 as x, y and z.
		remain = dq_ctrl_ext.GetThrowObj_RemainPos(out disp);

		ScriptFunc.SetStack(stack++, remain);
		ScriptFunc.SetStack(stack++, disp[0]);
		ScriptFunc.SetStack(stack++, disp[1]);
		ScriptFunc.SetStack(stack++, disp[2]);
		return true;
	}
    
	// NPC UniqueIDを取得する
	public bool _GET_UNIQUE_ID( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		// obj must be a CVillEvent; a null obj throws when the field is read.
		int unique_id = ((CVillEvent)obj).unique_id;
		
		ScriptFunc.SetStack(stack++, unique_id);		
	    return true;
	}

	// 現在のキャラクターIDを取得する
	public bool _GET_CHARA_ID( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		int chara_id = ((CVillEvent)obj).chara_id;
		
		ScriptFunc.SetStack(stack++, chara_id);		
	    return true;
	}

	// 現在のNPCアクションを取得する
	public bool _GET_ACTION_ID( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		int unique_id, action_id;
		
		// With one argument (the output), the action comes from the calling event in obj. With
		// two, the first is a unique id looked up through the scene's villager manager.
		switch(argc){
		  case 1:
			    action_id = ((CVillEvent)obj).action;
			    unique_id = ((CVillEvent)obj).unique_id;
			break;
		case 2:
				unique_id = ScriptFunc.GetStackInt(stack++);
				dqCScene scene;
				
				scene = (dqCScene)mData.mEventScene;
				action_id = scene.GetVillagerMan().GetVillagerAction(unique_id);
			
			break;
		default:
				throw new ScriptAssertException("_GET_ACTION_ID:Invalid arg num["+argc+"]");
		}
		
		ScriptFunc.SetStack(stack++, action_id);		
	    return true;
	}

	// 現在のNPCアクションを変更する
	public bool _SET_ACTION_ID( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		int	action, unique_id;
		CVillage_load_stateinfo	info;
		CVillEvent	ship;
		
		// With argc 1, the action is written to the calling event in obj. With argc 2, it is
		// written to the villager found by unique id.
		ship = (CVillEvent)obj;
		switch(argc)
		{
		case 1:
			action = ScriptFunc.GetStackInt(stack++);		
			ship.action = action;
			break;
		case 2:
			unique_id = ScriptFunc.GetStackInt(stack++);
			action = ScriptFunc.GetStackInt(stack++);
			                          
			// The (bool) cast uses the info type's own conversion. A failed lookup throws before
			// any action is written.
			if( !(bool)(info = ((dqCScene)ship.scene).VillagerMan.GetVillagerInfoUniqueID(unique_id)) ) {
				throw new ScriptAssertException("_SET_ACTION_ID: GetVillagerInfoUniqueID() fail unique_id=" + unique_id);
			}
			
			info.script.action = action;
			break;
		default:
				throw new ScriptAssertException("_SET_ACTION_ID:Invalid arg num["+argc+"]");
		}
		
		return true;
	}
	
	// 会話回数の設定と取得
	public bool _TALK_COUNT(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int kind	= ScriptFunc.GetStackInt(stack++);
		int work;
		CVillEvent ent = (CVillEvent)obj;
		
		// Kind 0 pops and stores a count, and kind 1 pushes the stored count. Any other kind pops
		// and pushes nothing more.
		switch(kind) {
			// 設定
			case 0:
				work = ScriptFunc.GetStackInt(stack++);
				ent.talk_cnt = work;
				break;

			// 取得
			case 1:
				work = ent.talk_cnt;
				ScriptFunc.SetStack(stack++, work);
				break;
		}
		return(true);
	}

	// フィールド用NPCの歩行速度を取得
	public bool _GET_FLDNPC_SPEED(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int backup_pos = ScriptFunc.GetStackInt(stack++);
		 
		// Pushes the field NPC move speed for the popped value.
		ScriptFunc.SetStack(stack++, place_animal.GetFieldNPCMoveSpeed(backup_pos));
		return true;
	}
	
	// 黒い犬オブジェクトが存在しているかと、その座標を取得
	public bool _GET_BLKDOG_POS(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		int exist_flag;
		UnityEngine.Vector3 pos;
		
		// Pushes the exist flag from the black dog lookup, then the x, y and z of the position it
		// returns.
		exist_flag = guidmap.GetBlackDogPos(out pos);
		
		ScriptFunc.SetStack(stack++, exist_flag);
		ScriptFunc.SetStack(stack++, pos.x);
		ScriptFunc.SetStack(stack++, pos.y);
		ScriptFunc.SetStack(stack++, pos.z);
		return true;
	}
	
	/// <summary>
	/// Pops the character id, motion name, optional MTN type (default PLAY) and optional step. All
	/// arguments are popped before the null check, so a missing character is ignored with the stack
	/// fully consumed. The step is applied only when a fourth argument was given.
	/// </summary>
	public bool _SET_CHARA_MOTION(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		CCharacter2	chara;
		string		motion_name;
		int kind;
		
		MTN type = MTN.PLAY;
		float step = -1;

		kind = ScriptFunc.GetStackInt(stack++);
		chara = mData.GetCharacter(kind);
		
		motion_name = ScriptFunc.GetStackString(stack++);
		
		// タイプを指定
		if( argc >= 3 ) {
			type = (MTN)ScriptFunc.GetStackInt(stack++);
		}
		
		// ステップも指定できるようにしてみたり
		if( argc >= 4 ) {
			step = ScriptFunc.GetStackFloat(stack++);
		}
		
		if( chara == null ) {
			return true;
		}
		
		chara.SetMotion(motion_name, type);
		if( argc >= 4 ) {
			chara.SetStep(step);
		}
		return true;
	}
	
	//テクスチャアニメ
	public bool _SET_CHARA_TANIME(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		CCharacter2	chara;
		string		texname;
		int kind;

		kind = ScriptFunc.GetStackInt(stack++);
		chara = mData.GetCharacter(kind);
		if( chara == null ) {
			throw new ScriptAssertException("_SET_CHARA_TANIME:No chara["+kind+"]");
		}
		
		texname = ScriptFunc.GetStackString(stack++);
		// Pops a bool that chooses between turning the texture animation on and turning it off.
		if(ScriptFunc.GetStackBool(stack++)){
			chara.TexAnimeOn(texname);
		}else{
			chara.TexAnimeOff(texname);
		}
		
		return true;
	}
	
	//指定のキャラクタが「走り」モーションかどうか
	public bool _CHECK_RUN_MOTION(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		CCharacter2	chara;

		int kind = ScriptFunc.GetStackInt(stack++);
		chara = mData.GetCharacter(kind);
		if( chara == null ) {
			throw new ScriptAssertException("_CHECK_RUN_MOTION:No chara["+kind+"]");
		}

		string now_mot = chara.GetNowMotionName();
		
		bool ret;
		// No current motion gives false. Ids below 4 compare with the run motion from dq_ctrl, and
		// higher ids compare with the fixed motion name literal.
		if( now_mot == null ){
			ret = false;
			
		}else if( kind < 4){
			ret = now_mot.Equals(dq_ctrl.GetRunMotion());
			
		}else {
			ret = now_mot.Equals("走り");
		}
		
		ScriptFunc.SetStack(stack++, ret);

		return true;
	}
	
	// 特定の部位だけ非表示にする
	public bool _SET_DRAW_ATTR(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		mgCFrame		frame;
		CCharacter2	chara;
		string		frame_name;
		int chrid;
		int attr;
		
		// キャラクターＩＤの取得
		chrid = ScriptFunc.GetStackInt(stack++);
		chara = mData.GetCharacter(chrid);
		if( chara == null ) {
			throw new ScriptAssertException("_SET_DRAW_ATTR:No chara["+chrid+"]");
		}
		
		frame_name = ScriptFunc.GetStackString(stack++);
		attr = ScriptFunc.GetStackInt(stack++);
		
		// Searches the character's frame tree by name. A missing root frame or no match falls
		// through to the throw below.
		frame = chara.GetFrame();
		if(frame != null) {
			frame = frame.SearchFrame(frame_name);
			if(frame != null) {
				frame.SetDrawAttr(attr);
				return true;
			}
		}

		throw new ScriptAssertException("_SET_DRAW_ATTR:No MgCFrame["+frame_name+"] chr_id="+chrid);
	}

	// キャラの表示ステップを設定
	public bool _SET_CHENGE_STEP(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		CCharacter2	chara;
		int			chrid;
		float		step;
		
		// キャラクターＩＤの取得
		chrid = ScriptFunc.GetStackInt(stack++);
		chara = mData.GetCharacter(chrid);
		if( chara == null ) {
			throw new ScriptAssertException("_SET_CHENGE_STEP:No chara["+chrid+"]");
		}
		
		step = ScriptFunc.GetStackFloat(stack++);
		chara.SetChangeStep(step);
		
		return true;
	}

	// キャラの表示アルファを設定
	public bool _SET_CHARA_ALPHA(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		CCharacter2	chara;
		int			chrid;
		float			alpha;
		
		// キャラクターＩＤの取得
		chrid = ScriptFunc.GetStackInt(stack++);
		chara = mData.GetCharacter(chrid);
		if( chara == null ) {
			throw new ScriptAssertException("_SET_CHARA_ALPHA:No chara["+chrid+"]");
		}
		
		alpha = ScriptFunc.GetStackFloat(stack++);
		chara.SetCharaAlpha(alpha);
		
		return true;
	}

	// キャラのステータスを設定
	public bool _SET_STATUS_VILL( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		int			index;
		SCN_ST		status;
		bool		set_flag;

		index = ScriptFunc.GetStackInt(stack++);
		status = (SCN_ST)ScriptFunc.GetStackInt(stack++);
		set_flag = ScriptFunc.GetStackBool(stack++);
		
		// A true flag sets the status on the character entry, and a false flag resets it.
		if( set_flag )
		{	mData.mEventScene.SetStatus(SCNID.CHARA, index, status); }
		else
		{	mData.mEventScene.ResetStatus(SCNID.CHARA, index, status); }
		
		return true;
	}
	
	// キャラのタイプを設定
	public bool _SET_TYPE( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		int	index;
		int	work;
		
		index = ScriptFunc.GetStackInt(stack++);
		work = ScriptFunc.GetStackInt(stack++);
		
		((dqCScene)mData.mEventScene).SetType(SCNID.CHARA, index, (SCN_TYPE)work);
		
		return true;
	}
	
	// 指定の数になるまでは停止コマ数が伸びるコマ数を設定
	public bool _SET_PROHIBIT_CMD_FRAME( ScriptStack stack, int argc, ref int retry, System.Object obj ) {
		dq_main.SetProhibitCmdFrame(ScriptFunc.GetStackInt(stack++));
		return true;
	}
	
	// フィールド上のウルフエンをダーク化する
	public bool _BOOT_EVENT_WOLF(ScriptStack stack, int argc, ref int retry, System.Object obj) {
		
		int scriptno = ScriptFunc.GetStackInt(stack++);
		
		// Boots the event only once. After the first boot, DarkWolfenFlag is 1 and later calls
		// return early, though the script number is still popped.
		if(dq_main.DarkWolfenFlag != 0) {
			return(true);
		}
		
		dq_main.EvBoot.SetBootTask(1, scriptno);
		dq_main.DarkWolfenFlag = 1;
		
		return true;
	}

	protected void SubVector( ref UnityEngine.Vector3 ans, UnityEngine.Vector3 src, UnityEngine.Vector3 sub ) 
	{
		ans = src - sub;
	}
	
	protected float DistVector( UnityEngine.Vector3 src, UnityEngine.Vector3 dest ) 
	{
		return(UnityEngine.Vector3.Distance(src, dest));
	}

	protected CEventSprite2 GetEventSprite( int no )
	{
		// Only indices 0 to 3 are valid; anything else returns null rather than indexing.
		if (no < 0 || no >= 4) {
			return null;
		}

		return mData.mEventSprite2[no];
	}
	
	protected CCharacter2 GetChara( int id )
	{
		return(mData.GetCharacter(id));
	}
	
	protected CMessage GetMes( int no ){
		return ((dqCScene)mData.mEventScene).GetMessage(no);
	}
	
	protected CCameraControl GetCamera(){
		return mData.mEventScene.GetActiveCamera();
	}
    
	protected bool SetLocalCnt( int no, int cnt )
	{
		// Counters 0 to 31 are writable. Out-of-range indices return false without writing.
		if( no < 0 || 32 <= no ){
			return false;
		}
		
		mData.mEventLocalCnt[no] = cnt;

		return true;
	}

	public bool ReadyFileRead( string fname, ref int retry )
	{
		return ReadyFileRead(fname, ref retry, 0, 1, 0);
	}

	/// <summary>
	/// Uses retry as a two-stage state. At begin, it starts LoadFileBG (a failure is only logged),
	/// sets retry to busy and returns false. At busy, it returns false while ReadBGSync is true,
	/// then sets retry to end and returns true. Other values return true at once. With the defaults
	/// 0, 1, 0, a finished read resets retry to 0, so the next call starts a new load.
	/// </summary>
	public bool ReadyFileRead( string fname, ref int retry, int begin, int busy, int end )
	{
		if( retry == begin ){
			FileBytePtr	p;

			p = new FileBytePtr();
		
			if (!file.LoadFileBG( fname, ref p)) {
				UnityEngine.Debug.LogError("LoadFileBG Error ["+fname+"]");
			}
			retry = busy;
			return false;
		
		}else if( retry == busy ){
			if(file.ReadBGSync()) {
				return false;
			}
			retry = end;
		}
		return true;
	}

	protected FileBytePtr CheckLoadedBGFile( string fname, out int size )
	{
		BG_READ_INFO	bginfo;

		bginfo = file.GetReadBGFile(fname);
		size = 0;
		// Returns Null with size 0 when the file has no entry or its read has not finished.
		if( bginfo == null ){
			return (FileBytePtr)BytePtr.Null;
		}
		
		if( bginfo.end_flag == false ){
			return (FileBytePtr)BytePtr.Null;
		}
		
		size = bginfo.size;
		// A non-zero start position only logs a warning; the pointer is still returned.
		if( bginfo.adr.pos != 0 )
		{	Debug.LogWarning("bginfo.adr.pos != 0 fname="+bginfo.fname); }
		
		return bginfo.GetFileBytePtr();
	}
	
	protected FileBytePtr GetLoadBGBuff( string fname )
	{	
		int	size = 0;
		
		return GetLoadBGBuff(fname, out size);
	}
	
	protected FileBytePtr GetLoadBGBuff( string fname, out int size )
	{
		FileBytePtr buff;
		size = 0;
		
		buff = CheckLoadedBGFile(fname, out size);
		// ok
		if( (bool)buff ){
			return buff;
		}
		
		// Fallback when the file is not ready: stops any background read still running, then
		// restarts background reading.
		Debug.Log("CheckLoadedBGFile() fail fname="+fname);
		if(file.ReadBGSync()) {
			file.BreakReadBG();
		}
		file.StartReadBG();
		
		mgCStack stack = mData.mEventScene.GetReadMemory();
		
		// Takes a buffer position from the scene's read-memory stack, ends stack mode and frees
		// it, and then hands the buffer to LoadFile2 for a direct load.
		buff = (FileBytePtr)stack.StartStackMode( 2, 0, 64);
		stack.EndStackMode();
		stack.Free(buff);
		
		if( ! file.LoadFile2( fname, ref buff, out size ) )
		{	return (FileBytePtr)BytePtr.Null; }
		
		Debug.Assert( buff.pos == 0 );
		return buff;
	}

	protected bool _LOAD_CHARA_sub( int level, string cfgname, int chara_no, FileBytePtr read_buff )
	{
		int						tex_block_no;
		mgCTextureManager	tex_man;
		mgCStack				model_stack;
		CCharacter2			chara;
		
		model_stack = ((dqCScene)mData.mEventScene).GetStack(mData.mEvInfo.stack_id[level]);
		
		// Valid numbers are 0 to 127. The texture block is 132 + chara_no - 96, so character 100
		// uses block 136 and character 10 uses block 46. That block is deleted before loading.
		if( chara_no < 0 || 96+32 <= chara_no ){
			return false;
		}
		
		tex_block_no = 132 + chara_no - 96;
		tex_man = mglib.mgGetTextureManager();
		tex_man.DeleteBlock(tex_block_no);

		// モーションファイル用にテクスチャ配置サーチ名を設定
		string toctype_name = "_ev" + chara_no;
		// For ids 64 and up, the "_ev<id>" name is set on the texture manager while loading and is
		// cleared with null right after.
		if(chara_no >= 64){
			tex_man.TextureNameCat(toctype_name);
		}
		
		((dqCScene)mData.mEventScene).LoadChara( chara_no, read_buff, cfgname, model_stack, false );
		
		if((chara = mData.mEventScene.GetCharacter(chara_no)) != null) {
			chara.SetFarDist(1000.0f);
			chara.SetNearDist(30.0f);
		}

		if(chara_no >= 64){
			tex_man.TextureNameCat(null);
		}
		// モーション番号が64IDならば首振りにしてやろう
		if( 64 <= chara_no && chara_no < 128 ) {
			int turn_bit = chara_no - 64;
			mData.mEvCharaTurnHead[turn_bit] = new CTurnHead();
			mData.mEvCharaTurnHead[turn_bit].Initialize();
			mData.mEvCharaTurnHead[turn_bit].Entry(chara_no, -1, 0.5f);
			mData.mEvCharaTurnHead[turn_bit].SetAutoMode(CTurnHead.CTURN_TYPE.OFF);
		}
		return true;
	}

	protected bool _LOAD_MOTION_sub( int level, string cfgname, int chara_no, FileBytePtr read_buff )
	{
		string				toctype_name;
		mgCTextureManager	tex_man;
		mgCStack				motion_stack;
		CCharacter2			chara;
		
		motion_stack = ((dqCScene)mData.mEventScene).GetStack(mData.mEvInfo.stack_id[level]);
		// Uses the same 0 to 127 range as _LOAD_CHARA_sub and also returns false when the
		// character is not loaded yet.
		if( chara_no < 0 || 96+32 <= chara_no ){
			return false;
		}
		toctype_name = "_ev" + chara_no;
		if((chara = mData.mEventScene.GetCharacter(chara_no)) == null) {
			return false;
		}
		tex_man = mglib.mgGetTextureManager();
		if(chara_no >= 64){
			tex_man.TextureNameCat(toctype_name);
		}
		// The shared btl_cmn.sLoadInfo is reinitialized on every call and then filled, with one
		// stack serving as both model and motion stack.
		btl_cmn.sLoadInfo.Init( );
		btl_cmn.sLoadInfo.pack = read_buff;
		btl_cmn.sLoadInfo.info = cfgname;
		btl_cmn.sLoadInfo.model_stack = motion_stack;
		btl_cmn.sLoadInfo.motion_stack = motion_stack;
		btl_cmn.sLoadInfo.ol_flag = false;
		chara.LoadChrFile(btl_cmn.sLoadInfo);
		if(chara_no >= 64) {
			tex_man.TextureNameCat(null);
		}

		return true;
	}
	
	protected CSceneObjSeq GetObjSeq(int id)
	{
		return mData.GetObjSeq(id);
	}
    
	// ムービーを読み込んで再生する
	protected int LoadMovie( string moviename, mgCStack BuffStageDatap, int sound_off, int fade_frame, ref int retry )
	{
		// The first call creates the movie and stores the fade frame. Each call steps it and
		// copies the step result into retry. When Step returns 0, the movie is disposed, mMovie is
		// cleared and a fade-out starts, so a later call opens a new movie. The return value is
		// always 1.
		if( mMovie == null ){
			mMovie = new CMovie();
			mMovie.Init(moviename, (sound_off != 0), true, MovieSkipCheck);
			mMovieFade = fade_frame;
		}
		
		if(( retry = mMovie.Step() ) == 0){
			mMovie.Dispose();
			mMovie = null;
			((dqCScene)(mData.mEventScene)).FadeOut(1, 0, 0, 0, true);
		}
		return 1;
	}
	
	protected bool MovieSkipCheck(CMovie.eMOVIE_EXTFUNC mode)
	{
		// Playback callback: on the PLAY event it fades in over the stored frame count unless that
		// count is -1. It returns false in every case.
		if(mode == CMovie.eMOVIE_EXTFUNC.MOVIE_EXTFUNC_PLAY && mMovieFade != -1){
			((dqCScene)(mData.mEventScene)).FadeIn(mMovieFade);
		}
		return false;
	}
	
	/// <summary>
	/// Holds a map number, its name and an array of priority names, all set together by the
	/// constructor.
	/// </summary>
	private class MAPCASH_FIELD {
		
		//-----------------------------
		// @brief コンストラクタ
		// @param[in] num          マップ番号
		// @param[in] inName       マップ名
		//-----------------------------
		public MAPCASH_FIELD(int num, string inName, string[] inPrioName) {
			map_no    = num;
			name      = inName;
			prio_name = inPrioName;
		}
		
		public int  map_no;
		public string  name;
		public string[] prio_name;
	};
}
