/*
 * Runs battle play sequences from a fixed pool of 32 slots and tracks up to 24 temporary scene
 * objects (characters, motions, cameras) that those sequences load. A slot is free while its
 * seq_id is BPS_NONE. GetSeq hands out the first free slot, and Init or End on a slot frees it
 * again. Each Run pass steps every active slot in index order by calling the handler that
 * btl_playseqfunc.btl_play_seq_run holds for its seq_id, then turns at most one pending message
 * page. Temporary objects are found by path and released through DeleteTmpObj, which frees their
 * texture block, scene character and motion info. Start resets the per-turn state, and SetExitTurn
 * together with IsExitTurn ends the turn, all on the one instance held in btl_playseq.btlPlaySeq.
 */
using UnityEngine;
using MinigameLib;
using DQBattle;

public static class btl_playseq
{
	public const int BTL_PLAY_SEQ_NUM					= 32;
	public const int BTL_PLAY_SEQ_TMP_MOTION_INFO_NUM	= 4;
	public const int BTL_TMP_OBJ_EFF_TOP_ID				= 166;
	public const int BTL_TMP_OBJ_NUM					= 24;
	/// <summary>
	/// BTL_TMP_OBJ_NUM minus 10, so with the values here this is 24 - 10 = 14.
	/// </summary>
	public const int BTL_TMP_OBJ_EFF_NUM				= (BTL_TMP_OBJ_NUM - 10);
	public const int BTL_CAMERA_OBJECT_ID				= 182;
	public const int BTL_TMP_OBJ_EFF_TEXB_TOP_NO		= 242;
	
	/// <summary>
	/// Shared instance; SetExitTurn reads end_flg through this field rather than through its own
	/// instance.
	/// </summary>
	public static CBtlPlaySeq	btlPlaySeq = null;
}

// 一時オブジェクト情報
public class BTL_TMP_OBJ_INFO : CppClass
{
	public	int					scene_id;
	public	string				path;
	public	BTL_TMP_OBJ_TYPE	type;
	public	short				tex_no;
	
	public	BPS_LOAD_STAT		loading;
	/// <summary>
	/// Marks the slot as occupied, and every search skips slots where this is false; GetTmpObjInfo
	/// does not set it, so the caller must.
	/// </summary>
	public	bool				used;
	public	CCharacter2			chr;
	public	int					motinfo_id;
	public	FileBytePtr			adr;
	public	int					size;
}

// シーケンスオブジェクト構造体
public class BTL_PLAY_SEQ
{
	/// <summary>
	/// Values for obj_typ; Init, Rewind and Succee use -1 for no object.
	/// </summary>
	public const int BPS_OBJ_CHARA		= 0;
	public const int BPS_OBJ_MAP_PARTS	= 1;
	public const int BPS_OBJ_MAP_PIECE	= 2;
	
	public VIS_COMMAND_OBJ		vis_com_obj		= new VIS_COMMAND_OBJ();
	/// <summary>
	/// BPS_NONE marks the slot as free, and any other value is cast to int to index the handler
	/// table in Run.
	/// </summary>
	public BTL_PLAY_SEQ_ID		seq_id;
	/// <summary>
	/// Matched by DeleteSeqFromActID; Init sets it to -1 but Rewind keeps it.
	/// </summary>
	public int					act_scene_id;
	public BTL_MOTION_INFO		mot_info;
	public bool					first_mot;
	public BIC_COMMAND			bic_com			= new BIC_COMMAND();
	public int					code_step;
	public int					wait_step;
	public float				btl_dist;
	public bool					turn_end;
	public bool					end_base_mot;
	public int					shortcut_off;
	public BIC_CODE				bic_code		= BIC_CODE.Null;
	
	/// <summary>
	/// Init and Rewind clear only str, so iprm, fprm, vec and work keep earlier values until a
	/// handler writes them.
	/// </summary>
	public short[]	iprm	= new short[24];
	public float[]	fprm	= new float[4];
	public Vector3[]	vec		= new Vector3[2];
	public string[]	str		= new string[32];
	public int[]	work	= new int[8];
	
