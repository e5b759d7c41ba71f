/*
 * Defines the battle data constants and the static tables that hold battle data, and loads binary
 * and text data files into those tables. LoadEnemyDataFile runs the loaders one after another
 * through one shared read buffer, and it moves @file's current directory between "bin/" and
 * "bin_ext/" so that bare file names resolve in the right place. CMonsterID reads a version block
 * and a monster record table from a binary file. It then fills a preallocated memory table from a
 * tab-separated text file, sorts that table by id and binary-searches it. CBattleMotionParam reads
 * an offset-indexed header (DQ_ACTION_HEADER) of per-character motion records and resolves their
 * motion name ids into strings. BTL_MONSTER_PARAM_HEADER and BTL_MONSTER_PARAM read fixed-layout
 * monster records field by field, so their read order must match the file layout.
 */
using System;
using System.Collections;

/*
	定数.
*/
public static class dq_battle_data
{
	// 戦闘データパック.
	public const string	BTL_DATAPACK_FILEPATH		= "chara/battle.pac";

	// モンスター出現分布ファイル
	public const string	BTL_MONSTER_ENCOUNT_FILENAME	= "TileData_10.bin";	// Bin_2/TileData_10.bin



	/// <summary>
	/// 80*1024 = 81920 bytes. CMonsterID.Load raises an assert when the loaded monster id file is
	/// this size or larger, but it still parses the file.
	/// </summary>
	public const	int	BTL_MONSTER_ID_BUFFSIZE		= (80*1024);	// mons_idバッファサイズ( byte ).
	/// <summary>
	/// 10*70 = 700 rows. SecureMemory allocates this many MONSTER_MEM_SIZE entries, and
	/// CMonsterID.Load stops reading text rows once it reaches this count.
	/// </summary>
	public const	int	BTL_MONSTER_MEM_TABLE_NUM	= 10*70;		// モンスター使用メモリテーブル数.

	/// <summary>
	/// These sizes are written as kilobyte multiples, so for example 42*1024 = 43008 bytes.
	/// </summary>
	public const	int	BTL_ACTION_PARAM_BUFFSIZE	= 42*1024;		// キャラクタ動作パラメータバッファサイズ( byte ).
	public const	int	BTL_MONSTER_PARAM_BUFFSIZE	= 96*1024;		// モンスターパラメータバッファサイズ( byte ).
	public const	int	BTL_MONSTER_TEAM_EX_BUFFSIZE= 16*1024;		// モンスターチーム拡張パラメータバッファサイズ( byte ).

	public const	int	BTL_MONSTER_TECH_FILESIZE	= 40*1024;	// モンスター特技バッファサイズ( byte )
	public const	int	BTL_MONSTER_OWNER_FILESIZE	= 4*1024;	// モスターオーナファイルサイズ( byte )

	public const	int	BTL_MONSTER_ENCOUNT_FILESIZE= 30*1024;	// モンスター出現分布ファイルサイズ( byte )
	public const	int	BTL_MONSTER_HABITAT_FILESIZE= 4*1024;	// モンスター生息地ファイルサイズ( byte )

	public const	int	BTL_MONSTER_SLAY_LIST_FILESIZE = 134*1024;	// モンスター危機察知リストファイルサイズ( byte )

	public const	int	BTL_EVENT_BATTLE_INFO_FILESIZE= 1*1024;	// イベント戦闘情報ファイルサイズ( byte )

	public const 	int BTL_MONS_SPELL_COLOR_FILESIZE = 1*1024;	// モンスター呪文色情報ファイルサイズ( byte )

	public const	string	BTL_MONSTER_ID_FILEPATH	= "btl_monster_id_6.bin";				// モンスターIDファイル名.
	public const	string	BTL_MONSTER_MEM_FILEPATH= "mons_mem.txt";						// モンスターメモリファイル名.
	public const	string	BTL_MOTION_PARAM_FILEPATH		= "btl_motion_8.bin";				// キャラ動作パラメータファイル名.
	public const	string	BTL_MONSTER_PARAM_FILEPATH	= "btl_monster_param_10.bin";			// モンスターパラメータファイル名( 戦闘中のデータ ).
	public const	string	BTL_ACTION_DEF_FILEPATH		= "btl_action_def_18.bin";				// 命令ファイル名
	public const	string	BTL_MONSTER_TEAM_EX_FILEPATH= "btl_monster_team_ex_5.bin";			// モンスターチーム拡張パラメータファイル名.
	public const	string	BTL_MONSTER_TECH_FILEPATH	= "mos_tec_6.bin";						// モンスター特技ファイル名.
	public const	string	BTL_MONSTER_OWNER_FILEPATH	= "mos_owner_1.bin";					// モンスターオーナファイル名.

	/// <summary>
	/// Unlike most names here, this one and the slay list path carry their own "bin_ext/" prefix.
	/// </summary>
	public const	string	BTL_MONSTER_ENCOUNT_FILEPATH= "bin_ext/TileData_10.bin";			// Bin_2/TileData_10.bin	// モンスター出現分布ファイル名.
	public const	string	BTL_MONSTER_HABITAT_FILEPATH= "Habitat_2.bin";						// モンスター生息地ファイル名.
	public const	string	BTL_MONSTER_SLAY_LIST_FILEPATH="bin_ext/slay_monster_list_3.bin";	// モンスター危機察知リストファイル名.

	public const	string	BTL_EVENT_BATTLE_INFO_FILEPATH="btl_eventinfo.bin";					// イベント戦闘情報ファイル名.

	public const	string	BTL_MONS_SPELL_COLOR_FILEPATH="btl_splcolor.bin";					// モンスター呪文色情報ファイル名.

	// 仮：モンスターにいれていいのか不明.
	public const	int				BTL_CHR_ID_UNKNOWN		= -1;	// 不明

	/// <summary>
	/// Each TOPID value marks the start of an id band. The hero band runs from BTL_CHR_TOPID_HERO
	/// to BTL_CHR_ENDID_HERO inclusive, which is four ids, 1000 to 1003, and the first of them
	/// equals BTL_CHR_ID_PLAYER.
	/// </summary>
	public const	int				BTL_CHR_TOPID_MONSTER	= 100;	// モンスターの先頭.
	public const	int				BTL_CHR_TOPID_MONSTER_EX= 500;	// モンスター拡張キャラの先頭.
	public const	int				BTL_CHR_TOPID_ANIMAL	= 601;	// 獣モンスターの先頭.
	public const	int				BTL_CHR_TOPID_SPECIAL	= 801;	// 特殊モンスターの先頭.
	public const	int				BTL_CHR_TOPID_NPC		= 901;	// NPCモンスターの先頭.
	public const	int				BTL_CHR_TOPID_HERO		= 1000;	// 勇者キャラの先頭.
	public const	int				BTL_CHR_ENDID_HERO		= 1003;	// 勇者キャラの終端.
	public const	int				BTL_CHR_ID_PLAYER		= 1000;	// プレイヤー
	public const	int				BTL_CHR_ID_YANGASU		= 1001;	// ヤンガス
	public const	int				BTL_CHR_ID_ZESICA		= 1002;	// ゼシカ
	public const	int				BTL_CHR_ID_KUKURU		= 1003;	// ククール

