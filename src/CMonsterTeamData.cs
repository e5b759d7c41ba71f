/*
 * Keeps the player's monster companions: a stock of member records, up to two teams of three slots
 * holding monster ids, and team names. A team slot below 1 (0, or -1 after packing) means empty.
 * Most lookups scan only the stock entries that story progress enables, through
 * user_monsteam.get_now_enable_stocknum. Adding a stock entry also tries to place it in a team.
 * Deleting one first removes it from every team and packs those teams, then shifts the stock down.
 * Display names pass through the shared user_monsteam.gMtName buffer.
 */
using System.Collections.Generic;

[System.Serializable]
public class CMonsterTeamData
{
	///*! 
	// * ストックしているモンスターの情報
	// *///
	public user_monsteam.MONSTER_TEAM_MEMBER_INFO[]	StockTeamMate;

	///*! モンスターチームの名前
	// */
	public string[]	TeamName = new string[user_monsteam.DEF_MONSTEAM_NUM];

	/*! 現在のチームに入っているモンスターのID
	*/
	short[]		NowTeamID = new short[user_monsteam.DEF_MONSTEAM_NUM * user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM];

	public short[]	padding_s = new short[2];
	public int[]	padding_i = new int[4];

	/// <summary>
	/// 16 entries each: the 12 stock slots plus 4. Initialize clears them and CopyTo copies them.
	/// </summary>
	public int[] team_action_used =new int[user_monsteam.DEF_MONSTEAM_STOCK_NUM + 4];
	public int[] team_action_enable = new int[user_monsteam.DEF_MONSTEAM_STOCK_NUM + 4];

	public CMonsterTeamData()
	{
		Initialize();
	}

	/// <summary>
	/// NowTeamID is a flat array of 2 teams × 3 slots; team 1, slot 2 is index 1*3+2 = 5.
	/// </summary>
	private short getNowTeamID(int x, int y)
	{
		return NowTeamID[(x * user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM) + y];
	}

	private void setNowTeamID(int x, int y, short s)
	{
		NowTeamID[(x * user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM) + y] = s;
	}

	// ともなかまストック追加
	//return int
	//
	public int AddStock(int mos_id)
	{
		// Returns 0 when the id is already stocked or no enabled slot is free, 1 when the monster
		// is only stocked, and 2 when it is also placed in a team.
		if (this.CheckStock(mos_id))
		{
			return 0;
		}

		int num = user_monsteam.get_now_enable_stocknum();
		for (int i = 0; i < num; ++i)
		{
			if (false == StockTeamMate[i].IsExist())
			{
				StockTeamMate[i].id = mos_id;
				StockTeamMate[i].status = user_monsteam.MOSMEMBER_STATUS.LIVE;
				// A new entry starts alive with mp 255, the MONSTER_TEAM_MP_FULL value.
				StockTeamMate[i].mp = 255;

				// Tries each enabled team in order and stops at the first one with a free slot.
				// With one enabled team that is full, the result is 1.
				for (int j = 0; j < user_monsteam.get_now_enable_teamnum(); ++j)
				{
					if (0 != this.AddTeamMate(j, mos_id))
					{
						return 2;
					}
				}
				return 1;
			}
		}
		return 0;
	}

	//*
	//* ともなかまストックから指定数を削除
	//*
	//* @@param int mos_id 削除するID
	//*
	//* @@return int 成功した回数
	//*/
	public int DelStock(int mos_id)
	{
		if (!this.CheckStock(mos_id))
		{
			return 0;
		}

		// Team removal has to run before the stock entry goes, because DelTeamMate refuses ids
		// that CheckStock no longer finds. Every team is scanned, not only the enabled ones.
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_NUM; ++i)
		{
			if (this.DelTeamMate(i, mos_id) != 0)
			{
				this.PackTeamMate(i);		//PACK
			}
		}

		int num = user_monsteam.get_now_enable_stocknum();
		int remove_idx = -1;
		for (int i = 0; i < num; ++i)
		{
			user_monsteam.MONSTER_TEAM_MEMBER_INFO pMos = StockTeamMate[i];
			if (pMos.id == mos_id)
			{
				remove_idx = i;
				break;
			}
		}
		if (remove_idx >= 0)
		{
			// Shifts later entries down by copying values. With 6 enabled slots and the match at
			// 2, entries 3–5 move to 2–4 and slot 5 is cleared. The record objects stay where they
			// are, so a reference to one of them now sees a different monster.
			for (int i = remove_idx; i < num - 1; ++i)
			{
				user_monsteam.MONSTER_TEAM_MEMBER_INFO a = StockTeamMate[i];
				user_monsteam.MONSTER_TEAM_MEMBER_INFO b = StockTeamMate[i + 1];
				b.CopyTo(a);
			}
			StockTeamMate[num - 1].Initialize();
			return 1;
		}

