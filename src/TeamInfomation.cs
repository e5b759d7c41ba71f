/*
 * Gathers the data that the monster team organization screens show: reserve monster profiles built
 * from save data and battle tables, per-team summaries, and icon sprite names. LoadStockSortOrder
 * must run before LoadStockMonsterList, because each loaded profile copies its sort keys from the
 * array that LoadStockSortOrder reads. SortStockMonsterList sorts the cached reserve list in
 * place, and NoTreatStockMonster trims it. RemoveStockMonster, AddStockMonster and
 * CreateMonsterTeam only call into the save data's team object, so the cache does not reflect
 * their changes until the list is loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モンスター登録画面の情報
/// </summary>
public class TeamInfomation
{
    /// <summary>
    /// 一つ目のチーム
    /// </summary>
    public const int FirstTeamId = 0;

    /// <summary>
    /// 二つ目のチーム
    /// </summary>
    public const int SecondTeamId = 1;

    /// <summary>
    /// 並び順バイナリファイルパス
    /// </summary>
    public const string STOCK_MONSTER_SORT_FILEPATH = "bin_ext/mos_team_arrange_sort.bin";

    /// <summary>
    /// 控えのモンスターリスト
    /// </summary>
    private List<StockMonsterProfile> _stockMonsterList = null;

    /// <summary>
    /// Holds one entry per monster read from STOCK_MONSTER_SORT_FILEPATH; it stays null until
    /// LoadStockSortOrder succeeds.
    /// </summary>
    private StockMonsterSortData[] stockMonsterSortData;

    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    public TeamInfomation()
    {
    }

    /// <summary>
    /// 控えのモンスターリストのロード
    /// </summary>
    /// <returns>件数</returns>
    public int LoadStockMonsterList()
    {
        // The same list object is reused across loads; Clear plus TrimExcess empties it and
        // releases spare capacity before refilling.
        if (_stockMonsterList == null)
        {
            _stockMonsterList = new List<StockMonsterProfile>();
        }
        _stockMonsterList.Clear();
        _stockMonsterList.TrimExcess();

        CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;
        // The loop walks teammate table slots 0 to num-1, and num is also the returned count.
        int num = monsterTeam.GetNowMemberNum();
        for (int i = 0; i < num; i++)
        {
            // Stats are built with the combination bonus of the monster's own party applied.
            StockMonsterProfile profile = GetMonsterProfile(monsterTeam.GetTeamMateInfoTable(i).id, true);
            // Overwrites sortData as a whole with the matching entry from the sort file, including
            // the monsterId that GetMonsterProfile just set.
            GetStockMonsterSortData(ref profile.sortData, profile.monsterId);
            _stockMonsterList.Add(profile);
        }

        return num;
    }

    public void LoadStockSortOrder()
    {
        FileBytePtr fbytptr = new FileBytePtr();
        int fsize = 0;

        // When the file does not load, nothing is read and stockMonsterSortData keeps its previous
        // value, which is null on first use.
        if (lang_func.LoadFile2_Lang(STOCK_MONSTER_SORT_FILEPATH, ref fbytptr, out fsize))
        {
            // The header is four 32-bit integers: the first is the record count, and the other
            // three are read only to advance the pointer.
            int count = fbytptr.byteptr.GetInt32();
            fbytptr.byteptr.GetInt32();
            fbytptr.byteptr.GetInt32();
            fbytptr.byteptr.GetInt32();

            stockMonsterSortData = new StockMonsterSortData[count];
            // Each record is four 32-bit integers in the order monster id, name key, id key, group
            // key; e.g. count 3 means 12 integers follow the header.
            for (int i = 0; i < count;++i)
            {
                int monsterId = fbytptr.byteptr.GetInt32();
                int sortNameId = fbytptr.byteptr.GetInt32();
                int sortIdId = fbytptr.byteptr.GetInt32();
                int sortGroupId = fbytptr.byteptr.GetInt32();

                stockMonsterSortData[i].monsterId = monsterId;
                stockMonsterSortData[i].sortByName = sortNameId;
                stockMonsterSortData[i].sortById = sortIdId;
                stockMonsterSortData[i].sortByGroup = sortGroupId;
            }
        }
    }

    public void GetStockMonsterSortData(ref StockMonsterSortData dstSortData, int monsterId)
    {
        // Starts from a freshly constructed value, so a monster absent from the table gets that
        // default, which also replaces the monsterId stored in sortData.
        dstSortData = new StockMonsterSortData();
        // Linear search in which the first entry with the monster id wins and later duplicates are
        // ignored.
        foreach(StockMonsterSortData data in stockMonsterSortData)
        {
            if(data.monsterId == monsterId)
            {
                dstSortData.monsterId = data.monsterId;
                dstSortData.sortByName = data.sortByName;
                dstSortData.sortById = data.sortById;
                dstSortData.sortByGroup = data.sortByGroup;
                return;
            }
        }
    }

    /// <summary>
    /// モンスター詳細のロード
    /// フィールドで使用されます。
    /// </summary>
    /// <param name="monsterId">モンスターID</param>
    /// <param name="showCombiBonus">コンビボーナスの効果を表示するならtrue、しないならfalse</param>
    /// <returns></returns>
    public StockMonsterProfile GetMonsterProfile(int monsterId, bool showCombiBonus = true)
    {
        CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;

        StockMonsterProfile returnProfile = new StockMonsterProfile();
        string name = string.Empty;

        returnProfile.monsterId = monsterId;
        // Subtracting one from the CheckTeamMate result gives the team index; e.g. 1 becomes team
        // 0 and 2 becomes team 1, while any result of 0 or below becomes 2, which sorts after both
        // teams.
        returnProfile.teamId = monsterTeam.CheckTeamMate(returnProfile.monsterId) - 1;
        if (returnProfile.teamId < 0)
        {
            returnProfile.teamId = 2;
        }
        // Only a positive CheckTeamMate result counts as belonging to a team.
        returnProfile.isBelongTeam = (monsterTeam.CheckTeamMate(returnProfile.monsterId) > 0);
        // name is reused as the out buffer for each lookup, so each result is copied into the
        // profile before the next call.
        lang_func.GetSystemHaikaiMonsName(out name, returnProfile.monsterId);
        returnProfile.name = name;
        lang_func.GetSystemWordMonsterName(out name, returnProfile.monsterId);
        returnProfile.popularName = name;

        HAIKAI_MONSTER_NAME temp = place_mons_data.GetHaikaiMonsterName(returnProfile.monsterId);
        // Without a HAIKAI_MONSTER_NAME entry, tribeName is left null.
        if (temp != null)
        {
            btl_mess.GetBtlCharaName(temp.species_unit_id, out name, GROUP_ABSID.MONSTER);
            returnProfile.tribeName = name;
        }

        BTL_MONSTER_PARAM monsterParam = dq_battle_data.btlMonsterParam.GetMonsterParam(returnProfile.monsterId);
        // The group label is the common message found by adding the book series id to a fixed base
        // index.
        returnProfile.groupName = MessageManager.GetCommonMsgBody(61820 + monsterParam.book_series_id, true);

        // The array is left all zero when showCombiBonus is false, so the stats come out without
        // any combination bonus.
        int[] combiBonusList = new int[6];
        if (showCombiBonus)
        {
            int[] tempMonsterId = new int[3];
            // GetPartyInfo fills tempMonsterId with the members of this monster's team and returns
            // the count that GetCombiBonus is given.
            int num = monsterTeam.GetPartyInfo(returnProfile.teamId, tempMonsterId);
            mons_tech.MonsterTech.GetCombiBonus(tempMonsterId, num, combiBonusList);
        }
        // type only decides whether saved hp and mp override the base values; the stat lookup
        // below asks for friend parameters in every case.
        TEAM_MONS_TYPE_E type = ((monsterTeam.CheckTeamMate(returnProfile.monsterId) == -1) ? TEAM_MONS_TYPE_E.TEAM_MONS_TYPE_ENEMY : TEAM_MONS_TYPE_E.TEAM_MONS_TYPE_FRIEND);
        BTL_MONSTER_BASIC_STS statInfo = btl_monsterteam.GetMonsterTeamUnitParam(returnProfile.monsterId, combiBonusList, TEAM_MONS_TYPE_E.TEAM_MONS_TYPE_FRIEND);
        returnProfile.hp = statInfo.hp;
        returnProfile.mp = statInfo.mp;
        // When CheckTeamMate is not -1, hp keeps the base value unless the monster is dead, in
        // which case it becomes 0. In that same case mp comes from the save, capped at the
        // maximum; e.g. a saved mp of 45 with a maximum of 40 shows 40.
        if (type == TEAM_MONS_TYPE_E.TEAM_MONS_TYPE_FRIEND)
        {
            if (monsterTeam.GetTeamMateInfo(returnProfile.monsterId).IsDead())
            {
                returnProfile.hp = 0;
            }
            returnProfile.mp = monsterTeam.GetTeamMateInfo(returnProfile.monsterId).mp;
            if (returnProfile.mp > statInfo.mp)
            {
                returnProfile.mp = statInfo.mp;
            }
        }
        returnProfile.attack = statInfo.power;
        returnProfile.defence = statInfo.defence;
        returnProfile.speed = statInfo.agility;

        return returnProfile;
    }

    /// <summary>
    /// 控えモンスターのプロフィールを取得
    /// </summary>
    /// <param name="index">リスト内のインデックス</param>
    /// <returns></returns>
    public StockMonsterProfile GetStockMonsterProfile(int index)
    {
        // The list is loaded lazily on first access, and an index at or beyond Count returns null.
        if (_stockMonsterList == null)
        {
            LoadStockMonsterList();
        }
        if (_stockMonsterList.Count <= index)
        {
            return null;
        }
        return _stockMonsterList[index];
    }

    /// <summary>
    /// モンスターIDからプロフィールを取得
    /// </summary>
    /// <param name="monsterId"></param>
    /// <returns></returns>
    public StockMonsterProfile GetStockMonsterProfileFromId(int monsterId)
    {
        if (_stockMonsterList == null)
        {
            LoadStockMonsterList();
        }
        // List.Find returns null when no profile has that id.
        return _stockMonsterList.Find((StockMonsterProfile x) => {return x.monsterId == monsterId;});
    }

    /// <summary>
    /// モンスターチームのプロフィール取得
    /// </summary>
    /// <param name="teamId"></param>
    /// <returns></returns>
    public MonsterTeamProfile GetMonsterTeamProfile(int teamId)
    {
        MonsterTeamProfile returnProfile = new MonsterTeamProfile();
        CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;
        returnProfile.teamId = teamId;
        returnProfile.teamName = monsterTeam.GetTeamNamePtr(teamId);
        returnProfile.teamTitle = monsterTeam.GetTeamCaption(teamId);
        // A null caption is replaced with an empty string, so teamTitle is never null.
        if (returnProfile.teamTitle == null)
        {
            returnProfile.teamTitle = string.Empty;
        }

        int num = 0;
        // Scans scenario flags 175 to 182; num ends as one more than the highest set flag's
        // offset, or 0 when none is set. For example, with flags 175 and 177 set, num is 3.
        for (int i = 0; i <= 7; i++)
        {
            if (dq_main.SaveData.Scenario.GetBitFlag(175 + i))
            {
                num = i + 1;
            }
        }
        // The rank text is the common message at a fixed base index plus num.
        returnProfile.battleLoadRank = MessageManager.GetCommonMsgBody(64060 + num, true);

        int[] temp = new int[3];
        int num2 = monsterTeam.GetPartyInfo(teamId, temp);
        // When there is no team technique for this party, a fixed common message is shown in its
        // place.
        MONSTER_TECH_DATA teamTech = mons_tech.MonsterTech.GetTeamTech(temp, num2);
        if (teamTech != null)
        {
            returnProfile.specialWeapon = teamTech.tech_name;
        }
        else
        {
            returnProfile.specialWeapon = MessageManager.GetCommonMsgBody(64069, true);
        }

        // Turn and call counts are filled only when this spell check returns nonzero; otherwise
        // both stay 0.
        if (dq_main.SaveData.UserData.IsLearningSpell(0, 512) != 0)
        {
            returnProfile.numOfBattleTurn = mons_tech.MonsterTech.GetRoundCount(temp, num2);
            // Maps team 0 to short flag 40 and team 1 to short flag 42, so teamId must be 0 or 1
            // on this path.
            short[] teamEnctAccFlg = new short[]
            {
                40,
                42,
            };
            int num3 = dq_main.SaveData.GetShortFlag(teamEnctAccFlg[teamId]);
            // The count is capped for display; e.g. a stored 12000 is shown as 9999.
            if (9999 < num3)
            {
                num3 = 9999;
            }
            returnProfile.numOfBattleCall = num3;
        }

        // The team id constants double as slot indexes 0, 1 and 2 into the party array that
        // GetPartyInfo fills.
        monsterTeam.GetPartyInfo(teamId, temp);
        returnProfile.firstMonsterId = temp[TeamInfomation.FirstTeamId];
        returnProfile.secondMonsterId = temp[TeamInfomation.SecondTeamId];
        returnProfile.thirdMonsterId = temp[TeamInfomation.SecondTeamId + 1];

        return returnProfile;
    }

    public string GetStockMonsterName(int monsterId)
    {
        string name = string.Empty;
        lang_func.GetSystemHaikaiMonsName(out name, monsterId);
        return name;
    }

    public void SortStockMonsterList(SortCategory category)
    {
        if (_stockMonsterList != null)
        {
            // Each profile's comparer is bound to its own instance, because CompareTo on a profile
            // invokes that profile's delegate.
            foreach (StockMonsterProfile profile in _stockMonsterList)
            {
                if (profile != null)
                {
                    // Starts with the team id comparer, so a category outside the listed cases
                    // sorts by team id, the same as Default.
                    StockMonsterProfile.ProfileComparer getter = profile.CompareProfileSortByTeamId;
                    switch (category)
                    {
                    case TeamInfomation.SortCategory.JapaneseSyllabary:
                        getter = profile.CompareProfileSortByName;
                        break;
                    case TeamInfomation.SortCategory.Id:
                        getter = profile.CompareProfileSortById;
                        break;
                    case TeamInfomation.SortCategory.Group:
                        getter = profile.CompareProfileSortByGroup;
                        break;
                    case TeamInfomation.SortCategory.Hp:
                        getter = profile.CompareProfileSortByHp;
                        break;
                    case TeamInfomation.SortCategory.Mp:
                        getter = profile.CompareProfileSortByMp;
                        break;
                    case TeamInfomation.SortCategory.Attack:
                        getter = profile.CompareProfileSortByAttack;
                        break;
                    case TeamInfomation.SortCategory.Defence:
                        getter = profile.CompareProfileSortByDefence;
                        break;
                    case TeamInfomation.SortCategory.Speed:
                        getter = profile.CompareProfileSortBySpeed;
                        break;
                    case TeamInfomation.SortCategory.Default:
                        getter = profile.CompareProfileSortByTeamId;
                        break;
                    default:
                        break;
                    }
                    profile.SetCompareValueGetter(getter);
                }
            }
        }
        // List.Sort compares profiles through IComparable, so every profile must have received a
        // comparer above; ties on the chosen key fall back to the id key.
        _stockMonsterList.Sort();
        // The category is recorded after sorting and does not influence the comparison.
        StockMonsterProfile.sortCategoryProperty = category;
    }

    public void CreateMonsterTeam(int teamId, List<int> memberList)
    {
        CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;
        // Empties the team first, then adds members in list order with the list index as the slot;
        // e.g. [12, 7] puts 12 in slot 0 and 7 in slot 1.
        monsterTeam.InitTeamMate(teamId);
        for (int i = 0; i < memberList.Count; i++)
        {
            monsterTeam.AddTeamMate(teamId, memberList[i], i);
        }
    }

    /// <summary>
    /// チーム所持モンスターを除外した控えモンスター一覧のロード
    /// </summary>
    /// <returns>件数</returns>
    public int NoTreatStockMonster(int teamId)
    {
        // Removes the team's three members from the cached list only, with the team profile
        // rebuilt on each line. A member missing from the list yields Find's null, which matches
        // no entry.
        _stockMonsterList.Remove(this.GetStockMonsterProfileFromId(this.GetMonsterTeamProfile(teamId).firstMonsterId));
        _stockMonsterList.Remove(this.GetStockMonsterProfileFromId(this.GetMonsterTeamProfile(teamId).secondMonsterId));
        _stockMonsterList.Remove(this.GetStockMonsterProfileFromId(this.GetMonsterTeamProfile(teamId).thirdMonsterId));
        return _stockMonsterList.Count;
    }

    public void RemoveStockMonster(int monsterId)
    {
        CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;
        // Changes the save data only; the cached list keeps the monster until LoadStockMonsterList
        // runs again.
        monsterTeam.DelStock(monsterId);
    }

    public void AddStockMonster(int monsterId)
    {
        CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;
        monsterTeam.AddStock(monsterId);
    }

    public static string GetMonsterIconNameFromMonsterId(int monsterId)
    {
        // -1 is the not-found marker; it fails the range check in GetMonsterSpriteName, which then
        // returns an empty name.
        int iconId = -1;
        menu_parts_utl.MONSTER_FACETEX_INFO[] fp = menu_parts_utl.GetMonsterFaceTextureTable();
        // Linear search that stops at the first table entry for the monster.
        for (int i = 0; i < fp.Length; i++)
        {
            if (fp[i].mos_id == monsterId)
            {
                iconId = fp[i].pic_id;
                break;
            }
        }
        return GetMonsterSpriteName(iconId);
    }

    /// <summary>
    /// モンスターのスプライト名の取得
    /// </summary>
    /// <param name="iconId">アイコンのID</param>
    /// <returns>スプライト名</returns>
    private static string GetMonsterSpriteName(int iconId)
    {
        // The array index is the face picture id; e.g. pic_id 0 selects the first name.
        string[] iconNames = new string[]
        {
            "_Face01Slime",
            "_Face02MetalSlime",
            "_Face03HoimiSlime",
            "_Face04BehomaSlime",
            "_Face05HagureMetal",
            "_Face06SlimeKnight",
            "_Face07KingSlime",
            "_Face08MetalKing",
            "_Face09BattleRecks",
            "_Face10DendenRyuu",
            "_Face11OrkeKing",
            "_Face12KongHead",
            "_Face13DanbiraMutyo",
            "_Face14HuehukiHituziOtoko",
            "_Face15YoruNoTeiou",
            "_Face16Baffaron",
            "_Face17Mohikant",
            "_Face18PrizNyan",
            "_Face19Metappi",
            "_Face20Dorakey",
            "_Face21Zinmenzyu",
            "_Face22ArcDeamon",
            "_Face23ArrowImp",
            "_Face24DokuyaZukin",
            "_Face25Riripat",
            "_Face26WitchLady",
            "_Face27Gigantes",
            "_Face27Gigantes",
            "_Face29Psycropus",
            "_Face30BossTorol",
            "_Face31BoureiKensi",
            "_Face32KusattaShitai",
            "_Face33ShinigamiKizoku",
            "_Face34ScullRider",
            "_Face35Gaikotu",
            "_Face36HellCrucher",
            "_Face37OdoruHouseki",
            "_Face38UgokuSekizou",
            "_Face39KillerMachine",
            "_Face40GoldMan",
            "_Face41Golem",
            "_Face42StoneMan",
            "_Face43Blizzard",
            "_Face44Flame",
            "_Face45PuppetMan",
            "_Face46MuppetMan",
            "_Face47OceanCrowe",
            "_Face48Eliminator",
            "_Face49SamayoYoroi",
            "_Face50Barcirker",
            "_Face51Ebila",
            "_Face52PuchiArnon",
            "_Face53OctSentolie",
            "_Face54WakameOuzi",
            "_Face55AbareUsidori",
            "_Face56Brownie",
            "_Face57RedTail",
            "_Face58BirdFighter",
            "_Face59KakutouPnther",
            "_Face60Dullahan",
            "_Face61DeathPriest",
            "_Face62RezardFats",
            "_Face63EvileFork",
            "_Face64KillerPanther",
            "_Face65Mimick",
            "_Face66Oosasori",
            "_Face67WaraiBukuro",
            "_Face68KillerScop",
            "_Face69MarinFairy",
            "_Face70UltraSlime",
            "_Face71GreateDorakey",
            "_Face72IkariNoMazin",
        };
        // Ids below 0, or at or beyond the array length, return an empty string instead of
        // throwing.
        if (iconNames.Length <= iconId || iconId < 0)
        {
            return string.Empty;
        }
        return iconNames[iconId];
    }

    public enum SortCategory
    {
        /// <summary>
        /// Values start at 151 and the rest follow consecutively, from 152 for Id through 159 for
        /// Default.
        /// </summary>
        JapaneseSyllabary = 151,
        Id,
        Group,
        Hp,
        Mp,
        Attack,
        Defence,
        Speed,
        Default,
    }
}