	/// <summary>
	/// The scene ids count 0 to 3 in the same order as the character ids 1000 to 1003, so each one
	/// numerically equals its character id minus BTL_CHR_TOPID_HERO; for example, 1002 - 1000 = 2.
	/// </summary>
	public const	int				BTL_SCENE_ID_PLAYER		= 0;	// プレイヤー
	public const	int				BTL_SCENE_ID_YANGASU	= (BTL_SCENE_ID_PLAYER + 1);	// ヤンガス
	public const	int				BTL_SCENE_ID_ZESICA		= (BTL_SCENE_ID_YANGASU + 1);	// ゼシカ
	public const	int				BTL_SCENE_ID_KUKURU		= (BTL_SCENE_ID_ZESICA + 1);	// ククール

	// 逃走の種類.
	public const	int				DQ_ACTION_ESC_NORMAL	= 0;
	public const	int				DQ_ACTION_ESC_TURN		= 1;
	public const	int				DQ_ACTION_ESC_NIGE_TURN = 2;
	public const	int				DQ_ACTION_ESC_NIGE_LOOP	= 3;

	/////////////////////////
	//-------------------
	// 冒険.
	//-------------------

	public const	int	DQ_ACTION_FRM_WAIT		= 0<<1;
	/// <summary>
	/// These values step by 2 (0, 2, 4, 6, 8). DQ_ACTION_FRM_END (8) also sets the length of
	/// DQ_ACTION_MOT_ATKINFO.impact_frm.
	/// </summary>
	public const	int	DQ_ACTION_FRM_STEP		= 2;
	public const	int	DQ_ACTION_FRM_IMPACT	= 4;
	public const	int	DQ_ACTION_FRM_BACK		= 6;
	public const	int	DQ_ACTION_FRM_END		= 8;

	/// <summary>
	/// These are the indices 0 to 6 into DQ_ACTION_MOT_ATKINFO.frame. DQ_ACTION_FRM_END_WAIT + 1
	/// sizes that array at 7, so adding a phase here after END_WAIT grows the array and changes how
	/// many floats its Load reads.
	/// </summary>
	public const	int		DQ_ACTION_FRM_ATK_MOTION		= 0;
	public const	int		DQ_ACTION_FRM_BACK_MOTION		= (DQ_ACTION_FRM_ATK_MOTION + 1);
	public const	int		DQ_ACTION_FRM_MOVE_START		= (DQ_ACTION_FRM_BACK_MOTION + 1);
	public const	int		DQ_ACTION_FRM_MOVE_END			= (DQ_ACTION_FRM_MOVE_START + 1);
	public const	int		DQ_ACTION_FRM_BACK_START		= (DQ_ACTION_FRM_MOVE_END + 1);
	public const	int		DQ_ACTION_FRM_BACK_END			= (DQ_ACTION_FRM_BACK_START + 1);
	public const	int		DQ_ACTION_FRM_END_WAIT			= (DQ_ACTION_FRM_BACK_END + 1);

	/////////////////////////



	public const	int		BTL_MPRM_FLAG_CENTER		= (1<<0);	// 画面中央に動かす.
	/// <summary>
	/// These, together with BTL_MPRM_FLAG_CENTER (bit 0), are single-bit masks tested against
	/// BTL_MOTION_PARAM.flg by its Is... methods, so any combination can be set at once.
	/// </summary>
	public const	int		BTL_MPRM_FLAG_METAL_SE		= (1<<1);	// メタル系ＳＥを鳴らす.
	public const	int		BTL_MPRM_FLAG_IMPACT_ROT	= (1<<2);	// 被弾時にのけぞる
	public const	int		BTL_MPRM_FLAG_CLIP_OFF		= (1<<3);	// Witch専用・エフェクトのクリップを解除する。
	public const	int		BTL_MPRM_FLAG_RESET_PUT		= (1<<4);	// リップル＆ウィッチ専用・リセット場合は補正を消す。


	/*
		メンバ
	*/
	// モンスターテーブル ID.
	public static CMonsterID		btlMonsterID		= new CMonsterID();
	/// <summary>
	/// These tables are process-wide statics created empty at type initialization.
	/// LoadEnemyDataFile fills them, and the lookups on them only return data after their load has
	/// run.
	/// </summary>
	public static CBattleMotionParam	btlActParam		= new CBattleMotionParam();
	public static	CMonsterParam		btlMonsterParam	= new CMonsterParam();

	// モンスター出現表から呼ばれる拡張データ
	public static	CMonsterTeamInfoEx	btlMonsterTeamInfoEx= new CMonsterTeamInfoEx();

	// イベント戦闘情報.
	public static	CEventBattleInfo		btlEventInfo	= new CEventBattleInfo();

	// モンスター生息地テーブル.
	public static	CMonsterHabitat		btlMonsterHabitat	= new CMonsterHabitat();

	// モンスターオーナテーブル.
	public static	CMonsterOwner		btlMonsterOwner	= new CMonsterOwner();

	// モンスター呪文色情報.
	public static CMonsSpelColorInfo	btlSplColor			= new CMonsSpelColorInfo();

