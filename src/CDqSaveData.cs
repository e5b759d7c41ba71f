/*
 * Holds one game save slot: scalar progress values, sub-objects for scenario, user, battle,
 * monster team, renkin, casino, fusion shop, UI option, suspend and used present code data, and
 * four flag arrays. Bit flags are packed 32 per uint. The public bit-flag setters and getters
 * shown here range-check the number before passing an array to control_bitflag or check_bitflag,
 * which split the number into a word and a bit. Initialize resets everything in place, and CopyTo
 * copies values into another instance's existing objects and arrays. Save and Load hand the
 * instance to SaveDataAccessor.ForNormal.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("CDqSaveData")]		// Xmlシリアライズ時のRootElement名を設定
public class CDqSaveData : CppClass
{
	/// <summary>
	/// 64 words of 32 bits give the 2048 bit numbers that SetBitFlag and GetBitFlag accept.
	/// </summary>
	const int	BIT_FLAG_NUM	= 64;
	/// <summary>
	/// Also serves as the 0–127 bound for map-part, navi-map, encount-area and rula flag numbers,
	/// not only for short flags.
	/// </summary>
	const int	SHORT_FALG_NUM	= 128;
	/// <summary>
	/// 4 words × 32 bits = 128 rula numbers, which matches the SHORT_FALG_NUM bound used by the
	/// rula methods.
	/// </summary>
	const int	RULA_FLAG_NUM	= 4;

	int				m_saveMapNo;						//セーブデータのマップ番号
	public float	m_envTime;								//マップの夜明け具合
	ushort			m_fileAttr;
	public ulong	m_playTimeSec;						//プレイ時間（秒）
	private bool	m_empty;							// セーブができてDB的に値はあるが指定したスロットは空のとき使用

	MAP_FLAG_INFO		m_mapFlag		= new MAP_FLAG_INFO();
	CScenario			m_scenario		= new CScenario();		//シナリオ
	CUserData			m_userData		= new CUserData();		//USER_DATA
	CSaveBattleData		m_battleData	= new CSaveBattleData();//戦闘時
	CMonsterTeamData	m_monsterTeam	= new CMonsterTeamData();

	public CRenkinData	m_renkinData		= new CRenkinData();
	public CASINO_SAVE_DATA			m_casinoData		= new CASINO_SAVE_DATA();
	public CFUSION_ITEM_SELL		m_fusionShopData	= new CFUSION_ITEM_SELL();

	CUiOption				m_uiOption		= new CUiOption();
	CSuspendData			m_suspendData	= new CSuspendData();
	CUsedPresentCode		m_usedPresentCode	= new CUsedPresentCode();

	/// <summary>
	/// ビットフラグ(2048要素)
	/// </summary>
	uint[] m_bitFlag = new uint[BIT_FLAG_NUM];

	/// <summary>
	/// ショートフラグ(128要素)
	/// </summary>
	short[] m_shortFlag = new short[SHORT_FALG_NUM];

	/// <summary>
	/// ルーラフラグ(128要素)
	/// </summary>
	uint[] m_rulaFlag = new uint[RULA_FLAG_NUM];
	uint[] m_rulaDisableFlag = new uint[RULA_FLAG_NUM];


	/// <summary>
	/// The constructor does nothing; fields get their objects from the initializers, and Initialize
	/// resets an instance that is reused.
	/// </summary>
	public				CDqSaveData()
	{
	}

	public int	SaveMapNo
	{
		get { return m_saveMapNo; }
		set { m_saveMapNo = value; }
	}

	public float	EnvTime
	{
		get { return m_envTime; }
		set { m_envTime = value; }
	}

	public ushort	FileAttr
	{
		get { return m_fileAttr; }
		set { m_fileAttr = value; }
	}

	public ulong	PlayTimeSec
	{
		get { return m_playTimeSec; }
		set { m_playTimeSec = value; }
	}

	public bool	Empty
	{
		get { return m_empty; }
		set { m_empty = value; }
	}

	public MAP_FLAG_INFO	MapFlag
	{
		get { return m_mapFlag; }
	}

	/// <summary>
	/// Only numbers 0–127 are accepted; any other number is ignored without an error.
	/// </summary>
	public void	SetMapFlagOnOff(int no, bool flag)
	{
		if (no < 0 || SHORT_FALG_NUM <= no)
		{//範囲外
			return;
		}
		control_bitflag(this.MapFlag.PartsOnOffFlag, no, flag);
	}

	public bool	GetMapFlagOnOff(int no)
	{
		if (no < 0 || SHORT_FALG_NUM <= no)
		{//範囲外
			return false;
		}
		return check_bitflag(this.MapFlag.PartsOnOffFlag, no);
	}

	public void	SetDropItemFlag(int no, bool flag)
	{
		if (no < 0 || BIT_FLAG_NUM <= no)
		{//範囲外
			return;
		}
		control_bitflag(this.MapFlag.drop_iflag, no, flag);
	}

	/// <summary>
	/// Out-of-range numbers report true here, while the map, navi and area getters report false for
	/// them.
	/// </summary>
	public bool	GetDropItemFlag(int no)
	{
		if (no < 0 || BIT_FLAG_NUM <= no)
		{//範囲外
			return true;
		}
		return check_bitflag(this.MapFlag.drop_iflag, no);
	}

	public void	SetNaviMapFlag(int no, bool flag)
	{
		if (no < 0 || SHORT_FALG_NUM <= no)
		{//範囲外
			return;
		}
		control_bitflag(this.MapFlag.navi_map_flag, no, flag);
	}

	public bool	GetNaviMapFlag(int no)
	{
		if (no < 0 || SHORT_FALG_NUM <= no)
		{//範囲外
			return false;
		}
		return check_bitflag(this.MapFlag.navi_map_flag, no);
	}

	public uint[] GetVisitTable()
	{
		return this.MapFlag.wmap_bit_data;
	}
	/// <summary>
	/// Only map numbers 1–639 are accepted. The map number is the bit number itself, so map 33 sets
	/// bit 1 of word 1.
	/// </summary>
	public void VisitMap(int map_no, bool flag)
	{
		if (map_no < 1 || 640 <= map_no)
		{//範囲外
			return;
		}
		control_bitflag(this.GetVisitTable(), map_no, flag);
	}

	public bool GetVisitMap(int map_no)
	{
		if (map_no < 1 || 640 <= map_no)
		{//範囲外
			return false;
		}
		return check_bitflag(this.GetVisitTable(), map_no);
	}

	/// <summary>
	/// The bit that is set is the area number returned by
	/// dq_battle_data.btlMonsterHabitat.GetAreaNo, not the map number.
	/// </summary>
	public void EncountAreaCode(int map_no, bool flag)
	{
		int no = 0;
		no = dq_battle_data.btlMonsterHabitat.GetAreaNo(map_no);
		control_bitflag(this.MapFlag.area_cord, no, flag);
	}

	public bool CheckEncountArea(int area_code)
	{
		if (area_code < 0 || SHORT_FALG_NUM <= area_code)
		{//範囲外
			return false;
		}
		return check_bitflag(this.MapFlag.area_cord, area_code);
	}

	public CScenario	Scenario
	{
		get { return m_scenario; }
	}

	public CUserData	UserData
	{
		get { return m_userData; }
	}

	public CSaveBattleData	BattleData
	{
		get { return m_battleData; }
	}

	/// <summary>
	/// Adds walked distance. Each time the total reaches 6000, 6000 is subtracted and scenario bit
	/// 121 is cleared. Example: 5990 + 15 gives 6005, so bit 121 is cleared and 5 carries over.
	/// Only one 6000 is removed per call.
	/// </summary>
	public void StepMithia(float addVal)
	{
		CSaveBattleData	battle = this.BattleData;
		battle.field_mithia_walk += addVal;
		if (6000.0f <= battle.field_mithia_walk)
		{
			battle.field_mithia_walk -= 6000.0f;
			CScenario	scenario = this.Scenario;
			scenario.SetBitFlag(121, false);
		}
	}

	/// <summary>
	/// After this, clearing bit 121 again takes a full 6000 of walking.
	/// </summary>
	public void ResetMithiaDist()
	{
		CSaveBattleData	battle = this.BattleData;
		battle.field_mithia_walk = 0.0f;
	}

	public CMonsterTeamData	MonsterTeam
	{
		get { return m_monsterTeam; }
	}

	public CRenkinData	RenkinData
	{
		get { return m_renkinData; }
	}

	public CASINO_SAVE_DATA	CasinoData
	{
		get { return m_casinoData; }
	}

	public CFUSION_ITEM_SELL	FusionShopData
	{
		get { return m_fusionShopData; }
	}

	public CUiOption		UiOption
	{
		get { return m_uiOption; }
	}

	public CSuspendData	SuspendData
	{
		get { return m_suspendData; }
	}

	public CUsedPresentCode	UsedPresentCode
	{
		get { return m_usedPresentCode; }
	}

	public uint[]	BitFlag
	{
		get { return m_bitFlag; }
	}

	/// <summary>
	/// Returns the flag's state from before the change, as reported by control_bitflag, or false
	/// for numbers outside 0–2047.
	/// </summary>
	public bool	SetBitFlag(int no, bool flag)
	{
		if (no < 0 || no >= 2048)
		{
			return false;
		}
		return this.control_bitflag(this.m_bitFlag, no, flag);
	}

	public bool	GetBitFlag(int no)
	{
		if (no < 0 || no >= 2048)
		{
			return false;
		}
		return this.check_bitflag(this.m_bitFlag, no);
	}

	/// <summary>
	/// The bit number comes from place_animal.GetFieldNPCGetBitNo and still passes SetBitFlag's
	/// 0–2047 check, so a result outside that range changes nothing.
	/// </summary>
	public void SetAnimalItemFlag(int unique_id, bool flag = true)
	{
		int no = place_animal.GetFieldNPCGetBitNo(unique_id);
		SetBitFlag(no, flag);
	}
	public bool GetAnimalItemFlag(int unique_id)
	{
		int no = place_animal.GetFieldNPCGetBitNo(unique_id);
		return GetBitFlag(no);
	}
	/// <summary>
	/// unique_id 500–599 maps to bit flags 100–199. For example, 503 gives offset 3, which is bit
	/// 103. Other ids are ignored.
	/// </summary>
	public void AddSpecialItem(int unique_id, bool flag = true)
	{
		int special_bit = unique_id - 500;	//0~99になっているので特別サイン用ビットオフセットを足す
		if (special_bit < 0 || 100 <= special_bit)
		{//*範囲外
			return;
		}
		SetBitFlag(100 + special_bit, flag);
	}
	public bool CheckSpecialItem(int unique_id)
	{
		int special_bit = unique_id - 500;	//0~99になっているので特別サイン用ビットオフセットを足す
		if (special_bit < 0 || 100 <= special_bit)
		{//*範囲外
			return false;
		}
		return GetBitFlag(100 + special_bit);
	}

	public short[]	ShortFlag
	{
		get { return m_shortFlag; }
	}

	/// <summary>
	/// Stores the value and returns the previous one. An out-of-range index returns 0 and stores
	/// nothing, so a 0 result alone cannot tell a miss from a stored 0.
	/// </summary>
	public short	SetShortFlag(int no, short flag)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return 0;
		}
		short oldVal = m_shortFlag[no];
		m_shortFlag[no] = flag;
		return oldVal;
	}

	public short	GetShortFlag(int no)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return 0;
		}
		return m_shortFlag[no];
	}

	/// <summary>
	/// The sum is computed in int and clamped to 0..32767 before the cast back to short, so the
	/// cast never wraps. Example: 32760 + 10 gives 32770, which is clamped to 32767. Returns the
	/// new value, whereas SetShortFlag returns the old one.
	/// </summary>
	public short	AddShortFlag(int no, int addVal = 1)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return 0;
		}
		int value = GetShortFlag(no);
		value += addVal;
		if (0 > value)
		{
			value = 0;
		}
		if (32767 <= value)
		{
			value = 32767;
		}
		SetShortFlag(no, (short)value);
		return (short)value;
	}

	/// <summary>
	/// The small medal count is kept in short flag 14 and clamped to 0..32766, one below
	/// AddShortFlag's ceiling.
	/// </summary>
	public void	AddSmallMedal(int addVal)
	{
		int val = GetSmallMedal() + addVal;
		if (0 > val)
		{
			val = 0;
		}
		if (32766 < val)
		{
			val = 32766;
		}
		SetShortFlag(14, (short)val);
	}

	public int	GetSmallMedal()
	{
		return GetShortFlag(14);
	}

	public uint[]	RulaFlag
	{
		get { return m_rulaFlag; }
	}
	public bool	SetRulaFlag(int no, bool flag)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return false;
		}
		return control_bitflag(m_rulaFlag, no, flag);
	}

	public bool	GetRulaFlag(int no)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return false;
		}
		return check_bitflag(m_rulaFlag, no);
	}

	public uint[]	RulaDisableFlag
	{
		get { return m_rulaDisableFlag; }
	}
	public bool	SetRulaDisableFlag(int no, bool flag)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return false;
		}
		return control_bitflag(m_rulaDisableFlag, no, flag);
	}

	public bool	GetRulaDisableFlag(int no)
	{
		if (no < 0 || no >= SHORT_FALG_NUM)
		{
			return false;
		}
		return check_bitflag(m_rulaDisableFlag, no);
	}

	/// <summary>
	/// A rula number counts as usable only when its rula flag is set and its disable flag is clear.
	/// </summary>
	public bool	CheckRulaEnable(int no)
	{
		return GetRulaFlag(no) && !GetRulaDisableFlag(no);
	}
	/// <summary>
	/// Copies values into other's existing sub-objects and arrays instead of replacing them.
	/// Other's arrays must therefore be at least as long as this instance's, and references held
	/// elsewhere to other's parts stay valid.
	/// </summary>
	public void	CopyTo(CDqSaveData other)
	{
		other.SaveMapNo	= this.SaveMapNo;
		other.EnvTime	= this.EnvTime;
		other.FileAttr	= this.FileAttr;
		other.PlayTimeSec		= this.PlayTimeSec;
		other.Empty				= this.Empty;

		this.MapFlag.CopyTo(other.MapFlag);
		this.Scenario.CopyTo(other.Scenario);
		this.UserData.CopyTo(other.UserData);
		this.BattleData.CopyTo(other.BattleData);
		this.MonsterTeam.CopyTo(other.MonsterTeam);

		this.RenkinData.CopyTo(other.RenkinData);
		this.CasinoData.CopyTo(other.CasinoData);
		this.FusionShopData.CopyTo(other.FusionShopData);

		this.UiOption.CopyTo(other.UiOption);
		this.SuspendData.CopyTo(other.SuspendData);
		this.UsedPresentCode.CopyTo(other.UsedPresentCode);

		// 配列はめんどくさいのでMemcopyで
		this.BitFlag.CopyTo(other.BitFlag, 0);
		this.ShortFlag.CopyTo(other.ShortFlag, 0);
		this.RulaFlag.CopyTo(other.RulaFlag, 0);
		this.RulaDisableFlag.CopyTo(other.RulaDisableFlag, 0);
	}

	/// <summary>
	/// Resets values in place, so every sub-object and array keeps its identity. MapFlag is
	/// zero-cleared, while the other sub-objects run their own Initialize.
	/// </summary>
	public void	Initialize()
	{
		SaveMapNo	= 0;
		EnvTime		= 0.0f;
		FileAttr	= 0;
		PlayTimeSec	= 0;
		Empty		= false;

		MapFlag.ZeroClear();

		Scenario.Initialize();
		UserData.Initialize();
		BattleData.Initialize();
		MonsterTeam.Initialize();
		RenkinData.Initialize();
		CasinoData.Initialize();
		FusionShopData.Initialize();

		UiOption.Initialize();
		SuspendData.Initialize();
		UsedPresentCode.Initialize();

		Conversion.ZeroClear(BitFlag);
		Conversion.ZeroClear(ShortFlag);
		Conversion.ZeroClear(RulaFlag);
		Conversion.ZeroClear(RulaDisableFlag);
	}

	public bool	Save(eSaveCommonProcess slot, CDqSaveData backup)
	{
		return SaveDataAccessor.ForNormal.save(slot, this, backup);
	}

	/// <summary>
	/// The backup argument is passed by ref from a local parameter, so if the accessor replaces it
	/// the caller never sees the new reference. Use the ref overload to receive it.
	/// </summary>
	public bool	Load(eSaveCommonProcess slot, CDqSaveData backup = null)
	{
		return SaveDataAccessor.ForNormal.load(slot, this, ref backup);
	}

	public bool	Load(eSaveCommonProcess slot, ref CDqSaveData backup)
	{
		return SaveDataAccessor.ForNormal.load(slot, this, ref backup);
	}

	/// <summary>
	/// フラグの設定
	/// </summary>
	/// <param name="no">番号</param>
	/// <param name="flag">オン・オフ</param>
	/// <returns>変更前のステータス</returns>
	public bool	control_bitflag(uint[] bit_array, int no, bool flag)
	{
		// Splits the number into a word index and a bit within it: no 37 gives idx 1, bit 5 and
		// mask 0x20. The old state is read before the write, and that old state is the return
		// value. Range checks are left to the callers.
		uint data = 1;
		int idx = no / 32;
		int bit = no % 32;
		data <<= bit;
		bool ret = ((bit_array[idx] & data) != 0);
		if (flag) {
			bit_array[idx] |= data;
		} else {
			bit_array[idx] &= ~data;
		}

		return ret;
	}

	/// <summary>
	/// フラグの取得
	/// </summary>
	/// <param name="no">番号</param>
	/// <returns>オン:true・オフ:false</returns>
	public bool	check_bitflag(uint[] bit_array, int no)
	{
		// Uses the same word/bit split as control_bitflag but only reads. The callers range-check
		// the number first.
		uint data = 1;
		int idx = no / 32;
		int bit = no % 32;
		data <<= bit;
		bool ret = ((bit_array[idx] & data) != 0);

		return ret;
	}
}
