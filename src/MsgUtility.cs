/*
 * Builds display text for menus by turning game values into message IDs and fetching them from the
 * message managers. It covers item names and descriptions, empty-bag headings, skill names and
 * descriptions, reasons an ability cannot be used, battle tactics, status ailments and a clock
 * string. Most IDs are a base number plus offsets computed from unit, skill system, level or enum
 * value, so those inputs must stay within the ranges that keep neighbouring ID blocks apart. The
 * tables here are read-only and shared, and no state is kept between calls.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// メッセージ処理ユーティリティ
/// </summary>
public static class MsgUtility
{
    /// <summary>
    /// Built once when the class is initialized, by decoding the two bytes with Encoding.Unicode,
    /// that is, UTF-16 little-endian.
    /// </summary>
    public static readonly string MarkRArrow = Encoding.Unicode.GetString(new byte[] { 182, 37 });
    public static readonly string MarkNone   = "-";

    /// <summary>
    /// 見出しメッセージIDテーブル
    /// </summary>
    private static readonly int[] noHaveMsgIDTBL = new int[]
    {
        216, 	// ぼうぐ
        218, 	// どうぐ
        219, 	// そうび
        220, 	// たいじゅう
        221, 	// ←
        222, 	// →
    };

    /// <summary>
    /// ふくろソート用ボタンのメッセージ
    /// </summary>
    public static readonly int[] PartyBagSortButtonMsgIDTBL = new int[] 
    {
        60404,	//はがねじょう
        60403,	//どうのぶきや
        60402	//どうぐや
    };

    /// <summary>
    /// Holds the same IDs as the last two entries of PartyBagSortButtonMsgIDTBL, in the same order,
    /// without the first one.
    /// </summary>
    public static readonly int[] PartyBagSortButtonMsgIDChinaTBL = new int[] 
    {
        60403,	//どうのぶきや
        60402	//どうぐや
    };

    /// <summary>
    /// 名前メッセージを取得（アイテム用）
    /// </summary>
    /// <param name="item_no"></param>
    /// <returns></returns>
    public static string GetNameStringForItem(int item_no)
    {
        string message = string.Empty;
        // The name is written through the ref argument. The result starts as an empty string, so
        // if the call leaves it unchanged, empty is returned.
        itemdata.GetItemNameString(item_no, ref message, 0);

        return message;
    }

    public static string GetItemDescriptionLine(short itemNo)
    {
        string message = string.Empty;
        // Unlike the name lookup, this passes 1 as the last argument and trims NUL characters from
        // the text before returning it.
        itemdata.GetItemCommentString(itemNo, ref message, 1);
        RemoveTerminateCode(ref message);
        return message;
    }

    /// <summary>
    /// 終端コードを消しておく
    /// </summary>
    /// <param name="str"></param>
    private static void RemoveTerminateCode(ref string str)
    {
        string trimed = string.Empty;
        // Trim('\0') removes NUL characters only at the start and end; a NUL in the middle stays.
        trimed = str.Trim('\0');
        str = trimed;
    }

    /// <summary>
    /// ふくろ内のアイテム見出し取得
    /// </summary>
    /// <param name="tabIndex"></param>
    /// <returns></returns>
    public static int GetMsgIDPartyBagIsEmpty(int tabIndex)
    {
        int tempTbl = tabIndex + 1; // 検索用配列のインデックス調整

        // tabIndex is shifted by one into noHaveMsgIDTBL and then 61000 is added. tabIndex 0 reads
        // entry 1 (218) and gives 61218; tabIndex -1 reads entry 0 (216) and gives 61216. Only -1
        // to 4 are valid, and anything else throws IndexOutOfRangeException.
        int msgID = noHaveMsgIDTBL[tempTbl] + 61000;

        return msgID;
    }

    /// <summary>
    /// 技タイプのメッセージを取得
    /// </summary>
    /// <param name="unitId"></param>
    /// <param name="skillSystemIndex"></param>
    /// <param name="skillLv"></param>
    /// <param name="page"></param>
    /// <returns></returns>
    public static string GetSkillTypeMessage(int unitId, int skillSystemIndex, int skillLv, int page)
    {
        int base_skill_id_msg = 58000;
        // Worked example: unitId 1, skillSystemIndex 2, skillLv 3 and page 0 give 58000 + 500 +
        // 200 + 20 + 0 = 58720. skillLv is 1-based. IDs stay distinct only while page is below 10,
        // skillLv is 1 to 10 and skillSystemIndex is below 5.
        int msg_id = base_skill_id_msg + (unitId * 500) + (skillSystemIndex * 100) + ((skillLv - 1) * 10) + page;
        return TalkMsgManager.GetMsg(msg_id);
    }

    /// <summary>
    /// 小分け画面のリストに書く技名称取得
    /// </summary>
    /// <param name="unitId"></param>
    /// <param name="skillSystemIndex"></param>
    /// <param name="skillLv"></param>
    /// <param name="gigaSlashLearned"></param>
    /// <returns></returns>
    public static string GetSkillTypeNameForDivideUpList(int  unitId
                                                       , int  skillSystemIndex
                                                       , int  skillLv
                                                       , bool gigaSlashLearned)
    {
        const int BASE_SKILL_NAME_ID = 62420;

        int unitOffset      = unitId * 50;
        int skillKindOffset = skillSystemIndex * 10;
        int skillLvOffset   = skillLv - 1;
        int msgID = 0;

        // The two conditions nest, so the special path runs only when gigaSlashLearned is true and
        // the unit is 0 with skill system 4. Every other case falls through to the computed ID.
        if (gigaSlashLearned)
            if (unitId == 0 && skillSystemIndex == 4)
            {
                // The special name is rendered through a CMessage into a temporary control so that
                // SetTagColor2 can apply SkillDivideUpCommon.invalidSkillColor. The first text
                // line of that control is returned, not the plain message body.
                TempMessageControl tmpMes = new TempMessageControl();
                CMessage sendMes = new CMessage(tmpMes);
                sendMes.SetBuff(MessageManager.GetCommonMsg());
                msgID = 62920;
                sendMes.SetTagColor2(0, SkillDivideUpCommon.invalidSkillColor);
                sendMes.MakeMesWin(msgID);
                return tmpMes.Text[0];
            }
        // Each unit spans 50 IDs and each system 10. For example, unitId 2, skillSystemIndex 1 and
        // skillLv 3 give 62420 + 100 + 10 + 2 = 62532.
        msgID = BASE_SKILL_NAME_ID
              + unitOffset
              + skillKindOffset
              + skillLvOffset;
        return MessageManager.GetCommonMsgBody(msgID);
    }


    /// <summary>
    /// スキル小分け画面等でキャラからその技の発展系を取得する
    /// </summary>
    /// <param name="partyOrder"></param>
    /// <param name="skillSystemIndex"></param>
    /// <returns></returns>
    public static string GetSkillKindName(int partyOrder, int skillSystemIndex)
    {
        int unitNo = GUIUtility.GetUnitIDByOrder(partyOrder);

        int kindNo = 0;
        // Unit IDs map to kinds as 0 to 0, 2 to 1, 3 to 2 and 1 to 3. Any other unit keeps kind 0.
        switch (unitNo)
        {
            case 0:
                kindNo = 0;
                break;

            case 2:
                kindNo = 1;
                break;

            case 3:
                kindNo = 2;
                break;

            case 1:
                kindNo = 3;
                break;
        }
        // Five IDs per kind: unit 2 (kind 1) with skillSystemIndex 3 gives 62400 + 5 + 3 = 62408.
        // A skillSystemIndex of 5 or more reaches into the next kind's block.
        int msgID = 62400 + (kindNo * 5 + skillSystemIndex);
        return MessageManager.GetCommonMsgBody(msgID);
    }

    private const int INVALID_MSG_TOP_EASYSKILL_NAME = 900;
    /// <summary>
    /// Rows are kinds 0 to 3 and columns are skill systems 0 to 4. Entries are offsets from 900.
    /// Column 3 is 903 in every row, and rows 0 and 3 share their first entry.
    /// </summary>
    private static readonly int[,] easySkillKindNameTable = new int[,]
    {
        {(INVALID_MSG_TOP_EASYSKILL_NAME+ 0), (INVALID_MSG_TOP_EASYSKILL_NAME+ 1), (INVALID_MSG_TOP_EASYSKILL_NAME+  2), (INVALID_MSG_TOP_EASYSKILL_NAME+  3), (INVALID_MSG_TOP_EASYSKILL_NAME+  4)},
        {(INVALID_MSG_TOP_EASYSKILL_NAME+ 5), (INVALID_MSG_TOP_EASYSKILL_NAME+ 6), (INVALID_MSG_TOP_EASYSKILL_NAME+  7), (INVALID_MSG_TOP_EASYSKILL_NAME+  3), (INVALID_MSG_TOP_EASYSKILL_NAME+  8)},
        {(INVALID_MSG_TOP_EASYSKILL_NAME+ 9), (INVALID_MSG_TOP_EASYSKILL_NAME+10), (INVALID_MSG_TOP_EASYSKILL_NAME+ 11), (INVALID_MSG_TOP_EASYSKILL_NAME+  3), (INVALID_MSG_TOP_EASYSKILL_NAME+ 12)},
        {(INVALID_MSG_TOP_EASYSKILL_NAME+ 0), (INVALID_MSG_TOP_EASYSKILL_NAME+13), (INVALID_MSG_TOP_EASYSKILL_NAME+ 11), (INVALID_MSG_TOP_EASYSKILL_NAME+  3), (INVALID_MSG_TOP_EASYSKILL_NAME+ 14)}
    };

    /// <summary>
    /// スキル小分け画面等でキャラからその技の発展系を取得する
    /// </summary>
    /// <param name="partyOrder"></param>
    /// <param name="skillSystemIndex"></param>
    /// <returns></returns>
    public static string GetEasySkillKindName(int partyOrder, int skillSystemIndex)
    {
        int unitNo = GUIUtility.GetUnitIDByOrder(partyOrder);

        int kindNo = 0;
        // Unlike GetSkillKindName, the unit ID is used directly as the row, and any other unit
        // falls back to row 0.
        switch (unitNo)
        {
            case 0:
                kindNo = 0;
                break;
            case 1:
                kindNo = 1;
                break;
            case 2:
                kindNo = 2;
                break;
            case 3:
                kindNo = 3;
                break;
        }
        // Example: unit 1 with skillSystemIndex 4 reads easySkillKindNameTable[1, 4] = 908, so the
        // ID is 62908. A skillSystemIndex outside 0 to 4 throws IndexOutOfRangeException.
        int msgID = 62000 + easySkillKindNameTable[kindNo, skillSystemIndex];
        return MessageManager.GetCommonMsgBody(msgID);
    }

    /// <summary>
    /// 魔法説明文章を
    /// </summary>
    /// <returns></returns>
    public static string GetSpellDescpriton(ACTION_LIST_E id)
    {
        return GetActionDescString(id);
    }

    /// <summary>
    /// 魔法の名称を取得
    /// </summary>
    /// <param name="actionId"></param>
    /// <returns></returns>
    public static string GetMagicName(ACTION_LIST_E actionId)
    {
        return GetActionName(actionId);
    }

    /// <summary>
    /// 技の名称を取得
    /// </summary>
    /// <param name="actionId"></param>
    /// <returns></returns>
    public static string GetAbilityName(ACTION_LIST_E actionId)
    {
        return GetActionName(actionId);
    }

    /// <summary>
    /// 技の説明文を取得
    /// </summary>
    /// <param name="actionId"></param>
    /// <returns></returns>
    public static string GetAbilityDescpritonString(ACTION_LIST_E actionId)
    {
        return GetActionDescString(actionId);
    }

    /// <summary>
    /// 技が使用できない理由を取得
    /// </summary>
    /// <param name="partyOrder"></param>
    /// <param name="actionId"></param>
    /// <returns></returns>
    public static string GetCantUseAbilityReasonString(int partyOrder, ACTION_LIST_E actionId)
    {
        const int CANTUSEREASON_MSG_BASE_ID = 60250;
        SKILL_INDEX_ID skillIndex = SkillUtility.GetSkillIndexForUseAbility(partyOrder, actionId);

        // -1 means no reason. SKILL_ID_NONE and any skill type not listed keep it and get an empty
        // string.
        int reasonSetIndex = -1;
        switch (skillIndex)
        {
            case SKILL_INDEX_ID.SKILL_ID_NONE:
                break;

            case SKILL_INDEX_ID.SKILL_ID_SWORD:
                reasonSetIndex = 0; //そう
                break;

            case SKILL_INDEX_ID.SKILL_ID_SPEAR:
                reasonSetIndex = 1; //やり
                break;

            case SKILL_INDEX_ID.SKILL_ID_THROW:
                reasonSetIndex = 2; //なげ
                break;

            case SKILL_INDEX_ID.SKILL_ID_FIGHT:
                reasonSetIndex = 3; //こん
                break;

            case SKILL_INDEX_ID.SKILL_ID_AXE:
                reasonSetIndex = 7; //おの
                break;

            case SKILL_INDEX_ID.SKILL_ID_KNOCK:
                reasonSetIndex = 9; //ぶっ
                break;
                
            case SKILL_INDEX_ID.SKILL_ID_SICKLE:
                reasonSetIndex = 8; //くさり
                break;
                
            case SKILL_INDEX_ID.SKILL_ID_SHORT_SWORD:
                reasonSetIndex = 4; //どう
                break;
                
            case SKILL_INDEX_ID.SKILL_ID_WHIP:
                reasonSetIndex = 5; //むち　鞭
                break;
                
            case SKILL_INDEX_ID.SKILL_ID_STICK:
                reasonSetIndex = 6; //ぼう
                break;
                
            case SKILL_INDEX_ID.SKILL_ID_BOW:
                reasonSetIndex = 10; //ゆみ
                break;
                
            default:
                break;
        }

        if( reasonSetIndex == -1 )
        {
            return string.Empty;
        }


        // Example: SKILL_ID_AXE sets index 7, giving message 60257. The indexes run 0 to 10 but do
        // not follow the case order.
        int reasonMsgType = CANTUSEREASON_MSG_BASE_ID + reasonSetIndex;
        return MessageManager.GetCommonMsgBody(reasonMsgType);
    }

    /// <summary>
    /// アクション名の名称を取得
    /// </summary>
    /// <param name="actionId"></param>
    /// <returns></returns>
    public static string GetActionName(ACTION_LIST_E actionId)
    {
        return action_name.GetActionNameEx(actionId);
    }

    /// <summary>
    /// スペル説明文を取得
    /// </summary>
    /// <param name="actionId"></param>
    /// <returns></returns>
    public static string GetActionDescString(ACTION_LIST_E actionId)
    {
        return MessageManager.GetActionDescMsg( actionId );
    }

    /// <summary>
    /// 戦術の説明文取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetBattleTacticsDescpriton(BattleTactics id)
    {
        // Tactics values count from 1: value 1 reads 61606 and value 3 reads 61608.
        return MessageManager.GetCommonMsgBody(61606 + ((int)(id) - 1));
    }

    /// <summary>
    /// 戦術のAITypeから、説明文を引く
    /// </summary>
    /// <param name="aiType"></param>
    /// <returns></returns>
    public static string GetBattleTacticsDescpriton(PLAYER_AI_TYPE aiType)
    {
        // The AI type is first converted with BattleUtility.ConvertTacticsType and then looked up
        // as above.
        return GetBattleTacticsDescpriton(BattleUtility.ConvertTacticsType(aiType));
    }

    /// <summary>
    /// 戦術名を取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetBattleTacticsString(BattleTactics id)
    {
        // Every call writes a debug log line before the lookup.
        UIDebug.Log("GetBattleTacticsString( " + id + " )");
        // Names use base 61601 with the same 1-based offset, so value 2 reads 61602.
        return MessageManager.GetCommonMsgBody(61601 + ((int)(id) - 1));
    }

    /// <summary>
    /// 戦術名を取得
    /// </summary>
    /// <param name="aiType"></param>
    /// <returns></returns>
    public static string GetBattleTacticsString(PLAYER_AI_TYPE aiType)
    {
        return GetBattleTacticsString(BattleUtility.ConvertTacticsType(aiType));
    }

    /// <summary>
    /// しぼうを取得
    /// </summary>
    /// <returns></returns>
    public static string GetDeadString()
    {
        return MessageManager.GetCommonMsgBody(60030);
    }

    /// <summary>
    /// まひを取得
    /// </summary>
    /// <returns></returns>
    public static string GetParalysisString()
    {
        return MessageManager.GetCommonMsgBody(60035);
    }

    /// <summary>
    /// ねむりを取得
    /// </summary>
    /// <returns></returns>
    public static string GetSleepString()
    {
        return MessageManager.GetCommonMsgBody(60036);
    }

    /// <summary>
    /// こんらんを取得
    /// </summary>
    /// <returns></returns>
    public static string GetConfuseString()
    {
        return MessageManager.GetCommonMsgBody(60034);
    }

    /// <summary>
    /// どくを取得
    /// </summary>
    /// <returns></returns>
    public static string GetPoisonString()
    {
        return MessageManager.GetCommonMsgBody(60032);
    }

    /// <summary>
    /// もうどくを取得
    /// </summary>
    /// <returns></returns>
    public static string GetPoisonHighString()
    {
        return MessageManager.GetCommonMsgBody(60033);
    }

    /// <summary>
    /// マヌーサを取得
    /// </summary>
    /// <returns></returns>
    public static string GetManusaString()
    {
        return MessageManager.GetCommonMsgBody(60037);
    }

    /// <summary>
    /// マホトーンを取得
    /// </summary>
    /// <returns></returns>
    public static string GetMahotonString()
    {
        return MessageManager.GetCommonMsgBody(60038);
    }

    /// <summary>
    /// ←のろわれそうびを取得
    /// </summary>
    /// <returns></returns>
    public static string GetCurseEquipString()
    {
        return MessageManager.GetCommonMsgBody(60031);
    }

	/// <summary>
	///  使用できないリスト項目説明を取得
	/// </summary>
	/// <returns></returns>
	public static string GetInvalidListItemString()
	{
		return MessageManager.GetCommonMsgBody(60160);
	}

    /// <summary>
    /// 時計文字列取得
    /// </summary>
    public static string GetHourMinString( ulong sec )
    {
        string wordClock = string.Empty;
        ulong setHour = 0;
        ulong setMin = 0;

        // 引数の秒数を時間と分に直す
        mloop_sub.convtime_hourmin(sec, out setHour, out setMin);

        // Hours are printed without padding and minutes are padded to two digits, so 3 hours 5
        // minutes reads 3:05 and 12 hours 40 minutes reads 12:40.
        wordClock = string.Format("{0}:{1:D2}", setHour, setMin);

        return wordClock;
    }
}
