/// <summary>
/// Battle and walking records of a save: distances walked (in tenths), gold won, encounters,
/// kills, monsters driven off, critical hits, the best damage, the walk counter of the
/// monster-repelling effect, the battle flags (btl_savedata) and the monster record (mons_dic).
/// </summary>
[System.Serializable]
public class CSaveBattleData
{
	public const int WALK_DISTANCE_NUM = 3;

	public float[]			field_walk_distance	= new float[WALK_DISTANCE_NUM];
	public float			field_mithia_walk;
	public uint				battle_money;
	public int				encount_num;
	public int				kill_num;
	public int				odokasu_nige_num;
	public int				kaishin_num;
	public DMG_PERFORMANCE	dmg_performance		= new DMG_PERFORMANCE();
	public BTL_SAVE_FLAG			btl_save_flag		= new BTL_SAVE_FLAG();
	public SUBDUE_MONSTER_RECORD	subdue_monster		= new SUBDUE_MONSTER_RECORD();

	public void Initialize()
	{
		System.Array.Clear(field_walk_distance, 0, field_walk_distance.Length);
		field_mithia_walk = 0.0f;
		battle_money = 0;
		encount_num = 0;
		kill_num = 0;
		odokasu_nige_num = 0;
		kaishin_num = 0;
		dmg_performance.Init();
		btl_save_flag.Init();
		subdue_monster.Init();
	}

	public float GetFieldWalkDistance(int no)
	{
		return field_walk_distance[no];
	}

	public uint GetBattleMoney()
	{
		return battle_money;
	}

	public int GetEncountNum()
	{
		return encount_num;
	}

	public int GetKillNum()
	{
		return kill_num;
	}

	public int GetKaishinNum()
	{
		return kaishin_num;
	}

	public DMG_PERFORMANCE GetDmgPerformance()
	{
		return dmg_performance;
	}

	public void CopyTo(CSaveBattleData other)
	{
		field_walk_distance.CopyTo(other.field_walk_distance, 0);
		other.field_mithia_walk = field_mithia_walk;
		other.battle_money = battle_money;
		other.encount_num = encount_num;
		other.kill_num = kill_num;
		other.odokasu_nige_num = odokasu_nige_num;
		other.kaishin_num = kaishin_num;
		dmg_performance.CopyTo(other.dmg_performance);
		btl_save_flag.CopyTo(other.btl_save_flag);
		subdue_monster.CopyTo(other.subdue_monster);
	}
}
