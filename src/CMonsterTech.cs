/// <summary>
/// Holds the team-technique table and answers which technique, caption or stat bonus a group of up
/// to three unit IDs qualifies for. Load parses the binary table through MONSTER_TECH_HEADER and
/// keeps its record array and support-ID pool, then fills names and captions from a text file keyed
/// by tech ID. IsMatchTeamMember is the shared test: DecideTeamTechAction, GetTeamTech,
/// GetTeamCaption and GetCombiBonus each walk the records in file order and call it. These queries
/// read m_pHeader directly, so Load must have found the binary file before they run.
/// </summary>
public class CMonsterTech
{
    private MONSTER_TECH_HEADER m_pHeader;
    /// <summary>
    /// m_pData and m_pSupportMemberID are the header's own arrays, kept for direct indexing; a
    /// record's support_member_offset indexes into the support pool.
    /// </summary>
    private MONSTER_TECH_DATA[] m_pData;
    private short[] m_pSupportMemberID;

    public CMonsterTech()
    {
        this.Initialize();
    }

    public void Load(FileBytePtr read_buff, mgCStack stack)
    {
        // read_buff receives the binary file and is reused as the buffer for the text file.
        int size;
        // If the file is missing, the table stays null, but the text load below still runs.
        // GetData then returns null and LoadTechInfoText skips that entry.
        if (@file.LoadFile2("mos_tec_6.bin", ref read_buff, out size))
        {
            Debug.AssertMsg(40960 > size, "\n\n\n\nMONSTER_TECH.bin SIZEOVER!!!!\n\n\n\n");
            BytePtr loadPtr = (BytePtr)read_buff;
            m_pHeader = new MONSTER_TECH_HEADER();
            m_pHeader.Load(ref loadPtr);
            m_pData = this.m_pHeader.data;
            m_pSupportMemberID = m_pHeader.suportMemberId;
        }
        this.LoadTechInfoText(read_buff, stack);
    }

    public CVersionInfo GetVersionInfo()
    {
        if (this.m_pHeader == null)
        {
            return null;
        }
        return this.m_pHeader.VersionInfo;
    }

    public MONSTER_TECH_DATA GetData(int tech_id)
    {
        if (this.m_pData == null)
        {
            return null;
        }
        // Linear search by tech_id; null before a successful Load or when no record has the ID.
        for (uint tech_data_idx = 0; tech_data_idx < this.m_pHeader.data_num; tech_data_idx++)
        {
            if (m_pData[tech_data_idx].tech_id == tech_id)
            {
                return this.m_pData[tech_data_idx];
            }
        }
        return null;
    }

