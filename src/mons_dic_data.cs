using System.Collections.Generic;

/// <summary>
/// The monster book's list: one entry per monster of the monster table (btl_monster_id_6.bin).
/// </summary>
public static class mons_dic_data
{
	static Dictionary<int, MONC_DIC_LISTINFO> s_info = new Dictionary<int, MONC_DIC_LISTINFO>();

	/// <summary>The book entry of a monster; null for an id the monster table does not have.</summary>
	public static MONC_DIC_LISTINFO GetMonsterZukanInfo(int mons_id)
	{
		MONC_DIC_LISTINFO info;
		if (s_info.TryGetValue(mons_id, out info)) {
			return info;
		}
		if (dq_battle_data.btlMonsterID.GetData(mons_id) == null) {
			return null;
		}
		info = new MONC_DIC_LISTINFO();
		info.monster_id = mons_id;
		info.sort_id_aiueo = (short)mons_id;
		s_info[mons_id] = info;
		return info;
	}
}