	public int					step;
	public int					cnt;
	public BTL_TMP_OBJ_INFO		tmpobj_info;
	public mgCStack				stack;
	public mgCStack				read_stack;
	public mgCFrame				pf;
	public int					obj_typ;
	public CCharacter2			chara;
	public CMapParts			parts;
	public CMapPiece			piece;
	
	/// <summary>
	/// Slot index, written by GetSeq; Init does not reset it, so it stays valid for
	/// anyOtherSequenceIsWorking and the logs.
	/// </summary>
	public int					number;
	
	/// <summary>
	/// Frees the slot and clears its command data, links and per-step counters, including
	/// act_scene_id.
	/// </summary>
	public void Init()
	{
		seq_id = BTL_PLAY_SEQ_ID.BPS_NONE;
		vis_com_obj.Clear();
		mot_info = null;
		bic_com.Clear();
		bic_code.Clear();
		step = 0;
		cnt = 0;
		first_mot = true;
		code_step = 0;
		wait_step = 0;
		btl_dist = 0.0f;
		turn_end = false;
		end_base_mot = false;
		act_scene_id = -1;
		obj_typ = -1;
		chara = null;
		parts = null;
		piece = null;
		pf = null;
		stack = null;
		read_stack = null;
		for( int i = 0; i < str.Length; i++ ) str[i] = null;
	}
	
	/// <summary>
	/// Restarts the slot's script from its first code while keeping seq_id, vis_com_obj, mot_info
	/// and act_scene_id, so the slot stays active and runs again from the start.
	/// </summary>
	public void Rewind()
	{
		bic_com.ResetCodeCnt();
		// The code counter must be reset first so that GetCode returns the first code.
		bic_code.Copy( bic_com.GetCode() );
		step = 0;
		cnt = 0;
		first_mot = true;
		code_step = 0;
		wait_step = 0;
		btl_dist = 0.0f;
		turn_end = false;
		end_base_mot = false;
		obj_typ = -1;
		chara = null;
		parts = null;
		piece = null;
		pf = null;
		stack = null;
		read_stack = null;
		for( int i = 0; i < str.Length; i++ ) str[i] = null;
	}
	
	/// <summary>
	/// Passes this sequence's command, motion and object links on to a child slot; step and cnt
	/// start at 0, while wait_step, str, stack, read_stack and pf are not copied.
	/// </summary>
	public void Succee( BTL_PLAY_SEQ child )
	{
		if( child == null ) return;
		
		// The child still reads as free, so Run skips it, and GetSeq can hand it out again until
		// the caller gives it a real seq_id.
		child.seq_id = BTL_PLAY_SEQ_ID.BPS_NONE;
		child.vis_com_obj.Copy( vis_com_obj );
		// mot_info, chara, parts and piece are shared references, so the child and parent point at
		// the same objects.
		child.mot_info = mot_info;
		child.bic_com.Copy( bic_com );
		child.bic_code.Copy( bic_code );
		child.step = 0;
		child.cnt = 0;
		child.first_mot = this.first_mot;
		child.code_step = this.code_step;
		child.btl_dist = this.btl_dist;
		child.turn_end = this.turn_end;
		child.end_base_mot = this.end_base_mot;
		child.act_scene_id = act_scene_id;
		child.obj_typ = this.obj_typ;
		child.chara = this.chara;
		child.parts = this.parts;
		child.piece = this.piece;
	}
	
	public void End()
	{
		if( DebugDefs.BATTLE_PLAYSEQ_LOG_OUT ) BattleDebug.Log( string.Format( "BTL_PLAY_SEQ.End() {0}:{1} {2}\n", number, code_step, seq_id, (int)seq_id ) );
		
		Init();
	}
	
	public BIC_CODE GetBicCode()
	{
		// Resets the argument counter, so each call reads arguments again from the first one.
		Debug.Assert( bic_code.isNull() == false );
		bic_code.ResetArgCnt();
		return bic_code;
	}
	
	public BIC_COMMAND GetBicCommand()
	{
		// Resets the code counter, so the caller reads the command from its first code.
		Debug.Assert( bic_com != null );
		bic_com.ResetCodeCnt();
		return bic_com;
	}
}

