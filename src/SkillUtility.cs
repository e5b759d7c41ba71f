/*
 * Reads and changes a party member's skill points: the points stored per skill system in the
 * unit's status, and a remaining pool kept in the save data. Most methods take a party order,
 * check it with AssertPartyOrderIndex and turn it into a unit ID with GetUnitIDByOrder, which this
 * alias resolves to GUIUtility3. SetRemainSkillPoint caps the pool at SkillTotalPoint minus the
 * points already used. DivideSkillPoint moves points from the pool into one system, adding first
 * and subtracting second. Requirement and level lookups go through player_grow.
 */
using GUIUtility = GUIUtility3;

public static class SkillUtility
{
    public const int SkillGetLevel        =  10; // 技１段分のレベル
    /// <summary>
    /// Number of skill systems summed by GetUsedSkillPoint, indexes 0 to 4.
    /// </summary>
    public const int PlayerHasSkillKindNum =  5; // プレイヤーの系統数

    /// <summary>
    /// 値との差分を取る
    /// </summary>
    /// <param name="partyOrder"></param>
    /// <param name="skillId"></param>
    /// <param name="skillLv"></param>
    /// <param name="cmpValue"></param>
    /// <returns></returns>
    public static int CompareSkillPoint(int partyOrder, SKILL_INDEX_ID skillId, int skillLv, int cmpValue)
    {
        int unit_id = GUIUtility.GetUnitIDByOrder( partyOrder );
        int needPoint = player_grow.get_need_skill_point(unit_id, skillId, skillLv);
        // Positive when more points are needed than cmpValue: a requirement of 12 against 8 gives
        // 4, and 0 means exactly enough.
        return needPoint - cmpValue;
    }

    /// <summary>
    /// 必要なスキルポイントを取得
    /// </summary>
    /// <param name="partyOrder"></param>
    /// <param name="skillId"></param>
    /// <param name="skillLv"></param>
    /// <returns></returns>
    public static int GetNeedSkillPoint(int partyOrder, SKILL_INDEX_ID skillId, int skillLv)
    {
        int unit_id = GUIUtility.GetUnitIDByOrder(partyOrder);
        return player_grow.get_need_skill_point(unit_id, skillId, skillLv);
    }

