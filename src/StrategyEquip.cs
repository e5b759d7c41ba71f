/*
 * Runs the tactics equipment menu as a state machine that advances one status per UpdateStatus
 * call, coordinating a top window of characters and items, an equipment list window, the shared
 * character tab bar and the dq_menu key controller. It loads and creates both windows, then waits
 * for the menu key "k_tac_equip_charasel" to be ready before idling in WaitCommandTop for tab taps
 * and the equipment button. Choosing equipment sends an OK command and waits for "k_tac_equip";
 * each equip action sends another OK and polls which key the menu activates next to choose between
 * the list, the top page or a message wait. Input is locked before each command is sent and
 * unlocked once the awaited key is ready.
 */
using UnityEngine;

public class StrategyEquip : StateFieldFlowBase<StrategyEquip, StrategyEquipStatus>{
  public StrategyEquipTopWindow windowControl;
  public StrategyEquipWindow    equipWindowControl;
  /// <summary>
  /// Index of the character tab shown, 0 to 3; it is also written into the env order's pos.y when
  /// equipping starts.
  /// </summary>
  private int                   selectedTab;
  /// <summary>
  /// Equipment kind taken from fldcmd_tactics._tac_equip_progress at the last sync; -1 until the
  /// first sync after entering the equip screen.
  /// </summary>
  private int                   selectItemType;
  /// <summary>
  /// Previous value of selectItemType; it is reset to -2 while selectItemType is reset to -1, so
  /// the two differ.
  /// </summary>
  private int                   oldSelectItemType;
  /// <summary>
  /// Set when an equip action is sent, so that while the menu sits on "k_tac_equip_wait" with a
  /// message window open, input is unlocked once per action and not on every frame.
  /// </summary>
  private bool                  lockOnceFlag;
  private readonly UnityEngine.Color ColSelected = NGUIGlobalSetting.COLOR_EQUIPMENT_TARGET;
  private readonly UnityEngine.Color ColNormal   = NGUIGlobalSetting.COLOR_EQUIPMENT_DEFAULT;
  public StrategyEquip(){
  }
  /// <summary>
  /// Registers this object as the flow instance that Get() returns, which StrategyEquipTopWindow
  /// uses to bind its equipment button.
  /// </summary>
  private void Awake(){
    InitInstance(this);
  }
  /// <summary>
  /// Registers the back, close and bring-back handlers with the field GUI menu under this type's
  /// full name, then starts the flow.
  /// </summary>
  public override void StartMenu(){
    FieldGUIManager.GUIMenu.SetStateFlow(base.GetType().FullName, this, new BackMethod(BackButton),
        new CloseMethod(CloseButton), new BringBackMethod(BringInBack));
    Begin();
  }
  /// <summary>
  /// Input stays locked from here until SyncWaitCommandTop finds the character-select key ready;
  /// the windows only begin loading here, so Init polls until they finish.
  /// </summary>
  public override void Begin(){
    base.Begin();
    LockInputFieldFlow();
    windowControl.Load();
    equipWindowControl.Load();
    oldStatus     = StrategyEquipStatus.Idling;
    currentStatus = StrategyEquipStatus.Init;
    updateStatus  = true;
    EnableUIPanel(true);
  }
  public override void End(){
    base.End();
    updateStatus = false;
  }
  protected override void UpdateStatus(){
    switch (currentStatus){
          case StrategyEquipStatus.Idling:
          break;
          case StrategyEquipStatus.Init:
          // Returns early on every frame until both windows have loaded; creation starts only for
          // a window not yet created, so repeated passes do not create it twice.
          if(!windowControl.IsLoaded || !equipWindowControl.IsLoaded){
            return;
          }

          if(!windowControl.IsCreateWindow){
            windowControl.CreateStart();
          }

          if(!equipWindowControl.IsCreateWindow){
            equipWindowControl.CreateStart();
          }

          selectedTab      = 0;
          selectItemType   = -1;
          oldSelectItemType = -2;
          StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.ChangeTabKind(false, true);
          StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.Selected(selectedTab);
          SetNextStatus(StrategyEquipStatus.Begin);
          break;
          case StrategyEquipStatus.Begin:
          if(windowControl.IsCreateWindow && equipWindowControl.IsCreateWindow){
            StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.SetTapCharacterTabDelegate(
                TapCharacterTab);
            windowControl.Init();
            windowControl.ChangeList(selectedTab);
            equipWindowControl.Init();
            StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().EnableCommonTitleBar(true);
            StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>.Get().GetBar().SetCommonTitleBarText(61022);
            // Deactivates the character-select key so that SyncWaitCommandTop can wait for it to
            // become ready before input is enabled.
            dq_menu.GetMenuCtrlIF().SetActiveKey("k_tac_equip_charasel", false);
            SetNextStatus(StrategyEquipStatus.SyncWaitCommandTop);
          }
          break;
          case StrategyEquipStatus.SyncWaitCommandTop:
          if(dq_menu.GetMenuCtrlIF().IsActiveKeyReadyToUse("k_tac_equip_charasel")){
            StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.InputEnabled(true);
            windowControl.MoveWindow(true);
            UnlockInputFieldFlow();
            SetNextStatus(StrategyEquipStatus.WaitCommandTop);
          }
          break;
          case StrategyEquipStatus.WaitCommandTop:
          break;
          // Entered from PressEquipment. It resets the selection markers, locks the tab bar on the
          // chosen character and hands control to the menu command system.
          case StrategyEquipStatus.ToEquip:
          selectItemType    = -1;
          oldSelectItemType = -2;
          equipWindowControl.SetEquipmentItemList(selectedTab);
          StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.InputEnabled(false);
          StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.EnableCharacterTab(
              selectedTab);
          // Darkens the three tabs other than the selected one; ReturnTop clears this on all four.
          for(int i = 0; i < 4; i++){
            if(i != selectedTab){
              StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.SetColorFromOutside(
                  i, true, ColorChangerSettings.DEFAULT_DARKNESS_RATE);
            }
          }

          windowControl.MoveWindow(false);
          // The top window's selected button index becomes the starting equipment kind; a value
          // outside 0 to 4 falls back to 0, so an index of 6 starts on EQUIP_ITEM value 0.
          int num = windowControl.GetSelectedItemType();
          if(num < 0 || num > 4){
            num = 0;
          }

          fldcmd_tactics.equipStartItem = (EQUIP_ITEM)num;
          // The selected tab reaches the menu controller through pos.y of the character-select env
          // order before the OK command is sent.
          dq_menu.GetMenuCtrlIF().GetEnvOrder("k_tac_equip_charasel").pos.y = (short)selectedTab;
          FieldMenuCommand.Get().SendBtnCmdOK2();
          SetNextStatus(StrategyEquipStatus.SyncWaitCommand);
          break;
          // Reached after entering equipment, after an equip action returns to the list, and
          // through ReturnPrevious. The progress value becomes the highlighted kind, and the list
          // page data is rebuilt each time so the list reflects the current equipment.
          case StrategyEquipStatus.SyncWaitCommand:
          if(dq_menu.GetMenuCtrlIF().IsActiveKeyReadyToUse("k_tac_equip")){
            oldSelectItemType = selectItemType;
            selectItemType = fldcmd_tactics._tac_equip_progress;
            windowControl.ResetEquipmentListPageData(selectedTab);
            equipWindowControl.SetEquipmentItemList(selectedTab);
            equipWindowControl.SetColorEquipmentItemName(ColNormal);
            equipWindowControl.SetColorEquipmentItemName(selectItemType, ColSelected);
            // The item list is rebuilt only when the kind changed; on the first pass
            // oldSelectItemType becomes -1, so any progress value other than -1 rebuilds it.
            if(oldSelectItemType != selectItemType){
              equipWindowControl.SetEquipItemType((EQUIP_ITEM)selectItemType);
              equipWindowControl.ChangeList(selectedTab);
            }

            equipWindowControl.MoveWindow(true);
            UnlockInputFieldFlow();
            SetNextStatus(StrategyEquipStatus.WaitCommand);
          }
          break;
          case StrategyEquipStatus.WaitCommand:
          break;
          case StrategyEquipStatus.SyncEquipWait:
          SetNextStatus(StrategyEquipStatus.EquipWait);
          break;
          // Polls on every frame for the key the menu activated after the action: the equipment
          // key returns to the list, the character-select key returns to the top page, and the
          // wait key keeps waiting.
          case StrategyEquipStatus.EquipWait:
          if(dq_menu.GetMenuCtrlIF().IsActiveKeyReadyToUse("k_tac_equip")){
            lockOnceFlag = false;
            SetNextStatus(StrategyEquipStatus.SyncWaitCommand);
          } else if(dq_menu.GetMenuCtrlIF().IsActiveKeyReadyToUse("k_tac_equip_charasel")){
            lockOnceFlag = false;
            SetNextStatus(StrategyEquipStatus.ReturnTop);
          } else if(dq_menu.GetMenuCtrlIF().IsActiveKeyReadyToUse("k_tac_equip_wait")){
            // While a message window is open, input is unlocked so it can be dismissed, and
            // AfterCurseMessage locks it again when the window closes; clearing lockOnceFlag stops
            // this from repeating on each frame.
            if(lockOnceFlag && TouchGameUtility.messageWindowOpened){
              UnlockInputFieldFlow();
              lockOnceFlag = false;
              MessageWindowUtility.SetCloseDelegate(AfterCurseMessage);
            }
          } else{
            UIDebug.LogWarning("Unknown Active Key:" + dq_menu.GetMenuCtrlIF().GetActiveKeyName());
          }

          break;
          // Undoes ToEquip: clears the darkening on all four tabs, restores tab input, hides the
          // equipment window and refreshes the top list, then waits on the character-select key
          // again.
          case StrategyEquipStatus.ReturnTop:
          for(int j = 0; j < 4; j++){
            StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.SetColorFromOutside(
                j, false, 0f);
          }

          StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.RevertEnableCharacterTab(
              selectedTab);
          StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.InputEnabled(true);
          equipWindowControl.MoveWindow(false);
          windowControl.SetItemList(selectedTab);
          SetNextStatus(StrategyEquipStatus.SyncWaitCommandTop);
          break;
          // Goes on to SyncWaitCommand, which waits for "k_tac_equip" to be ready again after the
          // cancel sent by BackButton.
          case StrategyEquipStatus.ReturnPrevious:
          SetNextStatus(StrategyEquipStatus.SyncWaitCommand);
          break;
          case StrategyEquipStatus.End:
          break;
          case StrategyEquipStatus.Finish:
          SetNextStatus(StrategyEquipStatus.Exit);
          break;
          case StrategyEquipStatus.Exit:
          // finishDelegate runs at most once, because isRunFinishDelegate stays set on later
          // frames in Exit.
          if(isRunFinishDelegate){
            break;
          }

          if(finishDelegate != null){
            finishDelegate();
          }

          isRunFinishDelegate = true;
          break;
    }

    ChangeNextStatus();
  }
  private void AfterCurseMessage(){
    LockInputFieldFlow();
  }
  /// <summary>
  /// Back acts only in the two waiting states. On the top page it hides the window, restores the
  /// tab kind and returns to the previous menu flow; in the equipment list it sends a cancel and
  /// goes to ReturnTop if the list still shows the starting kind, otherwise to ReturnPrevious.
  /// </summary>
  public override void BackButton(){
    StrategyEquipStatus strategyEquipStatus = currentStatus;
    if(strategyEquipStatus != StrategyEquipStatus.WaitCommandTop){
      if(strategyEquipStatus != StrategyEquipStatus.WaitCommand){
        return;
      }

      bool flag = IsEquipStartItemType();
      if(flag){
        FieldMenuCommand.Get().SendBtnCmdCancel2();
        LockInputFieldFlow();
        SetNextStatus(StrategyEquipStatus.ReturnTop);
      } else{
        FieldMenuCommand.Get().SendBtnCmdCancel2();
        LockInputFieldFlow();
        SetNextStatus(StrategyEquipStatus.ReturnPrevious);
      }
    } else{
      windowControl.MoveWindowAndDisablePanel(false);
      StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.ChangeTabKind(false, false);
      FieldGUIManager.GUIMenu.BackStateFlow();
      FieldMenuCommand.Get().SendBtnCmdCancel2();
    }
  }
  /// <summary>
  /// True when the highlighted kind equals the kind equipping started on; started on 0 and still on
  /// 0 gives true.
  /// </summary>
  private bool IsEquipStartItemType(){
    bool result = false;
    if((int)fldcmd_tactics.equipStartItem == selectItemType){
      result = true;
    }

    return result;
  }
  protected override void Quit(){
    if(windowControl.IsCreateWindow){
      windowControl.MoveWindowAndDestroy();
    }

    if(equipWindowControl.IsCreateWindow){
      equipWindowControl.MoveWindowAndDestroy();
    }
  }
  public override void CloseButton(){
    base.CloseButton();
  }
  /// <summary>
  /// Slides the top window back in when this flow is brought back; type is not used.
  /// </summary>
  public override void BringInBack(int type){
    windowControl.MoveWindow(true);
  }
  /// <summary>
  /// Callback for the character tabs, ignored outside WaitCommandTop. The tab index is stored even
  /// when it is not a player index, but the list is refreshed only for a player index.
  /// </summary>
  public void TapCharacterTab(UIRadioButton obj){
    int data = obj.Data;
    StrategyEquipStatus strategyEquipStatus = currentStatus;
    if(strategyEquipStatus != StrategyEquipStatus.WaitCommandTop){
      return;
    }

    selectedTab = data;
    if(GUIUtility.IsPlayerIndex(selectedTab)){
      windowControl.SetItemList(selectedTab);
    }
  }
  /// <summary>
  /// Private, but reached by name: StrategyEquipTopWindow binds its equipment button to
  /// "PressEquipment" through UIButtonInvoke. It resets the "k_tac_equip" key, then moves to
  /// ToEquip.
  /// </summary>
  private void PressEquipment(){
    StrategyEquipStatus strategyEquipStatus = currentStatus;
    if(strategyEquipStatus != StrategyEquipStatus.WaitCommandTop){
      return;
    }

    UIDebug.Log("PressEquipment");
    CMenuPartsCtrlIF          menuCtrlIF = dq_menu.GetMenuCtrlIF();
    MKEY_CTRL                 mkey = menuCtrlIF.SerachKey("k_tac_equip");
    menuCtrlIF.KeyReset(mkey);
    LockInputFieldFlow();
    SetNextStatus(StrategyEquipStatus.ToEquip);
  }
  /// <summary>
  /// Accepted only in WaitCommand. It passes the list's cursor index and page as pos.x and pos.y of
  /// "k_tac_equip" and the action as pos.x of "k_tac_equip_wait", sends OK, then locks input and
  /// sets lockOnceFlag for EquipWait.
  /// </summary>
  public void PressActionButton(FieldMenuCommand.Sub action){
    StrategyEquipStatus strategyEquipStatus = currentStatus;
    if(strategyEquipStatus != StrategyEquipStatus.WaitCommand){
      return;
    }

    UIDebug.Log("Valid:PressActionButton>" + action);
    MKEY_CTRL_ENV       mkey_CTRL_ENV = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_tac_equip");
    mkey_CTRL_ENV.pos.x = (short)equipWindowControl.GetCurrentSelectIndex();
    mkey_CTRL_ENV.pos.y = (short)equipWindowControl.GetCurrentPageNo();
    dq_menu.GetMenuCtrlIF().GetEnvOrder("k_tac_equip_wait").pos.x = (short)action;
    FieldMenuCommand.Get().SendBtnCmdOK2();
    equipWindowControl.SetFalseColor();
    LockInputFieldFlow();
    lockOnceFlag = true;
    SetNextStatus(StrategyEquipStatus.SyncEquipWait);
  }
}