		return 0;
	}

	//*
	//* 指定したモンスターのIDを持っているかチェック
	//*
	//* @@param const mos_id
	//*/
	public bool CheckStock(int mos_id)
	{
		// Only the enabled part of the stock is searched.
		int num = user_monsteam.get_now_enable_stocknum();
		for (int i = 0; i < num; ++i)
		{
			if (StockTeamMate[i].id == mos_id)
			{
				return true;
			}
		}
		return false;
	}

	//*
	//* モンスターストックを初期化
	//*
	//*/
	public void	InitStock()
	{
		// Clears all 12 stock slots whatever the progress, then both teams.
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_STOCK_NUM; ++i)
		{
			StockTeamMate[i].Initialize();
		}

		this.InitTeamMate(0);
		this.InitTeamMate(1);
	}

	//*
	//* モンスターIDからモンスター情報を取得
	//*
	//* @@param const mos_id
	//*
	//* @@return MONSTER_TEAM_MEMBER_INFO*
	//*/
	public user_monsteam.MONSTER_TEAM_MEMBER_INFO GetTeamMateInfo(int mos_id)
	{
		// Returns the stored record itself, so changes made through it change the stock. Returns
		// null when the id is not found.
		int num = user_monsteam.get_now_enable_stocknum();
		for (int i = 0; i < num; ++i)
		{
			if (StockTeamMate[i].id == mos_id)
			{
				return StockTeamMate[i];
			}
		}
		return null;
	}

	//*
	//* モンスター番号からモンスター情報を取得
	//*
	//* @@param const mos_id
	//*
	//* @@return MONSTER_TEAM_MEMBER_INFO*
	//*/
	public user_monsteam.MONSTER_TEAM_MEMBER_INFO GetTeamMateInfoTable(int table_id)
	{
		// Returns null outside 0 to the enabled count minus 1.
		if (table_id < 0 || user_monsteam.get_now_enable_stocknum() <= table_id)
		{
			return null;
		}
		return StockTeamMate[table_id];
	}

	//*
	//* パーティに加わっているメンバー数を取得
	//*
	//* @@return int 現在の人数
	//*/
	public int GetNowMemberNum()
	{
		// Counts stock entries with an id above 0 within the enabled range; team membership is not
		// considered.
		int ret = 0;
		int num = user_monsteam.get_now_enable_stocknum();
		for (int i = 0; i < num; ++i)
		{
			user_monsteam.MONSTER_TEAM_MEMBER_INFO pMos = GetTeamMateInfoTable(i);
			if (pMos == null)
			{
				break;
			}
			if (pMos.GetMonsID() > 0)
			{
				ret++;
			}
		}
		return ret;
	}

	//*
	//* 所持ともなかまのモンスター数を取得
	//*
	//* @@return int 現在の人数
	//*/
	public int GetNowStockNum()
	{
		// GetStockInfo(i) is non-null exactly for i below the number of entries in no team, so
		// this loop counts unteamed stock members. Each call to GetStockInfo rescans the stock.
		int ret = 0;
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_STOCK_NUM; ++i)
		{
			if (this.GetStockInfo(i) != null)
			{
				ret++;
			}
		}

		return ret;
	}

	//*
	//* チームメンバーを追加
	//*
	//* @@param const mos_id
	//*
	//* @@return int
	//*/
	public int AddTeamMate(int team_id, int mos_id, int pos_id = -1)
	{
		// Only stocked ids can be placed. With pos_id below 0 the first empty slot is used.
		// Otherwise only slot pos_id is used, and only if it is empty: pos_id 2 with slots 0 and 2
		// empty fills slot 2. Returns 1 on placement, else 0.
		if (team_id < 0 || user_monsteam.DEF_MONSTEAM_NUM <= team_id)
		{
			return 0;
		}

		if (!this.CheckStock(mos_id))
		{
			return 0;
		}

		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++i)
		{
			if (getNowTeamID(team_id, i) < 1)
			{
				if (pos_id < 0 || pos_id == i)
				{
					setNowTeamID(team_id, i, (short)mos_id);
					return 1;
				}
			}
		}
		return 0;
	}

	//*
	//* チームメンバーから削除
	//*
	//* @@param const mos_id
	//*
	//* @@return int
	//*/
	public int DelTeamMate(int team_id, int mos_id)
	{
		// Clears the first slot holding the id and returns 1. The gap stays until PackTeamMate
		// runs. Ids no longer in the stock are refused.
		if (team_id < 0 || user_monsteam.DEF_MONSTEAM_NUM <= team_id)
		{
			return 0;
		}

		if (!this.CheckStock(mos_id))
		{
			return 0;
		}

		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++i)
		{
			if (getNowTeamID(team_id, i) < 1)
			{
				continue;
			}

			if (getNowTeamID(team_id, i) == mos_id)
			{
				setNowTeamID(team_id, i, 0);
				return 1;
			}
		}
		return 0;
	}

	//*
	//* チームメンバーのスキマを詰める
	//*
	//* @@param const mos_id
	//*
	//* @@return int
	//*/
	public void		PackTeamMate(int team_id)
	{
		// Each empty slot pulls all later slots one place left and marks the last slot -1, so
		// [5,0,7] becomes [5,7,-1]. The -1 counts as empty because every slot test uses < 1.
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++i)
		{
			if (0 < getNowTeamID(team_id, (i)))
			{
				continue;
			}

			for (int j = i; j < (user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM - 1); ++j)
			{
				setNowTeamID(team_id, j, getNowTeamID(team_id, j + 1));
				setNowTeamID(team_id, j + 1, -1);
			}
		}
	}

	//*
	//* チームメンバーをクリア
	//*
	//* @@param const team_id
	//*
	//* @@return void
	//*/
	public void		InitTeamMate(int team_id)
	{
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; i++)
		{
			setNowTeamID(team_id, i, 0);
		}
	}

	//*
	//* 該当モンスターがチームに所属しているかチェック
	//*
	//* @@param const mos_id
	//*
	//* @@return int 所属チーム番号+1 / 所属なし:0 / ストックなし:-1
	//*/
	public int CheckTeamMate(int mos_id)
	{
		// Returns the team index + 1 of the first team holding the id, 0 when the monster is
		// stocked but in no team, and -1 when it is not stocked.
		if (!this.CheckStock(mos_id))
		{
			return -1;
		}

		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_NUM; ++i)
		{
			for (int j = 0; j < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++j)
			{
				if (getNowTeamID(i, j) < 1)
				{
					continue;
				}

				if (getNowTeamID(i, j) == mos_id)
				{
					return i + 1;
				}
			}
		}

		return 0;
	}

	//*
	//* 該当パーティが戦闘できるか判別
	//*
	//* @@param team_id
	//*
	//* @@return bool
	//*/
	public bool EnableCallTeam(int team_id)
	{
		// Counts the members that resolve to an existing stock record, and how many of them are
		// dead. The team can fight only when at least one is alive. Example: 3 members with 2 dead
		// gives true; all dead or no members gives false.
		int team_mem = 0;
		int dead_mem = 0;

		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++i)
		{
			if (getNowTeamID(team_id, i) < 1)
			{
				continue;
			}
			user_monsteam.MONSTER_TEAM_MEMBER_INFO	pMos = this.GetTeamMateInfo(getNowTeamID(team_id, i));
			if (pMos == null)
			{
				continue;
			}
			if (pMos.IsExist() == false)
			{
				continue;
			}
			if (pMos.IsDead() == true)
			{
				dead_mem++;
			}

			team_mem++;
		}

		if (team_mem <= dead_mem)
		{
			return false;
		}
		if (team_mem < 1)
		{
			return false;
		}

		return true;
	}

	//*
	//* チーム名を登録
	//*
	//* @@param const mos_id
	//*
	//* @@return int
	//*/
	public void SetTeamName(int team_id, string ptr)
	{
		// Null names and out-of-range team ids are ignored.
		if (team_id < 0 || user_monsteam.DEF_MONSTEAM_NUM <= team_id || ptr == null)
		{
			return;
		}

		TeamName[team_id] = ptr;
	}

	//*
	//* チーム名を取得
	//*
	//* @@param const mos_id
	//*
	//* @@return int
	//*/
	public string GetTeamName(int team_id)
	{
		if (team_id < 0 || user_monsteam.DEF_MONSTEAM_NUM <= team_id)
		{
			return string.Empty;
		}

		// The converted name is written into the static user_monsteam.gMtName slot for this team,
		// and that slot is returned.
		lang_func.ConvertNameLang(TeamName[team_id], ref user_monsteam.gMtName[team_id]);
		return user_monsteam.gMtName[team_id];
	}

	public string GetTeamNamePtr(int team_id)
	{
		if (team_id < 0 || user_monsteam.DEF_MONSTEAM_NUM <= team_id)
		{
			return string.Empty;
		}

		// Returns the stored name without language conversion.
		return TeamName[team_id];
	}

	public string GetTeamCaption(int team_id)
	{
		// Collects the team's member ids through the int[] GetPartyInfo overload and passes them,
		// with their count, to MonsterTech.GetTeamCaption.
		int[] in_table = new int[user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM];
		int mos_num = GetPartyInfo(team_id, in_table);

		return mons_tech.MonsterTech.GetTeamCaption(in_table, mos_num);
	}

	public int GetTeamName(ref string buff)
	{
		// Joins the converted names of all enabled teams with no separator and returns how many
		// names were joined.
		int ret = 0;
		buff = string.Empty;
		string ptr = buff;

		for (int i = 0; i < user_monsteam.get_now_enable_teamnum(); ++i)
		{
			ptr += this.GetTeamName(i);
			ret++;
		}

		buff = ptr;
		return ret;
	}

	public int GetTeamNameOne(int team_id, ref string buff)
	{
		// Appends the team's converted name to buff and returns 0. A null buff also returns 0 and
		// is left unchanged.
		if (buff == null)
		{
			return 0;
		}

		string name = GetTeamName(team_id);

		string ptr = buff;
		ptr += name;
		buff = ptr;
		return 0;
	}

	//*
	//* 全員を回復
	//*
	//* @@
	//*
	//* @@return void
	//*/
	public void Heal()
	{
		// Gives every existing stock entry full mp and sets it alive.
		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_STOCK_NUM; ++i)
		{
			if (StockTeamMate[i].IsExist() == false)
				continue;

			StockTeamMate[i].Heal();
		}
	}

	//*
	//* 歩いたときのMP回復
	//*
	//* @@param dist
	//*
	//* @@return void
	//*/
	private static float	_calc_dist = 0;

	public void Step(float dist)
	{
		// _calc_dist is static, so walked distance is shared by all instances and is neither saved
		// nor reset by Initialize.
		_calc_dist += dist;

		// Only one 60-unit step is used per call: an accumulated 150 gives one mp tick and leaves
		// 90 for the next call. Each existing, living entry gains 1 mp, up to 255.
		if (60.0f < _calc_dist)
		{
			_calc_dist -= 60.0f;

			for (int i = 0; i < user_monsteam.DEF_MONSTEAM_STOCK_NUM; ++i)
			{
				if (StockTeamMate[i].IsExist() == false)
				{
					continue;
				}
				if (StockTeamMate[i].status != user_monsteam.MOSMEMBER_STATUS.LIVE)
				{
					continue;
				}

				if (StockTeamMate[i].mp < user_monsteam.MONSTER_TEAM_MP_FULL)
				{
					StockTeamMate[i].mp++;
				}
			}
		}
	}

	//*
	//* パーティ情報の取得
	//*
	//* @@param int* table
	//* @@param int num
	//*
	//* @@return int パーティメンバー利用数
	//*/
	public int GetPartyInfo(int team_id, user_monsteam.MONSTER_TEAM_MEMBER_INFO[] in_table)
	{
		// Fills in_table at the same positions as the team slots, resetting each entry first; a
		// non-null in_table needs at least 3 entries. Returns how many slots resolve to a stock
		// record.
		if (team_id < 0 || user_monsteam.DEF_MONSTEAM_NUM <= team_id)
		{
			return 0;
		}

		int count = 0;

		for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++i)
		{
			if (in_table != null)
			{
				in_table[i].Initialize();
			}
			if (getNowTeamID(team_id, i) < 1)
			{
				continue;
			}
			user_monsteam.MONSTER_TEAM_MEMBER_INFO	pMos = this.GetTeamMateInfo(getNowTeamID(team_id, (i)));
			if (pMos == null)
			{
				continue;
			}

			if (in_table != null)
			{
				pMos.CopyTo(in_table[i]);
			}

			count++;
		}

		return count;
	}

	//*
	//* パーティ情報の取得
	//*
	//* @@param int* table
	//* @@param int num
	//*
	//* @@return int パーティメンバー利用数
	//*/
	public int GetPartyInfo(int team_id, int[] in_table)
	{
		// Works on a scratch record table so the caller gets only ids; the caller's table is
		// zeroed first.
		user_monsteam.MONSTER_TEAM_MEMBER_INFO[] in_table_failsafe = mg_memory.NEW_TABLE<user_monsteam.MONSTER_TEAM_MEMBER_INFO>(null, user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM);
		if (in_table != null)
		{
			for (int i = 0; i < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM; ++i)
			{
				in_table[i] = 0;
			}
		}
		int mos_num = GetPartyInfo(team_id, in_table_failsafe);

		if (in_table != null)
		{
			// Copies the ids from the first mos_num scratch entries, in slot order.
			for (int i = 0; i < mos_num; ++i)
			{
				in_table[i] = in_table_failsafe[i].id;
			}
		}

		return mos_num;
	}

	//*
	//* パーティ情報の取得
	//*
	//* @@return int パーティメンバー利用数
	//*/
	public int GetPartyInfo(int team_id)
	{
		// Discards the ids and returns only the member count.
		int[] table = new int[user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM];
		return GetPartyInfo(team_id, table);
	}

	/// <summary>
	/// チームに所属していないストックを番号指定で取得
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public user_monsteam.MONSTER_TEAM_MEMBER_INFO GetStockInfo(int index)
	{
		// Counts existing stock entries that are in no team, in stock order. With stock [A in a
		// team, B, C], index 0 gives B and index 1 gives C.
		int idx = 0;
		int num = user_monsteam.get_now_enable_stocknum();
		for (int i = 0; i < num; ++i)
		{
			user_monsteam.MONSTER_TEAM_MEMBER_INFO pMos = GetTeamMateInfoTable(i);
			if (pMos == null || !pMos.IsExist())
				continue;

			// チームに所属しているものは除外
			if (CheckTeamMate(pMos.id) != 0)
				continue;

			if (index == idx)
				return pMos;

			idx++;
		}

		return null;
	}

	//*
	//* 特定のモンスターが気絶状態か
	//*
	//* @@param mosID
	//*
	//* @@return bool
	//*/
	public bool IsStatus(int mos_id)
	{
		// True only when the id is stocked and its record is dead.
		user_monsteam.MONSTER_TEAM_MEMBER_INFO mon = GetTeamMateInfo(mos_id);
		if (mon != null && mon.IsDead())
		{
			return true;
		}
		return false;
	}

	public void Initialize()
	{
		// The stock table is allocated only once. Later calls reset the same record objects, so
		// references returned by GetTeamMateInfo remain valid.
		if (StockTeamMate == null)
		{
			StockTeamMate = mg_memory.NEW_TABLE<user_monsteam.MONSTER_TEAM_MEMBER_INFO>(null, user_monsteam.DEF_MONSTEAM_STOCK_NUM);
		}

		Conversion.ZeroClear(TeamName);
		for (int i = 0; i < StockTeamMate.Length; ++i)
		{
			StockTeamMate[i].Initialize();
		}

		Conversion.ZeroClear(NowTeamID);

		Conversion.ZeroClear(team_action_used);
		Conversion.ZeroClear(team_action_enable);
	}

	public void CopyTo(CMonsterTeamData other)
	{
		// Copies values into other's existing arrays and records, which the other instance's
		// constructor has already allocated through Initialize.
		for (int i = 0; i < TeamName.Length; ++i)
		{
			other.TeamName[i] = this.TeamName[i];
		}
		for (int i = 0; i < this.StockTeamMate.Length; ++i)
		{
			this.StockTeamMate[i].CopyTo(other.StockTeamMate[i]);
		}

		this.NowTeamID.CopyTo(other.NowTeamID, 0);

		this.team_action_used.CopyTo(other.team_action_used, 0);
		this.team_action_enable.CopyTo(other.team_action_enable, 0);
	}
}