    /// <summary>
    /// スキルポイントを割り振るとき
    /// </summary>
    /// <param name="partyOrder"></param>
    /// <param name="skillSystemIndex"></param>
    /// <param name="param"></param>
    public static void DivideSkillPoint( int partyOrder, int skillSystemIndex, short param)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrder);
        int unitId = GUIUtility.GetUnitIDByOrder(partyOrder);

        // ユーザーのもっているスキルポイントの範囲を越えない
        Debug.Assert(GetRemainSkillPoint( unitId ) >= param );

        DQ_PERSON_STATUS_PARAM param_set = GUIUtility.GetPersonStatusParam( partyOrder );
        // The points are added to the system first, so the cap that AddRemainSkillPoint applies
        // already counts them. With 100 used and 40 remaining, dividing 10 raises used to 110 and
        // the cap to 390, and the pool becomes 30.
        param_set.AddSkillParam( skillSystemIndex, param );
        
        AddRemainSkillPoint(unitId, -param);
    }

    /// <summary>
    /// スキルインデックス取得
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <param name="skillSystemIndex"></param>
    /// <returns></returns>
    public static SKILL_INDEX_ID GetSkillIndexID(int partyOrderIndex, int skillSystemIndex)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        int unitId = GUIUtility.GetUnitIDByOrder(partyOrderIndex);
        return player_grow.get_personal_skill_id(unitId, skillSystemIndex);
    }

    public static int GetSkillSystemIndex(int partyOrder, SKILL_INDEX_ID skillId)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrder);
        int unitId = GUIUtility.GetUnitIDByOrder(partyOrder);
        return player_grow.get_personal_same_skill(unitId, skillId);
    }

    /// <summary>
    /// スキルポイントを返す
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <param name="skillSystemIndex"></param>
    /// <returns></returns>
    public static int GetSkillKindCurrentPoint(int partyOrderIndex, int skillSystemIndex)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        return GUIUtility.GetPersonStatusParam(partyOrderIndex).GetSkillParam(skillSystemIndex);
    }

    /// <summary>
    /// スキルポイントをセットする
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <param name="skillSystemIndex"></param>
    /// <param name="value"></param>
    public static void SetSkillKindCurrentPoint(int partyOrderIndex, int skillSystemIndex, int value)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        // The value is narrowed to short and written directly. The remaining pool is not adjusted,
        // unlike in DivideSkillPoint.
        GUIUtility.GetPersonStatusParam(partyOrderIndex).SetSkillParam(skillSystemIndex, (short)value);
    }

    /// <summary>
    /// アクションを使うとき、スキルの種類を取る
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <param name="action_id"></param>
    /// <returns></returns>
    public static int GetSkillKindIndex(int partyOrderIndex, ACTION_LIST_E action_id)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        int unit_id = GUIUtility.GetUnitIDByOrder(partyOrderIndex);

        LEARN_SKILL_INFO ls_cfg = player_grow.search_skillid(unit_id, (int)action_id);
        // Takes the skill type from the learned-skill entry for the action and turns it into the
        // unit's system index. GetSkillIndexForUseAbility stops one step earlier and returns the
        // type itself.
        return player_grow.get_personal_same_skill(unit_id, (SKILL_INDEX_ID)ls_cfg.type);
    }

    /// <summary>
    /// アクションを使用するときのスキルタイプ
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <param name="action_id"></param>
    /// <returns></returns>
    public static SKILL_INDEX_ID GetSkillIndexForUseAbility(int partyOrderIndex, ACTION_LIST_E action_id)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        int unit_id = GUIUtility.GetUnitIDByOrder(partyOrderIndex);

        LEARN_SKILL_INFO ls_cfg = player_grow.search_skillid(unit_id, (int)action_id);
        return (SKILL_INDEX_ID)(ls_cfg.type);
    }

    public static bool IsSkillKindMax( int partyOrderIndex, int skillSystemIndex )
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        int nowPoint = GetSkillKindCurrentPoint(partyOrderIndex, skillSystemIndex);
        // A system counts as full at 100 points or more.
        return nowPoint >= 100;
    }

    /// <summary>
    /// スキルレベルを返す
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <param name="skillSystemIndex"></param>
    /// <returns></returns>
    public static int GetGetSkillLevel(int partyOrderIndex, int skillSystemIndex)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        int unitId = GUIUtility.GetUnitIDByOrder(partyOrderIndex);
        SKILL_INDEX_ID skillId = player_grow.get_personal_skill_id(unitId, skillSystemIndex);
        // Points are read by unit ID straight from the save data. The next-level points written to
        // nextSkillPoints are discarded.
        int skillPoints = dq_main.SaveData.UserData.GetSkillParam( unitId
                                                                 , skillSystemIndex);
        int nextSkillPoints = 0;
        int skillLevel = player_grow.GetNowSkillLevel( unitId
                                                     , (int)skillId
                                                     , skillPoints
                                                     , ref nextSkillPoints );
        return skillLevel;
    }

    /// <summary>
    /// 第一スキル系統を返す
    /// </summary>
    /// <param name="partyOrderIndex"></param>
    /// <returns></returns>
    public static SkillKind GetFirstSkillKind(int partyOrderIndex)
    {
        GUIUtility.AssertPartyOrderIndex(partyOrderIndex);
        int unitId = GUIUtility.GetUnitIDByOrder(partyOrderIndex);

        // Unit IDs 0 to 3 each map to a fixed first skill kind; any other unit gives
        // SkillKind.None.
        switch (unitId)
        {
            case 0:
                return SkillKind.Sword;

            case 1:
                return SkillKind.Ax;

            case 2:
                return SkillKind.Dirk;

            case 3:
                return SkillKind.Sword2;
        }

        return SkillKind.None;
    }

    /// <summary>
    /// 技のタイプを判別し、アイコンを返す
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public static string GetIconName(SKILL_INDEX_ID skillId)
    {
        switch (skillId)
        {
            // 特殊スキル
            case SKILL_INDEX_ID.SKILL_ID_SEXUAL:
            case SKILL_INDEX_ID.SKILL_ID_CHARISMA:
            case SKILL_INDEX_ID.SKILL_ID_BRAVE:
            case SKILL_INDEX_ID.SKILL_ID_KIDNESS:
                return "_iconSkill_spcial";

            // それ以外は攻撃スキル
            default:
                // Every ID outside the four special ones, including unknown values, gets this
                // icon.
                return "_iconSkill_attack";
        }
    }

    public static int GetLimitSkillPoint( int partyOrder )
    {
        int unit_id = GUIUtility.GetUnitIDByOrder( partyOrder );

        int level = dq_main.SaveData.UserData.GetLevel( unit_id, 1 );

        // Two points per level plus 25, capped at 100. Level 10 gives 45 and level 37 gives 99;
        // level 38 would give 101 and is clamped to 100.
        int limit = level * 2 + 25;
        if( limit > 100 )
        {
            limit = 100;
        }

        return limit;
    }

    /// <summary>
    /// スキルの取得できる総量を取得
    /// </summary>
    public static int GetAllSkillPoint( int unitId )
    {
        // Points spent across the five systems plus the remaining pool.
        return GetUsedSkillPoint( unitId ) + GetRemainSkillPoint( unitId );
    }

    /// <summary>
    /// 使用ずみのスキル数取得
    /// </summary>
    public static int GetUsedSkillPoint( int unitId )
    {
        int usedPoint = 0;
        // Sums the save-data points for systems 0 to PlayerHasSkillKindNum - 1.
        for( int i = 0; i < SkillUtility.PlayerHasSkillKindNum; i++ )
        {
            usedPoint += dq_main.SaveData.UserData.GetSkillParam( unitId, i );
        }
        return usedPoint;
    }

    /// <summary>
    /// スキルポイントの残りをゲット
    /// </summary>
    /// <param name="unitId"></param>
    public static int GetRemainSkillPoint( int unitId )
    {
        return dq_main.SaveData.UserData.GetRemainSkillPoint( unitId );
    }

    public static int GetRemainSkillPointByOrder( int partyOrder )
    {
        GUIUtility.AssertPartyOrderIndex( partyOrder );
        int unit_id = GUIUtility.GetUnitIDByOrder( partyOrder );
        return GetRemainSkillPoint( unit_id );
    }

    /// <summary>
    /// スキルポイントの残りをセット
    /// 上限を超えていたら上限値にセットされる
    /// </summary>
    /// <param name="unitId"></param>
    public static void SetRemainSkillPoint( int unitId, int point )
    {
        // Only the upper bound is enforced, and a negative value is stored unchanged. Example:
        // with 480 used the cap is 20, so 35 is stored as 20.
        if( point > GetRemainSkillPointLimit( unitId ) )
        {
            point = GetRemainSkillPointLimit( unitId );
        }

        dq_main.SaveData.UserData.SetRemainSkillPoint( unitId, point );
    }

    public static void SetRemainSkillPointByOrder( int partyOrder, int point )
    {
        GUIUtility.AssertPartyOrderIndex( partyOrder );
        int unit_id = GUIUtility.GetUnitIDByOrder( partyOrder );
        SetRemainSkillPoint( unit_id, point );
    }

    /// <summary>
    /// スキルポイントを加算する
    /// </summary>
    /// <param name="unitId"></param>
    /// <param name="addPoint"></param>
    public static void AddRemainSkillPoint( int unitId, int addPoint )
    {
        // A negative addPoint subtracts; the sum then goes through SetRemainSkillPoint's cap.
        int skill_point = GetRemainSkillPoint( unitId ) + addPoint;
        SetRemainSkillPoint( unitId, skill_point );
    }

    /// <summary>
    /// Budget shared by used and remaining points; GetRemainSkillPointLimit subtracts the used
    /// total from it.
    /// </summary>
    const   int SkillTotalPoint = 500;

    /// <summary>
    /// 残りポイントの上限
    /// </summary>
    /// <param name="unitId"></param>
    /// <returns></returns>
    public static int GetRemainSkillPointLimit( int unitId )
    {
        // Falls as points are spent: 120 used leaves a cap of 380, and more than 500 used gives a
        // negative cap.
        return SkillTotalPoint - GetUsedSkillPoint( unitId );
    }
}
