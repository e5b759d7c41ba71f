/// <summary>
/// Helpers for spells and related actions. They pick icon sprite names from an action's effect type
/// or from a destination map's type. They check whether a unit's current MP covers an action's
/// cost, going through GetUseMp, which asks the save data for an adjusted cost and falls back to
/// the raw cost only when that value is negative. They also read the warp destination count, the
/// destination map numbers and the map titles from shared static game state, so the results reflect
/// whatever that state holds when called.
/// </summary>
public static class MagicSpellUtility
{
    /// <summary>
    /// 呪文のアイコン情報
    /// </summary>
    static readonly string[] LURA_DEST_ICON_SPRITE_NAME = new string[]
    {
        "_iconCastle",  // 街
        "_iconCave"     // ダンジョン
    };

    /// <summary>
    /// Effects outside the damage, heal and NULL groups fall through to the assist icon. The
    /// starting "_air" value is always replaced by the switch.
    /// </summary>
    public static string GetIconName(ACTION_EFFECT_E actEffType)
    {
        string iconName = "_air";

        switch( actEffType )
        {
            case ACTION_EFFECT_E.DAMAGE:
            case ACTION_EFFECT_E.SOKUSHI:
                iconName = "_iconMagic_attack";
                break;

            case ACTION_EFFECT_E.KAIFUKU:
            case ACTION_EFFECT_E.FUKKATSU:
            case ACTION_EFFECT_E.MP_ADD:
            case ACTION_EFFECT_E.ZENKAIFUKU:
                iconName = "_iconMagic_heal";
                break;

            case ACTION_EFFECT_E.NULL:
                iconName = "_iconMagic_other";
                break;

            default:
                iconName = "_iconMagic_assist";
                break;
        }
        return iconName;
    }

    /// <summary>
    /// ルーラ魔法のアイコン分け
    /// </summary>
    public static string GetLuraIconName( int map_no )
    {
        // 特定のマップはダンジョン扱い
        if(map_no == 201 || map_no == 119)
        {
            return LURA_DEST_ICON_SPRITE_NAME[1];
        }

        // Only the four town-like and two dungeon-like map types are mapped. Any other type fails
        // the assertion and returns an empty string.
        DQ_MT   type = dq_mapinfo.GetMapSelType( map_no );
        switch (type)
        {
            case DQ_MT.TOWN:
            case DQ_MT.CASTLE:
            case DQ_MT.SINDEN:
            case DQ_MT.SUB:
                return LURA_DEST_ICON_SPRITE_NAME[0];
            case DQ_MT.TOWER:
            case DQ_MT.DUNGEON:
                return LURA_DEST_ICON_SPRITE_NAME[1];
        };
        Debug.AssertMsg(false, "Lura MapType error.");
        return string.Empty;
    }

    /// <summary>
    /// 魔法に必要MPがあるかどうかチェックする
    /// </summary>
    /// <param name="unit_id"></param>
    /// <param name="use_mp"></param>
    /// <returns></returns>
    public static bool CheckUseMP(int unit_id, int use_mp )
    {
        CUserData  userData = dq_main.SaveData.UserData;
        DQ_PERSON_STATUS_PARAM param = userData.GetUnitParamCharaID(unit_id);
        
        int nowMp = param.GetMp();
        return nowMp >= use_mp;

    }

    /// <summary>
    /// Bool wrapper over the int overload. It looks up the action data for ability_id and is true
    /// only when that overload returns 1.
    /// </summary>
    public static bool CheckUseActionMP(int unit_id, int ability_id )
    {
        bool bResult = false;
        ACTION_DATA check_action = btl_act.bactGetActionData( (ACTION_LIST_E)ability_id );

        if(CheckUseActionMP(unit_id, check_action) == 1)
        {
            bResult = true;
        }

        return bResult;
    }

