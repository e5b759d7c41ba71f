// Plain stand-in for the party's models (the main characters' dresses, equipment and motion packs of the original renderer): it keeps which dress each member wears, their dress stacks and which motion sets they carry; nothing is drawn.
using System.Collections.Generic;

/// <summary>
/// The party members' models: the dress each wears (0: its usual one), the file of each dress,
/// the battle and field motion packs, the extra motion sets a member carries (DEF_DQ_MOTID) and
/// what equipment is shown.
/// </summary>
public static class dq_mainchara
{
	static int[] s_dress = new int[4];
	static mgCStack[] s_dressStack = { new mgCStack(), new mgCStack(), new mgCStack(), new mgCStack() };
	static Dictionary<CCharacter2, HashSet<DEF_DQ_MOTID>> s_extData = new Dictionary<CCharacter2, HashSet<DEF_DQ_MOTID>>();
	static EQUIP_DRAW[] s_equipDraw = new EQUIP_DRAW[4];
	static bool[] s_attached = new bool[4];

	/// <summary>The dress member pc wears (0: its usual one).</summary>
	public static int CheckDressChange(int pc)
	{
		if (pc < 0 || pc >= 4) {
			return 0;
		}
		return s_dress[pc];
	}

	public static void SetDressChange(int pc, int dress)
	{
		s_dress[pc] = dress;
	}

	/// <summary>The character file of a member's dress, relative to the character folder ("pc2_1.chr").</summary>
	public static void GetDressFileName(ref string filepath, int pc, int dress)
	{
		filepath = string.Format("pc{0}_{1}.chr", pc, dress);
	}

	public static mgCStack GetDressStack(int pc)
	{
		return s_dressStack[pc];
	}

	/// <summary>The pack of a member's battle motions (its motion scripts and its blade are in it).</summary>
	public static void GetBattleExtMotionFile(int pc, out string filename)
	{
		filename = btl_file.ConvCharacterFilePath(string.Format("pc{0}_btl.chr", pc));
	}

	/// <summary>The pack of the field motions of the member who walks the field.</summary>
	public static void GetControlCharaExtPackFile(int pc, out string filename)
	{
		filename = btl_file.ConvCharacterFilePath(string.Format("pc{0}_fld.chr", pc));
	}

	/// <summary>Gives a member that now walks the field its field motions from the read pack.</summary>
	public static void BuildControlCharaPack(dqCScene scene, FileBytePtr pack, int pc)
	{
		CCharacter2 chr = scene.GetCharacter(pc);
		if (chr == null) {
			return;
		}
		btl_cmn.sLoadInfo.Init();
		btl_cmn.sLoadInfo.pack = pack;
		btl_cmn.sLoadInfo.info = mloop._chara_build_cfgname;
		btl_cmn.sLoadInfo.ol_flag = true;
		chr.LoadChrFile(btl_cmn.sLoadInfo);
	}

	/// <summary>Drops the field motions of the member who walked the field.</summary>
	public static void DeleteControlCharaExtMot(CCharacter2 chr)
	{
		if (chr != null) {
			DeleteExtCharaData(chr, DEF_DQ_MOTID.DQ_MOTID_BTLBASE);
		}
	}

	/// <summary>Records that a character carries an extra motion set.</summary>
	public static void AddExtCharaData(CCharacter2 chr, DEF_DQ_MOTID id)
	{
		HashSet<DEF_DQ_MOTID> set;
		if (!s_extData.TryGetValue(chr, out set)) {
			set = new HashSet<DEF_DQ_MOTID>();
			s_extData[chr] = set;
		}
		set.Add(id);
	}

	public static bool HasExtCharaData(CCharacter2 chr, DEF_DQ_MOTID id)
	{
		HashSet<DEF_DQ_MOTID> set;
		return chr != null && s_extData.TryGetValue(chr, out set) && set.Contains(id);
	}

	public static void DeleteExtCharaData(CCharacter2 chr, DEF_DQ_MOTID id)
	{
		HashSet<DEF_DQ_MOTID> set;
		if (chr != null && s_extData.TryGetValue(chr, out set)) {
			set.Remove(id);
		}
	}

