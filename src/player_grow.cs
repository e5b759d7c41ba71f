/// <summary>
/// Growth of the party members: the experience each needs for a level, from
/// Data/param/exp_table.txt (tab-separated: shown level, then the total experience of units 0
/// to 3).
/// </summary>
public static class player_grow
{
	const string EXP_FILE = "param/exp_table.txt";

	static int[][] _expTable;

	static int[][] ExpTable
	{
		get {
			if (_expTable == null) {
				_expTable = new int[CUserData.UNIT_NUM][];
				for (int i = 0; i < CUserData.UNIT_NUM; i++) {
					_expTable[i] = new int[DQ_PERSON_STATUS_PARAM.LEVEL_MAX + 1];
				}
				FileBytePtr buff = null;
				int size;
				if (@file.LoadFile2(EXP_FILE, ref buff, out size)) {
					foreach (string raw in buff.GetFileString(size).Split('\n')) {
						string line = raw.TrimEnd('\r');
						if (line.Length == 0 || line[0] == '#') {
							continue;
						}
						string[] col = line.Split('\t');
						int level = int.Parse(col[0]) - 1;
						for (int i = 0; i < CUserData.UNIT_NUM; i++) {
							_expTable[i][level] = int.Parse(col[1 + i]);
						}
					}
				} else {
					Debug.LogError("player_grow: no experience table " + EXP_FILE);
				}
			}
			return _expTable;
		}
	}

	/// <summary>
	/// The total experience a member needs to reach a stored level (0 is level 1); past the last
	/// level, that of the last.
	/// </summary>
	public static int GetNextExp(int unit_id, int level)
	{
		if (unit_id < 0 || CUserData.UNIT_NUM <= unit_id || level <= 0) {
			return 0;
		}
		if (level > DQ_PERSON_STATUS_PARAM.LEVEL_MAX) {
			level = DQ_PERSON_STATUS_PARAM.LEVEL_MAX;
		}
		return ExpTable[unit_id][level];
	}

	// ---- skill lines and learning (Data/param/skill_table.txt) ----

	const string SKILL_FILE = "param/skill_table.txt";

	static SKILL_INDEX_ID[][] _skillLine;
	static System.Collections.Generic.List<LEARN_SKILL_INFO> _learnTable;

	/// <summary>
	/// The learning table, read once: SKILL rows give a member's skill lines (unit, line 0 to 4,
	/// SKILL_INDEX_ID number), LEARN rows what it learns (unit, SKILL_INDEX_ID number or 0 for "by
	/// level", the level or skill points needed, action id). Tab-separated, '#' starts a comment.
	/// </summary>
	static System.Collections.Generic.List<LEARN_SKILL_INFO> LearnTable
	{
		get {
			LoadSkillTable();
			return _learnTable;
		}
	}

	/// <summary>Reads the learning table the first time it is asked for.</summary>
	static void LoadSkillTable()
	{
		if (_learnTable == null) {
			_learnTable = new System.Collections.Generic.List<LEARN_SKILL_INFO>();
			_skillLine = new SKILL_INDEX_ID[CUserData.UNIT_NUM][];
			for (int i = 0; i < CUserData.UNIT_NUM; i++) {
				_skillLine[i] = new SKILL_INDEX_ID[DQ_PERSON_STATUS_PARAM.SKILL_NUM];
			}
			FileBytePtr buff = null;
			int size;
			if (@file.LoadFile2(SKILL_FILE, ref buff, out size)) {
				foreach (string raw in buff.GetFileString(size).Split('\n')) {
					string line = raw.TrimEnd('\r');
					if (line.Length == 0 || line[0] == '#') {
						continue;
					}
					string[] col = line.Split('\t');
					if (col[0] == "SKILL") {
						_skillLine[int.Parse(col[1])][int.Parse(col[2])] = (SKILL_INDEX_ID)int.Parse(col[3]);
					} else if (col[0] == "LEARN") {
						LEARN_SKILL_INFO info = new LEARN_SKILL_INFO();
						info.unit_id = int.Parse(col[1]);
						info.type = int.Parse(col[2]);
						info.need = int.Parse(col[3]);
						info.action_id = int.Parse(col[4]);
						_learnTable.Add(info);
					}
				}
			} else {
				Debug.LogError("player_grow: no learning table " + SKILL_FILE);
			}
		}
	}

	/// <summary>The rows of one member's skill line (or its by-level row with SKILL_ID_NONE), by need.</summary>
	static System.Collections.Generic.List<LEARN_SKILL_INFO> GetSkillRows(int unit_id, SKILL_INDEX_ID skill_id)
	{
		System.Collections.Generic.List<LEARN_SKILL_INFO> rows = new System.Collections.Generic.List<LEARN_SKILL_INFO>();
		foreach (LEARN_SKILL_INFO info in LearnTable) {
			if (info.unit_id == unit_id && info.type == (int)skill_id) {
				rows.Add(info);
			}
		}
		rows.Sort((a, b) => a.need.CompareTo(b.need));
		return rows;
	}

