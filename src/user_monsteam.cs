/*
 * Holds shared constants, the member record types and the story-driven limits for monster teams.
 * Stock capacity, team count and progress are read from scenario bits of the current save
 * (dq_main.SaveData.Scenario) through _get_scenario_bit, so their results change as the story
 * advances. A member record counts as present when its id is above 0. The static constructor fills
 * gMtName with empty strings; CMonsterTeamData.GetTeamName writes converted names into that
 * buffer.
 */
using System.Xml.Serialization;

public static class user_monsteam
{
	public const int	DEF_MONSTEAM_NUM		= 2	;	// モンスターチーム数
	public const int	DEF_MONSTEAM_STOCK_NUM	= 12;	//もすてょっく
	public const int	DEF_MONSTEAM_PARTY_MEMNUM= 3;	//ぱーてぃ-めんばー

	public const int	MONSTER_TEAM_MP_FULL = 255;	//*<モンスたのMPがfullなとき
	public const int	MONSTEAM_NAMELEN_MAXB = 32;
	public const int	MONSTEAM_NAMELEN = 18;


	public enum MONS_STORY_PROG
	{
		NONE = 0,
		FLG1,
		WAIT1,
		TEAM1,
	}

	public enum MOSMEMBER_STATUS
	{
		LIVE = 0,
		DEAD	,
	}

	[System.Serializable]
	public class MONSTER_TEAM_MEMBER_INFO
	{
		public int	id;
		public int	mp;
		public MOSMEMBER_STATUS	status;

		public MONSTER_TEAM_MEMBER_INFO()
		{
			Initialize();
		}

		public int GetMonsID()
		{
			return id;
		}

		public bool IsExist()
		{
			return 0 < id;
		}

		public bool IsDead()
		{
			// A record with id 0 is never reported dead, whatever its status.
			return IsExist() && MOSMEMBER_STATUS.DEAD == status;
		}

		/// <summary>
		/// Sets full mp and live status without checking whether the record exists.
		/// </summary>
		public void Heal()
		{
			mp		= MONSTER_TEAM_MP_FULL;
			status	= MOSMEMBER_STATUS.LIVE;
		}

		public void Dead()
		{
			status	= MOSMEMBER_STATUS.DEAD;
		}

		public void Initialize()
		{
			id		= 0;
			mp		= 0;
			status	= MOSMEMBER_STATUS.LIVE;
		}

		public void CopyTo(MONSTER_TEAM_MEMBER_INFO other)
		{
			other.id		= this.id;
			other.mp		= this.mp;
			other.status	= this.status;
		}
	}

	public class BATTLE_MONSTER_TEAM_INFO
	{
		public const int MAX_PARTY_NUM = 3;

		public short	team_id;					//team_id 中身がzeroなら未レジスト
		public int[]	unique_id = new int[MAX_PARTY_NUM];	//monster_system 참조용 uniqueID

		public BATTLE_MONSTER_TEAM_INFO()
		{
			for (int i = 0; i < MAX_PARTY_NUM; ++i)
			{
				unique_id[i] = 0;
			}
			team_id = 0;
		}
	};


	//*==========================================*
	//*
	//* モンスターチーム データ
	//*
	//*==========================================*
	public static string[] gMtName;

	/// <summary>
	/// A single shared instance that GetMonsterTeamInfo returns, so every caller edits the same
	/// object.
	/// </summary>
	private static BATTLE_MONSTER_TEAM_INFO btlMonsterTeamInfo = new BATTLE_MONSTER_TEAM_INFO();

	static user_monsteam()
	{
		gMtName = new string[user_monsteam.DEF_MONSTEAM_NUM];
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_NUM; ++i)
		{
			gMtName[i] = string.Empty;
		}
	}

	public static BATTLE_MONSTER_TEAM_INFO GetMonsterTeamInfo()
	{
		return btlMonsterTeamInfo;
	}


	//*
	//* 指定したシナリオBITのStatus
	//*
	//* @param elem_no
	//* @return int
	//*/
	public static int _get_scenario_bit(int elem_no)
	{
		CScenario scenario = dq_main.SaveData.Scenario;
		return scenario.GetBitFlag(elem_no) ? 1 : 0;
	}


	//*
	//* 現在のモンスターチーム進行状態をチェック
	//*
	//* @@return MONS_STORY_PROG
	//*/
	public static MONS_STORY_PROG CheckMonsterTeamProgress()
	{
		// Bits are checked in priority order. Bit 185 gives TEAM1 regardless of the others.
		// Otherwise, 166, 167 and 168 all set gives WAIT1, and then bit 161 gives FLG1. For
		// example, bits 161 and 166 set with 167 clear gives FLG1.
		MONS_STORY_PROG mosProg = MONS_STORY_PROG.NONE;

		if (_get_scenario_bit(185) != 0)
		{
			mosProg = MONS_STORY_PROG.TEAM1;
		}
		else if (_get_scenario_bit(166) != 0 &&
			_get_scenario_bit(167) != 0 &&
			_get_scenario_bit(168) != 0)
		{
			mosProg = MONS_STORY_PROG.WAIT1;
		}
		else if (_get_scenario_bit(161) != 0)
		{
			mosProg = MONS_STORY_PROG.FLG1;
		}

		return mosProg;
	}

	//*
	//* 現在のモンスターストック上限数を取得
	//*
	//* @@return int 現在の上限数
	//*/
	public static int get_now_enable_stocknum()
	{
		// Capacity rises with progress: bit 180 gives 12, else bit 178 gives 9, else bit 175 gives
		// 6, else 3.
		if (_get_scenario_bit(180) != 0)
		{
			return DEF_MONSTEAM_STOCK_NUM;
		}
		else if (_get_scenario_bit(178) != 0)
		{
			return 9;
		}
		else if (_get_scenario_bit(175) != 0)
		{
			return 6;
		}

		return 3;
	}

	//*
	//* 現在のモンスターチーム数を取得
	//*
	//* @@return int 現在の上限数
	//*/
	public static int get_now_enable_teamnum()
	{
		// The second team is enabled only by scenario bit 180.
		if (_get_scenario_bit(180) != 0)
		{
			return DEF_MONSTEAM_NUM;
		}
		return 1;
	}

	public static int GetMonsterTeamRegistName(string[] _buff)
	{
		// The return value is the enabled team count from get_now_enable_teamnum.
		int regist_count = get_now_enable_teamnum();
		for (int i = 0; i < regist_count; ++i)
		{
			string name = dq_main.SaveData.MonsterTeam.GetTeamName(i);

			if (name != string.Empty)
			{
				string buff = _buff[i];
				int nameLen = name.Length;
				if (MONSTER_TEAM_MP_FULL < nameLen)
				{
					nameLen = MONSTER_TEAM_MP_FULL - 1;	//最大255文字の名前が取れるので254文字までで強制終了
				}
				for (int j = 0; j < nameLen; ++j)
				{
				}
			}
		}
		return regist_count;
	}
}
