/*
 * Runs the strength-check menu as a state machine that the base class drives each frame through
 * UpdateStatus. Begin loads the single-character window and the button window, and the Init and
 * Begin states wait for both to be created before sliding them in and moving to Single. Pressing
 * the party button reaches ToAll by name, which loads or reuses the party-wide window through the
 * AllLoad, AllCreate and AllStart states into All. Back returns from All to Single, or from Single
 * tears the screen down. A skill press hands control to StrategySkillDivideUp, and BringInBack
 * restores the single view. Input stays locked during each transition and is unlocked once the
 * windows are moving in.
 */
using UnityEngine;

/// <summary>
/// 強さ確認主処理.
/// title : "04転職と強さ確認"
/// </summary>
public class FieldStrength : StateFieldFlowBase<FieldStrength, FieldStrengthStatus>
{
    #region 変数・定数
    /// <summary>
    /// Per-character status window; for LANG_USA and LANG_FRA, Begin swaps its prefab filename
    /// before it is loaded.
    /// </summary>
    public FieldStrengthStatusSingle singleCharcterWindow;
    /// <summary>
    /// Party-wide window, loaded only on the first ToAll, so every other use is guarded by
    /// IsCreateWindow.
    /// </summary>
    public FieldStrengthStatusAll partyAllWindow;
    public FieldStrengthButtonAll buttonAllWindow;
    /// <summary>
    /// Index of the character tab shown. Init sets it to 0, tab taps and the PressChangePersonalToP
    /// methods change it, and after skill division it is read back from the tab.
    /// </summary>
    private int selectedTab;
    #endregion

    private void Awake()
    {
        // Hands this component to the base class. FieldStrengthButtonAll reaches the screen
        // through FieldStrength.Get().
        InitInstance(this);
    }

    /// <summary>
    /// Registers the back, close and bring-back handlers with GUIMenu under this type's full name,
    /// then calls Begin, so back presses route here from the first frame.
    /// </summary>
    public override void StartMenu()
    {
        // 入力処理にメニュー追加.
        FieldGUIManager.GUIMenu.SetStateFlow(GetType().FullName, this,
                                             new BackMethod(BackButton),
                                             new CloseMethod(CloseButton),
                                             new BringBackMethod(BringInBack));

        Begin();
    }

    /// <summary>
    /// Locks input so nothing can be pressed while the windows load, then puts the machine in Init.
    /// With oldStatus set to Idling, the first UpdateStatus sees Init as a new state, and
    /// updateStatus lets the per-frame update run.
    /// </summary>
    public override void Begin()
    {
        base.Begin();
        // 入力処理不許可にする.
        LockInputFieldFlow();

        // other.
        switch (lang_func.GetLanguageCode())
        {
        // Only these two language codes use the localised prefab; UpdateRealWindowPrefabFilename
        // applies the new name before Load.
        case eDQ_LANG_CODE.LANG_USA: case eDQ_LANG_CODE.LANG_FRA:
            singleCharcterWindow.windowPrefabFilename = "Field/Strength/StatusSingle_localise";
            singleCharcterWindow.UpdateRealWindowPrefabFilename();
            break;
        }

        singleCharcterWindow.Load();
        buttonAllWindow.Load();

        oldStatus = FieldStrengthStatus.Idling;
        currentStatus = FieldStrengthStatus.Init;

        updateStatus = true;
        EnableUIPanel(true);
    }

    public override void End()
    {
        base.End();
        updateStatus = false;
    }

