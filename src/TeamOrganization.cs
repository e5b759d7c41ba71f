/*
 * Runs the monster team organization menu as a state machine over a top window, a team details
 * window and a monster list window. StartMenu creates the shared TeamInfomation, and Begin loads
 * the windows. UpdateStatus then waits in Init until all three windows are loaded and in Begin
 * until all three are created, and hands each the TeamInfomation. The Top, Detail, Organize and
 * FareWell statuses set up their screen once and move to WaitCommand, while _currentScreen keeps
 * the showing screen for UpdateScreen, BackButton and background syncing. Closing passes through
 * End, Finish and Exit.
 */
using UnityEngine;

public class TeamOrganization : StateFieldFlowBase<TeamOrganization, TeamOrganizationStatus>
{
    /// <summary>
    /// BG外のサイズ
    /// </summary>
    private const int TEAM_ORGANIZATION_BG_OUTER_SIZE = 256;

    public TeamOrganize_TopWindow _topWindow;

    public TeamDetailsWindow _detailsWindow;

    public TeamMonsterWindow _monsterWindow;

    /// <summary>
    /// 現在のスクリーン
    /// </summary>
    private TeamOrganizationStatus _currentScreen;

    /// <summary>
    /// チーム編成情報
    /// </summary>
    private TeamInfomation _teamInfo;

    void Awake()
    {
        base.InitInstance(this);
    }

    #region ### TeamOrganization ###
    /// <summary>
    /// 開始メソッド
    /// </summary>
    public override void StartMenu()
    {
        // A new TeamInfomation is created each time the menu opens. Its sort order file is read
        // here, before the windows receive it in the Begin status and load monster lists from it.
        _teamInfo = new TeamInfomation();
        _teamInfo.LoadStockSortOrder();
        // Registers the back, close and bring-back callbacks with the field menu under this type's
        // full name.
        FieldGUIManager.GUIMenu.SetStateFlow(
            this.GetType().FullName, this,
            new BackMethod(BackButton), new CloseMethod(CloseButton), new BringBackMethod(BringInBack));
        StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.MoveWindow(false);
        Begin();
    }

    /// <summary>
    /// フロー用メソッド
    /// </summary>
    public override void Begin()
    {
        base.Begin();
        LockInputFieldFlow();
        _topWindow.Load();
        _detailsWindow.Load();
        // For these two language codes the monster window switches prefab before Load, so the
        // replacement is the one that gets loaded.
        switch (lang_func.GetLanguageCode())
        {
        case eDQ_LANG_CODE.LANG_KAN:
        case eDQ_LANG_CODE.LANG_HAN:
            _monsterWindow.windowPrefabFilename = "BattleCommon/TeamMonster_china";
            _monsterWindow.UpdateRealWindowPrefabFilename();
            break;
        }
        _monsterWindow.Load();
        // Restarts the state machine at Init, where UpdateStatus waits for the loads started
        // above.
        base.oldStatus = TeamOrganizationStatus.Idling;
        base.currentStatus = TeamOrganizationStatus.Init;
        base.updateStatus = true;
        FieldGUIMenu.IsEndMenu = false;
        EnableUIPanel(true);
    }

    /// <summary>
    /// フロー用メソッド
    /// </summary>
    public override void End()
    {
        base.End();
        // Dropped so that a later StartMenu builds a new one.
        _teamInfo = null;
    }

    protected override void OnDestroyInner()
    {
        // References are cleared only when the memory leak measure flag is on; otherwise the base
        // cleanup is not called either.
        if (UIDebug.IsMeasuresMemoryLeak)
        {
            base.OnDestroyInner();
            _teamInfo = null;
            _topWindow = null;
            _detailsWindow = null;
            _monsterWindow = null;
        }
    }