	/**
	* 戦闘用敵関係データのロード.
	*/
	public static	void		LoadEnemyDataFile( BytePtr read_buff )
	{
		// nullptrなら、呼び飛ばす (戦闘デバッグ用).
		if( read_buff.isNull )
			return;

		// イベント戦闘情報.
		btlEventInfo.Load( (FileBytePtr)read_buff );

		// モンスター呪文色情報.
		btlSplColor.Init( null );
		// The spell color table is given Init(null) before Load.
		btlSplColor.Load( (FileBytePtr)read_buff );


		// bin 直下からロード.
		@file.ChangeDir("bin/");

		// バトルキャラクタデータ.
		dq_battle_data.btlActParam.Load( (FileBytePtr)read_buff );

		// モンスターIDテーブル.
		btlMonsterID.SecureMemory( null );
		// SecureMemory has to run before Load. Without it m_pMonsMemTbl stays null, max_num
		// becomes 0, and the memory text table is not read, so GetUseMemorySize returns 0 for
		// every id.
		dq_battle_data.btlMonsterID.Load( (FileBytePtr)read_buff );

		// 上記以外は bin/bin_ext 回りにある.
		@file.ChangeDir( null );
		// Every loader from here until the final reset reads from bin_ext/. The monster AI load
		// takes btlMonsterParam as an argument, so it must stay after the monster parameter load.
		@file.ChangeDir("bin_ext/");

		// モンスターパラメータ.
		dq_battle_data.btlMonsterParam.Load( read_buff );

		// モンスターチーム動作指定テーブル拡張パラメータ.
		dq_battle_data.btlMonsterTeamInfoEx.Load( (FileBytePtr)read_buff );

		// モンスター生息地テーブル.
		dq_battle_data.btlMonsterHabitat.Load( (FileBytePtr)read_buff, null );

		// モンスターオーナテーブル.
		dq_battle_data.btlMonsterOwner.Load( (FileBytePtr)read_buff, null );

		// 徘徊モンスター名情報.
		place_mons_data.LoadHaikaiMonsterNameFile( (FileBytePtr)read_buff, null );

		// 敵AIテーブル.
		dq_battle.monsterAI.Load( read_buff, dq_battle_data.btlMonsterParam );

		// 命令名テーブル.
		action_name.LoadActionNameEx( (FileBytePtr)read_buff, null );

		// 命令メッセージデータテーブル.
		@file.ChangeDir("bin_ext/");
		// bin_ext/ is set again before the message loaders. The five message loads then run in
		// sequence.
		btl_msg_act.LoadActionMessageData( (FileBytePtr)read_buff, null );
		btl_msg_act.LoadActionEffMessageData( (FileBytePtr)read_buff, null );
		btl_msg_act.LoadActionMessageText( (FileBytePtr)read_buff, null );
		btl_msg_act.LoadActionEffMessageText( (FileBytePtr)read_buff, null );
		btl_msg_act.LoadActionExtMessageText( (FileBytePtr)read_buff, null );
		// The message work area is allocated only after all five message loads have run.
		dq_battle.BtlMess.AllocWork( null );

		// プレイヤー育成用割り振りデータ.
		// プレイヤーを含む全キャラの分のレベルアップに必要な経験値テーブル
		btl_playdata.AssignLvUpInfo( null );

		// モンスター特技データ情報.
		mons_tech.MonsterTech.Initialize();
		// Initialize is called before Load, in the same pattern as the other tables that are
		// prepared before loading.
		mons_tech.MonsterTech.Load( (FileBytePtr)read_buff, null );

		// ルートに戻す.
		@file.ChangeDir( null );
	}




	//------------------------------------
	// モンスターデーファイルコンスト
	//------------------------------------

	/*
	 *	MONSTER_MEM_SIZEコンパレーター(qsort用).
	 */
	public static int cmpMONSTER_MEM_SIZE( MONSTER_MEM_SIZE a, MONSTER_MEM_SIZE b )
	{
		// This compares by id only, in ascending order: a larger id gives 1, a smaller one -1, and
		// an equal one 0. It does the same thing as MONSTER_MEM_SIZE_COMPARER.Compare, but it is
		// typed and has no null check.
		MONSTER_MEM_SIZE	bta = ( MONSTER_MEM_SIZE )a;
		MONSTER_MEM_SIZE	btb = ( MONSTER_MEM_SIZE )b;

		if( bta.id > btb.id )
			return 1;
		if( bta.id < btb.id )
			return -1;

		return 0;
	}
}

/// <summary>
/// This holds the monster record table read from the monster id binary, which comes right after the
/// version block.
/// </summary>
public class MONSTER_DATA_FILE : CppClass
{
	public int				monster_num;				// モンスター数.
	public MONSTER_DATA[]	data;						// モンスターデータ.

	public MONSTER_DATA_FILE()
	{
	}

	public void Load( ref BytePtr rawData )
	{
		// The 32-bit count is read first, and it sets how many records follow.
		monster_num = rawData.GetInt32();

		// This skips the 28 reserved bytes, seven four-byte values according to the existing
		// comment, so that the first record starts at the right offset.
		rawData = rawData + 28;	// dummy : unsigned long reserved[ 7 ]

		// The records are read back to back. Each MONSTER_DATA.Load advances rawData by however
		// much that record consumes, so a mismatch in one record shifts every later record.
		data = mg_memory.NEW_TABLE<MONSTER_DATA>( null, monster_num );
		for( int i = 0; i < data.Length; i++ )
		{
			data[i].Load( ref rawData );
		}
	}
}

/// <summary>
/// One row of the memory text table, with sizes in kilobytes. Being ushort, each value must parse
/// within 0 to 65535, or ushort.Parse throws.
/// </summary>
public class MONSTER_MEM_SIZE : CppClass
{
	public ushort	id;			// モンスターＩＤ.
	public ushort	size_kb;	// 使用メモリ.
	public ushort	copy_kb;	// 転送量.

	public MONSTER_MEM_SIZE()	{ Init(); }
	/// <summary>
	/// Init resets all three fields to 0. The constructor calls it, so new rows start zeroed.
	/// </summary>
	public void	Init()		{ MONSTER_MEM_SIZE bm = this;
								id = bm.size_kb = bm.copy_kb = 0; }
}

/* 
 *	MONSTER_MEM_SIZEコンパレータ.
 */
public class MONSTER_MEM_SIZE_COMPARER : IComparer
{
	public MONSTER_MEM_SIZE_COMPARER()
	{
	}

	/// <summary>
	/// Objects that are not MONSTER_MEM_SIZE (including null) become null through the as cast. The
	/// method then falls through and returns 0, so they count as equal to anything.
	/// </summary>
	public int Compare( object x, object y )
	{
		MONSTER_MEM_SIZE	a = x as MONSTER_MEM_SIZE;
		MONSTER_MEM_SIZE	b = y as MONSTER_MEM_SIZE;

		if( a != null && b != null )
		{
			if( a.id < b.id )
				return -1;
			if( a.id > b.id )
				return 1;
		}
		return 0;
	}
}

/// <summary>
/// This keeps two tables filled by Load: records from the monster id binary, looked up by unique id
/// or by position, and a memory table sorted by id for binary search.
/// </summary>
public class CMonsterID : CppClass
{
	/*
		メンバ
	*/
	private		CVersionInfo			m_verinfo;
	/// <summary>
	/// m_header stays null until the binary file loads, and every lookup returns null or 0 in that
	/// state.
	/// </summary>
	private		MONSTER_DATA_FILE		m_header;

	// 使用メモリテーブル.
	private		int						m_MonsMemNum;
	/// <summary>
	/// m_pMonsMemTbl holds BTL_MONSTER_MEM_TABLE_NUM entries, but only the first m_MonsMemNum of
	/// them are valid and sorted.
	/// </summary>
	private		MONSTER_MEM_SIZE[]		m_pMonsMemTbl;


	/*
		関数.
	*/
	public	CMonsterID()	{ m_MonsMemNum	= 0;	m_pMonsMemTbl	= null;		}

	/*
	 *	バージョン情報を取得する.
	 */
	public	CVersionInfo	GetVersionInfo()			{ return ( m_verinfo ); }