    public int IsMatchTeamMember(
        MONSTER_TECH_DATA tech_data,
        int[] member_id_list,
        int member_num,
        int[] assign_member_id_list,
        bool for_exec_team_tech = false)
    {
        // Returns the record's member_num when the IDs can fill it, else 0, and writes the chosen
        // IDs to assign_member_id_list. Only the first three IDs count, and each listed ID can
        // fill one role.
        int match_member_num = 0;

        if (tech_data == null)
        {
            return 0;
        }
        if (null == member_id_list)
        {
            return 0;
        }
        if (member_num <= 0)
        {
            return 0;
        }
        if (member_num > 3)
        {
            member_num = 3;
        }
        if (member_num < tech_data.member_num)
        {
            return 0;
        }
        for (int assign_member_idx = 0; assign_member_idx < member_num; assign_member_idx++)
        {
            assign_member_id_list[assign_member_idx] = 0;
        }
        match_member_num = 0;
        // Working copy: a claimed member is zeroed so the same unit cannot fill two roles; IDs of
        // 0 or less never match.
        int[] assign_stock = new int[member_num];
        for (int stock_num = 0; stock_num < member_num; stock_num++)
        {
            assign_stock[stock_num] = member_id_list[stock_num];
        }
        int important_member_checked_num = 0;
        {
            // Each positive important ID takes the first unclaimed matching member, and every one
            // must be found unless the record's member_num is reached first.
            for (int important_member_idx = 0; important_member_idx < 3; important_member_idx++)
            {
                int important_member_id = tech_data.important_member_id[important_member_idx];
                if (important_member_id > 0)
                {
                    important_member_checked_num++;
                    for (int member_idx = 0; member_idx < member_num; member_idx++)
                    {
                        int member_id = assign_stock[member_idx];
                        if ((member_id > 0)
                        && (member_id == important_member_id))
                        {
                            assign_member_id_list[match_member_num++] = member_id;
                            assign_stock[member_idx] = 0;
                            break;
                        }
                    }
                    if (match_member_num == tech_data.member_num)
                    {
                        break;
                    }
                }
            }
        }
        if (match_member_num < important_member_checked_num)
        {
            return 0;
        }
        if (match_member_num < tech_data.member_num)
        {
            // An offset of 65535 or an empty pool means no support members, so the important
            // members alone had to fill the team.
            if ((tech_data.support_member_num == 0)
            || (tech_data.support_member_offset == 65535))
            {
                return 0;
            }
            // Remaining roles come from m_pSupportMemberID[offset] to [offset+num-1] in pool
            // order, each taking the first unclaimed matching member. Example: member_num 2,
            // important IDs {5,0,0}, pool {7,9}, members {9,5,3}: 5 is claimed, 7 is absent, 9 is
            // claimed, so the list is {5,9} and 2 is returned.
            for (int support_member_idx = 0; support_member_idx < tech_data.support_member_num; support_member_idx++)
            {
                int support_member_id_idx = tech_data.support_member_offset + support_member_idx;
                int support_member_id = m_pSupportMemberID[support_member_id_idx];
                if (support_member_id > 0)
                {
                    for (int member_idx = 0; member_idx < member_num; member_idx++)
                    {
                        int member_id = assign_stock[member_idx];
                        if ((member_id > 0)
                        && (member_id == support_member_id))
                        {
                            assign_member_id_list[match_member_num++] = member_id;
                            assign_stock[member_idx] = 0;
                            break;
                        }
                    }
                    if (match_member_num == tech_data.member_num)
                    {
                        break;
                    }
                }
            }
        }
        if (match_member_num < tech_data.member_num)
        {
            return 0;
        }
        if (for_exec_team_tech)
        {
            // When executing a technique, the first listed ID must be among those assigned; in the
            // example above 9 is listed first and was assigned, so it passes.
            bool find_pc = false;
            int pc_unit_id = member_id_list[0];
            for (int member_idx = 0; member_idx < match_member_num; member_idx++)
            {
                if (assign_member_id_list[member_idx] == pc_unit_id)
                {
                    find_pc = true;
                    break;
                }
            }

            if (!find_pc)
            {
                return 0;
            }
        }

        return match_member_num;
    }