	/// <summary>The skill of a member's skill line (0 to 4).</summary>
	public static SKILL_INDEX_ID get_personal_skill_id(int unit_id, int line)
	{
		LoadSkillTable();
		if (unit_id < 0 || CUserData.UNIT_NUM <= unit_id || line < 0 || DQ_PERSON_STATUS_PARAM.SKILL_NUM <= line) {
			return SKILL_INDEX_ID.SKILL_ID_NONE;
		}
		return _skillLine[unit_id][line];
	}

	/// <summary>The line (0 to 4) a skill has for a member; -1 when it has no such line.</summary>
	public static int get_personal_same_skill(int unit_id, SKILL_INDEX_ID skill_id)
	{
		for (int line = 0; line < DQ_PERSON_STATUS_PARAM.SKILL_NUM; line++) {
			if (skill_id != SKILL_INDEX_ID.SKILL_ID_NONE && get_personal_skill_id(unit_id, line) == skill_id) {
				return line;
			}
		}
		return -1;
	}

	/// <summary>The skill points the skill_lv-th step of a skill needs (0 outside its steps).</summary>
	public static int get_need_skill_point(int unit_id, SKILL_INDEX_ID skill_id, int skill_lv)
	{
		System.Collections.Generic.List<LEARN_SKILL_INFO> rows = GetSkillRows(unit_id, skill_id);
		if (skill_lv <= 0 || rows.Count < skill_lv) {
			return 0;
		}
		return rows[skill_lv - 1].need;
	}

	/// <summary>
	/// How many steps of a skill the points reach; next gets the points of the step after (0 when
	/// none is left).
	/// </summary>
	public static int GetNowSkillLevel(int unit_id, int skill_id, int skill_point, ref int next)
	{
		int level = 0;
		next = 0;
		foreach (LEARN_SKILL_INFO info in GetSkillRows(unit_id, (SKILL_INDEX_ID)skill_id)) {
			if (info.need <= skill_point) {
				level++;
			} else if (next == 0) {
				next = info.need;
			}
		}
		return level;
	}

	/// <summary>The row through which a member learns an action; null when it never does.</summary>
	public static LEARN_SKILL_INFO search_skillid(int unit_id, int action_id)
	{
		foreach (LEARN_SKILL_INFO info in LearnTable) {
			if (info.unit_id == unit_id && info.action_id == action_id) {
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// The actions a member has learnt (into list; returns how many): by-level rows up to its level
	/// as shown, skill rows up to its points in that line.
	/// </summary>
	public static int GetLearntActionList(int unit_id, int[] list)
	{
		CUserData user = dq_main.SaveData.UserData;
		int num = 0;
		foreach (LEARN_SKILL_INFO info in LearnTable) {
			if (info.unit_id != unit_id) {
				continue;
			}
			int have;
			if (info.type == (int)SKILL_INDEX_ID.SKILL_ID_NONE) {
				have = user.GetLevel(unit_id, 1);
			} else {
				int line = get_personal_same_skill(unit_id, (SKILL_INDEX_ID)info.type);
				have = (line < 0) ? -1 : user.GetSkillParam(unit_id, line);
			}
			if (info.need <= have && num < list.Length) {
				list[num++] = info.action_id;
			}
		}
		return num;
	}

	/// <summary>
	/// What a member learns along a skill line (skill_id; 0 for what it learns by level) into
	/// list: with mode 2 the rows it has reached (skill_num points in the line, or its stored
	/// level), with any other mode every row of the line; sort puts them by what they need.
	/// Returns how many were listed.
	/// </summary>
	public static int GetLearningSkill(int unit_id, int skill_id, int skill_num, int level, LEARN_SKILL_INFO[] list, int mode, bool sort)
	{
		System.Collections.Generic.List<LEARN_SKILL_INFO> rows = new System.Collections.Generic.List<LEARN_SKILL_INFO>();
		int have = (skill_id == (int)SKILL_INDEX_ID.SKILL_ID_NONE) ? level + 1 : skill_num;
		foreach (LEARN_SKILL_INFO info in LearnTable) {
			if (info.unit_id == unit_id && info.type == skill_id && (mode != 2 || info.need <= have)) {
				rows.Add(info);
			}
		}
		if (sort) {
			rows.Sort((a, b) => a.need.CompareTo(b.need));
		}
		int num = 0;
		foreach (LEARN_SKILL_INFO info in rows) {
			if (num >= list.Length) {
				break;
			}
			list[num++] = info;
		}
		return num;
	}
}
