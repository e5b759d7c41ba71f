/// <summary>
/// Parses and stores battle motion scripts in four nested levels, all read in sequence from one
/// BytePtr by nested Load calls: a motion record (BTL_MOTION_INFO) holds commands keyed by action,
/// each command (BIC_COMMAND) holds codes, and each code (BIC_CODE) holds variable-length
/// arguments. BIC_ARG is one argument: a 4-byte header plus an optional payload.
/// CBattleMotionInfoManager keeps 30 slots keyed by unit ID, four per-PC fallback records and one
/// default record. Init must run before any Set, because Set loads or copies into the slot objects
/// Init creates. SearchActID tries the unit's own record, then a PC fallback, then the default.
/// </summary>
public struct BIC_ARG
{
	public byte type;
	public byte dummy;
	public short offset;
	public BytePtr dat;
	/// <summary>
	/// Set only by Load; a default value has it false, which is what isNull reports.
	/// </summary>
	bool loaded;

	public static readonly BIC_ARG Null = default(BIC_ARG);
	public void Copy( ref BIC_ARG ag )
	{
		this.type = ag.type;
		this.dummy = ag.dummy;
		this.offset = ag.offset;
		this.dat = ag.dat;
		this.loaded = ag.loaded;
	}

	public void Load( ref BytePtr rawData )
	{
		this.type = rawData.GetByte();
		this.dummy = rawData.GetByte();
		this.offset = rawData.GetInt16();
		// offset counts the 4 header bytes just read, so offset 10 leaves a 6-byte payload; 4 or
		// less leaves dat as BytePtr.Null.
		int dat_size = this.offset - 4;
		if( dat_size > 0 )
		{
			this.dat = rawData.GetBytePtr( dat_size);
		}
		else {
			this.dat = BytePtr.Null;
		}
		this.loaded = true;
	}
	public bool isNull() { return !loaded; }
}

/// <summary>
/// One script code with its arguments; arg_cnt is a read cursor that GetArg, NextArg and
/// ResetArgCnt move through arg. Being a struct, a value returned from BIC_COMMAND.GetCode is a
/// copy, so moving its cursor leaves the array element unchanged.
/// </summary>
public struct BIC_CODE
{
	public int code;
	public short offset;
	public short arg_num;
	public BIC_ARG[] arg;
	int arg_cnt;

	public static readonly BIC_CODE Null = default(BIC_CODE);
	/// <summary>
	/// Returns the argument at the cursor without advancing it; once the cursor reaches arg_num it
	/// returns BIC_ARG.Null, whose isNull is true.
	/// </summary>
	public BIC_ARG GetArg()
	{
		Debug.Assert( !(this.arg == null ));
		if ( arg_cnt < arg_num)
		{
			return arg[arg_cnt];
		}
		return BIC_ARG.Null;
	}
	public void NextArg()
	{
		arg_cnt++;
	}
	public void ResetArgCnt()
	{
		arg_cnt = 0;
	}
	public void Clear()
	{
		this.code = 0;
		this.offset = 0;
		this.arg_num = 0;
		this.arg = null;
		this.arg_cnt = 0;
	}
	/// <summary>
	/// Builds a fresh argument array and copies each argument's fields, and also carries over the
	/// cursor position.
	/// </summary>
	public void Copy( BIC_CODE cod )
	{
		this.code = cod.code;
		this.offset = cod.offset;
		this.arg_num = cod.arg_num;
		this.arg = null;
		this.arg = new BIC_ARG[ arg_num];
		for ( int i = 0 ; i < arg_num ; i++) {
			this.arg[i].Copy( ref cod.arg[i] );
		}
		this.arg_cnt = cod.arg_cnt;
	}

	/// <summary>
	/// Reads a 4-byte code, a 2-byte offset and a 2-byte count, then that many arguments back to
	/// back; the cursor starts at zero.
	/// </summary>
	public void Load( ref BytePtr rawData )
	{
		this.code = rawData.GetInt32();
		this.offset = rawData.GetInt16();
		this.arg_num = rawData.GetInt16();
		this.arg = null;
		this.arg = new BIC_ARG[ arg_num];
		for ( int i = 0 ; i < arg_num ; i++) {
			this.arg[i].Load( ref rawData);
		}
		this.arg_cnt = 0;
	}
	/// <summary>
	/// Load always allocates arg, even for zero arguments, so only a cleared or default code
	/// reports null.
	/// </summary>
	public bool isNull() { return arg == null; }
}