// シーケンス/コマンド管理クラス
public class CBtlPlaySeq
{
	private bool				turn_exit;							// 次ターンへの移行
	/// <summary>
	/// Allocated once; Init reuses the slot objects and never replaces them.
	/// </summary>
	private	BTL_PLAY_SEQ[]		seq_obj_list	= mg_memory.NEW_TABLE<BTL_PLAY_SEQ>( null, btl_playseq.BTL_PLAY_SEQ_NUM );
	private int					current_seq_number;					// 現在実行中のシーケンス番号
	public	int					eff_num;							// エフェクトロードファイル数
	public	int					tex_num;							// テクスチャ読み込み数
	public	int					scn_id_num;							// シーンID読み込み数
	public	bool				skip_flag;							// スキップが入っていればON
	public	string				skipstart_mot;						// スキップ開始モーション
	public	float				skipstart_step;						// スキップ開始タイミング
	public	string				skipend_mot;						// スキップ終了モーション
	public	float				skipend_step;						// スキップ終了タイミング
	public	BytePtr				adr;								// モーションファイルアドレス
	public	int					size;								// モーションファイルサイズ
	public	BTL_TMP_OBJ_INFO[]	tmpobj			= mg_memory.NEW_TABLE<BTL_TMP_OBJ_INFO>( null, btl_playseq.BTL_TMP_OBJ_NUM );	// 一時オブジェクト情報領域
	public	string				filepath;							// SE用ファイルパス
	/// <summary>
	/// Both this and copy_stack are bound by StartTmpObjInfo to the same 64 KB buffer of
	/// btlMainInfo.stack_read.
	/// </summary>
	public	mgCStack			read_stack		= new mgCStack();					// 読み込んだファイルを格納するスタック領域(シーケンス構築用)
	public	mgCStack			copy_stack		= new mgCStack();					// Playbackんだファイルを格納するスタック領域
	public	int					mes_cnt;							// メッセージページをめくる時間
	/// <summary>
	/// Pending page turns: MesNext adds one, and MessageLoop takes one away per Run when the
	/// message window is idle.
	/// </summary>
	public	int					mes_stack;							// メッセージページをめくるカウンタ
	public	int					tmp_mot_info_num;					// 読み込んだモーションのモーションID数
	public	int[]				tmp_mot_info_id	= new int[btl_playseq.BTL_PLAY_SEQ_TMP_MOTION_INFO_NUM]; // モーションIDを格納する配列
	public	SND_ID				snd_id;								// 決定したSEのID
	public	bool				impact_rot_flg;						// インパクト時に対象者の方を向くフラグ
	public	bool				damage_popup_flg;					// インパクト時ダメージ表示
	public	bool				end_flg;
	public	bool				camera_flg;
	public	bool				shortcut_flg;
	public	int					target_index;						// ターゲットモンスターindex
	public	bool				target_index_impact_flg;			// svtarget命令実行中に必殺技バンク画像を表示
	public	int					target_index_impact_add;			// svtarget命令実行中に必殺技バンク画像を表示する時の加算値
	public	int					eff_index;							// エフェクトindex
	public	string[,]			impact_eff			= new string[5, 2];		// インパクト時のエフェクト名
	public	string[]			impact_mot			= new string[5];		// インパクト時のモーション名
	public	int[]				impact_eff_delay	= new int[5];			// インパクト時のエフェクト遅延値
	public	int[]				impact_eff_pos		= new int[5];
	public	int[]				impact_eff_rot		= new int[5];
	public	bool[]				gflg				= new bool[8];						// グローバルフラグ
	public	int					se_id_offset;										// SE_ID計算用定数
	public	bool				dead_through;										// 死亡確認動作を行わない場合にONになる
	public	bool				recover_sword;										// 浄玻璃の鏡が回復したことを見せる為フラグ
	public	bool				zaolic_flag;										// ザオリク・ザラキはMISSに見えないようにする
	public	bool				combo_flag;											// コンボ演出入りました
	public	bool				mot2_skip_flg;										// バリア待ちが行われた
	public	bool				cant_combo_flg;										// やいばくだく等の1回しか入らない必殺フラグ
	public	bool				hit_se_flg;											// 予兆時にヒットSEを出さない必殺フラグ
	public	bool				mahokanta_off_flag;									// 魔法完全遮断で魔法命令をキャンセルするフラグ
	public	bool				mess_skip_flag;										// メッセージスキップ指定フラグ
	public	bool				impact_quake_flg;
	public	int					impact_quake_amp;
	public	int					impact_quake_frm;
	public	bool				load_motinfo_flg;									// ストリームでSYNERGYの読み込みが行われたらTRUEにする
	public	bool				steal_mode;											// スティール用のデータ差し替え等の選択をしているかどうか(entity.elem使ってる間)
	public	Vector3[]			steal_tgt_pos = new Vector3[2];			// スティール演出用データ  (0)現データ、(1)差し替えデータ
	public	Vector3[]			steal_tgt_rot = new Vector3[2];
	public CBtlPlaySeq()
	{
		Init();
	}
	
