using System.Collections.Generic;

/// <summary>
/// The monsters met on each field tile (bin_ext/TileData_10.bin) and the roll of an encounter.
/// The file: the version block (CVersionInfo), an i32 count of tiles, then per tile i32 tile
/// number, i32 encounter level, i32 most groups, i32 count of entries and the entries, each i32
/// monster id, i32 fewest, i32 most, i32 weight and i32 time mask (1: by day, 2: by night).
/// </summary>
public class CEncountMonsters
{
	public enum TIMESLOT
	{
		DAY = 1,
		NIGHT = 2,
	}

	/// <summary>The hours of daytime.</summary>
	const float DAY_BEGIN = 6f;
	const float DAY_END = 18f;

	/// <summary>A first strike comes with a chance of 1 in FIRST_ATTACK_ODDS for each side.</summary>
	const int FIRST_ATTACK_ODDS = 16;

	class ENTRY
	{
		public int monster_id;
		public int min;
		public int max;
		public int weight;
		public int time_mask;
	}

	class TILE
	{
		public int tile_no;
		public int enc_level;
		public int group_max;
		public List<ENTRY> entries = new List<ENTRY>();
	}

	CVersionInfo m_verinfo = new CVersionInfo();
	List<TILE> m_tiles = new List<TILE>();
	TILE m_tile;
	TIMESLOT m_timeslot = TIMESLOT.DAY;
	ENCOUNT_MONSTER_LIST m_list = new ENCOUNT_MONSTER_LIST();
	int m_step;

	public void Initialize()
	{
		m_tiles.Clear();
		m_tile = null;
		m_list.Init();
	}

	/// <summary>Starts counting the steps toward the next encounter again.</summary>
	public void initEncountStep()
	{
		m_step = 0;
	}

	public void Load(FileBytePtr read_buff)
	{
		int size;
		if (!@file.LoadFile2(dq_battle_data.BTL_MONSTER_ENCOUNT_FILEPATH, ref read_buff, out size)) {
			return;
		}
		BytePtr raw = read_buff;
		m_verinfo = new CVersionInfo();
		m_verinfo.Load(ref raw);
		int num = raw.GetInt32();
		for (int i = 0; i < num; i++) {
			TILE t = new TILE();
			t.tile_no = raw.GetInt32();
			t.enc_level = raw.GetInt32();
			t.group_max = raw.GetInt32();
			int n = raw.GetInt32();
			for (int j = 0; j < n; j++) {
				ENTRY e = new ENTRY();
				e.monster_id = raw.GetInt32();
				e.min = raw.GetInt32();
				e.max = raw.GetInt32();
				e.weight = raw.GetInt32();
				e.time_mask = raw.GetInt32();
				t.entries.Add(e);
			}
			m_tiles.Add(t);
		}
		BattleDebug.Log(string.Format("encount : ver {0} : {1} tiles\n", m_verinfo.m_Version, num));
	}

	public CVersionInfo GetVersionInfo()
	{
		return m_verinfo;
	}

	public TIMESLOT EncountTimeBand(float time)
	{
		return (DAY_BEGIN <= time && time < DAY_END) ? TIMESLOT.DAY : TIMESLOT.NIGHT;
	}

	/// <summary>Sets the tile and time the next encounter is rolled for.</summary>
	public void @set(int tile_no, TIMESLOT time_slot)
	{
		m_tile = null;
		foreach (TILE t in m_tiles) {
			if (t.tile_no == tile_no) {
				m_tile = t;
				break;
			}
		}
		m_timeslot = time_slot;
	}

	/// <summary>
	/// Rolls the encounter: how many groups (1 up to the tile's most), and for each group a kind of
	/// monster by the entries' weights (each kind once) and how many of it.
	/// </summary>
	public void executeEncountProcess()
	{
		m_list.Init();
		if (m_tile == null) {
			return;
		}
		List<ENTRY> pool = new List<ENTRY>();
		foreach (ENTRY e in m_tile.entries) {
			if ((e.time_mask & (int)m_timeslot) != 0 && e.weight > 0) {
				pool.Add(e);
			}
		}
		int groups = 1 + Roll(System.Math.Max(1, System.Math.Min(m_tile.group_max, ENCOUNT_MONSTER_LIST.GROUP_MAX)));
		for (int g = 0; g < groups && pool.Count > 0; g++) {
			int total = 0;
			foreach (ENTRY e in pool) {
				total += e.weight;
			}
			int r = Roll(total);
			ENTRY pick = pool[0];
			foreach (ENTRY e in pool) {
				if (r < e.weight) {
					pick = e;
					break;
				}
				r -= e.weight;
			}
			pool.Remove(pick);
			ENCOUNT_MONSTER_LIST.GROUP grp = m_list.info[m_list.groupCount++];
			grp.monsterID = pick.monster_id;
			grp.monsterCount = pick.min + Roll(pick.max - pick.min + 1);
		}
	}

	/// <summary>A random number from 0 below n.</summary>
	static int Roll(int n)
	{
		return n <= 1 ? 0 : Conversion.rand() % n;
	}

	/// <summary>Who strikes first: the party or the monsters, each with a chance of 1 in 16; otherwise nobody.</summary>
	public FIRST_ATTACK checkFirstAttack()
	{
		int r = Roll(FIRST_ATTACK_ODDS);
		if (r == 0) {
			return FIRST_ATTACK.PLAYER;
		}
		if (r == 1) {
			return FIRST_ATTACK.MONSTER;
		}
		return FIRST_ATTACK.NG;
	}

	/// <summary>The encounter level of the tile rolled (0 when none).</summary>
	public int GetEncLevel()
	{
		return m_tile != null ? m_tile.enc_level : 0;
	}

	public ENCOUNT_MONSTER_LIST getMonsterList()
	{
		return m_list;
	}

	/// <summary>Keeps a list within what a battle holds: at most four groups, each of 1 to 8 monsters.</summary>
	public void AdjustEncountMonstersInRange(ENCOUNT_MONSTER_LIST list)
	{
		if (list.groupCount > ENCOUNT_MONSTER_LIST.GROUP_MAX) {
			list.groupCount = ENCOUNT_MONSTER_LIST.GROUP_MAX;
		}
		for (int i = 0; i < list.groupCount; i++) {
			list.info[i].monsterCount = System.Math.Max(1, System.Math.Min(8, list.info[i].monsterCount));
		}
	}
}