    /// <summary>
    /// Each case may request a state with SetNextStatus. ChangeNextStatus at the end applies it, so
    /// a new state's case first runs on the following frame.
    /// </summary>
    protected override void UpdateStatus()
    {
        switch (currentStatus)
        {
        case FieldStrengthStatus.Idling:
            // 何もしない.
            break;

        case FieldStrengthStatus.Init:
            // Returning early also skips ChangeNextStatus, so Init repeats every frame until both
            // windows are loaded.
            if (!singleCharcterWindow.IsLoaded || !buttonAllWindow.IsLoaded)
                return;

            if (!singleCharcterWindow.IsCreateWindow)
                singleCharcterWindow.CreateStart();

            if (!buttonAllWindow.IsCreateWindow)
                buttonAllWindow.CreateStart();

            selectedTab = 0;

            // タブ初期化部分.
            FieldCharacterTab.Get().characterTab.ChangeTabKind(false, true);
            FieldCharacterTab.Get().characterTab.Selected(selectedTab);

            FieldCharacterTab.Get().partyBag.ShowBag(false);
            FieldCharacterTab.Get().characterTab.MoveWindow(true);

            SetNextStatus(FieldStrengthStatus.Begin);
            break;

        case FieldStrengthStatus.Begin:
            // Waits until both windows exist, then initialises them, hooks TapCharacterTab, shows
            // the title bar and slides the windows in before unlocking input.
            if (singleCharcterWindow.IsCreateWindow && buttonAllWindow.IsCreateWindow)
            {
                singleCharcterWindow.Init();
                buttonAllWindow.Init();
                FieldCharacterTab.Get().characterTab.InputEnabled(true);
                FieldCharacterTab.Get().characterTab.SetTapCharacterTabDelegate(TapCharacterTab);
                CommonTitleBar.Get().GetBar().EnableCommonTitleBar(true);
                CommonTitleBar.Get().GetBar().SetCommonTitleBarText(61001);

                singleCharcterWindow.MoveWindow(true);
                buttonAllWindow.MoveWindow(true);
                    
                // 入力処理を許可にする.
                UnlockInputFieldFlow();

                SetNextStatus(FieldStrengthStatus.Single);
            }
            break;
        case FieldStrengthStatus.Single:
            // The single window raises mIsPressSkill. Clearing it before the hand-off makes one
            // press start skill division only once.
            if (singleCharcterWindow.mIsPressSkill)
            {
                // スキル振り分けへ.
                singleCharcterWindow.mIsPressSkill = false;
                ToStrategySkillDivideUp();
            }
            break;

        case FieldStrengthStatus.AllLoad:
            // Reached from ToAll when the party window was not yet loaded; it starts creation once
            // loading is done.
            if (partyAllWindow.IsLoaded)
            {
                if (!partyAllWindow.IsCreateWindow)
                    partyAllWindow.CreateStart();

                SetNextStatus(FieldStrengthStatus.AllCreate);
            }
            break;

        case FieldStrengthStatus.AllCreate:
            if (partyAllWindow.IsCreateWindow)
            {
                // Init fills the party window through SetAllStatus each time it is created.
                partyAllWindow.Init();
                SetNextStatus(FieldStrengthStatus.AllStart);
            }
            break;

        case FieldStrengthStatus.AllStart:
            // Swaps the single view for the party view and hides the tab with its input off. Input
            // unlocks here because ToAll locked it.
            singleCharcterWindow.MoveWindow(false);
            buttonAllWindow.MoveWindow(false);
            partyAllWindow.MoveWindow(true);

            FieldCharacterTab.Get().characterTab.InputEnabled(false);
            FieldCharacterTab.Get().characterTab.MoveWindow(false);
            CommonTitleBar.Get().GetBar().SetCommonTitleBarText(61300);

            // 入力処理を許可にする.
            UnlockInputFieldFlow();
            SetNextStatus(FieldStrengthStatus.All);
            break;

        case FieldStrengthStatus.All:
            // 何もしない.
            break;
        
        // 再表示遷移なし.
        case FieldStrengthStatus.End:
            break;

        case FieldStrengthStatus.Finish:
            SetNextStatus(FieldStrengthStatus.Exit);
            break;

        case FieldStrengthStatus.Exit:
            // The finish delegate runs at most once; the flag is set even when no delegate is
            // assigned.
            if (!isRunFinishDelegate)
            {
                if (finishDelegate != null)
                    finishDelegate();
                isRunFinishDelegate = true;
            }
            break;
        }

        ChangeNextStatus();
    }

    public override void BackButton()
    {
        UIDebug.Log("PressBack:" + currentStatus);
        // Only Single and All react. In Single, every created window is destroyed and the flow is
        // popped. In All, the party window is only hidden, so a later ToAll skips loading and goes
        // straight to AllStart.
        switch (currentStatus)
        {
                // 戻るボタン選択.
        case FieldStrengthStatus.Single:
            singleCharcterWindow.MoveWindowAndDestroy();
            if (partyAllWindow.IsCreateWindow)
            {
                partyAllWindow.MoveWindowAndDestroy();
            }
            buttonAllWindow.MoveWindowAndDestroy();
            FieldCharacterTab.Get().characterTab.ChangeTabKind(false, false);
            FieldCharacterTab.Get().characterTab.MoveWindow(true);
            
            FieldGUIManager.GUIMenu.BackStateFlow();
            SetNextStatus(FieldStrengthStatus.End);
            break;

            // 戻るボタン選択.
        case FieldStrengthStatus.All:
            SettingSingle();
            SetNextStatus(FieldStrengthStatus.Single);
            break;
        }
    }

    //--------------------------------------------------------------------
    // 終了時削除.
    //--------------------------------------------------------------------
    protected override void Quit()
    {
        // Checks IsCreateWindow on each window, since the party window may never have been loaded.
        if (singleCharcterWindow.IsCreateWindow)
        {
            singleCharcterWindow.MoveWindowAndDestroy();
        }
        if (partyAllWindow.IsCreateWindow)
        {
            partyAllWindow.MoveWindowAndDestroy();
        }
        if (buttonAllWindow.IsCreateWindow)
        {
            buttonAllWindow.MoveWindowAndDestroy();
        }
    }


    public override void CloseButton()
    {
        base.CloseButton();
    }