    public MONSTER_TECH_DATA DecideTeamTechAction(BTL_CHARA_INFO[] member_list, int member_num, int tech_count)
    {
        // Picks the first technique in file order whose members are present, can act and have
        // enough MP, and whose chance roll succeeds. On success member_list is rewritten in place:
        // non-participants are set to null and participants are packed to the front in their old
        // order.
        int member_id;

        if (null == member_list)
        {
            return null;
        }
        if (member_num <= 0)
        {
            return null;
        }
        if ((tech_count < 0) || (tech_count > 3))
        {
            return null;
        }
        if (member_num > 3)
        {
            member_num = 3;
        }
        for (uint tech_idx = 0; tech_idx < this.m_pHeader.data_num; tech_idx++)
        {
            // Records are tried in file order; the first one to pass every check and the roll
            // wins.
            MONSTER_TECH_DATA tech_data = this.m_pData[tech_idx];
            if (member_num < tech_data.member_num)
            {
                continue;
            }
            if (tech_data.action_id <= 0)
            {
                continue;
            }
            ACTION_DATA action_data = dq_battle.monsterAI.getActionDataPtr((ACTION_LIST_E)tech_data.action_id);
            // With this flag set on the action, confused members are left out of the candidates.
            bool no_confuse_member_only = ((action_data.effect_flags & (uint)ACTION_EFFECT_FLAG.NO_CONFUSE_MEMBER_ONLY) != 0);
            int[] candi_member_id_list = new int[3];
            int candi_member_num = 0;
            // Candidates skip nulls and are packed, so candi_member_id_list[0] is the first usable
            // member, and the exec match requires it to take part.
            for (int member_idx = 0; member_idx < member_num; member_idx++)
            {
                if (member_list[member_idx] == null)
                {
                    continue;
                }
                bool can_use_member = true;
                if (no_confuse_member_only)
                {
                    if ((member_list[member_idx].GetState() & (long)STATE_E.STATE_CONFUSE) != 0)
                    {
                        can_use_member = false;
                    }
                }
                if (can_use_member)
                {
                    candi_member_id_list[candi_member_num++] = member_list[member_idx].unit_id;
                }
            }
            int[] assign_member_id_list = new int[3];
            int match_num = this.IsMatchTeamMember(tech_data, candi_member_id_list, candi_member_num, assign_member_id_list, true);
            if (match_num == 0)
            {
                continue;
            }
            {
                bool check_ok = true;
                // Every assigned member must still be found in member_list, be able to act, and
                // hold at least the MP that GetUseMp gives for the action's cost.
                for (int idx = 0; idx < match_num; idx++)
                {
                    member_id = assign_member_id_list[idx];
                    BTL_CHARA_INFO member = null;
                    for (int member_idx = 0; member_idx < member_num; member_idx++)
                    {
                        // Null entries are skipped here, as they were when the candidates were
                        // built.
                        if ((member_list[member_idx] != null) && (member_id == member_list[member_idx].unit_id))
                        {
                            member = member_list[member_idx];
                            break;
                        }
                    }
                    if (!member)
                    {
                        check_ok = false;
                        break;
                    }
                    if (!member.CanAction())
                    {
                        check_ok = false;
                        break;
                    }
                    if (member.GetMp() < member.GetUseMp(action_data.usedMP))
                    {
                        check_ok = false;
                        break;
                    }
                }
                if (!check_ok)
                {
                    continue;
                }
            }
            // The table depends on the play mode; tech_count 0 to 2 selects an entry, 3 gives 0,
            // and other values were rejected above.
            byte[] percent_num_list = btl_playdata.IsBattleLoadPlayMode()
            ? tech_data.percent_tournament
            : tech_data.percent_normal;
            int percent_num = ((int)tech_count < 3) ? percent_num_list[tech_count] : 0;
            if (DebugDefs.BATTLE_100P_TEAMTECH)
            {
                percent_num = 100;
            }
            // rand() % 101 is taken and the roll passes when it is at most percent_num, so 30
            // passes 31 of the 0 to 100 outcomes and 100 always passes. A failed roll moves on to
            // the next record rather than returning.
            bool judge = (Conversion.rand() % (99 + 2)) <= percent_num;
            if (judge)
            {
                // Nulls out every member whose ID was not assigned to the technique.
                for (int member_idx = 0; member_idx < member_num; member_idx++)
                {
                    BTL_CHARA_INFO member = member_list[member_idx];
                    if (!member)
                    {
                        continue;
                    }
                    member_id = member.unit_id;
                    bool find_member = false;
                    for (int idx = 0; idx < match_num; idx++)
                    {
                        if (member_id == assign_member_id_list[idx])
                        {
                            find_member = true;
                            break;
                        }
                    }
                    if (!find_member)
                    {
                        member_list[member_idx] = null;
                    }
                }
                {
                    // Packs the survivors to the front in order, e.g. {A, null, C} becomes {A, C,
                    // null}.
                    int to_idx = 0;
                    for (int from_idx = 0; from_idx < member_num; from_idx++)
                    {
                        BTL_CHARA_INFO member = member_list[from_idx];
                        if (member)
                        {
                            if (to_idx != from_idx)
                            {
                                member_list[to_idx] = member;
                                member_list[from_idx] = null;
                            }
                            to_idx++;
                        }
                    }
                }
                return tech_data;
            }
        }
        return null;
    }

    public MONSTER_TECH_DATA GetTeamTech(int[] member_id_list, int member_num)
    {
        // Returns the first record the IDs satisfy, without the rule on the first ID, or null.
        if (member_id_list == null)
        {
            return null;
        }
        if (member_num <= 0)
        {
            return null;
        }
        if (member_num > 3)
        {
            member_num = 3;
        }
        for (uint tech_data_idx = 0; tech_data_idx < this.m_pHeader.data_num; tech_data_idx++)
        {
            MONSTER_TECH_DATA tech_data = this.m_pData[tech_data_idx];
            if (member_num < tech_data.member_num)
            {
                continue;
            }
            int[] assign_member_id_list = new int[3];
            int match = this.IsMatchTeamMember(tech_data, member_id_list, member_num, assign_member_id_list);
            if (match == 0)
            {
                continue;
            }
            return tech_data;
        }
        return null;
    }