	/// <summary>
	/// Returns true if any active slot has a number other than the argument. Example: with only
	/// slot 3 active, a call with 3 gives false and a call with the default 0 gives true.
	/// </summary>
	public bool anyOtherSequenceIsWorking( int number = 0 )
	{
		for( int i=0; i<btl_playseq.BTL_PLAY_SEQ_NUM; ++i ){
			BTL_PLAY_SEQ seq = seq_obj_list[i];
			if( seq.number != number && seq.seq_id != BTL_PLAY_SEQ_ID.BPS_NONE ){
				return( true );
			}
		}
		
		return( false );
	}
	
	public void Start( dqCScene scene, VIS_COMMAND_OBJ vis_com_obj )
	{
		// 一時オブジェクト領域初期化
		StartTmpObjInfo( scene );
		// 一時モーション情報初期化
		DeleteTmpMotInfoAll();
		
		// スキップ
		skip_flag = false;
		
		turn_exit = false;
		
		// Only the SP port is initialised, so sound on other ports keeps playing.
		snd_mngr.sndInitPort( SND_PORT.SP );									// 他ポートの初期化しないように
		dq_main.GetSndTempStack(1).Clear();
		
		snd_id = snd_def.SND_ERROR;
		
		StartMessage();
		
		btl_playseqfunc.InitImpactCnt();
		
		InitFlagAll();
		
		btl_script2.ResetCameraScript( BytePtr.Null );
		
		InitStealDrawInfo();
		
		// Runs after all the state above is reset.
		btl_script2.btlScript2.RunScript( 100 );
	}
	
	public void Run( dqCScene scene )
	{
		for( int i=0; i<btl_playseq.BTL_PLAY_SEQ_NUM; ++i ){
			// Recorded so that GetSeq can log which slot requested a new one.
			current_seq_number = i;
			BTL_PLAY_SEQ seq = seq_obj_list[i];
			
			if( seq.seq_id == BTL_PLAY_SEQ_ID.BPS_NONE ) continue;
			
			if( DebugDefs.BATTLE_PLAYSEQ_LOG_OUT ) BattleDebug.Log( string.Format( "PLAY SEQUENCE LOG <RUN> {0}:{3}: seq_id = {1}:{2}\n", seq.number, seq.seq_id, (int)seq.seq_id, seq.code_step ) );
			
			// A handler that takes a free slot at a higher index has it run in this same pass; a
			// slot at a lower index first runs on the next Run.
			btl_playseqfunc.btl_play_seq_run[(int)seq.seq_id]( scene, seq );
		}
		
		// Called once per Run, so at most one page turns per frame.
		MessageLoop();
	}
	
