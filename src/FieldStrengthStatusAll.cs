/*
 * Fills the party-wide status window from save data. Init runs SetAllStatus, which refreshes four
 * child panels: each current party member's panel is shown and filled with name, level, HP, MP,
 * attack, defence, face and five skill values, and the rest are hidden. SetPartyInfo then writes
 * play time, money, bank money, coins and medals, and the opening tween is played. ListIndex and
 * ChildIndex restart at 0 for each group because each group indexes a different list on
 * windowPrefabTag.
 */
using UnityEngine;

/// <summary>
/// 強さ確認 全員ステータス.
/// </summary>
[ExecuteInEditMode]
public class FieldStrengthStatusAll : GUIDelayWindow
{
	#region 変数・定数
	/// <summary>
	/// パーティ時間 HOUR.
	/// </summary>
    private const int TIME_RADIX = 60;
    /// <summary>
    /// Caps the displayed play time: anything over 999 hours shows as 999:59.
    /// </summary>
    private const int HOUR_MAX = 999;
    private const int MIN_MAX = 59;

    // 識別用の列挙.
    private enum ListIndex
    {
		None0Label,
		NoneLabel1,
        MoneyLabel,
        BankMoneyLabel,
        CoinLabel,
        MedalLabel,

        /// <summary>
        /// Set explicitly to 8, so textList entries 6 and 7 have no name here.
        /// </summary>
        TimeLabel = 8,

        // アニメーション関係.
        MoveTween = 0,
        GSOUnitSetTween,

        P1Pos = 0,
        P2Pos,
        P3Pos,
        P4Pos,

        P1Button = 0,
        P2Button,
        P3Button,
        P4Button,

        P1Child = 0,
        P2Child,
        P3Child,
        P4Child,

        StatusAllTweenSpecial = 0
    };

    private enum ChildIndex
    {
        HPMAX,
        ng_HP,
        LV,
        MPMAX,
        ng_MP,
        AttackP,
        DefenceP,
        Skill1P,
        Skill2P,
        Skill3P,
        Skill4P,
        Skill5P,
        Name,
        wordHP,
        wordLv,
        wordMP,
        wordAttack,
        wordDefence,
        Skill1Name,
        Skill2Name,
        Skill3Name,
        Skill4Name,
        Skill5Name,
        
        /// <summary>
        /// Indexes otherGameObjectList, not textList, so the bars restart at 0.
        /// </summary>
        HPBar = 0,
        MPBar,
    };

    private CUserData pUserMan;
    /// <summary>
    /// Four panel slots, refilled from prefabChildList on every SetAllStatus.
    /// </summary>
    private PrefabChildTag[] onePlayerStaus = new PrefabChildTag[4];
    #endregion

    #region 定数
    /// <summary>
    /// Indexed by playerID rather than party order, so the IDs used must fall in 0 to 3.
    /// </summary>
    private static readonly string[] FACE_SPRITE_NAME = new string[]
    {
        "_tabEightFace",
        "_tabYangusFace",
        "_tabJssicaFace",
        "_tabKukuluFace",
    };
    #endregion

    public override void Init()
    {
        // 全データの表示を行う.
		SetAllStatus();
    }

    public void SetAllStatus()
    {
        // 基本データの取得.
        pUserMan = dq_main.SaveData.UserData;

        // 各プレイヤーデータ更新.
        int playerNum = GUIUtility.GetCurrentPartyPlayerNum();
        for (int i = 0; i < 4; ++i)
        {
            onePlayerStaus[i] = windowPrefabTag.prefabChildList[i];

            // With three members, slots 0 to 2 are filled and slot 3 is hidden.
            if (i < playerNum)
            {
                SetActive(i, true);
                SetOnePlayerStatus(i);
            }
            else
            {
                SetActive(i, false);
            }
        }

        // パーティ情報更新.
        SetPartyInfo();

        eDQ_LANG_CODE lang = lang_func.GetLanguageCode();
        // Only LANG_USA and LANG_FRA find the GSOUnit_Set object by name and run its TweenPosition
        // immediately.
        if (lang == eDQ_LANG_CODE.LANG_USA || lang == eDQ_LANG_CODE.LANG_FRA)
        {
            GameObject objInfo = GameObject.Find("GSOUnit_Set");  //window
            Debug.Assert(objInfo != null);

            TweenPosition initialPos = objInfo.GetComponent<TweenPosition>();
            Debug.Assert(initialPos != null);

            initialPos.PlayImmediate(true);
        }

		// tweenを動かす.
		windowPrefabTag.tweenSpecialPlayList[(int)ListIndex.StatusAllTweenSpecial].PlayForward();
    }