	/* 
	 *	１行分の情報を取得する.
	 *		引数：モンスターユニークＩＤ
	 */
	public	MONSTER_DATA	GetData( int monster_unique_id )
	{
	    // This is a linear scan that matches unique_id, not the array position, and it returns the
	    // first match. A missing id, or a header that never loaded, gives null.
	    MONSTER_DATA_FILE	header = m_header;

	    if( header == null )	return null;

	    for (int i = 0; i < header.data.Length; i++)
		{
	        if( monster_unique_id == header.data[ i ].unique_id )
	            return header.data[ i ];
	    }

	    return null;
	}

	/// <summary>
	/// This method looks up by position from 0 to GetDataNum()-1. Because GetDataNum returns 0 when
	/// nothing is loaded, any index is rejected before m_header is touched.
	/// </summary>
	public MONSTER_DATA	GetArrayData(int index)
	{
		if (index < 0 || GetDataNum() <= index)
			return null;

		if(m_header == null)		return null;

		return m_header.data[index];
	}

	/*
	 *	使用メモリを取得する.
	 *	引数に指定したモンスターが使用するメモリ総数とキロバイト数を返す.
	 *	単位はキロバイトとサイズをデータ領域に書き込み、クラス自体は更新しない.
	 * （複数回使われるケースがあるため）.
	 */
	public	int	GetUseMemorySize( int monster_unique_id, ref int copy_size )
	{
		// copy_size is cleared first, so every early return leaves it at 0. A size of 0 therefore
		// also means "not found".
		copy_size	= 0;

		// flashからロード後しか使用してはいけない.
		if( m_pMonsMemTbl == null )	return( 0 );
		if( m_MonsMemNum == 0 )		return( 0 );

		// 二分探索.
		int	min = 0;
		// This is a lower-bound search: it narrows to the first index whose id is at least the
		// target, and it relies on Load's sort. For ids [3,7,9] and target 7: mid=1 (7 is not < 7)
		// gives max=1; mid=0 (3 < 7) gives min=1; the loop ends at index 1, which matches.
		int	max = m_MonsMemNum - 1;
		int	mid;

		while( min < max )
		{
			mid = ( min + max ) / 2;

			if( m_pMonsMemTbl[ mid ].id < monster_unique_id )
				min = mid + 1;
			else
				max = mid;
		}

		// If the target is missing, min stops at a neighbour. For target 8 with ids [3,7,9], min
		// ends at 2 (id 9), the ids differ, and the method returns 0. A target above every id ends
		// on the last entry and fails the same way.
		if( m_pMonsMemTbl[ min ].id != monster_unique_id )
		{
			return( 0 );
		}

		// The transfer size goes out through the ref argument, while the used size is the return
		// value, both in KB.
		copy_size = m_pMonsMemTbl[ min ].copy_kb;
		return( m_pMonsMemTbl[ min ].size_kb );
	}

	/*
	 * メモリ確保.
	 */
	public	void		SecureMemory( mgCStack stack )
	{
		// This allocates 700 rows and resets the count. Calling it again after Load discards the
		// loaded rows until Load runs again.
		m_pMonsMemTbl	= mg_memory.NEW_TABLE<MONSTER_MEM_SIZE>( null, dq_battle_data.BTL_MONSTER_MEM_TABLE_NUM );
		m_MonsMemNum	= 0;
	}


	/*
	 *	モンスターＩＤファイルをロードする.
	 */
	public	void	Load( FileBytePtr read_buff )
	{
		// The binary block and the text block are independent: each one runs only when LoadFile2
		// succeeds, so one file can load without the other.
		int		read_size;

		// バイナリファイルをロード.
		if( @file.LoadFile2( dq_battle_data.BTL_MONSTER_ID_FILEPATH, ref read_buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_MONSTER_ID_BUFFSIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nMONSTER_ID.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			// rawData is a cursor over the buffer. The version block read advances it, so the
			// header parse starts right after the version data.
			BytePtr	rawData = read_buff;
			// 先頭256byteはバージョン・日付情報.
			m_verinfo = new CVersionInfo();
			m_verinfo.Load( ref rawData );
			BattleDebug.Log( string.Format( "monster_model_info : ver {0} : date : {1}\n", m_verinfo.m_Version, m_verinfo.m_CreatedDateTime ) );

			// ヘッダーロード.
			m_header = new MONSTER_DATA_FILE();
			m_header.Load( ref rawData );
		}

		// テキストファイルをロード.
		if( @file.LoadFile2( dq_battle_data.BTL_MONSTER_MEM_FILEPATH, ref read_buff, out read_size ) )
		{
			// max_num caps the rows at the table size. It is forced to 0 when SecureMemory has not
			// run, so the unallocated table is never indexed.
			int			ct = 0;
			int			max_num = dq_battle_data.BTL_MONSTER_MEM_TABLE_NUM;
			// 未確保の場合は処理数 0.
			if( m_pMonsMemTbl == null )
				max_num = 0;

			// タブやカンマでテキストを分解する処理はスクリプト系で面倒なので、強制的にタブのみに置き換える.
			string	str_buf = ( read_buff as BytePtr ).GetFileString( read_size ).Replace( "\r", string.Empty );

			// Carriage returns are stripped first, so CRLF files split cleanly on "\n". Empty
			// lines are dropped and do not use up a row.
			string[]	rowArray = str_buf.Split( new string[]{"\n"}, StringSplitOptions.RemoveEmptyEntries );
			foreach( string str in rowArray )
			{
				// When rows overflow, the assert fires once, the loop breaks, and the first 700
				// rows are kept.
				Debug.AssertMsg( ct < max_num, "MONSTER MEM TABLE OVER!!!!!: mem_num:" + ct + " max_num:" + max_num + "\n" );
				if( ct >= max_num ) break;

				// A line that is exactly "END" stops parsing, and rows after it are ignored.
				if (Conversion.strcmp( str, "END" ) == 0)
					break;

    			// Empty columns are removed, so repeated tabs do not shift the columns. A row must
    			// have at least three numeric columns, in the order id, size, copy. Fewer columns
    			// throw IndexOutOfRangeException, and non-numeric text makes ushort.Parse throw.
    			string[]	colmunArray = str.Split( new string[]{"\t"}, StringSplitOptions.RemoveEmptyEntries );

				MONSTER_MEM_SIZE		mem = m_pMonsMemTbl[ ct ];
				mem.id       = ushort.Parse(colmunArray[ 0 ]);
				mem.size_kb  = ushort.Parse(colmunArray[ 1 ]);
				mem.copy_kb  = ushort.Parse(colmunArray[ 2 ]);

				ct++;
			}

			// Only the range [0, ct) is sorted, leaving the zeroed spare rows out of the search
			// range that GetUseMemorySize uses.
			m_MonsMemNum	= ct;

			// クイックソート.
			if( m_pMonsMemTbl != null )
				Array.Sort( m_pMonsMemTbl, 0, m_MonsMemNum, new MONSTER_MEM_SIZE_COMPARER() );
		}
	}

	/*
	 * data数取得.
	 */
	public int GetDataNum()
	{
	    // This returns the count stored in the file header rather than data.Length. The two are
	    // equal after MONSTER_DATA_FILE.Load.
	    if( m_header == null )	return 0;
	    return m_header.monster_num;
	}

	/*
	 * 幅を取得.
	 * @param id:int	モンスターのデータID.
	 * 
	 * @return int モンスターの幅.
	 */
	public int GetWidth( int id )
	{
		// This and the three getters below look up by unique id through GetData's linear scan, and
		// they return 0 when the id is missing or nothing has loaded.
		MONSTER_DATA		data = GetData( id );
	    if( data != null )	return data.width;
	    return 0;
	}

	/*
	 * 高さを取得.
	 * @param id:int	モンスターのデータID.
	 * 
	 * @return int モンスターの高さ.
	 */
	public int GetHeight( int id )
	{
		MONSTER_DATA		data = GetData( id );
	    if( data != null )	return data.height;
	    return 0;
	}

	/*
	  * 奥行を取得.
	  * @param id:int	モンスターのデータID.
	  * 
	  * @return int モンスターの奥行.
	  */
	public int GetLength( int id )
	{
		MONSTER_DATA		data = GetData( id );
	    if( data != null )	return data.length;
	    return 0;
	}

	/*
	  * 飛離高を取得.
	  * @param id:int	モンスターのデータID.
	  * 
	  * @return int モンスターの飛離高.
	  */
	public int GetFly( int id )
	{
		MONSTER_DATA		data = GetData( id );
	    if( data != null )	return data.fly_height;
	    return 0;
	}
}

/// <summary>
/// This is the motion file header. Its fixed fields are followed by three tables, each found
/// through an offset measured from the header's own start.
/// </summary>
public class DQ_ACTION_HEADER : CppClass
{
	private const int						FILE_TYPE_LEN	= 16;	// ファイル種別文字列長.
	private const int						NAME_LEN		= 16;	// 名前文字列長.

