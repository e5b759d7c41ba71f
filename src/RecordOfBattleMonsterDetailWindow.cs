/*
 * Drives the monster detail view of the battle record, where two physical pages on a circular
 * manager each have their own label set, normal and rare item panels, and rotate buttons.
 * SetDetailDispInfo writes one monster's data from the subdue monster list to the label set of the
 * page now shown: name, series, experience, money, kills, obtainable items, up to three
 * encountered habitats and knowledge text. ResetDetailDispInfo blanks those value labels again.
 * Button handlers and the page-change delegates only record a MonsterListPressBtnc value in
 * pressBtn for the caller to read, and page changes also close the open item description.
 * SetPageNum rebuilds the page counter and places a logical page on physical page curPage % 2.
 */
using UnityEngine;

using nsRecordOfBattle;

public class RecordOfBattleMonsterDetailWindow : RecordOfBattleListWindowBase
{
    /// <summary>
    /// Index into circularList of the manager that drives the two physical pages.
    /// </summary>
    public const int CIRCULAR_MANAGER_INDEX = 0;
    /// <summary>
    /// Offsets added to the common message base 61000 in SetDetailDispInfo. Habitat names start at
    /// 61770 plus the converted area index, and 61745 is shown once a third habitat is found.
    /// </summary>
    public const int MSG_ID_HABITAT_HEAD = 770;
    public const int MSG_ID_OTHER = 745;
    /// <summary>
    /// Several index groups share this enum and restart at 0, so values repeat. The label slots
    /// TITLE to MAIN_HABITAT index a label set's textList. The rotate-button values index
    /// setInvokeList. The child values match the prefabChildList slots used as label sets (1 and
    /// 2). The panel values give a panel's position within one physical page's pair in
    /// areaItemPanelList.
    /// </summary>
    public enum PrefabTagListIndex
    {
        TITLE = 0,
        SERIES,
        EX_KNOWLEDGE,
        EXP,
        MONEY,
        KILL,
        NORMAL_ITEM_NUM,
        RARE_ITEM_NUM,
        NORMAL_ITEM,
        RARE_ITEM,
        HABITAT1,
        HABITAT2,
        HABITAT3,
        SUBJUGATION1,
        SUBJUGATION2,
        SUBJUGATION3,
        SUBJUGATION4,
        MINI_TITLE,
        KNOWLEDGE,
        MAIN_HABITAT,
        NUM,

        // colider
        MONS_COLLIDER_01 = 0,
        COLI1_01,
        COLI2_01,
        MONS_COLLIDER_02,
        COLI1_02,
        COLI2_02,

        /// <summary>
        /// The rotate buttons of each page sit next to each other: 6 and 7 for the first page, 8
        /// and 9 for the second. Init's stride arithmetic depends on this layout.
        /// </summary>
        BTN_ROT_L01,
        BTN_ROT_R01,
        BTN_ROT_L02,
        BTN_ROT_R02,

        // child
        CHILD_BUTTONCHANGE = 0,
        CHILD_LABELSETHEAD = 1,
        CHILD_LABELSET01 = CHILD_LABELSETHEAD,
        CHILD_LABELSET02,
        
        // panel
        PANEL_NORMAL = 0,
        PANEL_RARE,
        PANEL_NUM_PER_PAGE,        
    }

    /// <summary>
    /// The two physical pages alternate in the circular view. NUM (2) is both the stride for the
    /// rotate buttons and the divisor that maps a logical page to a physical one.
    /// </summary>
    public enum DetailPhysicsPage
    {
        CURRENT = 0,
        NEXT,
        NUM,
    }

    /// <summary>
    /// Item slot 0 is the normal item and slot 1 the rare one. SetDetailDispInfo uses this state to
    /// pick which labels to fill and whether the item buttons stay enabled.
    /// </summary>
    public enum ItemGetState
    {
        Nothing = 0,
        Unknown,
        Normal,
        Rare,
        Complete,
        AutoNormal,
    }

    enum SpecialTweenIndex
    {
        MONSTER_DETAIL_PAGE_MOVE = 0,
    }

    private MonsterListPressBtnc pressBtn;