/// <summary>
/// One action's script: the codes run for action id, with code_cnt as a read cursor working like
/// the argument cursor in BIC_CODE.
/// </summary>
public class BIC_COMMAND
{
	public ACTION_LIST_E id;
	public short offset;
	public short code_num;
	public BIC_CODE[] code;
	int code_cnt;
	/// <summary>
	/// Returns the code at the cursor, or BIC_CODE.Null once all code_num codes are passed.
	/// </summary>
	public BIC_CODE GetCode()
	{
		Debug.Assert(!(this.code == null));
		if ( code_cnt < code_num )
		{
			return code[code_cnt];
		}
		return BIC_CODE.Null;
	}
	public void NextCode()
	{
		code_cnt++;
	}
	public void ResetCodeCnt()
	{
		code_cnt = 0;
	}
	public void Clear()
	{
		this.id = ACTION_LIST_E.NULL;
		this.offset = 0;
		this.code_num = 0;
		this.code = null;
		this.code_cnt = 0;
	}

	public void Copy( BIC_COMMAND cmd )
	{
		this.id = cmd.id;
		this.offset = cmd.offset;
		this.code_num = cmd.code_num;
		this.code = null;

		// The elements are structs, so calling Copy on code[i] fills the array element in place.
		this.code = new BIC_CODE[ code_num];
		for ( int i = 0 ; i < code_num ; i++) {
			this.code[i].Copy( cmd.code[i] );
		}
		this.code_cnt = cmd.code_cnt;
	}

	public void Load( ref BytePtr rawData )
	{
		// Header is a 4-byte action ID, a 2-byte offset and a 2-byte code count, followed by the
		// codes.
		this.id = (ACTION_LIST_E)rawData.GetInt32();
		this.offset = rawData.GetInt16();
		this.code_num = rawData.GetInt16();
		this.code = null;

		this.code = new BIC_CODE[ code_num];
		for ( int i = 0 ; i < code_num ; i++) {
			this.code[i].Load( ref rawData);
		}
		this.code_cnt = 0;
	}
}

/// <summary>
/// One unit's motion record: id plus its command list; the manager sets id to -1 on slots it frees.
/// </summary>
public class BTL_MOTION_INFO
{
	public int id;
	public short offset;
	public short com_num;
	public BIC_COMMAND[] command;

	public void Copy( BTL_MOTION_INFO info )
	{
		this.id = info.id;
		this.offset = info.offset;
		this.com_num = info.com_num;

		// When the source has no command table the existing one is kept, so only id, offset and
		// count change.
		if ( info.command != null )
		{
			this.command = null;
			this.command = mg_memory.NEW_TABLE<BIC_COMMAND>(null, com_num);
			for ( int i = 0 ; i < com_num ; i++) {
				this.command[i].Copy( info.command[i] );
			}
		}
	}


	public void Load( ref BytePtr rawData )
	{
		this.id = rawData.GetInt32();
		this.offset = rawData.GetInt16();
		this.com_num = rawData.GetInt16();
		this.command = null;
		this.command = mg_memory.NEW_TABLE<BIC_COMMAND>(null, com_num);
		for ( int i = 0 ; i < com_num ; i++) {
			this.command[i].Load( ref rawData );
		}
	}


	/// <summary>
	/// Linear scan returning the first command with that action ID, or null.
	/// </summary>
	public BIC_COMMAND Search( ACTION_LIST_E act_id )
	{
		foreach( BIC_COMMAND com in command)
		{
			if ( com.id == act_id )
			{
				return com;
			}
		}
		return null;		// NOT FOUND
	}
}


public class CBattleMotionInfoManager
{
	const int BTL_MOT_INFO_NUM = 30;

	BTL_MOTION_INFO	m_def_motinfo;

	/// <summary>
	/// Slot i is in use while m_unique_id[i] is not negative; m_btl_motinfo[i] is its record.
	/// </summary>
	int[] m_unique_id = new int[BTL_MOT_INFO_NUM];
	BTL_MOTION_INFO[] m_btl_motinfo = new BTL_MOTION_INFO[BTL_MOT_INFO_NUM];
	BTL_MOTION_INFO[] m_pc_motinfo = new BTL_MOTION_INFO[4];