	/*
		構造体
	*/
	public string							szFileType		;	// アクションファイルであることを保障するIDをもたせます(Include/BtlDefine.h -> #define STR_FILE_FORMAT_ACTION)
	public int								ofst_tbl_num	;	// FILEモーション情報テーブル数
	public int								ofst_tbl_offset	;	// MOTION_FILE_INFO *ofst_tbl先頭からのオフセット
	public int								name_num		;	// 名前テーブル数
	public int								name_offset		;	// 名前テーブル先頭からのオフセット
	public int								data_num		;	// MOTION_PARAM_INFO構造体配列の数
	public int								data_offset		;	// MOTION_PARAM_INFO配列先頭からのオフセット
	public	int[]							reserved		= new int[ 2 ];		// 予備

	// 16byte境界に調整.

	public int[]							ofst_tbl		;	// モーション名置換え情報
	public string[]							name_tbl		;	// 参照する名前情報
	public BTL_MOTION_PARAM[]				data_tbl		;	// 各キャラ(ユニークID単位)のパラメータ

	public DQ_ACTION_HEADER()
	{
	}

	/*
		関数
	*/
	public void Load( ref BytePtr rawData )
	{
		// topPos records where the header begins. Each table is then reached by seeking to topPos
		// plus its offset, so the tables can sit anywhere in the file and in any order.
		int	topPos	= rawData.pos;

		// The file type string is read with a fixed length of 16, and the six counts and offsets
		// plus two reserved ints follow in declaration order.
		szFileType		= rawData.GetString( FILE_TYPE_LEN, false );
		ofst_tbl_num	= rawData.GetInt32();
		ofst_tbl_offset	= rawData.GetInt32();
		name_num		= rawData.GetInt32();
		name_offset		= rawData.GetInt32();
		data_num		= rawData.GetInt32();
		data_offset		= rawData.GetInt32();
		rawData.GetInt32Array( reserved );

		// The offset table is a plain array of ints, and its length is ofst_tbl_num.
		rawData.pos		= topPos + ofst_tbl_offset;			// 参照オフセット.
		ofst_tbl		= new int[ ofst_tbl_num ];
		for( int i = 0; i < ofst_tbl.Length; i++ )
			ofst_tbl[ i ] = rawData.GetInt32();

		rawData.pos		= topPos + name_offset;				// 参照オフセット.
		name_tbl		= new string[ name_num ];
		for( int i = 0; i < name_tbl.Length; i++ )
			name_tbl[ i ] = rawData.GetString( NAME_LEN, false );

		rawData.pos		= topPos + data_offset;				// 参照オフセット.
		// The motion records have variable length because each one carries its own atk_info list,
		// so they are read one after another from data_offset, and a wrong count in one record
		// shifts the rest.
		data_tbl		= mg_memory.NEW_TABLE<BTL_MOTION_PARAM>( null, data_num );
		for( int i = 0; i < data_tbl.Length; i++ )
			data_tbl[ i ].Load( ref rawData );
	}
}

public class DQ_ACTION_EFFECT : CppClass
{
	public string	name;				// muo name
	public float	frame;

	public DQ_ACTION_EFFECT()
	{
	}
};

/*
	DQ_ACTION.BINのギミック部分.
	基本動作はオンルール上必ず１つ以上存在するので固定配置.

	ギミック時は固定領域を０固定にして後ろに格納.
	０個の場合は回避失敗の時の動作を格納も可.
*/
public class DQ_ACTION_MOT_ATKINFO : CppClass
{
	/*
		構造体
	*/
	public		int				type;						// Ｃ／検査を使用する場合に参照.

	/// <summary>
	/// These are indices into DQ_ACTION_HEADER.name_tbl. CBattleMotionParam.Init turns them into
	/// the string fields below.
	/// </summary>
	public		int				atk_mot_name_id;			// 攻撃時のモーション名(取得用).
	public		int				mov_mot_name_id;			// 移動時のモーション名(取得用).
	public		int				bac_mot_name_id;			// 帰宅時のモーション名(取得用).

	/// <summary>
	/// Bits 0 to 6 of flg are read by the Get...Flg methods.
	/// </summary>
	public		int				flg;						// モーション再生フラグ.
	public		float			dis;						// 攻撃の回避類の使用時に使用するディスタンス.
	public		int				hit_max;					// ダメージの受け板数が足りない場合にデフォルトの命令セットが受け取るダメージ数.

