/*
 * Shows the lineage page of the battle record as a fixed list of fourteen entries on one circular
 * list, and slides it in and out with a special tween. Init wires up the item panels and loads a
 * saved cursor record. SetLineageList must run after Init: it builds the page data, checks or
 * corrects that cursor, and then restores the panel and page from it. Button presses are stored
 * through PressBtn, whose setter also either resets the shared state flow's button or turns off
 * this window's colliders. GetSelectIndex turns the current panel and button into a flat entry
 * index.
 */
using UnityEngine;
using System;

using nsRecordOfBattle;

public class RecordOfBattleLineageListWindow : RecordOfBattleListWindowBase
{
    /// <summary>
    /// Number of entries on each page. SetLineageList fills exactly this many entries, and
    /// GetSelectIndex uses it as the page stride.
    /// </summary>
    public const int ITEM_NUM_PER_PAGE = 14;

    const string subTitlePath = "Clip/MiniTitle/Label_MiniTitle";

    /// <summary>
    /// Cursor record loaded in Init and handed to SetCursorRecordData at the start of each
    /// SetLineageList call.
    /// </summary>
    private CursorRecordData recordLastCursor;
    private MonsterListPressBtnc pressBtn;

    private GameObject subTitle;

    private enum SpecialTweenIndex
    {
        LINEAGE_LIST_MOVE = 0,
    }

    public RecordOfBattleLineageListWindow() {}

    public override void Init()
    {
        base.Init();

        InitGameObjectReference();

        InitItemList(
            this.windowPrefabTag.circularList[0],
            new UIAreaItemPanelRadioButton[] {
                this.windowPrefabTag.areaItemPanelList[0],
                this.windowPrefabTag.areaItemPanelList[1],
                this.windowPrefabTag.areaItemPanelList[2],
            });

        ChangeCurrentUIAreaItemPanel(this.windowPrefabTag.areaItemPanelList[0], 0);

        InitCusrorRecord();

        recordLastCursor = new CursorRecordData();

        // The cursor record kept in the field menu buffer under script ID 45 replaces the fresh
        // object, and its id and type are zeroed before SetLineageList passes it on.
        FieldMenuCursorRecordBuffer recordBuf = FieldMenuCursorRecordBuffer.Get();
        int scriptID = 45;
        recordLastCursor = recordBuf.GetCursorRecordData(scriptID);
        recordLastCursor.id = 0;
        recordLastCursor.type = 0;

        this.PressBtn = MonsterListPressBtnc.None;
    }

    public void InitGameObjectReference()
    {
        // Finds the sub-title label under the window prefab. SetSubTitleLabel reads it, so this
        // lookup has to happen first, which is why Init calls it.
        Transform rootTrans = this.windowPrefabTag.gameObject.transform;

        RecordOfBattleUI.FindObject(ref this.subTitle, rootTrans, subTitlePath);
    }

    public void SetLineageList()
    {
        SetCursorRecordData(recordLastCursor);

        SettingItemPanelDefault();

        // Each entry carries only its position, item_no 0 to 13. The page helper copies the
        // entries into listPageData through GetBagItemData.
        RecordOfBattleLineageListData[] dataArray = new RecordOfBattleLineageListData[ITEM_NUM_PER_PAGE];
        for (int i = 0; i < ITEM_NUM_PER_PAGE; i++)
        {
            dataArray[i] = new RecordOfBattleLineageListData();
            dataArray[i].item_no = i;
        }

        this.listPageData = ListPageData.Create(1, ITEM_NUM_PER_PAGE,
            RecordOfBattleLineageListData.Create);

        RecordOfBattleGetSetLineageListPage sortClass = new RecordOfBattleGetSetLineageListPage();
        sortClass.SetItemData(dataArray);
        sortClass.SetListPageData(
            this.listPageData,
            sortClass.GetBagItemData,
            ITEM_NUM_PER_PAGE);

        // Page counts and numbering are set up from the freshly built page data before any cursor
        // is restored.
        this.circularManager.SetLogicalPageNum(listPageData.totalPageNum);
        this.circularManager.ResetPageManager(true, true);

        this.circularManager.InitPageNum(
            null,
            PageCounter.PageNumberDisp.Text,
            null,
            null);

        RecordOfBattleGetSetLineageListPage getSetListPage = new RecordOfBattleGetSetLineageListPage();
        CursorRecordData cursorRecord = GetLastCursorRecordData();

        // An unset record gets a starting position chosen by the helper. A set record is checked,
        // and a nonzero result code is passed to CorrectCursorPosition; if correction fails, the
        // record is reset. Either way the record holds a usable position before the panel and page
        // are restored from it.
        if (cursorRecord.IsSet() == false)
        {
            getSetListPage.DecideInitialCursorPosition(
                listPageData,
                cursorRecord);
            cursorRecord.Dump();
        }
        else
        {
            int ret = getSetListPage.CheckCursorPosition(listPageData, cursorRecord);
            if (ret != 0)
            {
                UIDebug.Log("CusorData is invald.");
                cursorRecord.Dump();
                bool isCorrected = getSetListPage.CorrectCursorPosition(ret, listPageData, cursorRecord);
                if (isCorrected == false)
                {
                    cursorRecord.Reset();
                }
                cursorRecord.Dump();
            }
        }

        // The panel is filled for the cursor's page, then the cursor, the page counter and the
        // circular page are restored, so GetPage and GetCursor must be final by this point.
        this.itemListItem.SetUIAreaItemPanel(this.windowPrefabTag.areaItemPanelList[0],0);

        getSetListPage.SetUIAreaItemPanelFromListPageData(
            this.itemListItem.areaItemPanel,
            listPageData,
            cursorRecord.GetPage(),
            null);

        RestoreCursor(cursorRecord.GetCursor());
        
        this.circularManager.SetPageNum();

        this.circularManager.RestartInitialPanel(
            this.circularManager.GetCircularPage(0),
            cursorRecord.GetPage());

        WindowUtility.ClearColliderListInfo();
    }