	public CBattleMotionInfoManager() {
	}

	public BTL_MOTION_INFO Search(int unique_id , bool use_def=true )
	{
		// First looks for a slot whose key equals the ID after btl_ext_func.CheckPCUnitID, then
		// for a loaded record (non-null command table) whose own id equals the raw ID; if both
		// fail it returns the default record when use_def is true, else null.
		int pc_unique_id = btl_ext_func.CheckPCUnitID( unique_id );

		for(int i=0; i<BTL_MOT_INFO_NUM; i++)
		{
			int uniqueId = m_unique_id[i];
			if ( uniqueId < 0 )
			{
				continue;
			}
			if ( uniqueId == pc_unique_id )
			{
				return m_btl_motinfo[i];
			}
		}
		foreach (BTL_MOTION_INFO mot_info in m_btl_motinfo)
		{
			if (mot_info == null || mot_info.command == null)
			{
				continue;
			}
			if (mot_info.id == unique_id)
			{
				return mot_info;
			}
		}

		return (use_def ? m_def_motinfo : null);
	}

	public BIC_COMMAND SearchActID( int unique_id, ACTION_LIST_E action_id ) {
		// Plain attack and confusion actions are first rewritten to the unit's normal attack; then
		// the unit's record, a PC fallback and the default record are tried in that order.
		BTL_MOTION_INFO mot_info = Search( unique_id );
		if(mot_info == null)
		{
			return null;
		}

		if(action_id == ACTION_LIST_E.ATTACK || action_id == ACTION_LIST_E.ATTACK_2
			|| action_id == ACTION_LIST_E.CONFUSE_P || action_id == ACTION_LIST_E.CONFUSE_M )
		{
			// IDs below 100 or from 1000 up go through CheckPCUnitID; mapped IDs 13, 24 and 31 get
			// their own attack actions and every other ID gets ATTACK.
			if ( (unique_id < 100) || (1000 <= unique_id ) )
			{
				int tmpid = btl_ext_func.CheckPCUnitID(unique_id);
				switch(  tmpid )
				{
				case 13:
					action_id = ACTION_LIST_E.ATTACK_BOOMERANG;
					break;

				case 24:
					action_id = ACTION_LIST_E.ATTACK_TEKKYUU_ALL;
					break;

				case 31:
					action_id = ACTION_LIST_E.ATTACK_WHIP_ALL;
					break;

				default:
					action_id = ACTION_LIST_E.ATTACK;
					break;
				}
			}
			else	// モンスターで指定
			{
				BTL_MOTION_PARAM mot_param;
				// Other IDs take the normal attack ID from their battle action parameters; with no
				// parameters the action stays unchanged.
				mot_param = dq_battle_data.btlActParam.GetBattleActionParam(unique_id);
				if(mot_param != null)
				{
					action_id = (ACTION_LIST_E)mot_param.GetNormalAttackID();
				}
			}
		}

		if(mot_info != null)
		{
			// mot_info may already be the default record here when the unit has none, since Search
			// ran with use_def left true.
			foreach(BIC_COMMAND act in mot_info.command)
			{
				if(act.id == action_id)
				{
					return act;
				}
			}
		}

		// default情報
		mot_info = null;
		// Fallback slot by ID: slot 0 takes 0, 1000 and 10 to 19 (integer division, so 15/10 is
		// 1); 1, 1001 and 20 to 29 give slot 1, and so on up to slot 3. Other IDs skip this step.
		if(unique_id == 0 || unique_id == 1000 || unique_id/10 == 1)
		{
			mot_info = m_pc_motinfo[0];
		}
		else if (unique_id == 1 || unique_id == 1001 || unique_id/10 == 2)
		{
			mot_info = m_pc_motinfo[1];
		}
		else if (unique_id == 2 || unique_id == 1002 || unique_id/10 == 3)
		{
			mot_info = m_pc_motinfo[2];
		}
		else if (unique_id == 3 || unique_id == 1003 || unique_id/10 == 4)
		{
			mot_info = m_pc_motinfo[3];
		}
		
		if ( mot_info != null )
		{
			foreach (BIC_COMMAND act in mot_info.command)
			{
				if (act.id == action_id)
				{
					return act;
				}
			}
		}

		// Last resort is the default record; null is returned if no record has the action.
		mot_info = m_def_motinfo;

		if(mot_info != null)
		{
			foreach(BIC_COMMAND act in mot_info.command)
			{
				if(act.id == action_id)
				{
					return act;
				}
			}
		}


		return null;
	}