	/// <summary>
	/// Returns the first free slot, or null when all 32 are active, so callers must check. seq_id
	/// is not changed here, so two calls before one is assigned return the same slot.
	/// </summary>
	public BTL_PLAY_SEQ GetSeq()
	{
		for( int i=0; i<btl_playseq.BTL_PLAY_SEQ_NUM; ++i ){
			BTL_PLAY_SEQ seq = seq_obj_list[i];
			
			if( seq.seq_id == BTL_PLAY_SEQ_ID.BPS_NONE ){
				seq.number = i;
				if( DebugDefs.BATTLE_PLAYSEQ_LOG_OUT ){
					BTL_PLAY_SEQ parent = seq_obj_list[current_seq_number];
					BattleDebug.Log( string.Format( "GetSeq() -> {0} from {1}:{2} {3}:{4}", seq.number, parent.number, parent.code_step, parent.seq_id, (int)parent.seq_id ) );
				}
				return seq;
			}
		}
		BattleDebug.Log( string.Format( "ERROR : CBtlPlaySeq::GetSeq() : シーケンスオブジェクトが不足しています。（最大 : {0}）\n", btl_playseq.BTL_PLAY_SEQ_NUM ) );
		return null;
	}
	
	/// <summary>
	/// True only after SetExitTurn has run and no BPS_DEAD sequence is still active.
	/// </summary>
	public bool IsExitTurn()
	{
		if (turn_exit == false) return false;
		if( SearchSeq( BTL_PLAY_SEQ_ID.BPS_DEAD ) > 0 ) return false;
		return true;
	}
	
	public void SetExitTurn( dqCScene scene )
	{
		// Does nothing while end_flg is false; InitFlagAll sets it to true.
		if (btl_playseq.btlPlaySeq.end_flg == false) return;
		
		DeleteTmpObjAll( scene );
		btl_script2.ResetCameraScript( BytePtr.Null );
		for (int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++) 
		{
			BTL_PLAY_SEQ seq = seq_obj_list[i];

			// END and SKIP slots are freed at once, and CTRL slots only get turn_end so that their
			// handlers can finish; other slots are left running.
			switch( seq.seq_id )
			{
			case BTL_PLAY_SEQ_ID.BPS_END:
			case BTL_PLAY_SEQ_ID.BPS_SKIP:
				seq.End();
				break;
			case BTL_PLAY_SEQ_ID.BPS_CTRL:
				seq.turn_end = true;
				break;
			}
		}

		turn_exit = true;
	}
	
	public void InitSeqAll()
	{
		for( int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++ ) seq_obj_list[i].Init();
	}
	
	/// <summary>
	/// Resets every slot, counter and flag, but it only clears the temporary-object records and
	/// does not delete their scene objects, so use Exit for that.
	/// </summary>
	public void Init()
	{
		InitSeqAll();
		
		turn_exit = false;
		
		tmp_mot_info_num = 0;
		// -1 marks an unused motion-info id.
		Conversion.memset<int>( tmp_mot_info_id, -1 );
		
		InitTmpObjAll();
		
		mes_cnt = 0;
		mes_stack = 0;
		
		scn_id_num = 0;
		eff_num = 0;
		tex_num = 0;
		
		InitFlagAll();
		
		InitStealDrawInfo();
		
		btl_playseqfunc.ClearGlobalMembers();
	}
	
	public void Exit( dqCScene scene )
	{
		// Must come before Init, because Init clears the scene ids and types that DeleteTmpObj
		// needs.
		DeleteTmpObjAll( scene );
		Init();
	}
	
	/// <summary>
	/// Frees every slot whose act_scene_id matches, whether it is active or not.
	/// </summary>
	public void DeleteSeqFromActID( int act_scene_id )
	{
		for( int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++ )
		{
			BTL_PLAY_SEQ seq = seq_obj_list[i];
			if( seq.act_scene_id == act_scene_id ) seq.Init();
		}
	}
	