    public override bool Open()
    {
        // Open and Close only start the slide tween, forward or in reverse, and return true at
        // once without waiting for it; both also clear PressBtn.
        int tweenListIndex = (int)SpecialTweenIndex.LINEAGE_LIST_MOVE;
        this.windowPrefabTag.tweenSpecialPlayList[tweenListIndex].PlayForward();

        this.PressBtn = MonsterListPressBtnc.None;

        return true;
    }

    public override bool Close()
    {
        int tweenListIndex = (int)SpecialTweenIndex.LINEAGE_LIST_MOVE;
        this.windowPrefabTag.tweenSpecialPlayList[tweenListIndex].PlayReverse();

        this.PressBtn = MonsterListPressBtnc.None;

        return true;
    }

    public MonsterListPressBtnc PressBtn
    {
        get { return pressBtn; }
        // None and Select release input: the shared state flow's button is cleared and colliders
        // are reverted. Any other value turns off this window's colliders until PressBtn is set
        // back to None or Select.
        set
        {
            if (value == MonsterListPressBtnc.None ||
                value == MonsterListPressBtnc.Select)
            {
                StateFlowBaseTemplate<FieldRecordOfBattle,FieldRecordOfBattleStatus>.Get().PressBtn =
                    PressCommonButton.None;

                WindowUtility.RevertObjectCollider();
            }
            else
            {
                WindowUtility.EnableObjectCollider(this.gameObject, false);
            }

            pressBtn = value;
        }
    }

    public void PressDispBtn()
    {
        this.PressBtn = MonsterListPressBtnc.Disp;
    }

    /// <summary>
    /// Flat index = panel index × 14 + selected button; for example, panel 2, button 3 gives 31. On
    /// panel 0 with no button selected (-1), the sum is -1 and 0 is returned instead.
    /// </summary>
    public int GetSelectIndex()
    {
        Int32 currentPanelIndex = this.circularManager.currentPanelIndex;
        Int32 selectBtnIndex = this.areaItemPanel.selectBtnIndex;

        int index = currentPanelIndex * ITEM_NUM_PER_PAGE + selectBtnIndex;
        
        if (index == -1) { return 0; }
        
        return index;
    }

    protected override void ActiveItemItem()
    {
        this.PressBtn = MonsterListPressBtnc.Select;
        base.ActiveItemItem();
    }

    /// <summary>
    /// A double tap on an item does the same as pressing the display button.
    /// </summary>
    protected override void TwiceTapItem()
    {
        this.PressDispBtn();
    }

    /// <summary>
    /// Shows common message 61739 in the sub-title and also stores that ID on the label.
    /// </summary>
    public void SetSubTitleLabel()
    {
        int msgID = 61739;

        string str = MessageManager.GetCommonMsgBody(msgID, true);

        UILabel label = subTitle.GetComponent<UILabel>();
        label.text = str;
        label.messageId = msgID;
    }
    /// <summary>
    /// References are cleared and the base disposal runs only when memory-leak measuring is on;
    /// otherwise the method returns at once.
    /// </summary>
    public override void Dispose()
    {
        if (UIDebug.IsMeasuresMemoryLeak == false)
        {
            return;
        }

        this.subTitle = null;
        this.recordLastCursor = null;

        base.Dispose();
    }
}