    public override void BringInBack(int type)
    {
        // Called when returning to this menu, as registered in StartMenu; it slides the single
        // window back in and rebuilds it for the tab chosen there.
        singleCharcterWindow.MoveWindow(true);

        BackFromStrategySkillDivideUp();
    }


    /// <summary>
    /// キャラクター選択時のメソッド.
    /// </summary>
    public void TapCharacterTab(UIRadioButton obj)
    {
        int tag = obj.Data;

        // Taps count only in Single. selectedTab follows obj.Data even when
        // GUIUtility.IsPlayerIndex rejects it, but the list changes only for a player index.
        switch (currentStatus)
        {
            case FieldStrengthStatus.Single:
                selectedTab = tag;

                if (GUIUtility.IsPlayerIndex(selectedTab))
                    singleCharcterWindow.ChangeList(selectedTab);
                break;
        }
    }
    
    /// <summary>
    /// 全体画面から、単体画面へ移行.
    /// </summary>
    private void ToSingle()
    {
        SettingSingle();
    }
    
    /// <summary>
    /// Restores the single view and tab input. The party window is hidden but kept alive for reuse.
    /// </summary>
    private void SettingSingle()
    {
        if (partyAllWindow.IsCreateWindow)
        {
            partyAllWindow.MoveWindow(false);
        }
        singleCharcterWindow.MoveWindow(true);
        buttonAllWindow.MoveWindow(true);

        FieldCharacterTab.Get().characterTab.InputEnabled(true);
        FieldCharacterTab.Get().characterTab.MoveWindow(true);
        CommonTitleBar.Get().GetBar().SetCommonTitleBarText(61001);
    }


    private void ToAll()
    {
        // Input stays locked until AllStart unlocks it. A created window jumps straight to
        // AllStart; an unloaded one is loaded first through AllLoad.
        LockInputFieldFlow();

        if (partyAllWindow.IsCreateWindow)
        {
            SetNextStatus(FieldStrengthStatus.AllStart);
            return;
        }

        // パーティステータス画面読み込み開始(5).
        if (!partyAllWindow.IsLoaded)
        {
            partyAllWindow.Load();
            SetNextStatus(FieldStrengthStatus.AllLoad);
            return;
        }
    }


    // B1隊長の画面遷移.
    private void PressChangePersonalToP1()
    {
        // Selects tab 0, shows the single view for that character and returns to Single; the P2 to
        // P4 variants differ only in using index 1 to 3.
        selectedTab = 0;
        FieldCharacterTab.Get().characterTab.Selected(selectedTab);
        ToSingle();
        singleCharcterWindow.ChangeList(selectedTab);
        SetNextStatus(FieldStrengthStatus.Single);
    }

    // B2の画面遷移.
    private void PressChangePersonalToP2()
    {
        selectedTab = 1;
        FieldCharacterTab.Get().characterTab.Selected(selectedTab);
        ToSingle();
        singleCharcterWindow.ChangeList(selectedTab);
        SetNextStatus(FieldStrengthStatus.Single);
    }
    // B3の画面遷移.
    private void PressChangePersonalToP3()
    {
        selectedTab = 2;
        FieldCharacterTab.Get().characterTab.Selected(selectedTab);
        ToSingle();
        singleCharcterWindow.ChangeList(selectedTab);
        SetNextStatus(FieldStrengthStatus.Single);
    }
    // B4の画面遷移.
    private void PressChangePersonalToP4()
    {
        selectedTab = 3;
        FieldCharacterTab.Get().characterTab.Selected(selectedTab);
        ToSingle();
        singleCharcterWindow.ChangeList(selectedTab);
        SetNextStatus(FieldStrengthStatus.Single);
    }

    private void ToStrategySkillDivideUp()
    {
        // Hides every window of this screen before StrategySkillDivideUp starts its own menu, with
        // mIsFromStrength marking where it came from.
        singleCharcterWindow.MoveWindow(false);
        buttonAllWindow.MoveWindow(false);
        if (partyAllWindow.IsCreateWindow)
        {
            partyAllWindow.MoveWindow(false);
        }

        StrategySkillDivideUp skillDivide = StrategySkillDivideUp.Get();
        skillDivide.enableState = true;
        skillDivide.mIsFromStrength = true;
        skillDivide.StartMenu();
    }

    private void BackFromStrategySkillDivideUp()
    {
        // Re-hooks TapCharacterTab to the shared tab and takes the index from the tab, so the
        // character chosen during skill division stays selected.
        FieldCharacterTab.Get().characterTab.InputEnabled(true);
        FieldCharacterTab.Get().characterTab.SetTapCharacterTabDelegate(TapCharacterTab);

        selectedTab = FieldCharacterTab.Get().characterTab.GetSelectedIndex();
        ToSingle();
        singleCharcterWindow.ChangeList(selectedTab);
    }
    
}