	/// <summary>
	/// frame holds the seven phase marks indexed by DQ_ACTION_FRM_ATK_MOTION through
	/// DQ_ACTION_FRM_END_WAIT, and impact_frm holds 8 values.
	/// </summary>
	public float[]	frame = new float[ dq_battle_data.DQ_ACTION_FRM_END_WAIT + 1 ];			// 条件命令の各生成フレーム.
	public float[]	impact_frm = new float[ dq_battle_data.DQ_ACTION_FRM_END ];				// 被弾複数回時の個別のフレーム指示.

	public	string				atk_mot_name;				// 攻撃時のモーション名.
	public	string				mov_mot_name;				// 移動時のモーション名.
	public	string				bac_mot_name;				// 帰宅時のモーション名.

	/*
		関数
	*/
	public DQ_ACTION_MOT_ATKINFO()
	{
	}

	/*
	 *	ロード.
	 */
	public void	Load(ref BytePtr rawData)
	{
		// The read order is the file layout, not the declaration order: hit_max is read after the
		// frame array even though it is declared before it.
		type				= rawData.GetInt32();
		atk_mot_name_id		= rawData.GetInt32();
		mov_mot_name_id		= rawData.GetInt32();
		bac_mot_name_id		= rawData.GetInt32();

		flg					= rawData.GetInt32();
		dis					= rawData.GetFloat();
		rawData.GetFloatArray( frame );

		hit_max				= rawData.GetInt32();
		rawData.GetFloatArray( impact_frm );
	}

	//------------------------
	// その他.
	//------------------------

	// 攻撃モーション割り込みフラグ.
	public int GetAtkIntFlg()
	{
		// This and the other Get...Flg methods return the masked bit itself, not 0 or 1; for
		// example, GetMoveIntFlg gives 4 when bit 2 is set. Callers compare the result with 0.
		return ( flg & ( 1<<0 ) );
	}

	// 攻撃モーションループフラグ.
	public int GetAtkLoopFlg()
	{
		return ( flg & ( 1<<1 ) );
	}

	// 移動モーション割り込みフラグ.
	public int GetMoveIntFlg()
	{
		return ( flg & ( 1<<2 ) );
	}

	// 移動モーションループフラグ.
	public int GetMoveLoopFlg()
	{
		return ( flg & ( 1<<3 ) );
	}

	// 帰還モーション割り込みフラグ.
	public int GetBackIntFlg()
	{
		return ( flg & ( 1<<4 ) );
	}

	// 帰還モーションループフラグ.
	public int GetBackLoopFlg()
	{
		return ( flg & ( 1<<5 ) );
	}

	// 帰還モーションの復帰動作を向き変更に置き換える.
	public int GetBackTurnFlg()
	{
		return ( flg & ( 1<<6 ) );
	}

	// 攻撃モーションを移動法到込み利用するマスク.
	public MTN GetAtkMotionFlag()
	{
		// The mask starts as PLAY and adds a restriction for each cleared bit. With flg = 1
		// (interrupt set, loop clear), the result is PLAY | NO_LOOP.
		MTN		mask = MTN.PLAY;

		if( GetAtkIntFlg() == 0 )	mask |= MTN.NO_INT;
		if( GetAtkLoopFlg() == 0 )	mask |= MTN.NO_LOOP;

		return mask;
	}

	// 移動モーションの移動法到込み利用するマスク.
	public MTN GetMoveMotionFlag()
	{
		MTN		mask = MTN.PLAY;

		if( GetMoveIntFlg() == 0 )	mask |= MTN.NO_INT;
		if( GetMoveLoopFlg() == 0 )	mask |= MTN.NO_LOOP;

		return mask;
	}

	// 帰還モーションの移動法到込み利用するマスク.
	public MTN GetBackMotionFlag()
	{
		MTN		mask = MTN.PLAY;

		if( GetBackIntFlg() == 0 )	mask |= MTN.NO_INT;
		if( GetBackLoopFlg() == 0 )	mask |= MTN.NO_LOOP;

		return mask;
	}

	// 移動開始の動作長さを取得する.
	public	float	GetStartStep()
	{
		// The frame entries work as cumulative marks, and each step is the gap between two phases.
		// For example, with MOVE_START = 5 and MOVE_END = 20, GetStartStep is 5 and GetMoveStep is
		// 15.
		return ( frame[ dq_battle_data.DQ_ACTION_FRM_MOVE_START ] );
	}

	// 移動の動作長さを取得する.
	public	float	GetMoveStep()
	{
		// The move step runs from MOVE_START to MOVE_END. The attack step then covers MOVE_END to
		// BACK_START, the back step BACK_START to BACK_END, and the end step BACK_END to END_WAIT.
		return ( frame[ dq_battle_data.DQ_ACTION_FRM_MOVE_END ] - frame[ dq_battle_data.DQ_ACTION_FRM_MOVE_START ] );
	}

	// 攻撃の動作長さを取得する.
	public	float	GetAtkStep()
	{
		return ( frame[ dq_battle_data.DQ_ACTION_FRM_BACK_START ] - frame[ dq_battle_data.DQ_ACTION_FRM_MOVE_END ] );
	}

	// 帰還の動作長さを取得する.
	public	float	GetBackStep()
	{
		return ( frame[ dq_battle_data.DQ_ACTION_FRM_BACK_END ] - frame[ dq_battle_data.DQ_ACTION_FRM_BACK_START ] );
	}

	// 帰還完了待ち命令の動作長さを取得する.
	public	float	GetEndStep()
	{
		return ( frame[ dq_battle_data.DQ_ACTION_FRM_END_WAIT ] - frame[ dq_battle_data.DQ_ACTION_FRM_BACK_END ] );
	}
}

/* キャラ個別のパラメータ */
[Serializable]
public class	BTL_MOTION_PARAM : CppClass
{

	/*
		構造体
	*/
	public	int								chr_id				;	// キャラＩＤ
	public	int								use_dead_effect	;	// 消滅エフェクト　ON:参照 0:未定
	public	float							dead_scale			;	// 消滅エフェクトの表示倍率(１起動内共通）
	public	int								escape_type			;	// 逃走できる時の処理タイプ

	public	float[]							escape_frame			= new float[ 2 ];		// 逃走の際のアニメーションフレーム(モードによって意味が変わってきます)

	/// <summary>
	/// These bits are the BTL_MPRM_FLAG_* masks tested by IsCenter, IsMetal, IsImpactRot, IsClipOff
	/// and IsResetPut.
	/// </summary>
	public	int								flg					;	// 再生フラグ
	public	float							dead_quake_timing	;	// 消滅エフェクト時にボスを揺らす時のタイミング
	public	float							dead_quake_amp		;	// 消滅エフェクト時にボスを揺らす時の振幅
	public	int								dead_quake_frame	;	// 消滅エフェクト時にボスを揺らす時の長さ
	public	float							spell_timing		;	// 命令が呪文か、モンスターが呪文を使うかで指定が変わってきます