	/// <summary>
	/// Parses a record from buff into the first free slot and returns null; if the ID already has a
	/// non-default record, that record is returned and nothing is loaded.
	/// </summary>
	public BTL_MOTION_INFO Set(int unique_id, BytePtr buff, int size) {
		BTL_MOTION_INFO mot_info = Search( unique_id );
		if(null != mot_info) {
			if ( mot_info != m_def_motinfo)
			{
				return mot_info;
			}
		}

		int i;
		// A free slot is the first with a negative key; Init sets every key to -1.
		for(i=0; i<BTL_MOT_INFO_NUM; i++)
		{
			if(m_unique_id[i] < 0)
			{
				break;
			}
		}

		BytePtr rawData = buff;
		m_btl_motinfo[i].Load( ref rawData);
		m_unique_id[i]	= unique_id;
		
		BattleDebug.Log("CBattleMotionInfoManager: Set() : ID = " + unique_id + "\n");

		return null;
	}

	/// <summary>
	/// Same as the buffer form, but copies an existing record into the free slot's object.
	/// </summary>
	public BTL_MOTION_INFO Set(int unique_id, BTL_MOTION_INFO buff)
	{
		BTL_MOTION_INFO mot_info = Search( unique_id );
		if(null != mot_info) {
			if ( mot_info != m_def_motinfo)
			{
				return mot_info;
			}
		}

		int i;
		for(i=0; i<BTL_MOT_INFO_NUM; i++)
		{
			if(m_unique_id[i] < 0)
			{
				break;
			}
		}

		m_btl_motinfo[i].Copy( buff );
		m_unique_id[i]	= unique_id;
		BattleDebug.Log("CBattleMotionInfoManager::Set() : ID "+unique_id+"\n");
		
		return null;
	}

	/// <summary>
	/// Unlike the other forms, stores the given object itself in the first free slot, keyed by its
	/// own id, with no check for an existing entry.
	/// </summary>
	public BTL_MOTION_INFO Set(BTL_MOTION_INFO info)
	{
		int i;
		for(i=0; i<BTL_MOT_INFO_NUM; i++)
		{
			if(m_unique_id[i] < 0)
			{
				break;
			}
		}
		m_btl_motinfo[i] = info;
		m_unique_id[i] = info.id;

		BattleDebug.Log("CBattleMotionInfoManager: Set() : ID = " + info.id + "\n");
		
		return null;
	}

	public int SetFromBGInfo(int unit_id, BytePtr addr)
	{
		// Returns how many motion files were found in the pack, or 0 for a null address. The first
		// loop only checks whether any motinfo0.bin to motinfo7.bin starts with unit_id; if one
		// does, motinfo.bin is stored under the ID in its own first four bytes instead of unit_id.
		if (addr.isNull)
		{
			return 0;
		}
		BytePtr pPack;
		string FileName;
		int nMotInfoID;

		bool bOverwritten = false;
		int iTotalMotInfojNum = 0;

		//共通パターン読み込み
		int nSize;
		for(int i=0; i<8; i++){
			FileName = string.Format( "motinfo{0}.bin", i );

			pPack = (BytePtr)file.GetPackFile((FileBytePtr)addr, FileName, out nSize);
			if(pPack.isNull)
				continue;
			// PeekInt32 reads the record's leading ID, the same field BTL_MOTION_INFO.Load stores
			// as id.
			nMotInfoID = pPack.PeekInt32();
			if(unit_id == nMotInfoID)
			{
				bOverwritten = true;
			}
		}

		pPack = (BytePtr)file.GetPackFile((FileBytePtr)addr, "motinfo.bin", out nSize);
		if(!pPack.isNull)
		{
			if ( !bOverwritten )
			{
				Set( unit_id, pPack, nSize );
			}
			else							// 復活防止テーブルによる上書き防止
			{
				nMotInfoID = pPack.PeekInt32();
				Set( nMotInfoID, pPack, nSize );
			}
			++iTotalMotInfojNum;
		}

		//モーション情報読み込み
		for(int i=0; i<8; i++){
			FileName = string.Format("motinfo{0}.bin", i);

			pPack = (BytePtr)file.GetPackFile((FileBytePtr)addr, FileName, out nSize);
			if(pPack.isNull)
				continue;
			// Each numbered file goes to the shared btl_motinfo.btlMotInfoMan under its leading
			// ID; Set keeps an existing non-default record for that ID rather than replacing it.
			nMotInfoID = pPack.PeekInt32();
			
			//モーション情報をロード
			btl_motinfo.btlMotInfoMan.Set(nMotInfoID, pPack, nSize);
			// Counted even when Set kept an existing record instead of loading.
			++iTotalMotInfojNum;
		}
		return iTotalMotInfojNum;
	}