    /// <summary>
    /// ステートの終了処理
    /// </summary>
    protected override void Quit()
    {
        // The monster window was parented under the details window's transform in the Begin
        // status, so that is undone before the windows are destroyed.
        _monsterWindow.RevertTransFormParent();
        _topWindow.DestroyWindow(0f);
        _monsterWindow.DestroyWindow(0f);
        _detailsWindow.DestroyWindow(0f);
    }

    /// <summary>
    /// すべてのウィンドウを非表示にします
    /// </summary>
    private void HideAllWindows()
    {
        _topWindow.MoveWindow(false);
        _monsterWindow.MoveWindow(false);
        // Syncs the background to the current screen's window so it follows that window while it
        // moves out.
        _detailsWindow.HideShowingAll();
        BGSyncSetting();
        StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().EnableCommonTitleBar(false);
        StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().SetOutCloseOutBackClose();
    }

    private void Exit(bool isClose)
    {
        // Both paths mark the menu ended and disable the UI panel; isClose chooses between closing
        // the whole menu and returning to the previous flow with the character tab shown again.
        FieldGUIMenu.IsEndMenu = true;
        EnableUIPanel(false);
        if (isClose)
        {
            base.CloseButton();
            FieldGUIManager.GUIMenu.EventCloseDelegate();
        }
        else
        {
            StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.MoveWindow(true);
            FieldGUIManager.GUIMenu.BackStateFlow();
        }
        BackGroundUI.DispEnd();
    }
    #endregion

    #region ### StateEvent ###
    /// <summary>
    /// BGを対象のトランスフォームと同期させるモードをセットする。
    /// </summary>
    private void BGSyncSetting()
    {
        // Top and FareWell follow their window's root transform, and Detail and Organize share the
        // details window's transform; any other screen keeps the previous target.
        switch (_currentScreen)
        {
        case TeamOrganizationStatus.Top:
            BackGroundUI.BackGroundUITransformSync = _topWindow.windowPrefabTag.gameObject.transform;
            break;
        case TeamOrganizationStatus.Detail:
        case TeamOrganizationStatus.Organize:
            BackGroundUI.BackGroundUITransformSync = _detailsWindow.GetBGSyncTransform();
            break;
        case TeamOrganizationStatus.FareWell:
            BackGroundUI.BackGroundUITransformSync = _monsterWindow.windowPrefabTag.gameObject.transform;
            break;
        default:
            break;
        }
        // BGSyncRelease clears this flag for screens whose background no longer follows a window.
        BackGroundUI.MoveSyncFlg = true;
        BackGroundUI.MoveSync();
    }

    /// <summary>
    /// BGの同期を終了する
    /// </summary>
    private void BGSyncRelease()
    {
        BackGroundUI.MoveSyncFlg = false;
    }