    //--------------------------------------------------------------------
    // ステータス更新.
    //--------------------------------------------------------------------
    private void SetOnePlayerStatus(int index)
    {
        // プレイヤーと名前の取得.
        int playerID = GUIUtility.GetUnitIDByOrder(index);
       
        // tag取得.
        UILabel[] labels = onePlayerStaus[index].textList;

        // 位置更新.
        onePlayerStaus[index].transform.localPosition = windowPrefabTag.positionList[(int)ListIndex.P1Pos + index].localPosition;

        // 名前とLV.
        labels[(int)ChildIndex.Name].text = GUIUtility.GetNameByOrder(index);
        // Party order (index) picks the panel, position and skill names; playerID picks the
        // save-data values and the face sprite.
        labels[(int)ChildIndex.LV].text = pUserMan.GetLevel(playerID, 1).ToString();

        // HP.
        int hpNow = pUserMan.GetHp(playerID, GETUSER_PARAM.GETUSER_PARAM_NOW);
        int hpMax = pUserMan.GetHp(playerID, GETUSER_PARAM.GETUSER_PARAM_MAX);

        // A single label carries both values: tag 1 holds current HP and tag 2 holds max HP, and
        // tags 3 and 4 do the same for MP.
        SetTagValue(labels[(int)ChildIndex.HPMAX], 1, hpNow);
        SetTagValue(labels[(int)ChildIndex.HPMAX], 2, hpMax);

        // HPBar.
        float hpValue = (float)hpNow / (float)hpMax;
        UISlider slider = onePlayerStaus[index].otherGameObjectList[(int)ChildIndex.HPBar].GetComponent<UISlider>();
        slider.sliderValue = hpValue;
        

        // MP.
        int mpNow = pUserMan.GetMp(playerID, GETUSER_PARAM.GETUSER_PARAM_NOW);
        int mpMax = pUserMan.GetMp(playerID, GETUSER_PARAM.GETUSER_PARAM_MAX);

        SetTagValue(labels[(int)ChildIndex.MPMAX], 3, mpNow);
        SetTagValue(labels[(int)ChildIndex.MPMAX], 4, mpMax);

        // MPBar.
        float mpValue = (float)mpNow / (float)mpMax;
        slider = onePlayerStaus[index].otherGameObjectList[(int)ChildIndex.MPBar].GetComponent<UISlider>();
        slider.sliderValue = mpValue;

        // 攻撃力/防御力.
        labels[(int)ChildIndex.AttackP].text = pUserMan.GetCharaParamOne(playerID, 0, 1, -1).ToString();
        labels[(int)ChildIndex.DefenceP].text = pUserMan.GetCharaParamOne(playerID, 2, 1, -1).ToString();

        // スキル値.
        // "SKILL_POINT_SWORD"~"SKILL_POINT_ATTACK_MAGIC"
        GameObject obj = windowPrefabTag.setInvokeList[index].gameObject;
        UISprite sprite = obj.GetComponentInChildren<UISprite>();
        if(sprite != null)
        {
            sprite.spriteName = FACE_SPRITE_NAME[playerID];
        }

        // The five skill values are read at offsets 0 to 4 from SKILL_POINT_SWORD; the names come
        // from MsgUtility by party index.
        for (int i = 0; i < 5; i++)
        {
            // 隠しスキルの対応.
            labels[(int)ChildIndex.Skill1Name + i].text = MsgUtility.GetSkillKindName(index, i);
            labels[(int)ChildIndex.Skill1P + i].text = pUserMan.GetSkillParam(playerID, eDQ_SKILL_POINT.SKILL_POINT_SWORD + i).ToString();
        }
    }

    private void SetActive(int index, bool active)
    {
        windowPrefabTag.prefabChildList[index].gameObject.SetActive(active);
    }

    private void SetPartyInfo()
    {
        // 時間表記.
        ulong sec = dq_main.SaveData.PlayTimeSec + mloop.GetPlayTimeSec();
        ulong min = sec / (ulong)TIME_RADIX;

        ulong hour = min / (ulong)TIME_RADIX;
        min %= (ulong)TIME_RADIX;
        if (hour > HOUR_MAX)
        {
            hour = HOUR_MAX;
            min = MIN_MAX;
        }

        // Each label receives its value through its own tag number, 0 to 5.
        SetTagValue(windowPrefabTag.textList[(int)ListIndex.TimeLabel], 0, (int)hour);
        SetTagValue(windowPrefabTag.textList[(int)ListIndex.TimeLabel], 1, (int)min);

        // others.
        SetTagValue(windowPrefabTag.textList[(int)ListIndex.MoneyLabel], 2, pUserMan.Money);
        SetTagValue(windowPrefabTag.textList[(int)ListIndex.BankMoneyLabel], 3, pUserMan.BankMoney);
        SetTagValue(windowPrefabTag.textList[(int)ListIndex.CoinLabel], 4, dq_main.SaveData.CasinoData.Coin);
        SetTagValue(windowPrefabTag.textList[(int)ListIndex.MedalLabel], 5, dq_main.SaveData.GetSmallMedal());
    }
}