    public string GetTeamCaption(int[] member_id_list, int member_num)
    {
        // Like GetTeamTech, but skips records with an empty caption; captions stay empty until
        // LoadTechInfoText sets them.
        if (member_id_list == null)
        {
            return null;
        }
        if (member_num <= 0)
        {
            return null;
        }
        if (member_num > 3)
        {
            member_num = 3;
        }

        for (uint tech_idx = 0; tech_idx < this.m_pHeader.data_num; tech_idx++)
        {
            MONSTER_TECH_DATA tech_data = this.m_pData[tech_idx];
            if (member_num < tech_data.member_num)
            {
                continue;
            }
            if (tech_data.team_caption == string.Empty)
            {
                continue;
            }
            int[] assign_member_id_list = new int[3];
            int match = this.IsMatchTeamMember(tech_data, member_id_list, member_num, assign_member_id_list);
            if (match == 0)
            {
                continue;
            }
            return tech_data.team_caption;
        }
        return null;
    }

    public int GetSupportMemberID(int idx)
    {
        // Returns -1 before the table is loaded or when idx is outside the pool.
        if ((this.m_pHeader == null) || (this.m_pSupportMemberID == null))
        {
            return -1;
        }
        if ((idx < 0) || (this.m_pHeader.support_member_id_num <= idx))
        {
            return -1;
        }
        return m_pSupportMemberID[idx];
    }

    public int GetSupportMemberID(int off, int idx)
    {
        // off is a record's support_member_offset and idx a position within that record's pool.
        return GetSupportMemberID(off + idx);
    }

    public bool GetCombiBonus(int[] member_id_list, int member_num, int[] combi_bonus)
    {
        // Fills combi_bonus with the highest bonus code per slot across all records the IDs
        // satisfy, and returns whether any record raised a slot. Slots are first reset to NONE, so
        // on null or empty input they stay cleared.
        for (int combi_bonus_idx = 0; combi_bonus_idx < mons_tech.TM_COMBIBONUS_COUNT; combi_bonus_idx++)
        {
            if (combi_bonus_idx < mons_tech.TM_COMBIBONUS_T1_COUNT)
            {
                combi_bonus[combi_bonus_idx] = mons_tech.TM_COMBIBONUS_T1_NONE;
            }
            else
            {
                combi_bonus[combi_bonus_idx] = mons_tech.TM_COMBIBONUS_T2_NONE;
            }
        }
        if (member_id_list == null)
        {
            return false;
        }
        if (member_num <= 0)
        {
            return false;
        }
        if (member_num > 3)
        {
            member_num = 3;
        }
        bool team_found = false;
        for (uint tec_data_idx = 0; tec_data_idx < this.m_pHeader.data_num; tec_data_idx++)
        {
            MONSTER_TECH_DATA tec_data = this.m_pData[tec_data_idx];
            if (member_num < tec_data.member_num)
            {
                continue;
            }
            bool available_check = false;
            // A record that cannot raise any slot is skipped before matching, so it never sets
            // team_found.
            for (int combi_bonus_idx = 0; combi_bonus_idx < mons_tech.TM_COMBIBONUS_COUNT; combi_bonus_idx++)
            {
                if (combi_bonus[combi_bonus_idx] < tec_data.combi_bonus[combi_bonus_idx])
                {
                    available_check = true;
                    break;
                }
            }
            if (!available_check)
            {
                continue;
            }
            int[] assign_member_id_list = new int[3];
            int match = this.IsMatchTeamMember(tec_data, member_id_list, member_num, assign_member_id_list);
            if (match == 0)
            {
                continue;
            }
            team_found = true;
            // Codes compare numerically, so ADD_30 (2) replaces ADD_15 (1) and DOUBLEUP (3)
            // replaces both; records giving slot 0 codes 1 and 3 leave 3.
            for (int combi_bonus_idx = 0; combi_bonus_idx < mons_tech.TM_COMBIBONUS_COUNT; combi_bonus_idx++)
            {
                if (combi_bonus[combi_bonus_idx] < tec_data.combi_bonus[combi_bonus_idx])
                {
                    combi_bonus[combi_bonus_idx] = tec_data.combi_bonus[combi_bonus_idx];
                }
            }
        }
        return team_found;
    }