	public void InitFlagAll()
	{
		impact_rot_flg = false;
		// damage_popup_flg, end_flg, camera_flg, shortcut_flg and hit_se_flg default to true, and
		// the other flags default to false or 0.
		damage_popup_flg = true;
		target_index = 0;
		end_flg = true;
		camera_flg = true;
		shortcut_flg = true;
		eff_index = 0;
		dead_through = false;
		se_id_offset = 0;
		recover_sword = false;
		zaolic_flag = false;
		mot2_skip_flg = false;
		
		for( int i = 0; i < 5; i++ )
		{
			impact_eff[i,0] = string.Empty;
			impact_eff[i,1] = string.Empty;
			impact_mot[i] = string.Empty;
			impact_eff_delay[i] = 0;
			impact_eff_pos[i] = 0;
			impact_eff_rot[i] = 0;
		}
		
		for( int i=0;i<8;++i )
		{
			gflg[i] = false;
		}
		
		cant_combo_flg = false;
		hit_se_flg = true; //ヒットＳＥ許可フラグ。
		mahokanta_off_flag = false;
		mess_skip_flag = false;
		impact_quake_flg = false;
		impact_quake_amp = 0;
		impact_quake_frm = 0;
		
		target_index_impact_flg = false;
		target_index_impact_add = 0;
		load_motinfo_flg = false;
	}
	
	public void InitTmpObj( BTL_TMP_OBJ_INFO inf )
	{
		inf.scene_id					= -1;
		inf.path						= null;
		inf.type						= BTL_TMP_OBJ_TYPE.NONE;
		inf.motinfo_id					= -1;
		inf.loading						= BPS_LOAD_STAT.NONE;
		inf.used						= false;
		inf.adr							= (FileBytePtr)BytePtr.Null;
		inf.size						= 0;
		inf.tex_no						= -1;
		inf.chr							= null;
	}
	