    /// <summary>
    /// スクリーンの挙動を制御する（戻る）
    /// </summary>
    public override void BackButton()
    {
        // Back steps one screen outward and leaves the menu from Top. From Organize or FareWell,
        // an open sort window is closed first, and only otherwise does the screen change.
        switch (_currentScreen)
        {
        case TeamOrganizationStatus.Top:
            Exit(false);
            break;
        case TeamOrganizationStatus.Detail:
            _detailsWindow.HideDetailScreen();
            SetNextScreen(TeamOrganizationStatus.Top);
            break;
        case TeamOrganizationStatus.Organize:
            if (_monsterWindow._isShowSortWindow)
            {
                _monsterWindow.ShowSortWindow(false);
            }
            else
            {
                _detailsWindow.HideOrganizeScreen();
                SetNextScreen(TeamOrganizationStatus.Detail);
            }
            break;
        case TeamOrganizationStatus.FareWell:
            if (_monsterWindow._isShowSortWindow)
            {
                _monsterWindow.ShowSortWindow(false);
            }
            else
            {
                _monsterWindow.MoveWindow(false);
                SetNextScreen(TeamOrganizationStatus.Top);
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 閉じるボタンの挙動を制御する
    /// </summary>
    public override void CloseButton()
    {
        // This only requests End; UpdateStatus then hides all windows, waits in Finish for their
        // movement, and leaves in Exit.
        base.SetNextStatus(TeamOrganizationStatus.End);
    }
    #endregion

    #region ### StateUpdate ###
    /// <summary>
    /// ステートマシン内の処理
    /// </summary>
    protected override void UpdateStatus()
    {
        switch (currentStatus)
        {
        case TeamOrganizationStatus.Idling:
            break;
        case TeamOrganizationStatus.Init:
            // Returns before ChangeNextStatus, so Init is retried each update until all three
            // windows have loaded.
            if (!_topWindow.IsLoaded ||
                !_detailsWindow.IsLoaded ||
                !_monsterWindow.IsLoaded)
            {
                return;
            }
            // Creation is started only for windows not yet created.
            if (!_topWindow.IsCreateWindow)
            {
                _topWindow.CreateStart();
            }
            if (!_detailsWindow.IsCreateWindow)
            {
                _detailsWindow.CreateStart();
            }
            if (!_monsterWindow.IsCreateWindow)
            {
                _monsterWindow.CreateStart();
            }
            SetNextStatus(TeamOrganizationStatus.Begin);
            break;
        case TeamOrganizationStatus.Begin:
            if (_topWindow.IsCreateWindow &&
                _detailsWindow.IsCreateWindow &&
                _monsterWindow.IsCreateWindow)
            {
                // All three windows get the same TeamInfomation before BeginSetting runs on them.
                _topWindow.SetTeamInfomation(_teamInfo);
                _detailsWindow.SetTeamInfomation(_teamInfo);
                _monsterWindow.SetTeamInfomation(_teamInfo);
                _topWindow.BeginSetting();
                _detailsWindow.BeginSetting();
                _monsterWindow.BeginSetting();
                StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().SetCommonTitleBarText(61024);
                // Parents the monster list under the details window; Quit reverts this.
                _monsterWindow.SetTransFormParent(_detailsWindow.GetTeamMonsterTransForm());
                UIAtlas atlas = _detailsWindow.GetBGAtlas();
                // The background outer rect is a 256 by 256 square taken from
                // TEAM_ORGANIZATION_BG_OUTER_SIZE.
                Rect bgOuterRect = new Rect(0, 0, TEAM_ORGANIZATION_BG_OUTER_SIZE, TEAM_ORGANIZATION_BG_OUTER_SIZE);
                BackGroundUI.Instance.SetAtlasInfo(atlas, ref bgOuterRect);
                BackGroundUI.DispStart(false, "NGUI/Texture/BackGround/outside_screen");
                // The input locked in Begin is released only once the windows are set up.
                UnlockInputFieldFlow();
                // SetNextScreen sets _currentScreen to Top first, so the following BGSyncSetting
                // syncs the background to the top window.
                SetNextScreen(TeamOrganizationStatus.Top);
                BGSyncSetting();
            }
            break;
        case TeamOrganizationStatus.WaitCommand:
            // Per-screen polling runs only while waiting for input; screen setup happens in the
            // screen statuses.
            UpdateScreen();
            break;
        case TeamOrganizationStatus.End:
            HideAllWindows();
            SetNextStatus(TeamOrganizationStatus.Finish);
            break;
        case TeamOrganizationStatus.Finish:
            // Returns until all three windows stop moving, so Exit waits for the hide movement
            // started in End.
            if (_topWindow.IsMove ||
                _monsterWindow.IsMove ||
                _detailsWindow.IsMove)
            {
                return;
            }
            SetNextStatus(TeamOrganizationStatus.Exit);
            break;
        case TeamOrganizationStatus.Exit:
            Exit(true);
            // isRunFinishDelegate makes the finish callback run at most once, even if the Exit
            // status is processed again.
            if (!isRunFinishDelegate)
            {
                if (finishDelegate != null)
                {
                    finishDelegate();
                }
                isRunFinishDelegate = true;
            }
            break;
        #region ### 初期画面 ###
        case TeamOrganizationStatus.Top:
            StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().EnableCommonTitleBar(true);
            // Top's two buttons lead to the Detail and FareWell screens through PressTeamOrganize
            // and PressFareWell.
            _topWindow.SetTopButtonDelegate(PressTeamOrganize);
            _topWindow.SetBottomButtonDelegate(PressFareWell);
            _topWindow.SetTopLabel();
            _topWindow.MoveWindow(true);
            SetNextStatus(TeamOrganizationStatus.WaitCommand);
            break;
        #endregion
        #region ### 編成詳細画面 ###
        case TeamOrganizationStatus.Detail:
            // On the Detail screen the background stops following a window.
            BGSyncRelease();
            _detailsWindow.SetTeamEditStartButtonDelegate(PressTeamEditStart);
            // Page changing between teams is enabled only when two teams are available.
            _detailsWindow.SetEnablePageChange(user_monsteam.get_now_enable_teamnum() == 2);
            _detailsWindow.ShowDetailScreen();
            SetNextStatus(TeamOrganizationStatus.WaitCommand);
            break;
        #endregion
        #region ### 編成詳細画面 ###
        case TeamOrganizationStatus.Organize:
            _monsterWindow.isOrganizeWindow = true;
            // The list edits whichever team the details window is showing.
            _monsterWindow.teamId = _detailsWindow.teamId;
            _detailsWindow.SetTeamMemberButtonDelegate(PressTeamMemberButton);
            _detailsWindow.SetTeamEditEndButtonDelegate(PressTeamEditEnd);
            _monsterWindow.SetStockMonsterListDelegate(PressStockMonsterListOrganize);
            _monsterWindow.SetListNameIsStock();
            _monsterWindow.UpdateStockMonsterList(false, false, true);

            // The details window's object becomes the monster window's hide collider object;
            // FareWell sets this back to null.
            _monsterWindow.hideColliderObject = _detailsWindow.windowPrefabTag.gameObject;
            _detailsWindow.ShowOrganizeScreen();
            SetNextStatus(TeamOrganizationStatus.WaitCommand);
            break;
        #endregion
        #region ### お別れ画面 ###
        case TeamOrganizationStatus.FareWell:
            _monsterWindow.isOrganizeWindow = false;
            _monsterWindow.SetStockMonsterListDelegate(PressStockMonsterListFareWell);
            _monsterWindow.SetListNameIsAllMonster();
            _monsterWindow.UpdateStockMonsterList(true, false, true);
            _monsterWindow.hideColliderObject = null;
            // Buttons start disabled, and UpdateScreen re-enables them once no message window is
            // open, so the intro message must be closed before a monster can be picked.
            _monsterWindow.SetCanSelectButtonAll(false);
            _monsterWindow.MoveWindow(true);
            // The intro message appears only when the list has monsters. While it is open the
            // background fade and character tab mode are changed, and its close callback switches
            // both back.
            if (!_monsterWindow.IsNoExistMonster)
            {
                MessageWindowUtility.Open(MessageManager.GetCommonMsgBody(64140, true), MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, true);
                MessageWindowUtility.FadeBg(false, null);
                StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().SetOutCloseOutBackClose();
                MessageWindowUtility.SetCloseDelegate(() =>
                {
                    MessageWindowUtility.FadeBg(true, null);
                    StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().SetOutCloseInBackClose();
                });
            }
            BGSyncRelease();
            SetNextStatus(TeamOrganizationStatus.WaitCommand);
            break;
        #endregion
        }

        // Applies the status requested with SetNextStatus during this update; the early returns
        // above skip it.
        ChangeNextStatus();
    }

    /// <summary>
    /// 画面ごとに更新処理を行います
    /// </summary>
    private void UpdateScreen()
    {
        switch (_currentScreen)
        {
        #region ### 初期画面 ###
        case TeamOrganizationStatus.Top:
            // 押下は、StateEventよりデリゲートで
            break;
        #endregion
        #region ### 編成詳細画面 ###
        case TeamOrganizationStatus.Detail:
            break;
        #endregion
        #region ### 編成画面 ###
        case TeamOrganizationStatus.Organize:
            // Monster buttons stay enabled only while fewer than three members are selected; e.g.
            // with 3 selected they are disabled.
            _monsterWindow.SetEnableMonsterButton(_detailsWindow.SelectMemberNum < 3, true);
            break;
        #endregion
        #region ### 別れ画面 ###
        case TeamOrganizationStatus.FareWell:
            // Polled every update, so the buttons unlock as soon as the intro or confirmation
            // message closes.
            if (MessageWindowManager.IsOpened() == false)
            {
                _monsterWindow.SetEnableMonsterButton(true, false);
            }
            break;
        #endregion
        default:
            break;
        }
    }
    #endregion

    #region ### StateDelegate ###
    private void PressTeamMemberButton(int monsterId)
    {
        // Pressing a team member clears that monster's check mark in the list.
        _monsterWindow.SetCheckMark(monsterId, false, false);
    }

    private void PressStockMonsterListOrganize(int monsterId, int index)
    {
        UIDebug.Log("へんせいするモンスターID = " + monsterId.ToString());
        // The check mark follows the returned value, and the list stays selectable if that value
        // is true or fewer than three members are selected.
        bool result = _detailsWindow.PressStockMonsterList(monsterId);
        _monsterWindow.SetCanSelectButtonAll(result || _detailsWindow.SelectMemberNum < 3);
        _monsterWindow.SetCheckMark(monsterId, result, true);
    }

    private void PressStockMonsterListFareWell(int monsterId, int index)
    {
        // A separate TeamInfomation is used only for the name lookup and the save data removal,
        // and the close lambda captures it until the dialog closes.
        TeamInfomation infomation = new TeamInfomation();
        MessageWindowUtility.SetTagString(0, infomation.GetStockMonsterName(monsterId));
        MessageWindowUtility.Open(MessageManager.GetCommonMsgBody(64142, true), MessageWindow.Style.MessageWithSelect2, MessageWindow.Position.Upper, false, true);
        MessageWindowUtility.FadeBg(false, null);
        StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().SetOutCloseOutBackClose();
        MessageWindowUtility.SetCloseDelegate(
            () =>
            {
                MessageWindowUtility.FadeBg(true, null);
                StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().SetOutCloseInBackClose();
                // Only a Yes answer removes the monster from the save data and refreshes the list;
                // the background fade and character tab mode are restored either way.
                if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
                {
                    UIDebug.Log("わかれるモンスターID = " + monsterId.ToString());
                    infomation.RemoveStockMonster(monsterId);
                    _monsterWindow.UpdateStockMonsterList(false, true, true);
                }
            });
    }

    private void PressTeamOrganize()
    {
        // Both Top buttons hide the title bar and the top window before switching screen.
        StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().EnableCommonTitleBar(false);
        _topWindow.MoveWindow(false);
        SetNextScreen(TeamOrganizationStatus.Detail);
    }

    private void PressFareWell()
    {
        StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().EnableCommonTitleBar(false);
        _topWindow.MoveWindow(false);
        SetNextScreen(TeamOrganizationStatus.FareWell);
    }

    private void PressTeamEditStart()
    {
        // Detail and Organize swap by hiding one screen of the details window before the next
        // screen status shows the other.
        _detailsWindow.HideDetailScreen();
        SetNextScreen(TeamOrganizationStatus.Organize);
    }

    private void PressTeamEditEnd()
    {
        _detailsWindow.HideOrganizeScreen();
        SetNextScreen(TeamOrganizationStatus.Detail);
    }
    #endregion

    private void SetNextScreen(TeamOrganizationStatus screen)
    {
        // Keeps _currentScreen and the next status in step; the screen statuses then move on to
        // WaitCommand, but _currentScreen still names the screen.
        _currentScreen = screen;
        SetNextStatus(screen);
    }
}