    /// <summary>
    /// MP使用可能かどうかをチェック
    /// </summary>
    /// <param name="unit_id"></param>
    /// <param name="check_action"></param>
    /// <returns></returns>
    public static int CheckUseActionMP( int unit_id, ACTION_DATA check_action )
    {
        CUserData userData = dq_main.SaveData.UserData;
        DQ_PERSON_STATUS_PARAM param = userData.GetUnitParamCharaID(unit_id);

        // A missing action counts as unusable and returns 0.
        if (null == check_action)
        {
            return 0;
        }
        int calcMp = GetUseMp(unit_id, check_action.usedMP);
        int nowMp  = param.GetMp();

        bool canUseFlag = true;
        // Three separate rules can each clear the flag. A cost of 255 or more skips this shortage
        // test. With cost 8 and MP 5, 5 < 8 makes it unusable, but a cost of 255 with MP 5 passes
        // here.
        if (calcMp < 255 && nowMp < calcMp)
        {
            canUseFlag = false;
        }

        // Any positive cost needs at least 1 MP, even when the shortage test was skipped for a
        // high cost.
        if (calcMp > 0 && nowMp == 0)
        {
            canUseFlag = false; // 残りＭＰが０は使用不可
        }

        // ＭＰ０なら魔法を使えない
        if (check_action.effectType == ACTION_EFFECT_E.MAHOAGERU 
        &&  nowMp == 0)
        {
            // MAHOAGERU actions are refused at 0 MP whatever their computed cost, including a cost
            // of 0.
            canUseFlag = false;
        }

        return ( canUseFlag == true ? 1: 0 );
    }

    public static int GetUseMp(int unit_id, int use_mp)
    {
        CUserData userData = dq_main.SaveData.UserData;
        DQ_PERSON_STATUS_PARAM param = userData.GetUnitParamCharaID(unit_id);

        // Only a negative result from the save-data calculation triggers the fallback below.
        int calc_mp = userData.GetUseMp(unit_id, use_mp, 1, param.GetMp());
        if (calc_mp < 0)
        {
            calc_mp = use_mp;
            int tmpMp = param.GetMpMax();
            // With a maximum MP of 255, the raw cost is returned unchanged.
            if (tmpMp == 255)
            {
                return use_mp;
            }

            // A raw cost of 255 becomes the unit's current MP, so 40 MP left gives a cost of 40.
            // At 0 MP it becomes 1000, which CheckUseActionMP then rejects through its zero-MP
            // rule.
            if (use_mp == 255)
            {
                calc_mp = param.GetMp();
                if (calc_mp == 0)
                {
                    calc_mp = 1000;
                }
            }
        }
        return calc_mp;
    }

    public static int CheckRulaDestination( int ability, int boot_item_no )
    {
        // Both arguments are ignored; the count is the static fldcmd_tactics._rula_map_num.
        return fldcmd_tactics._rula_map_num;
    }

    public static int GetRulaDestination( int index )
    {
        int map_no = -1;
        // Indexes outside normal_cmd._rula_map_no return -1 instead of throwing.
        if( 0 <= index && index < normal_cmd._rula_map_no.Length )
        {
            map_no = normal_cmd._rula_map_no[index];
        }
        return map_no;
    }


    /// <summary>
    /// マップのタイトル名を返す。基本はマップデータのマップタイトルを返すが一部マップ特殊処理が入る
    /// </summary>
    public static string GetRulaMapTitle( int map_no )
    {
        string map_title = dq_mapinfo.GetMapTitle( map_no );
        if( ! string.IsNullOrEmpty( map_title ) )
        {
            // The substitution applies only to map 247, only when a title was found, and only
            // while CheckMonsterTeamProgress is not TEAM1. A null or empty title is returned as
            // is.
            if (map_no == 247 
            &&  user_monsteam.CheckMonsterTeamProgress() != user_monsteam.MONS_STORY_PROG.TEAM1)
            {
                // コドリナSPの場合は名称を変更する
                map_title = MessageManager.GetCommonMsgBody(61212, true);
            }
        }
        return map_title;
    }
}
