using System.Collections.Generic;

/// <summary>
/// The monster record (monster dictionary) of the battle record screen. SudueMonsterList is built
/// from the save's record of defeated monsters (CSaveBattleData.subdue_monster) and the monster
/// tables: one line per monster defeated (its name, lineage, experience, gold, drops and how many
/// were defeated), the habitat areas those monsters live in, and the list shown now (all of them,
/// those of one habitat or those of one lineage). The lore of each monster is read from the
/// language file bin_ext/mons_memo.txt ("@id" blocks, as the message files).
/// </summary>
public static class mons_dic
{
	/// <summary>Habitat areas (area codes 0 to 42, the slots of the habitat map).</summary>
	public const int HOME_NUM = 43;

	/// <summary>Lineages of the lineage list (1 to 14; message 61820 + lineage is its name).</summary>
	public const int LINEAGE_NUM = 14;

	/// <summary>Habitat areas looked up for one monster.</summary>
	public const int AREA_MAX = 32;

	/// <summary>Drops of a monster: 0 the normal one, 1 the rare one.</summary>
	public const int ITEM_NUM = 2;

	const string MONS_MEMO_FILEPATH = "bin_ext/mons_memo.txt";

	/// <summary>One monster as the record shows it.</summary>
	public class SUBDUE_MONSTER_LIST
	{
		public int		unique_id;
		/// <summary>Its number in the record (the monster book id).</summary>
		public int		id_seq;
		/// <summary>Its lineage (message 61820 + inherited names it).</summary>
		public int		inherited;
		public string	mons_name;
		public int		exp;
		public int		money;
		public int		kill;
		/// <summary>The normal and rare drops (0 = none).</summary>
		public int[]	item = new int[ITEM_NUM];
		/// <summary>How many of each drop the party got.</summary>
		public int[]	get_inum = new int[ITEM_NUM];
	}

	/// <summary>One habitat area: used when a defeated monster lives there and the party met monsters there.</summary>
	public class HOME_LIST
	{
		public bool used;
	}

	/// <summary>The record as built for the screen.</summary>
	public class CSudueMonsterList
	{
		/// <summary>Every monster defeated, in the record's order.</summary>
		public SUBDUE_MONSTER_LIST[]	mpAllList = new SUBDUE_MONSTER_LIST[0];
		/// <summary>The monsters the detail pages go through now.</summary>
		public SUBDUE_MONSTER_LIST[]	mpDispList = new SUBDUE_MONSTER_LIST[0];
		public HOME_LIST[]				mHomeList = NewHomeList();
		/// <summary>True when the habitat map can be shown (some habitat area is used).</summary>
		public bool						mUseWorldMap;
		/// <summary>The habitat areas of the monster shown (filled by the detail page).</summary>
		public short[]					mArea = new short[AREA_MAX];
		public short					mAreaNum;
		/// <summary>The lore of the monsters and how many entries it has.</summary>
		public CMsgString[]				mMonsMemoText = new CMsgString[0];
		public int						mMonsMemoSize;

		static HOME_LIST[] NewHomeList()
		{
			HOME_LIST[] list = new HOME_LIST[HOME_NUM];
			for (int i = 0; i < HOME_NUM; i++) {
				list[i] = new HOME_LIST();
			}
			return list;
		}

		/// <summary>Number of monster kinds defeated.</summary>
		public int GetKindNum()
		{
			return mpAllList.Length;
		}

		/// <summary>
		/// Builds the record from the save and the tables: every monster defeated, the habitat
		/// areas used, and the lore (read once). The list shown is then every monster.
		/// </summary>
		public void Make()
		{
			SUBDUE_MONSTER_RECORD record = dq_main.SaveData.BattleData.subdue_monster;
			List<SUBDUE_MONSTER_LIST> list = new List<SUBDUE_MONSTER_LIST>();
			foreach (SUBDUE_MONSTER_DATA data in record.monster) {
				if (data.kill <= 0) {
					continue;
				}
				list.Add(MakeLine(data));
			}
			mpAllList = list.ToArray();

			mUseWorldMap = false;
			for (int area = 0; area < HOME_NUM; area++) {
				mHomeList[area].used = false;
				if (!dq_main.SaveData.CheckEncountArea(area)) {
					continue;
				}
				foreach (SUBDUE_MONSTER_LIST dat in mpAllList) {
					if (IsLiveIn(dat.unique_id, area)) {
						mHomeList[area].used = true;
						mUseWorldMap = true;
						break;
					}
				}
			}

			if (mMonsMemoSize == 0) {
				LoadMemo();
			}
			SetDispAll();
		}

