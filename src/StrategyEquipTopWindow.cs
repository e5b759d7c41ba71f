/*
 * Shows the equipment list of one party member as the top page of the tactics equip menu. It
 * switches between that list with its equipment button and a no-equipment panel, depending on
 * whether the character can equip anything. StrategyEquip calls Init once the window is created
 * and SetItemList or ChangeList when the tab changes. Each of four characters keeps its own cursor
 * record, which is checked and corrected against freshly built page data, and label colours follow
 * the character's HP rate.
 */
using UnityEngine;

[UnityEngine.ExecuteInEditMode]
public class StrategyEquipTopWindow : ListWindowBase, IUICommonSpecification03{
  /// <summary>
  /// Values restart at 0 for each prefab list, so textList, tweenList and the invoke and panel
  /// lists are indexed separately; TextLabelNoItem is 3 and TweenNormal and TweenNoItem are 1 and
  /// 2, matching the indices used below.
  /// </summary>
  private enum ListIndex{
    TextLabelBtn = 0,
    TextLabel01  = 1,
    TextLabel02_NONE,
    TextLabelNoItem,
    MoveTween = 0,
    TweenNormal,
    TweenNoItem,
    PosLabel01_NONE = 0,
    PosLabel02_NONE,
    PosLabel03_NONE,
    PosLabel04_NONE,
    PosLabel05_NONE,
    InvokeBtn01 = 0,
    AreaItemPanel01 = 0
  }
  /// <summary>
  /// Type stamped on the cursor records of this window.
  /// </summary>
  public const int TYPE_STRATEGYEQUIP_TOP = 1930;
  private int                      targetPlayerIndex;
  /// <summary>
  /// Buffer of 13 entries that GetNowEquipableList fills while equipable items are counted.
  /// </summary>
  private PICKUP_ITEMINFO[]        pickUpItemList;
  private CursorRecordData[]       recordLastCursor;
  private bool                     _isPageNoItem;
  private UICommonSpecification03PrefabChild commonSpec03;
  public bool isPageNoItem{
    get{
      return _isPageNoItem;
    }

    protected set{
      _isPageNoItem = value;
    }
  }
  public override void Init(){
    InitCusrorRecord();
    // One cursor record per character, taken from buffer slots i + 19, that is slots 19 to 22; a
    // null slot leaves that entry null.
    recordLastCursor = new CursorRecordData[4];
    for(int i = 0; i < 4; i++){
      CursorRecordData cursorRecordData = FieldMenuCursorRecordBuffer.Get().GetCursorRecordData(i + 19);
      if(cursorRecordData != null){
        recordLastCursor[i]      = cursorRecordData;
        recordLastCursor[i].id   = i;
        recordLastCursor[i].type = TYPE_STRATEGYEQUIP_TOP;
      }
    }

    _isPageNoItem  = false;
    pickUpItemList = ItemUtility.DimCreate<PICKUP_ITEMINFO>(13);
    InitFontColorByRate();
    InitItemList(null, windowPrefabTag.areaItemPanelList[0]);
    ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[0], 0);
    InitDisplayTagIndex();
    InitEquipmentButton();
    SetButtonSettingTargetList(windowPrefabTag.textList, windowPrefabTag.setInvokeList);
  }
  protected override void BeforeSetLabelTextAuto(){
    base.BeforeSetLabelTextAuto();
    // Blanks the no-item label, textList[3], before the automatic label text is applied.
    SetTagString(windowPrefabTag.textList[3], 0, " ", false);
  }
  public override void ChangeList(int charIndex){
    SetItemList(charIndex);
    SettingItemPanelDefault();
  }
  public override void SetItemList(int charIndex){
    // The index is stored before the player check, so GetCharIndex returns it even when the rest
    // is skipped.
    targetPlayerIndex = charIndex;
    if(!GUIUtility.IsPlayerIndex(targetPlayerIndex)){
      return;
    }

    SetCursorRecordData(recordLastCursor[targetPlayerIndex]);
    listPageData = utility.ApplyCharacterEquipmentList(targetPlayerIndex);
    CharacterEquipmentList characterEquipmentList = new CharacterEquipmentList();
    CursorRecordData       lastCursorRecordData   = GetLastCursorRecordData();
    // An unset record gets an initial position; a set one is checked against the new page data and
    // corrected, and is reset if correction fails.
    if(!lastCursorRecordData.IsSet()){
      characterEquipmentList.DecideInitialCursorPosition(listPageData, lastCursorRecordData);
      lastCursorRecordData.Dump();
    } else{
      int errorId = characterEquipmentList.CheckCursorPosition(listPageData, lastCursorRecordData);
      if(errorId != 0){
        UIDebug.Log("CusorData is invald.");
        lastCursorRecordData.Dump();
        bool flag = characterEquipmentList.CorrectCursorPosition(errorId, listPageData, lastCursorRecordData);
        if(!flag){
          lastCursorRecordData.Reset();
        }

        lastCursorRecordData.Dump();
      }
    }

    _isPageNoItem = characterEquipmentList.SetUIAreaItemPanelFromListPageData(itemListItem.areaItemPanel, listPageData,
        lastCursorRecordData.GetPage(), null);
    // With at least one equipable item, the cursor is restored and the button and list are shown;
    // with none, only the no-item panel is shown.
    int equipableItemNum = GetEquipableItemNum(targetPlayerIndex);
    if(equipableItemNum > 0){
      RestoreCursor(lastCursorRecordData.GetCursor());
      SetButtonStyle();
      SetDescriptionText();
      MoveButtonAndEquipmentWindow(true);
      MoveNoHaveEquipmentItemWindow(false);
    } else{
      MoveButtonAndEquipmentWindow(false);
      MoveNoHaveEquipmentItemWindow(true);
    }

    SetFontColorByRate(GUIUtility.GetRateByHP(targetPlayerIndex));
  }
  public override int GetCharIndex(){
    return targetPlayerIndex;
  }
  public ListPageData GetEquipmentListPageData(){
    return listPageData;
  }
  public void ResetEquipmentListPageData(int charIndex){
    listPageData = utility.ApplyCharacterEquipmentList(charIndex);
  }
  /// <summary>
  /// StrategyEquip clamps this index to 0 through 4 and uses it as the starting equipment kind.
  /// </summary>
  public int GetSelectedItemType(){
    return itemListItem.areaItemPanel.selectBtnIndex;
  }
  protected override void TwiceTapItem(){
    UIDebug.Log("GO ListWindow TwiceTapItem " + base.gameObject.name);
    base.TwiceTapItem();
  }
  protected override int GetActiveButtonIndex(int btnNum){
    return 0;
  }
  public override int GetCurrentPageNo(){
    return 0;
  }
  protected override void SetButtonStyle(){
  }
  /// <summary>
  /// Plays tweenList[1] with sw inverted, while MoveNoHaveEquipmentItemWindow plays its tween with
  /// sw as given.
  /// </summary>
  public void MoveButtonAndEquipmentWindow(bool sw){
    SetPrefabTagTweenWhinished(1, null, string.Empty);
    windowPrefabTag.tweenList[1].Play(!sw);
  }
  public void MoveNoHaveEquipmentItemWindow(bool sw){
    UILabel uILabel = windowPrefabTag.textList[3];
    if(sw){
      // Fills the no-item message with the character's name in a colour chosen by HP rate.
      float rateByHP = GUIUtility.GetRateByHP(targetPlayerIndex);
      UnityEngine.Color fontColorByHpRate = NGUIGlobalSetting.GetFontColorByHpRate(rateByHP);
      uILabel.color = fontColorByHpRate;
      SetTagString(uILabel, 0, GUIUtility.GetNameByOrder(targetPlayerIndex), true);
    }

    SetPrefabTagTweenWhinished(2, null, string.Empty);
    windowPrefabTag.tweenList[2].Play(sw);
  }
  private void InitEquipmentButton(){
    UIButtonInvoke obj = windowPrefabTag.setInvokeList[0];
    // The method is found by the name "PressEquipment", so that name must match the private method
    // in StrategyEquip.
    UIButtonInvoke.SetInvokeParameter(obj, StrategyEquip.Get(), "PressEquipment", 0f);
  }
  /// <summary>
  /// Adds up, for the party member at this order, the counts returned for each equipment kind from
  /// EQUIP_ITEM_WEAPON up to value 4; SetItemList only checks whether the sum is above 0.
  /// </summary>
  private int GetEquipableItemNum(int charIndex){
    int                 num   = 0;
    CUserData           userData = dq_main.SaveData.UserData;
    int                 num2  = userData.GetPartyOrder(charIndex);
    for(EQUIP_ITEM equip_ITEM = EQUIP_ITEM.EQUIP_ITEM_WEAPON; (int)equip_ITEM <= 4;
        equip_ITEM++){
      int nowEquipableList =
          userData.GetNowEquipableList(num2, (int)equip_ITEM, ref pickUpItemList, pickUpItemList.Length);
      num += nowEquipableList;
    }

    return num;
  }
  public override void InitCusrorRecord(){
    base.cursorRecordList.InitCusrorRecord(BackupCursorOnList, null, RestoreCursorAndActiveFirstButtonOnList);
  }
  /// <summary>
  /// A negative cursor leaves the panel unchanged; otherwise the index becomes the selected button,
  /// the first active radio button and the touched button.
  /// </summary>
  protected void RestoreCursorAndActiveFirstButtonOnList(int lastCursor){
    if(lastCursor >= 0){
      areaItemPanel.selectBtnIndex      = lastCursor;
      areaItemPanel.SetFirstActiveRadioButton(areaItemPanel.selectBtnIndex);
      areaItemPanel.activeFirstButton   = areaItemPanel.listItems[areaItemPanel.selectBtnIndex];
      areaItemPanel.SetNowTouchButtonFromOutside(areaItemPanel.selectBtnIndex);
    }
  }
  public void InitFontColorByRate(){
    commonSpec03 = new UICommonSpecification03PrefabChild();
  }
  public void SetFontColorByRate(float rate){
    // Does nothing until Init has created the helper through InitFontColorByRate.
    if(commonSpec03 != null){
      commonSpec03.SetTarget(windowPrefabTag.prefabChildList);
      commonSpec03.SetFontColorByRate(rate);
    }
  }
  public void ResetFontColorByRate(){
    SetFontColorByRate(NGUIGlobalSetting.HP_RATE_DEFAULT);
  }
}