	/// <summary>Shows the member's equipment (the weapon only, or every equipped piece).</summary>
	public static void EquipDrawOnOff(dqCScene scene, int pc, EQUIP_DRAW mode)
	{
		if (pc >= 0 && pc < 4) {
			s_equipDraw[pc] = mode;
		}
	}

	public static void AttachMainCharaEquipment(dqCScene scene, int pc)
	{
		s_attached[pc] = true;
	}

	/// <summary>
	/// The making of a member's equipment list (what its model shows after an equip change):
	/// LoadCheck takes the member and attaches the equipment at once, as no file is read here;
	/// LoadEndCheck is true while a member taken is not attached yet.
	/// </summary>
	public class EQUIP_LIST_MAN
	{
		int loadPc = -1;

		public void LoadCheck(dqCScene scene, int pc, mgCStack stack, bool is_attach, bool is_wait)
		{
			if (pc < 0 || pc >= 4) {
				return;
			}
			loadPc = pc;
			AttachMainCharaEquipment(scene, pc);
		}

		public bool LoadEndCheck()
		{
			return loadPc >= 0 && !s_attached[loadPc];
		}

		/// <summary>Steps the load: a member taken whose parts are off gets them attached.</summary>
		public void LoadStep(dqCScene scene)
		{
			if (loadPc >= 0 && !s_attached[loadPc]) {
				AttachMainCharaEquipment(scene, loadPc);
			}
		}
	}

	static EQUIP_LIST_MAN s_equipListMan = new EQUIP_LIST_MAN();

	public static EQUIP_LIST_MAN EquipListMan
	{
		get { return s_equipListMan; }
	}

	public static EQUIP_LIST_MAN GetEquipListMan()
	{
		return s_equipListMan;
	}

	/// <summary>
	/// Queues the read of the field motion pack of member pc, who is to walk the field in place of
	/// member ctrl_id; file.ReadBGSync finishes the read.
	/// </summary>
	public static FileBytePtr LoadControlCharaPack2(dqCScene scene, int pc, int ctrl_id, bool is_bg)
	{
		string filename;
		GetControlCharaExtPackFile(pc, out filename);
		FileBytePtr adr = (FileBytePtr)BytePtr.Null;
		file.LoadFileBG(filename, ref adr);
		return adr;
	}

	public static void DeAttachCharaParts(dqCScene scene, int pc)
	{
		s_attached[pc] = false;
	}

	/// <summary>Attaches the member's parts (weapon, shield) to its model's frames again.</summary>
	public static void SetReferenceCharaParts(dqCScene scene, int pc)
	{
		s_attached[pc] = true;
	}

	static BytePtr[] s_shieldStack = new BytePtr[4];
	static bool[] s_shieldAttached = { true, true, true, true };

	/// <summary>
	/// True when the map needs the shield of the member who walks the field: every piece of its
	/// equipment is shown there (EQUIP_DRAW_CHK_ALL), so the menu must not take the shield off.
	/// </summary>
	public static bool IsNeedSheidMap()
	{
		int pc = user_param.GetPartyLiveTop();
		return pc >= 0 && pc < 4 && s_equipDraw[pc] == EQUIP_DRAW.EQUIP_DRAW_CHK_ALL;
	}

	/// <summary>Gives member pc a buffer for its shield model apart from the field's (a null pointer takes it back).</summary>
	public static void AllocMainCharaShieldStack(int pc, BytePtr buff)
	{
		if (pc < 0 || pc >= 4) {
			return;
		}
		s_shieldStack[pc] = buff;
		if ((bool)buff) {
			s_shieldAttached[pc] = true;
		}
	}

	/// <summary>Takes the shield off member pc's model.</summary>
	public static void DqDeAttachShield(dqCScene scene, int pc)
	{
		if (pc >= 0 && pc < 4) {
			s_shieldAttached[pc] = false;
		}
	}

	/// <summary>Gives the member's sword its usual material back (battle effects change it).</summary>
	public static void RecoverSwordMat(dqCScene scene, int pc)
	{
	}

	/// <summary>Moves the whip's collision with the member who holds one (nothing collides here).</summary>
	public static void StepWhipCollision(dqCScene scene)
	{
	}
}