    /// <summary>
    /// Unlike the list windows, setting this only stores the value; the handlers below write the
    /// field directly.
    /// </summary>
    public MonsterListPressBtnc PressBtn
    {
        get{ return pressBtn; }
        set{ pressBtn = value; }
    }

    public RecordOfBattleMonsterDetailWindow() {}

    public override void Init()
    {
        base.Init();

        InitCircularManager(this.windowPrefabTag.circularList[CIRCULAR_MANAGER_INDEX]);

        // Configures the rotate buttons of both physical pages with index = first-page index + 2 ×
        // page, so page 0 uses 6 and 7 and page 1 uses 8 and 9. Buttons without a
        // UIButtonLongPress component are left as they are.
        for (int i = 0, end = (int)DetailPhysicsPage.NUM; i < end; i++)
        {
            const int stride = (int)DetailPhysicsPage.NUM;

            int rotLButtonIndex = (int)PrefabTagListIndex.BTN_ROT_L01 + stride * i;
            int rotRButtonIndex = (int)PrefabTagListIndex.BTN_ROT_R01 + stride * i;

            UIButtonLongPress rotRButton =
                windowPrefabTag.
                    setInvokeList[rotRButtonIndex].
                        GetComponent<UIButtonLongPress>();
            if (rotRButton != null)
            {
                // While held, the button repeats every 0.01 s, and a countUpSec of float.MaxValue
                // never ends the count. The strings name this class's rotate handlers, so they
                // must stay in step with those method names.
                rotRButton.intervalSec = 0.01f;
                rotRButton.countUpSec = float.MaxValue;
                rotRButton.countUpMono = this;
                rotRButton.countUpInvoke = "PressRotateRightBtn";
                rotRButton.countDelay = 0.0f;
            }
            
            UIButtonLongPress rotLButton =
                windowPrefabTag.
                    setInvokeList[rotLButtonIndex].
                        GetComponent<UIButtonLongPress>();
            if (rotLButton != null)
            {
                rotLButton.intervalSec = 0.01f;
                rotLButton.countUpSec = float.MaxValue;
                rotLButton.countUpMono = this;
                rotLButton.countUpInvoke = "PressRotateLeftBtn";
                rotLButton.countDelay = 0.0f;
            }
        }

        // Both page moves record the direction in pressBtn and then close any open item
        // description.
        circularManager.SetDelegateWhenMoveBack(new WhenChangePage(OnMoveBack));
        circularManager.SetDelegateWhenMoveForward(new WhenChangePage(OnMoveForward));

        // The normal panel of the first page is the starting target for descriptions;
        // ChangeNowItemDescriptionPanel swaps it later.
        this.areaItemPanel = windowPrefabTag.areaItemPanelList[(int)PrefabTagListIndex.PANEL_NORMAL];

        // Every panel closes the description on a double tap and plays the OK sound.
        foreach (UIAreaItemPanelRadioButton panel in windowPrefabTag.areaItemPanelList)
        {
            panel.soundOnTwiceTap = SystemSeCall.SystemSeId.SY_PS2_OK;
            panel.SetTwiceTapDelegate(new UIAreaItemPanelRadioButton.OnActiveDelegate(CloseItemDiscription));
        }
    }