	public	int								normal_attack_id	;	// 通常攻撃ターゲットEX用ＩＤ参照.
	public	short							dead_cam_id			;	// モンスター消滅時使用カメラＩＤ（復帰しないカメラアクション）.
	public	byte							dead_cam_type		;	// モンスター消滅時使用カメラ種別
	public	byte							boss				;	// ボスか？地震、フェードブラックアウトなどの特別演出.
	public	byte							finish_se			;	// 勝利SE.
	public	byte[]							dmy					= new byte[ 11 ];			// 今後入れてくるかもしれないので、あえて変数残し.

	/// <summary>
	/// atkinfo_num comes from the file, and that many DQ_ACTION_MOT_ATKINFO records are read inline
	/// right after this record's fixed fields.
	/// </summary>
	public	int								atkinfo_num			;	// atk_infoの数.
	public	DQ_ACTION_MOT_ATKINFO[]			atk_info			;	// ギミックのパラメータ格納領域ポインタ

	/*
		関数
	*/
	public BTL_MOTION_PARAM()
	{
	}

	/*
	 *	画面中央へ移動するか。
	 */
	public	bool			IsCenter()			{ return( ( ( flg & dq_battle_data.BTL_MPRM_FLAG_CENTER ) != 0 ) ); }
	/*
	 *	メタルＳＥを鳴らすか。
	 */
	public	bool			IsMetal()			{ return( ( ( flg & dq_battle_data.BTL_MPRM_FLAG_METAL_SE ) != 0 ) ); }
	/*
	 *	被弾時に後ろにのけぞるアニメを使用するか。
	 */
	public	bool			IsImpactRot()		{ return( ( ( flg & dq_battle_data.BTL_MPRM_FLAG_IMPACT_ROT ) != 0 ) ); }
	/*
	 *	エフェクトのクリップを解除するか。
	 */
	public	bool			IsClipOff()			{ return( ( ( flg & dq_battle_data.BTL_MPRM_FLAG_CLIP_OFF ) != 0 ) ); }
	/*
	 *	再調整をおこなうか。
	 */
	public	bool			IsResetPut()		{ return( ( ( flg & dq_battle_data.BTL_MPRM_FLAG_RESET_PUT ) != 0 ) ); }

	/**
	 * 通常攻撃ターゲットID取得.
	 */
	public	int				GetNormalAttackID()
	{
		return normal_attack_id;
	}
	/**
	 * 消滅カメラID取得.
	 */
	public	int				GetDeadCameraID()
	{
		return dead_cam_id;
	}
	/**
	 * 消滅カメラ種別取得.
	 */
	public	int				GetDeadCameraType()
	{
		return dead_cam_type;
	}
	/**
	 * ボスかどうか.
	 */
	public	bool			GetBossFlag()
	{
		return boss != 0;
	}
	/**
	 * 勝利SE.
	 */
	public	int				GetFinishSE()
	{
		return finish_se;
	}

	/*
	 *	ロードを行う.
	 */
	public void	Load( ref BytePtr rawData )
	{
		// The fields are read in declaration order. The dmy bytes are consumed only to keep the
		// position in step with the layout before the atk_info count is read.
		chr_id				= rawData.GetInt32();
		use_dead_effect		= rawData.GetInt32();
		dead_scale			= rawData.GetFloat();
		escape_type			= rawData.GetInt32();
		rawData.GetFloatArray( escape_frame );

		flg					= rawData.GetInt32();
		dead_quake_timing	= rawData.GetFloat();
		dead_quake_amp		= rawData.GetFloat();
		dead_quake_frame	= rawData.GetInt32();
		spell_timing		= rawData.GetFloat();

		normal_attack_id	= rawData.GetInt32();
		// The camera id is a signed 16-bit read. GetDeadCameraID widens it to int and keeps its
		// sign.
		dead_cam_id			= rawData.GetInt16();
		dead_cam_type		= rawData.GetByte();
		boss				= rawData.GetByte();
		finish_se			= rawData.GetByte();
		rawData.GetByteArray(dmy);

		// The count is read first and sizes the table, and then each entry reads itself from the
		// shared cursor.
		atkinfo_num			= rawData.GetInt32();				// テーブル数格納.
		atk_info			= mg_memory.NEW_TABLE<DQ_ACTION_MOT_ATKINFO>( null, atkinfo_num );
		for( int i = 0; i < atk_info.Length; i++ )
			atk_info[ i ].Load( ref rawData );					// 与えられた領域に個別にロード.
	}
}

public class CBattleMotionParam : CppClass
{
	/// <summary>
	/// m_buf stays null until Load succeeds. Init, GetDqActionName and GetBattleActionParam
	/// dereference it, so they may only be used after a successful load.
	/// </summary>
	private DQ_ACTION_HEADER		m_buf		;	// さんしょうかんけい


	public CBattleMotionParam()
	{
	}

	/*
	 *	名前ＩＤを取得.
	 */
	string	GetDqActionName( int name_id )
	{
		// This maps an id to a name string from the header's name table.
		DQ_ACTION_HEADER		head		= this.m_buf;
		int		max = head.name_num;

		if( name_id < 0 || name_id >= max )
		{
			// Ids out of range fall back to entry 0 rather than failing; for example, -1, or 50
			// with 40 names, both return name_tbl[0]. This requires the table to hold at least one
			// name.
			name_id = 0;	// ０は使用しない予約番号にしておく。
		}
		return head.name_tbl[ name_id ];
	}

	/*
	 *	ＩＤ→名前変換処理.
	 */
	string	DQ_BTL_CONVERT_NAME( int name_id )
	{
		return ( GetDqActionName( name_id ) );
	}

	/*
	 *	初期化処理を実行する.
	 */
	public void Init()
	{
		// Init fills the three motion name strings of every atk_info entry in every record. Load
		// calls it right after parsing, so the names are ready before any lookup.
		foreach( BTL_MOTION_PARAM prm in m_buf.data_tbl )
		{
			foreach( DQ_ACTION_MOT_ATKINFO ai in prm.atk_info )
			{
				ai.atk_mot_name		= DQ_BTL_CONVERT_NAME( ai.atk_mot_name_id );
				ai.mov_mot_name		= DQ_BTL_CONVERT_NAME( ai.mov_mot_name_id );
				ai.bac_mot_name		= DQ_BTL_CONVERT_NAME( ai.bac_mot_name_id );
			}
		}
	}

	/*
	 *	ロードを行う.
	 */
	public void	Load( FileBytePtr read_buff )
	{
		int		read_size;

		// If the file fails to load, m_buf keeps its previous value, or stays null on the first
		// call.
		if( @file.LoadFile2( dq_battle_data.BTL_MOTION_PARAM_FILEPATH, ref read_buff, out read_size ) )
		{
			// headerをロード.
			BytePtr	rawData	= read_buff;
			m_buf = new DQ_ACTION_HEADER();
			m_buf.Load( ref rawData );

			Init();
		}
	}