	public void InitTmpObjAll()
	{
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			InitTmpObj( tmpobj[i] );
		}
	}
	
	//一時オブジェクトを確保する
	//プレイシーケンスが実行されている最中にこの関数を呼んではダメ
	public void StartTmpObjInfo( dqCScene scene )
	{
		// 一時オブジェクト全削除
		DeleteTmpObjAll( scene );
		//全初期化
		InitTmpObjAll();
		
		eff_num							= 0;
		tex_num							= 0;
		scn_id_num						= 0;
		
		dq_battle.btlMainInfo.stack_read.Clear();
		read_stack.Clear();
		copy_stack.Clear();
		
		// Both stacks start at the same address with a size of 64 * 1024 = 65536 bytes.
		read_stack.SetBuffer( dq_battle.btlMainInfo.stack_read.GetTopAddress(), ( 64 * 1024 ) );
		copy_stack.SetBuffer( dq_battle.btlMainInfo.stack_read.GetTopAddress(), ( 64 * 1024 ) );
	}
	
	/// <summary>
	/// Returns the first slot not in use, or null when all 24 are taken; it does not mark the slot,
	/// so the caller must set used.
	/// </summary>
	public BTL_TMP_OBJ_INFO GetTmpObjInfo()
	{
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			if( tmpobj[i].used == false ) return tmpobj[i];
		}
		return null;
	}
	
	//一時オブジェクトを解放
	public void DeleteTmpObj( dqCScene scene, BTL_TMP_OBJ_INFO inf )
	{
		// A slot whose type is NONE skips the switch but still has its motion info deleted and is
		// reinitialised.
		if( inf == null ) return;
		
		mgCTextureManager texman = mglib.mgGetTextureManager();
		
		switch( inf.type )
		{
		case BTL_TMP_OBJ_TYPE.CHARA:
			texman.DeleteBlock( inf.tex_no );
			
			scene.IsActive( SCNID.CHARA, inf.scene_id );
			
			scene.DeleteChara( inf.scene_id );
			break;
			
		case BTL_TMP_OBJ_TYPE.MOT:
			CCharacter2 chr = scene.GetCharacter( inf.scene_id );
			if( chr == null ) break;
			
			dq_mainchara.DeleteExtCharaData( chr, DEF_DQ_MOTID.DQ_MOTID_BTL_SP );
			
			//キャラクターが複数リクエストしているならベースモーションはそのままにしておく
			{
				//リクエスト中か調べる
				int i = 0;
				// Searches the camera's base-motion requests for this scene id; if the loop
				// finishes without a match, i equals req_base_num.
				for( ; i < btl_script2.btlCamera2.req_base_num; i++ )
				{
					if( btl_script2.btlCamera2.req_base_id[i] == inf.scene_id ) break;
				}
				
				//リクエストがなければベースモーションを解除
				if( i == btl_script2.btlCamera2.req_base_num ) btl_ext_func.SetBaseMotion( scene, inf.scene_id, MTN.NO_INT );
			}
			
			break;
		case BTL_TMP_OBJ_TYPE.CAM:
			texman.DeleteBlock( inf.tex_no );
			scene.DeleteChara( inf.scene_id );
			
			//ビューポートのリセット
			btl_script2.btlCamera2.ResetCameraFrame( scene.GetActiveCamera() );
			break;
		}
		
		//モーション情報削除
		btl_motinfo.btlMotInfoMan.Delete( inf.motinfo_id );
		
		// Returns the slot to its empty state, so a later search no longer finds it.
		InitTmpObj( inf );
	}
	
	// テンポラリオブジェクトを全解放
	public void DeleteTmpObjAll( dqCScene scene )
	{
		for (int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			// Goes through all 24 slots, unused ones included, and they fall through as type NONE.
			DeleteTmpObj( scene, tmpobj[i] );
		}
		
		// 設定されたものを全部初期化
		InitTmpObjAll();
	}
	
	// テンポラリオブジェクトをスタックに戻す
	public void ClearTmpObjStack( dqCScene scene )
	{
		mgCTextureManager texman = mglib.mgGetTextureManager();
		
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			BTL_TMP_OBJ_INFO inf = tmpobj[i];
			switch( inf.type )
			{
			case BTL_TMP_OBJ_TYPE.CHARA:
				texman.DeleteBlock( inf.tex_no );
				
				scene.IsActive( SCNID.CHARA, inf.scene_id );
				
				scene.DeleteChara( inf.scene_id );
				break;
				
			case BTL_TMP_OBJ_TYPE.MOT:
				CCharacter2 chr = scene.GetCharacter( inf.scene_id );
				if( chr == null ) break;
				
				dq_mainchara.DeleteExtCharaData( chr, DEF_DQ_MOTID.DQ_MOTID_BTL_SP );
				btl_ext_func.SetBaseMotion( scene, inf.scene_id, MTN.NO_INT );
				break;
			case BTL_TMP_OBJ_TYPE.CAM:
				texman.DeleteBlock( inf.tex_no );
				scene.DeleteChara( inf.scene_id );
				
				//ビューポートのリセット
				btl_script2.btlCamera2.ResetCameraFrame( scene.GetActiveCamera() );
				break;
			}
		}
	}
	
	// テンポラリオブジェクトへのシーンIDの取得
	public int SearchTmpObjID( string path )
	{
		BTL_TMP_OBJ_INFO inf = SearchTmpObj( path );
		// Returns -1 when no used slot has the path.
		if( inf == null ) return -1;
		return inf.scene_id;
	}
	
	/// <summary>
	/// Writes the scene ids of used slots whose path matches into scn_id, stops after max matches
	/// and returns the count.
	/// </summary>
	public int SearchTmpObjID( string path, int[] scn_id, int max )
	{
		int cnt = 0;
		string s = path;
		
		// 一次オブジェクトのIDを検索する
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			if( tmpobj[i].used == false ) continue;
			
			// C# string == compares contents, so any equal path string matches.
			if( tmpobj[i].path == s )
			{
				scn_id[cnt] = tmpobj[i].scene_id;
				cnt++;
				
				if( cnt == max ) break;
			}
		}
		
		return cnt;
	}
	
	// テンポラリオブジェクト情報へのポインタの取得
	public BTL_TMP_OBJ_INFO SearchTmpObj( string path )
	{
		string s = path;
		
		// 一時オブジェクトのポインタを検索
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			if( tmpobj[i].used == false ) continue;
			
			if( tmpobj[i].path == s ) return tmpobj[i];
		}
		
		BattleDebug.Log( string.Format( "error : CBtlPlaySeq::SearchTmpObj() : BTL_TMP_OBJ_INFO \"{0}\" の取得に失敗\n", path ) );
		
		return null;
	}
	
	// 一時オブジェクトのロードを行っているかどうかを返す
	public bool IsLoading()
	{
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			if( tmpobj[i].used == false ) continue;
			
			// Only NOWLOAD counts, whereas IsLoadWait is true for any used slot that has not
			// reached END.
			if( tmpobj[i].loading == BPS_LOAD_STAT.NOWLOAD ) return true;
		}
		
		return false;
	}
	
	// 一時オブジェクトのロード待ちかどうかを返す
	public bool IsLoadWait()
	{
		for( int i = 0; i < btl_playseq.BTL_TMP_OBJ_NUM; i++ )
		{
			if( tmpobj[i].used == false ) continue;
			
			if( tmpobj[i].loading != BPS_LOAD_STAT.END ) return true;
		}
		
		return false;
	}
	
	// シーケンスがからかどうかを返す
	public bool IsEmpty()
	{
		for( int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++ )
		{
			if( seq_obj_list[i].seq_id != BTL_PLAY_SEQ_ID.BPS_NONE ) return false;
		}
		
		return true;
	}
	
	// 指定IDのシーケンスを探して数を返す
	public int SearchSeq( BTL_PLAY_SEQ_ID seq_id )
	{
		int ret = 0;
		for( int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++ )
		{
			if( seq_obj_list[i].seq_id == BTL_PLAY_SEQ_ID.BPS_NONE ) continue;
			
			//シーケンスが設定されているか
			if( seq_obj_list[i].seq_id == seq_id ) ret++;
		}
		
		return ret;
	}
	
	// 指定IDのシーケンスを探して数を返す
	public int SearchSeq( BTL_PLAY_SEQ_ID seq_id, BTL_PLAY_SEQ[] seq, int num )
	{
		int ret = 0;
		for( int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++ )
		{
			if( seq_obj_list[i].seq_id == BTL_PLAY_SEQ_ID.BPS_NONE ) continue;
			
			//シーケンスが設定されているか
			if( seq_obj_list[i].seq_id == seq_id )
			{
				seq[ret] = seq_obj_list[i];
				ret++;
				if( ret == num ) break;
			}
		}
		
		return ret;
	}
	
	// 指定のシーケンス番目のシーケンスを削除
	public void DeleteSeq( BTL_PLAY_SEQ_ID seq_id )
	{
		for( int i = 0; i < btl_playseq.BTL_PLAY_SEQ_NUM; i++ )
		{
			BTL_PLAY_SEQ seq = seq_obj_list[i];
			if( seq.seq_id == BTL_PLAY_SEQ_ID.BPS_NONE ) continue;
			
			//シーケンスが設定されているか
			if( seq.seq_id == seq_id ) seq.Init();
		}
	}
	
	public void StartMessage()
	{
		// Sets the page-turn time to 25 and clears any pending page turns.
		mes_cnt = 25;
		mes_stack = 0;
	}
	
	// 改ページ処理
	public void MessageLoop()
	{
		if( mes_stack > 0 && !dq_battle.BtlMess.IsBusy() )
		{
			mes_stack--;
			
			dq_battle.BtlMess.StepNext( 1 );
		}
	}
	
	public void MesNext()
	{
		// Ignored while mess_skip_flag is set, so no page turn is queued.
		if( mess_skip_flag == false ) mes_stack++;
	}
	
	public void ResetMesStack()
	{
		mes_stack = 0;
	}
	
	// テンポラリモーション情報の削除
	public void DeleteTmpMotInfoAll()
	{
		// Deletes only the first tmp_mot_info_num ids, and leaves the count and the ids as they
		// were.
		for( int i = 0; i < tmp_mot_info_num; i++ ) 
			btl_motinfo.btlMotInfoMan.Delete( tmp_mot_info_id[i] );
	}
	
	public void InitStealDrawInfo()
	{
		steal_mode = false;
		// 共有前データと共有後データの初期化
		for( int i=0; i<2; ++i )
		{
			mg_calc.mgZeroVector( out steal_tgt_pos[i] );
			mg_calc.mgZeroVector( out steal_tgt_rot[i] );
		}
	}
}