		/// <summary>Shows every monster defeated.</summary>
		public void SetDispAll()
		{
			mpDispList = mpAllList;
		}

		/// <summary>Shows the monsters defeated that live in habitat area area_code.</summary>
		public void SetDispHabitat(int area_code)
		{
			List<SUBDUE_MONSTER_LIST> list = new List<SUBDUE_MONSTER_LIST>();
			foreach (SUBDUE_MONSTER_LIST dat in mpAllList) {
				if (IsLiveIn(dat.unique_id, area_code)) {
					list.Add(dat);
				}
			}
			mpDispList = list.ToArray();
		}

		/// <summary>Shows the monsters defeated of one lineage.</summary>
		public void SetDispLineage(int lineage)
		{
			mpDispList = GetLineageList(lineage).ToArray();
		}

		/// <summary>The monsters defeated of one lineage.</summary>
		public List<SUBDUE_MONSTER_LIST> GetLineageList(int lineage)
		{
			List<SUBDUE_MONSTER_LIST> list = new List<SUBDUE_MONSTER_LIST>();
			foreach (SUBDUE_MONSTER_LIST dat in mpAllList) {
				if (dat.inherited == lineage) {
					list.Add(dat);
				}
			}
			return list;
		}

		bool IsLiveIn(int unique_id, int area_code)
		{
			short[] area = null;
			int num = dq_battle_data.btlMonsterHabitat.GetHabitatByMonster(unique_id, ref area, AREA_MAX);
			for (int i = 0; i < num; i++) {
				if (area[i] == area_code) {
					return true;
				}
			}
			return false;
		}

		static SUBDUE_MONSTER_LIST MakeLine(SUBDUE_MONSTER_DATA data)
		{
			SUBDUE_MONSTER_LIST dat = new SUBDUE_MONSTER_LIST();
			dat.unique_id = data.unique_id;
			dat.kill = data.kill;
			btl_mess.GetBtlCharaName(data.unique_id, out dat.mons_name, GROUP_ABSID.MONSTER);
			BTL_MONSTER_PARAM param = dq_battle_data.btlMonsterParam.GetMonsterParam(data.unique_id);
			if (param != null) {
				dat.id_seq = param.book_id;
				dat.inherited = param.book_series_id;
				dat.exp = param.exp;
				dat.money = param.gold;
				for (int i = 0; i < ITEM_NUM; i++) {
					dat.item[i] = param.aItem[i];
				}
			}
			for (int i = 0; i < ITEM_NUM; i++) {
				dat.get_inum[i] = data.get_inum[i];
			}
			return dat;
		}

		void LoadMemo()
		{
			FileBytePtr buff = (FileBytePtr)BytePtr.Null;
			int size;
			if (lang_func.LoadFile2_Lang(MONS_MEMO_FILEPATH, ref buff, out size)) {
				mMonsMemoText = MessageManager.SetBuff(buff.bytes);
				mMonsMemoSize = mMonsMemoText.Length;
			}
		}
	}

	static CSudueMonsterList s_SudueMonsterList = new CSudueMonsterList();

	public static CSudueMonsterList SudueMonsterList
	{
		get { return s_SudueMonsterList; }
	}

	/// <summary>
	/// The lore of a monster: the text of its entry among the first size entries of text (empty
	/// when it has none).
	/// </summary>
	public static void GetMessageTopPtr(int unique_id, CMsgString[] text, int size, ref string dst)
	{
		dst = string.Empty;
		for (int i = 0; i < size && i < text.Length; i++) {
			if (text[i].num == unique_id) {
				dst = text[i].str;
				return;
			}
		}
	}
}