    public void AddCombiBonus(int[] combi_bonus, ref int hp_max, ref int mp_max, ref int power, ref int defence, ref int agility, ref int round_count)
    {
        // Applies each slot's code to its stat in place: slots 0 to 4 are HP max, MP max, power,
        // defence and agility with type-1 codes, and slot 5 is the round count with a type-2 code.
        // Example: hp_max 120 with DOUBLEUP becomes 240, and agility 40 with ADD_30 becomes 70;
        // NONE or unknown codes leave a stat as it is.
        for (int combi_bonus_idx = 0; combi_bonus_idx < mons_tech.TM_COMBIBONUS_COUNT; combi_bonus_idx++)
        {
            int value = 0;
            switch (combi_bonus_idx)
            {
                case 0: value = hp_max; break;
                case 1: value = mp_max; break;
                case 2: value = power; break;
                case 3: value = defence; break;
                case 4: value = agility; break;
                case 5: value = round_count; break;
            }
            if (combi_bonus_idx < mons_tech.TM_COMBIBONUS_T1_COUNT)
            {
                switch (combi_bonus[combi_bonus_idx])
                {
                    case mons_tech.TM_COMBIBONUS_T1_ADD_15: value += 15; break;
                    case mons_tech.TM_COMBIBONUS_T1_ADD_30: value += 30; break;
                    case mons_tech.TM_COMBIBONUS_T1_DOUBLEUP: value *= 2; break;
                }
            }
            else
            {
                switch (combi_bonus[combi_bonus_idx])
                {
                    case mons_tech.TM_COMBIBONUS_T2_ADD_1: value += 1; break;
                }
            }
            switch (combi_bonus_idx)
            {
                case 0: hp_max = value; break;
                case 1: mp_max = value; break;
                case 2: power = value; break;
                case 3: defence = value; break;
                case 4: agility = value; break;
                case 5: round_count = value; break;
            }
        }
    }

    public int GetRoundCount(int[] member_id_list, int member_num)
    {
        // Sums GetTurn of every positive member ID, rounds up, then adds the team's combo round
        // bonus.
        int round_count = 0;
        float turn = 0.00f;

        for (int idx = 0; idx < member_num; idx++)
        {
            int member_id = member_id_list[idx];
            if (member_id <= 0)
            {
                continue;
            }
            MONSTER_TEAM_INFO_EX team_info = dq_battle_data.btlMonsterTeamInfoEx.GetBattleMonsterTeamInfoEx(member_id);
            turn += (float)team_info.GetTurn();
        }
        // The cast truncates and one is added when a fraction remained, e.g. 1.5 + 1.0 = 2.5 gives
        // 3.
        round_count = (int)turn;
        if (round_count < turn)
        {
            round_count++;
        }

        // member_num must not exceed TM_MEMBERS_NUM (3) here, since the IDs are copied into an
        // array of that size.
        int[] member_id_list2 = new int[mons_tech.TM_MEMBERS_NUM];
        int[] tmp_combi_bonus = new int[mons_tech.TM_COMBIBONUS_COUNT];
        for (int i = 0; i < member_num; i++)
        {
            member_id_list2[i] = member_id_list[i];
        }
        this.GetCombiBonus(member_id_list2, member_num, tmp_combi_bonus);
        {
            // Only round_count is kept; the other five stats share one throwaway variable.
            int dummy_hp_mp_power_defence_agility = 0;
            this.AddCombiBonus(tmp_combi_bonus, ref dummy_hp_mp_power_defence_agility, ref dummy_hp_mp_power_defence_agility, ref dummy_hp_mp_power_defence_agility, ref dummy_hp_mp_power_defence_agility, ref dummy_hp_mp_power_defence_agility, ref round_count);
        }

        return round_count;
    }

    public void Initialize()
    {
        this.m_pHeader = null;
        this.m_pData = null;
        this.m_pSupportMemberID = null;
    }

    private bool LoadTechInfoText(FileBytePtr read_buff, mgCStack stk)
    {
        string fileName = "team_tech.txt";
        int fileSize = 0;
        if (!lang_func.LoadFile2_Lang(fileName, ref read_buff, out fileSize))
        {
            return true;
        }
        BytePtr stk_fp = (BytePtr)read_buff;
        string dataText = stk_fp.GetFileString(fileSize);

        var tech_info = new TextDataAnalyzer.AtMarkIndexFormat();
        bool ret = tech_info.Exec(dataText);
        Debug.Assert(ret);

        for (int idx = 0; idx < tech_info.GetElementNum(); idx++)
        {
            TextDataAnalyzer.AtMarkIndexFormat.Element form = tech_info.GetElement(idx);
            MONSTER_TECH_DATA tech_data = GetData(form.index);
            if (tech_data == null)
            {
                continue;
            }
            tech_data.tech_name = form.lines[0];
            tech_data.team_caption = form.lines[1];
        }
        return true;
    }
}