	/*
	*	指定されたユニークＩＤを元に、戦闘中使用するパラメータを取得する.
	*/
	public BTL_MOTION_PARAM	GetBattleActionParam( int unique_id )
	{
		// IDエラー.
		if( unique_id < 0 )
		{
			return null;
		}

		// Ids 0 to 3 are passed through btl_ext_func.CheckPCUnitID before the search, and other
		// non-negative ids are matched as they are.
		if( unique_id < 4 )
		{
			unique_id = btl_ext_func.CheckPCUnitID( unique_id );
		}

		// This is a linear scan over the records that returns the first one whose chr_id matches.
		foreach( BTL_MOTION_PARAM motionParam in m_buf.data_tbl )
		{
			if( unique_id == motionParam.chr_id )
			{
				return motionParam;
			}
		}

		// The logged id is the one after the conversion for ids 0 to 3, not necessarily the
		// caller's argument.
		BattleDebug.Log( "dq_battle_data : GetBattleActionParam() : 戦闘データの取得に失敗しました。 : UNIT_ID = " + unique_id + "\n" );
		return null;
	}
}

/*
	モンスターパラメータ.
*/
public class BTL_MONSTER_PARAM_HEADER : CppClass
{
	/// <summary>
	/// This header comes first in the monster parameter file: a version block, a fixed 32-length
	/// version string, and then counts and offsets for the parameter and table sections.
	/// </summary>
	public		const int		VERSION_STR_LEN		= 32;

	/*
		構造体
	*/
	public	CVersionInfo	VersionInfo			;	// バージョン情報.
	public	string			Version				;	// バージョン文字列.
	public	int				monster_num			;	// モンスター数.
	public	int				monster_param_offset;	// モンスターパラメータ情報の先頭オフセット.
	public	int				table_num			;	// テーブル数.
	public	int				table_offset		;	// テーブル情報の先頭オフセット.

	public BTL_MONSTER_PARAM_HEADER()	{ }

	public void Load( ref BytePtr rawData )
	{
		VersionInfo = new CVersionInfo();
		VersionInfo.Load( ref rawData );

		// The string is read with a fixed length of 32, so the ints that follow start at a fixed
		// position after the version block.
		Version				= rawData.GetString( VERSION_STR_LEN, false );
		monster_num			= rawData.GetInt32();
		monster_param_offset= rawData.GetInt32();
		table_num			= rawData.GetInt32();
		table_offset		= rawData.GetInt32();
	}
}

/// <summary>
/// This is one fixed-layout monster record. Its padding arrays (dammy*, zeroPadding*) exist to keep
/// the reads aligned with the file's layout.
/// </summary>
public class BTL_MONSTER_PARAM : CppClass
{
	public	const int		NAME_STR_LEN		= 32;

	/*
		構造体
	*/
	public	string		name				;	// モンスター名.
	public	ushort		monsterId			;	// モンスターＩＤ.
	public	byte		book_series_id		;	// 作品番号
	public	byte[]		dammy1				= new byte[ 1 ];		// 予備
	public	ushort		series				;	// 図鑑シリーズ番号
	public	byte		level				;	// 強さ
	public	byte[]		dammy2				= new byte[ 1 ];		// 予備
	public	ushort		book_id				;	// 図鑑ID
	public	byte[]		dammy3				= new byte[ 2 ];		// 予備

	public	int		maxHP				;	// 最大ＨＰ
	public	int		maxMP				;	// 最大ＭＰ
	public	int		agility				;	// 素早さ
	public	int		power				;	// 攻撃力
	public	int		defence				;	// 防御力
	public	int		exp					;	// 経験値
	public	int		gold				;	// ゴールド

	public	ushort[]		aItem				= new ushort[ 2 ];			// アイテム
	public	byte[]		aItemProbability	= new byte[ 2 ];			// アイテムの落ちる確率
	public	byte		absolutelyOmiyage	;	// お宝.

	public	byte[]		aSpellDefence		= new byte[ 7 ];			// 呪文耐性
	public	byte		aTensionDefence		;	// テンション耐性.

	public	byte		initStatus			;
	public	byte		initStatusRate		;
	public	byte[]		zeroPadding1		= new byte[ 7 ];			// 予備

	public	byte		intelligence		;
	public	byte		pattern				;
	public	ushort[]	aAction				= new ushort[ 6 ];
	public	byte[]		aGroup				= new byte[ 6 ];

	public	byte		tripleAction		;
	public	byte		concentratedAttack	;
	public	byte		recovery			;
	public	byte		mikawashi			;
	public	byte		frighten			;
	public	byte[]		dammy4				= new byte[ 1 ];			// 予備

	public	ushort		unique_id			;	// ユニークＩＤ.

	public	byte[]		zeroPadding2		= new byte[ 4 ];			// 予備

	public BTL_MONSTER_PARAM() { }

	// ロード.
	public	void	Load( ref BytePtr rawData )
	{
		// The read order matches the declaration order field for field. Inserting, removing or
		// resizing any field, padding included, shifts every value after it and every record after
		// this one.
		name				= rawData.GetString( NAME_STR_LEN, false );
		monsterId			= rawData.GetUInt16();
		book_series_id		= rawData.GetByte();
		rawData.GetByteArray( dammy1 );
		series				= rawData.GetUInt16();
		level				= rawData.GetByte();
		rawData.GetByteArray( dammy2 );
		book_id				= rawData.GetUInt16();
		rawData.GetByteArray( dammy3 );

		maxHP				= rawData.GetInt32();
		maxMP				= rawData.GetInt32();
		agility				= rawData.GetInt32();
		power				= rawData.GetInt32();
		defence				= rawData.GetInt32();
		exp					= rawData.GetInt32();
		gold				= rawData.GetInt32();

		rawData.GetUInt16Array( aItem );
		rawData.GetByteArray( aItemProbability );
		absolutelyOmiyage	= rawData.GetByte();

		rawData.GetByteArray( aSpellDefence );
		aTensionDefence		= rawData.GetByte();

		initStatus			= rawData.GetByte();
		initStatusRate		= rawData.GetByte();
		rawData.GetByteArray( zeroPadding1 );

		intelligence		= rawData.GetByte();
		pattern				= rawData.GetByte();
		rawData.GetUInt16Array( aAction );
		rawData.GetByteArray( aGroup );

		tripleAction		= rawData.GetByte();
		concentratedAttack	= rawData.GetByte();
		recovery			= rawData.GetByte();
		mikawashi			= rawData.GetByte();
		frighten			= rawData.GetByte();
		rawData.GetByteArray( dammy4 );

		// The unique id sits near the end of the record, after all the stats, and 4 padding bytes
		// follow it before the next record begins.
		unique_id			= rawData.GetUInt16();			// ユニークＩＤ.

		rawData.GetByteArray( zeroPadding2 );
	}
}