    public void OnMoveBack(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
    {
        this.pressBtn = MonsterListPressBtnc.PageBack;
        OnChangePage(current, num, setPhysicalPageIndex, currentLogicalPageIndex);
    }

    public void OnMoveForward(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
    {
        this.pressBtn = MonsterListPressBtnc.PageForward;
        OnChangePage(current, num, setPhysicalPageIndex, currentLogicalPageIndex);
    }

    /// <summary>
    /// Changing pages in either direction ends by closing the item description.
    /// </summary>
    public void OnChangePage(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
    {
        CloseItemDiscription();
    }

    public void PressMotionBtn()
    {
        this.pressBtn = MonsterListPressBtnc.Motion;
    }

    public void PressNormalItemBtn()
    {
        ChangeNowItemDescriptionPanel(PrefabTagListIndex.PANEL_NORMAL);
        this.pressBtn = MonsterListPressBtnc.NormalItem;
    }

    public void PressRareItemBtn()
    {
        ChangeNowItemDescriptionPanel(PrefabTagListIndex.PANEL_RARE);
        this.pressBtn = MonsterListPressBtnc.RareItem;
    }

    /// <summary>
    /// A held rotate button calls these handlers repeatedly, and each call only rewrites pressBtn.
    /// </summary>
    public void PressRotateRightBtn()
    {
        this.pressBtn = MonsterListPressBtnc.RotateRight;
    }

    public void PressRotateLeftBtn()
    {
        this.pressBtn = MonsterListPressBtnc.RotateLeft;
    }

    /// <summary>
    /// OpenDetailPage and Open both play the page tween forward. Close also closes the item
    /// description after reversing the tween.
    /// </summary>
    public void OpenDetailPage()
    {
        int tweenListIndex = (int)SpecialTweenIndex.MONSTER_DETAIL_PAGE_MOVE;
        this.windowPrefabTag.tweenSpecialPlayList[tweenListIndex].PlayForward();
    }

    public void CloseDetailPage()
    {
        int tweenListIndex = (int)SpecialTweenIndex.MONSTER_DETAIL_PAGE_MOVE;
        this.windowPrefabTag.tweenSpecialPlayList[tweenListIndex].PlayReverse();
    }

    public override bool Open()
    {
        int tweenListIndex = (int)SpecialTweenIndex.MONSTER_DETAIL_PAGE_MOVE;
        this.windowPrefabTag.tweenSpecialPlayList[tweenListIndex].PlayForward();

        return true;
    }

    public override bool Close()
    {
        int tweenListIndex = (int)SpecialTweenIndex.MONSTER_DETAIL_PAGE_MOVE;
        this.windowPrefabTag.tweenSpecialPlayList[tweenListIndex].PlayReverse();

        CloseItemDiscription();

        return true;
    }

    /// <summary>
    /// Writes the description of item item_no into the first text label of the current panel's
    /// description tag. A zero result from IsEnableEquipItem selects the precious-item text; any
    /// other result selects the regular item text.
    /// </summary>
    public void SetItemDiscription(int item_no)
    {
        UILabel label = this.areaItemPanel.descriptionTag.textList[0];

        CMessage msg = DescriptionMsg.AddLabel(label);

        if ( itemdata.IsEnableEquipItem( (short)item_no ) == 0 )
        {
            DescriptionMsg.CollectItemListPrecious(msg, (short)item_no);
        }
        else
        {
            DescriptionMsg.CollectItemList(msg, (short)item_no);
        }
    }

    /// <summary>
    /// Each physical page owns two panels, so the offset is 2 × physical page. For example,
    /// choosing the rare panel on page 1 selects panel 3 and resets the touch state of panel 2.
    /// Indices past the end of areaItemPanelList are skipped, which leaves the current panel in
    /// place.
    /// </summary>
    private void ChangeNowItemDescriptionPanel(PrefabTagListIndex nextPanelIndex)
    {
        int offset = (int)PrefabTagListIndex.PANEL_NUM_PER_PAGE * circularManager.currentPhysicalPanelIndex;

        int beforPanelIndex = 0;

        if (nextPanelIndex == PrefabTagListIndex.PANEL_NORMAL)
        {
            beforPanelIndex = (int)PrefabTagListIndex.PANEL_RARE + offset;
        }
        else if (nextPanelIndex == PrefabTagListIndex.PANEL_RARE)
        {
            beforPanelIndex = (int)PrefabTagListIndex.PANEL_NORMAL + offset;
        }

        int panelIndex = (int)nextPanelIndex + offset;
        if (beforPanelIndex < this.windowPrefabTag.areaItemPanelList.Length)
        {
            this.windowPrefabTag.areaItemPanelList[beforPanelIndex].ResetNowTouchButtonFromOutside(true);
        }

        if (panelIndex < this.windowPrefabTag.areaItemPanelList.Length)
        {
            this.areaItemPanel = this.windowPrefabTag.areaItemPanelList[panelIndex];
        }
    }

    /// <summary>
    /// Does nothing while no panel is assigned; otherwise it hides the description window and
    /// clears the panel's touched button.
    /// </summary>
    private void CloseItemDiscription()
    {
        if (this.areaItemPanel != null)
        {
            this.areaItemPanel.MoveDescriptionWindow(false);
            this.areaItemPanel.ResetNowTouchButtonFromOutside(true);
        }
    }

    /// <summary>
    /// Reads the display-list entry at index. An item slot counts as obtained when both its item
    /// number and its obtained count are positive. Example: items {12, 0}, counts {0, 0} and 25
    /// kills give AutoNormal, because no slot is obtained and kills reach 20; with 5 kills the
    /// result would be Unknown.
    /// </summary>
    public ItemGetState GetItemGetState(int index)
    {
        mons_dic.CSudueMonsterList spmc = mons_dic.SudueMonsterList;
        mons_dic.SUBDUE_MONSTER_LIST dat = spmc.mpDispList[index];

        // If both item numbers are zero or negative, no item is listed, whatever the counts say.
        if (dat.item[0] <= 0 &&
            dat.item[1] <= 0)
        { return ItemGetState.Nothing; }

        bool ngt = (dat.get_inum[0] > 0) && (dat.item[0] > 0);
        bool rgt = (dat.get_inum[1] > 0) && (dat.item[1] > 0);
        
        if (ngt && rgt)
        {
            return ItemGetState.Complete;
        }
        if (rgt && !ngt)
        {
            return ItemGetState.Rare;
        }
        if (ngt && !rgt)
        {
            return ItemGetState.Normal;
        }
        
        if (dat.kill >= 20)
        {
            return ItemGetState.AutoNormal;
        }

        return ItemGetState.Unknown;
    }

    private void SetItemGetStateLabel(PrefabChildTag label_set, mons_dic.SUBDUE_MONSTER_LIST dat, int line, int itemNum, string name)
    {
        UILabel label;

        label = label_set.textList[(int)PrefabTagListIndex.NORMAL_ITEM + line];
        label.text = WindowUtility.ParseTag( name );

        if (itemNum > 0)
        {
            label = label_set.textList[(int)PrefabTagListIndex.NORMAL_ITEM_NUM + line];
            SetTagValue(label, line, itemNum, true);
        }
    } 

    /// <summary>
    /// Toggles the list items of every panel, together with the first UISprite found on the panel
    /// or its children.
    /// </summary>
    private void SetEnableItemGetStateButton(bool sw)
    {
        foreach (UIAreaItemPanelRadioButton panel in windowPrefabTag.areaItemPanelList)
        {
            panel.DisableListbaseItem(sw);

            UISprite spriteUp = panel.gameObject.GetComponentInChildren<UISprite>();
            if (spriteUp != null)
            {
                spriteUp.enabled = sw;
            }
        }
    }

    /// <summary>
    /// index points into the display list, as in GetItemGetState. Labels go to
    /// prefabChildList[physical page + 1], which is the label set of the page now shown.
    /// </summary>
    public void SetDetailDispInfo(int index)
    {
        const int commonMsgBase = 61000;

        int physicsPage = (int)this.circularManager.currentPhysicalPanelIndex + 1;
        PrefabChildTag child = windowPrefabTag.prefabChildList[physicsPage];

        UILabel label;

        mons_dic.CSudueMonsterList spmc = mons_dic.SudueMonsterList;
        mons_dic.SUBDUE_MONSTER_LIST dat = spmc.mpDispList[index];

        // モンスターの名前
        label = child.textList[(int)PrefabTagListIndex.TITLE];
        {
            // The number goes into tag slot 0 before the parsed name is set. For LANG_USA, the
            // name first passes through CapSyori.
            SetTagValue(label, 0, dat.id_seq, true);
            string text = WindowUtility.ParseTag(dat.mons_name);
            eDQ_LANG_CODE language = lang_func.GetLanguageCode();
            switch (language)
            {
                case eDQ_LANG_CODE.LANG_USA:
                    {
                        message.CapSyori(ref text);
                    }
                    break;
            }
            SetTagString(label, 0, text, true);
        }
        
        // モンスターの系統
        string seriesStr = MessageManager.GetCommonMsgBody(
                                   61820 + dat.inherited, true);
        label = child.textList[(int)PrefabTagListIndex.SERIES];
        SetTagString(label, 0, seriesStr, true);

        // 取得経験値
        label = child.textList[(int)PrefabTagListIndex.EXP];
        {
            SetTagValue(label, 0, dat.exp, true);
        }

        // 取得バーク
        label = child.textList[(int)PrefabTagListIndex.MONEY];
        {
            SetTagValue(label, 0, dat.money, true);
        }

        // 倒した数
        label = child.textList[(int)PrefabTagListIndex.KILL];
        {
            SetTagValue(label, 0, dat.kill, true);
        }

        // 取得できるアイテム
        string item_name = string.Empty;
        // Buttons are enabled first, and only Nothing and Unknown turn them off again, so the
        // state left by a previous monster does not carry over.
        SetEnableItemGetStateButton(true);
        switch (GetItemGetState(index))
        {
            case ItemGetState.Nothing:
                SetEnableItemGetStateButton(false);
                break;
                
            case ItemGetState.Unknown:
                SetEnableItemGetStateButton(false);
                item_name = MsgUtility.GetInvalidListItemString();
                SetItemGetStateLabel(child, dat, 0, -1, item_name);
                break;
                
            case ItemGetState.Normal:
            case ItemGetState.AutoNormal:
                item_name = MsgUtility.GetNameStringForItem(dat.item[0]);
                SetItemGetStateLabel(child, dat, 0, dat.get_inum[0], item_name);
                break;
                
            case ItemGetState.Rare:
                item_name = MsgUtility.GetNameStringForItem(dat.item[1]);
                SetItemGetStateLabel(child, dat, 0, dat.get_inum[1], item_name);
                break;
                
            case ItemGetState.Complete:
                for(int iat = 0; iat < 2; ++iat)
                {
                    item_name = MsgUtility.GetNameStringForItem(dat.item[iat]);
                    SetItemGetStateLabel(child, dat, iat, dat.get_inum[iat], item_name);
                }
                TweenRareItemLabel(true, circularManager.currentPhysicalPanelIndex);
                break;
                
            default:
                break;
        }
        
        // 生息地
        spmc.mAreaNum = (short)dq_battle_data.btlMonsterHabitat.GetHabitatByMonster(dat.unique_id, ref spmc.mArea, 32);
        int areaNum = 0;
        // Only areas already encountered in the save data count. The first two fill HABITAT1 and
        // HABITAT2 with message 61770 plus the converted area index; a converted index of 4, for
        // example, gives 61774. A third area sets HABITAT3 to 61745, and the loop stops once three
        // have been shown. Labels not reached keep their old text unless ResetDetailDispInfo
        // cleared them.
        for (int iat = 0; areaNum < 3 && iat < spmc.mAreaNum; ++iat)
        {
            if(dq_main.SaveData.CheckEncountArea(spmc.mArea[iat]) == false)
            {
                continue;
            }
            
            if(areaNum < 2)
            {
                UILabel labelTemp;
                int habitatIndex = (int)CtrlRecordOfBattleMonsterList.habitat_msg_ps2_to_touch_conv_tbl[(int)spmc.mArea[iat]];
                int messageID = commonMsgBase + MSG_ID_HABITAT_HEAD + habitatIndex;
                string messageBody = MessageManager.GetCommonMsgBody(messageID, true);

                labelTemp = child.textList[(int)PrefabTagListIndex.HABITAT1 + areaNum];
                labelTemp.text = messageBody;
            }
            else{
                int messageID = commonMsgBase + MSG_ID_OTHER;
                string messageBody = MessageManager.GetCommonMsgBody(messageID, true);

                label = child.textList[(int)PrefabTagListIndex.HABITAT3];
                label.text = messageBody;
            }

            areaNum++;
        }

        // モンスターの知見
        string knowledgeStr = string.Empty;
        // GetMessageTopPtr writes the knowledge text, read from the list's memo buffer, into
        // knowledgeStr through ref.
        mons_dic.GetMessageTopPtr(dat.unique_id, spmc.mMonsMemoText, spmc.mMonsMemoSize, ref knowledgeStr);
        label = child.textList[(int)PrefabTagListIndex.EX_KNOWLEDGE];
        {
            label.text = WindowUtility.ParseTag(knowledgeStr);
        }
    }

    /// <summary>
    /// Blanks the value labels of the current physical page and resets the rare-label tween on both
    /// pages. The series and mini-title labels are not touched here.
    /// </summary>
    public void ResetDetailDispInfo()
    {
        int physicsPage = (int)this.circularManager.currentPhysicalPanelIndex + 1;
        PrefabChildTag child = windowPrefabTag.prefabChildList[physicsPage];

        UILabel label;

        // モンスターの名前
        label = child.textList[(int)PrefabTagListIndex.TITLE];
        {
            label.text = string.Empty;
        }

        // 取得経験値
        label = child.textList[(int)PrefabTagListIndex.EXP];
        {
            label.text = string.Empty;
        }

        // 取得バーク
        label = child.textList[(int)PrefabTagListIndex.MONEY];
        {
            label.text = string.Empty;
        }

        // 倒した数
        label = child.textList[(int)PrefabTagListIndex.KILL];
        {
            label.text = string.Empty;
        }

        // ノーマルアイテム
        label = child.textList[(int)PrefabTagListIndex.NORMAL_ITEM];
        {
            label.text = string.Empty;
        }

        // ノーマルアイテムの個数
        label = child.textList[(int)PrefabTagListIndex.NORMAL_ITEM_NUM];
        {
            label.text = string.Empty;
        }

        // レアアイテム
        label = child.textList[(int)PrefabTagListIndex.RARE_ITEM];
        {
            label.text = string.Empty;
        }

        // レアアイテムの個数
        label = child.textList[(int)PrefabTagListIndex.RARE_ITEM_NUM];
        {
            label.text = string.Empty;
        }
        TweenRareItemLabel(false, circularManager.currentPhysicalPanelIndex);
        
        // 生息地1
        label = child.textList[(int)PrefabTagListIndex.HABITAT1];
        {
            label.text = string.Empty;
        }
        
        // 生息地2
        label = child.textList[(int)PrefabTagListIndex.HABITAT2];
        {
            label.text = string.Empty;
        }
        
        // 生息地3
        label = child.textList[(int)PrefabTagListIndex.HABITAT3];
        {
            label.text = string.Empty;
        }

        // モンスターの知見
        label = child.textList[(int)PrefabTagListIndex.EX_KNOWLEDGE];
        {
            label.text = string.Empty;
        }
    }

    /// <summary>
    /// Rebuilds the page counter for pageNum logical pages and shows logical page curPage on
    /// physical page curPage % 2; for example, curPage 5 of 8 lands on physical page 1.
    /// </summary>
    public void SetPageNum(int curPage, int pageNum)
    {
        this.circularManager.SetLogicalPageNum(pageNum);
        this.circularManager.ResetPageManager(true, true);
        
        this.circularManager.InitPageNum(
            null,
            PageCounter.PageNumberDisp.Text,
            null,
            null);
        
        this.circularManager.SetPageNum();
        
        this.circularManager.RestartInitialPanel(
            this.circularManager.GetCircularPage(curPage %  (int)DetailPhysicsPage.NUM),
            curPage);
    }

    /// <summary>
    /// page is a physical page index, shifted by one to reach its label set. Enabling plays only
    /// that page's tween; disabling resets the tweens of both label sets 1 and 2, whatever page is
    /// passed.
    /// </summary>
    private void TweenRareItemLabel(bool enb, int page)
    {
        int physicsPage = page + 1;

        if (enb)
        {
            this.windowPrefabTag.prefabChildList[physicsPage].tweenList[0].Play(true);
        }
        else
        {
            this.windowPrefabTag.prefabChildList[1].tweenList[0].Reset();
            this.windowPrefabTag.prefabChildList[2].tweenList[0].Reset();
        }
    }

    /// <summary>
    /// Writes common message msgId to the mini-title label of the current physical page and keeps
    /// the ID on the label.
    /// </summary>
    public void SetSubTitleLabel(int msgId)
    {
        int physicsPage = (int)this.circularManager.currentPhysicalPanelIndex + 1;

        PrefabChildTag child = windowPrefabTag.prefabChildList[physicsPage];

        // サブタイトルを設定する。
        string subTitleString = MessageManager.GetCommonMsgBody(
            msgId, true
        );

        UILabel label = child.textList[(int)PrefabTagListIndex.MINI_TITLE];
        label.text = subTitleString;
        label.messageId = msgId;
    }
}