	public void Copy(int unit_id, int src_unit_id)
	{
		// Because Search falls back to the default record, a source with no record of its own
		// gives unit_id a copy of the default.
		BTL_MOTION_INFO mot_info = Search( src_unit_id );
		if (null == mot_info)
		{
			return;
		}
		Set(unit_id, mot_info);
	}

	public void Init()
	{
		// Must run before Set or Search: it marks every slot free with key -1 and creates the
		// record objects that Set loads into.
		for(int i=0; i<BTL_MOT_INFO_NUM; i++) {
			m_unique_id[i] = -1;
			m_btl_motinfo[i] = new BTL_MOTION_INFO();
			m_btl_motinfo[i].id = -1;
		}
		for(int i=0;i<4;i++) {
			m_pc_motinfo[i] = new BTL_MOTION_INFO();
		}
		m_def_motinfo = new BTL_MOTION_INFO();
	}

	public void Delete()
	{
		// Drops every record and marks all slots free; Init is needed again before the next Set,
		// since the slot objects are now null.
		for(int i=0; i<BTL_MOT_INFO_NUM; i++){
			m_unique_id[i]	= -1;
		}
		for(int i=0; i<BTL_MOT_INFO_NUM; i++) {
			m_btl_motinfo[i] = null;
		}
		for(int i=0; i<4; i++) {
			m_pc_motinfo[i] = null;
		}
		m_def_motinfo = null;
	}

	public void Delete(int unique_id)
	{
		// Only IDs below 4 go through CheckPCUnitID here, while Search maps every ID. A freed slot
		// keeps its record object with id -1, so a later Set can reuse it.
		int pc_unique_id = unique_id;
		if( unique_id < 4 )
		{
			pc_unique_id = btl_ext_func.CheckPCUnitID( pc_unique_id );
		}

		for( int i=0; i<BTL_MOT_INFO_NUM; i++ )
		{
			if( m_unique_id[i] < 0 )
			{
				continue;
			}
			if ( m_unique_id[i] == pc_unique_id )
			{
				m_btl_motinfo[i].id = -1;
				m_unique_id[i] = -1;
			}
		}
	}

	public void DebugOutput()
	{
	}

	// "def_motinfo.bin" ファイルから Motinfoをビルドする
	public void BuildDefMotInfo()
	{
		// Fills the default record from def_motinfo.bin and each PC fallback from
		// btl_file.MOTINFO_XX_BIN, where list position id becomes m_pc_motinfo[id]; entries
		// missing from the pack leave their record empty.
		string fpath = btl_motinfo.GetDefMotInfoPackFilePath();
		BG_READ_INFO read_info = file.GetReadBGFile(fpath);
		Debug.AssertMsg(null != read_info, "CBattleMotionInfoManager.BuilDefMotInfo: wrong path is \"{0}\"", fpath);

		int dmy;
		BytePtr pp = (BytePtr)file.GetPackFile(read_info.adr, "def_motinfo.bin", out dmy);
		if (!pp.isNull)
		{
			BytePtr paramptr = pp;
			m_def_motinfo.Load(ref paramptr);
		}

		// PCのモーションパターンを読み込む
		for (int id = 0; id < btl_file.MOTINFO_XX_BIN.Length; ++id)
		{
			pp = (BytePtr)file.GetPackFile(read_info.adr, btl_file.MOTINFO_XX_BIN[id], out dmy);
			if (!pp.isNull)
			{
				BytePtr paramptr = pp;
				m_pc_motinfo[id].Load(ref paramptr);
			}
		}
	}
}
