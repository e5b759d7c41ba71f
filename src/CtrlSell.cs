/*
 * Runs a shop's sell flow as a state machine that the caller ticks once per frame through Update.
 * Each tick runs state handlers back to back until one returns false, so instant states chain in
 * one frame while states waiting on a message box or button yield until the next frame. The player
 * picks a character or the party bag, picks an item, sets a quantity if more than one is held, and
 * confirms through message boxes, with an extra prompt for valuable items; then the item is
 * removed and gold is added. Message states share meStep and mMsgNo, and each resets meStep to
 * Init when it leaves. Init must run before Update to set the quantity window's delegates and the
 * starting state, and Term hides the tabs again.
 */
using UnityEngine;

public class CtrlSell {
  //-----------------------------------------
  // 定数系
  // Const System
  private const int MONEY_COUNTER_MAX = 30;

  //-----------------------------------------

  // iBackBtn
  private iBackBtnWindow	pBackBtn;
  // iCloseBackBtn
  private iBackCloseBtnWindow pBackCloseBtn;
  // iShopItemWindow    // 買い物の商品ウィンドウ
  private iItemSellWindow pSellWindow;
  // iItemSellBagWindow
  private iItemSellBagWindow pSellBagWindow;
  // iIncDec
  private iIncDecWindow pIncDecWindow;
  // iMoney
  private iMoneyWindow pMoneyWindow;

  // iCharacterTab
  private FieldCharacterTab          pFiledCharTab = null;
  // iCharacterTab← FieldCharacterTab::characterTab
  private FieldCharacterTabWindow   pCharTab = null;
  // iBagTab← FieldCharacterTab::partyBag
  private FieldPartyBagWindow pBagTab  = null;

  //-----------------------------------------
  // 内部数値
  // Internal Work
  // ステータス
  eSellStatus sellStatus = eSellStatus.Init;
  /// <summary>
  /// The state that a Term handler or a finished message moves to, chosen earlier by the handler
  /// that read the player's input.
  /// </summary>
  eSellStatus nextSellStatus = eSellStatus.Init;

  // メッセージステップ
  eStep meStep = eStep.Init;

  // メッセージNo
  int mMsgNo = 0;

  // リスト更新フラグ
  bool isChangeList = true;

  // 現在選択中のチャラ
  int curCharId = 0;

  // 選択した個数
  int selectNum = 0;


  // 売り物選択リストにRegistしたList
  ShopListItemOne selectItemSet;

  // 行使する前の所持金額
  int beforeMoney;

  // 前回売ったのアイテムの所持数
  int oldSellCount;


  // ユーザデータ
  CUserData pUserData;
  // アイテムデータ
  CPartyItemData pPartyItemData;



  // ////////////////////////////////////////////////////////////////////////
  // コンストラクタ
  //
  // Constructor
  // ////////////////////////////////////////////////////////////////////////
  public CtrlSell( iItemSellWindow sellWindow, iItemSellBagWindow sellBagWindow ,iIncDecWindow incDecWindow, iMoneyWindow moneyWindow, iBackBtnWindow backBtn, iBackCloseBtnWindow backCloseBtn ) {
    pSellWindow = sellWindow;
    pSellBagWindow = sellBagWindow;
    pBackBtn = backBtn;
    pBackCloseBtn = backCloseBtn;
    pIncDecWindow = incDecWindow;
    pMoneyWindow = moneyWindow;

    // The character tab and party bag windows are taken from the field character tab controller,
    // so that controller must already exist when this object is built.
    pFiledCharTab = StateFlowBaseTemplate<FieldCharacterTab,FieldCharacterTabStatus>.Get();
    pCharTab = pFiledCharTab.characterTab;
    pBagTab = pFiledCharTab.partyBag;

    // All sales write straight into these save-data objects: money, sell counts and inventories.
    pUserData = dq_main.SaveData.UserData;
    pPartyItemData = pUserData.PartyItemData;
  }



  // ////////////////////////////////////////////////////////////////////////
  // 初期化
  //
  // Initialize
  // ////////////////////////////////////////////////////////////////////////
  public void Init() {
    //-----------------------------------
    // 内部数値初期化
    // Initialize Internal Work
    curCharId = 0;

    //-----------------------------------
    // ウィンドウ初期化
    // Initialize Window
    pSellWindow.Init();
    pSellBagWindow.Init();

    // The quantity window calls back here to decide whether + and - are allowed and to price the
    // chosen count, so these must be set before it is opened.
    pIncDecWindow.SetCheckIncDelegate( CheckIncEnable );
    pIncDecWindow.SetCheckDecDelegate( CheckDecEnable );
    pIncDecWindow.SetGetMoneyDelegate( GetItemMoney );

    //-----------------------------------
    sellStatus = eSellStatus.Init;
  }



  // ////////////////////////////////////////////////////////////////////////
  // 更新プロセス
  //
  // Update
  // ////////////////////////////////////////////////////////////////////////
  public eShopUIStatus Update() {
    bool updateContinueFlag = true;
    // Stays None while the flow is still waiting on the player, which tells the caller to keep
    // selling.
    eShopUIStatus retState = eShopUIStatus.None;

    // The close button overrides whatever state is current; it is checked before the loop so the
    // exit happens in the same frame.
    if (pBackCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close) {
      sellStatus = eSellStatus.ReturnField;
    }

    // Example: from Init, SellStatusInit returns true and MsgWho runs in the same frame; MsgWho
    // returns false, so the loop stops and the message is polled again next frame.
    while( updateContinueFlag ){
      switch( sellStatus ){
      case eSellStatus.Init:
        updateContinueFlag = SellStatusInit();
        break;

      case eSellStatus.MsgWho:
        updateContinueFlag = SellStatusMsgWho();
        break;

      case eSellStatus.InitSelectItem:
        updateContinueFlag = SellStatusInitSelectItem();
        break;

      case eSellStatus.UpdateSelectItem:
        updateContinueFlag = SellStatusUpdateSelectItem();
        break;

      case eSellStatus.TermSelectItem:
        updateContinueFlag = SellStatusTermSelectItem();
        break;

      case eSellStatus.InitSelectNum:
        updateContinueFlag = SellStatusInitSelectNum();
        break;

      case eSellStatus.UpdateSelectNum:
        updateContinueFlag = SellStatusUpdateSelectNum();
        break;

      case eSellStatus.TermSelectNum:
        updateContinueFlag = SellStatusTermSelectNum();
        break;


      case eSellStatus.InitValuable:
        updateContinueFlag = SellStatusInitValuable();
        break;

      case eSellStatus.UpdateValuable:
        updateContinueFlag = SellStatusUpdateValuable();
        break;

      case eSellStatus.TermValuable:
        updateContinueFlag = SellStatusTermValuable();
        break;


      case eSellStatus.MsgConfirmGoldOne:
        updateContinueFlag = SellStatusMsgConfirmGoldOne();
        break;

      case eSellStatus.MsgConfirmGoldPlural:
        updateContinueFlag = SellStatusMsgConfirmGoldPlural();
        break;

      case eSellStatus.InitSell:
        updateContinueFlag = SellStatusInitSell();
        break;

      case eSellStatus.LimmitMoney:
        updateContinueFlag = SellStatusLimmitMoney();
        break;

      case eSellStatus.Sell:
        updateContinueFlag = SellStatusSell();
        break;

      case eSellStatus.InitFin:
        updateContinueFlag = SellStatusInitFin();
        break;

      case eSellStatus.UpdateFin:
        updateContinueFlag = SellStatusUpdateFin();
        break;

      case eSellStatus.TermFin:
        updateContinueFlag = SellStatusTermFin();
        break;



      // The two Return states are terminal: every later Update returns the same status until Init
      // resets sellStatus.
      case eSellStatus.ReturnTopMenu:
        retState = eShopUIStatus.MsgElse;
        updateContinueFlag = false;
        break;

      case eSellStatus.ReturnField:
        retState = eShopUIStatus.InitFin;
        updateContinueFlag = false;
        break;



      // States without a case here, such as MsgBought, Term and Unknown, stop the loop and return
      // None.
      default:
        updateContinueFlag = false;
        break;
      }
    }


    return retState;
  }

  /// <summary>
  /// True only in the states that show a message window; selection, quantity, counting and
  /// transition states return false.
  /// </summary>
  public bool CanOpenQuitDialog() {
    if(sellStatus == eSellStatus.MsgWho)
      return true;
    if(sellStatus == eSellStatus.UpdateValuable)
      return true;
    if(sellStatus == eSellStatus.MsgConfirmGoldOne)
      return true;
    if(sellStatus == eSellStatus.MsgConfirmGoldPlural)
      return true;
    if(sellStatus == eSellStatus.LimmitMoney)
      return true;
    if(sellStatus == eSellStatus.TermFin)
      return true;
    if(sellStatus == eSellStatus.MsgBought)
      return true;

    return false;
  }

  private bool SellStatusInit() {
    isChangeList = true;
    // Marks the item list for a rebuild and moves to MsgWho in the same frame.
    sellStatus = eSellStatus.MsgWho;
    return true;
  }

  private bool SellStatusMsgWho() {
    // Message numbers are taken relative to the current shop's mes_offset.
    int mesNo = dq_shop.shop_menu_info.mes_offset + 40;
    // Only after the message finishes are the tabs switched and the tap callbacks set, so tab taps
    // change lists directly outside the state machine from then on.
    if( MessageWindowUtility.MessageBox( mesNo, false, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true ) ) {
      pCharTab.ChangeTabKind( true, true );
      pCharTab.Selected( curCharId );
      pCharTab.SetTapCharacterTabDelegate( TapCharTab );

      pBagTab.ShowBag( true );
      pBagTab.SetTapCharacterTabDelegate( TapBagTab );

      sellStatus = eSellStatus.InitSelectItem;
    }
    return false;
  }


  private bool SellStatusInitSelectItem() {
    // Player tab indices use the item sell window and every other index uses the bag window; when
    // isChangeList is false (after a cancel), the list keeps its earlier contents.
    if( GUIUtility.IsPlayerIndex( curCharId ) ){
      pSellWindow.Open();
      if( isChangeList ) {
        pSellWindow.ChangeList( curCharId );
      }
      pSellWindow.SetEnable(true);
    } else {
      pSellBagWindow.Open();
      if( isChangeList ) {
        pSellBagWindow.ChangeList( curCharId );
      }
      pSellBagWindow.SetEnable(true);
    }

    // While an item is being chosen, only the combined back-close button is shown and the quantity
    // window is hidden.
    pBackBtn.Close();
    pBackCloseBtn.Open();
    pFiledCharTab.RevertCharacterTabStatus();
    pIncDecWindow.Close();
    sellStatus = eSellStatus.UpdateSelectItem;
    return true;
  }


  /// <summary>
  /// Back goes to the top menu. A sell press locks UI input, which TermSelectItem unlocks on the
  /// next frame.
  /// </summary>
  private bool SellStatusUpdateSelectItem() {
    if( pBackCloseBtn.PressBtn == nameShop.ePressCmnBtn.Back ) {
      sellStatus = eSellStatus.ReturnTopMenu;
    } else if( pSellWindow.IsPressSellBtn || pSellBagWindow.IsPressSellBtn ) {
      UICamera.LockInput( this.GetType().FullName );

      if( pSellWindow.IsPressSellBtn ) {
        selectItemSet = pSellWindow.GetSelectShopListItemOne();
      }

      if( pSellBagWindow.IsPressSellBtn ) {
        // If both windows report a press, the bag's item wins because it is read last.
        selectItemSet = pSellBagWindow.GetSelectShopListItemOne();
      }

      pSellWindow.ClearSellBtn();
      pSellBagWindow.ClearSellBtn();

      // Example: with 3 held, the quantity picker opens; with 1 held, selectNum is forced to 1 and
      // the picker is skipped.
      if( selectItemSet.num > 1 ){
        nextSellStatus = eSellStatus.InitSelectNum;
      } else {
        selectNum = 1;
        nextSellStatus = eSellStatus.InitValuable;
      }

      sellStatus = eSellStatus.TermSelectItem;
    }

    return false;
  }


  private bool SellStatusTermSelectItem() {
    UICamera.UnlockInput( this.GetType().FullName );

    // 選んだアイテムが売られた回数はもらっておく
    oldSellCount = pUserData.GetSellItemCount( selectItemSet.item_no );

    sellStatus = nextSellStatus;
    return true;
  }


  private bool SellStatusInitSelectNum() {
    pIncDecWindow.SetEnable(true);
    // The held count is passed as the upper limit that CheckIncEnable enforces.
    pIncDecWindow.Open( selectItemSet.item_no, selectItemSet.num );
    pBackCloseBtn.Close();
    pBackBtn.Open();
    pSellWindow.SetEnable( false );
    pSellBagWindow.SetEnable( false );
    // The lists and character tabs are disabled so the chosen item cannot change while its
    // quantity is picked.
    pFiledCharTab.DisableAndDarknessCharacterTab();
    sellStatus = eSellStatus.UpdateSelectNum;
    return true;
  }


  /// <summary>
  /// Both branches lock input, and TermSelectNum releases it next frame; Back returns to item
  /// selection without rebuilding the list.
  /// </summary>
  private bool SellStatusUpdateSelectNum() {
    if( pBackBtn.PressBtn == nameShop.ePressCmnBtn.Back ) {
      UICamera.LockInput( this.GetType().FullName );

      isChangeList = false;
      nextSellStatus = eSellStatus.InitSelectItem;
      sellStatus = eSellStatus.TermSelectNum;
    } else if( pIncDecWindow.IsPressDecideBtn ){
      UICamera.LockInput( this.GetType().FullName );

      nextSellStatus = eSellStatus.InitValuable;
      sellStatus = eSellStatus.TermSelectNum;
    }
    return false;
  }


  private bool SellStatusTermSelectNum() {
    UICamera.UnlockInput( this.GetType().FullName );

    pIncDecWindow.SetEnable(false);

    // On the Back path this value is not used, because the next sell press sets selectNum again.
    selectNum = pIncDecWindow.SelectNum;

    sellStatus = nextSellStatus;
    return true;
  }



  private bool SellStatusInitValuable() {
    pBackCloseBtn.Close();
    pBackBtn.Close();
    pSellWindow.SetEnable( false );
    pSellBagWindow.SetEnable( false );

    // GetInfo fills the shared nameShop.sItemInfo for this item. Valuable items get an extra
    // yes/no prompt; all others go to the gold confirmation chosen by quantity.
    nameShop.sItemInfo.GetInfo( selectItemSet.item_no, false );
    if( nameShop.sItemInfo.IsValuable ) {
      sellStatus = eSellStatus.UpdateValuable;
    } else {
      if( selectNum==1 ){
        nextSellStatus = eSellStatus.MsgConfirmGoldOne;
      } else {
        nextSellStatus = eSellStatus.MsgConfirmGoldPlural;
      }
      sellStatus = eSellStatus.TermValuable;
    }
    return true;
  }


  private bool SellStatusUpdateValuable() {
    bool isNext = false;
    if( MessageWindowUtility.MessageBox(
      dq_shop.shop_menu_info.mes_offset+44,
      true,
      MessageWindow.Style.MessageWithSelect2, 
      MessageWindow.Style.None, 
      MessageWindow.Position.Upper, 
      false, 
      true, 
      true 
    )){
      // Yes goes straight to InitSell, so valuable items skip the gold confirmation; No returns to
      // item selection and keeps the list.
      if( MessageWindowUtility.GetMessageBoxResult() == MessageWindowUtility.InputResult.Yes ) {
        nextSellStatus = eSellStatus.InitSell;
      } else {
        isChangeList = false;
        nextSellStatus = eSellStatus.InitSelectItem;
      }
      sellStatus = eSellStatus.TermValuable;
      isNext = true;
    }
    return isNext;
  }


  private bool SellStatusTermValuable() {
    // On the non-valuable path from InitValuable, this moves on to one of the gold confirmation
    // messages.
    sellStatus = nextSellStatus;
    return true;
  }


  private bool SellStatusMsgConfirmGoldOne() {
    bool isNext = false;
    switch( meStep ){
    case eStep.Init:
      mMsgNo = dq_shop.shop_menu_info.mes_offset + 45;

      nameShop.sItemInfo.GetInfo( selectItemSet.item_no, false );

      // Tag 0 is filled with the item name and total price before the box first shows. The Init
      // step returns true, so the box appears in the same frame.
      MessageWindowUtility.SetTagString( 0, nameShop.sItemInfo.itemName );
      MessageWindowUtility.SetTagValue( 0, GetItemMoney( selectItemSet.item_no, selectNum ) );
      if( lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON ){
        MessageWindowUtility.SetGameItemNo(0,selectItemSet.item_no);
      }
      meStep = eStep.Update;
      isNext = true;
      break;

    case eStep.Update:
      if( MessageWindowUtility.MessageBox(
        mMsgNo, 
        true, 
        MessageWindow.Style.MessageWithSelect2, 
        MessageWindow.Style.None, 
        MessageWindow.Position.Upper, 
        false, 
        true, 
        true 
      ) ){
        if( MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes ){
          nextSellStatus = eSellStatus.InitSell;
        } else {
          isChangeList = false;
          nextSellStatus = eSellStatus.InitSelectItem;
        }
        // meStep goes back to Init in Term, so the next message handler starts from its first
        // step.
        meStep = eStep.Term;
        isNext = true;
      }
      break;

    case eStep.Term:
      sellStatus = nextSellStatus;
      meStep = eStep.Init;
      isNext = true;
      break;
    }
    return isNext;
  }


  private bool SellStatusMsgConfirmGoldPlural() {
    bool isNext = false;
    switch( meStep ) {
    case eStep.Init:
      // Two messages: the first shows the item name and the count, and the second asks yes/no
      // about the total price.
      mMsgNo = dq_shop.shop_menu_info.mes_offset + 46;

      nameShop.sItemInfo.GetInfo( selectItemSet.item_no, false );

      MessageWindowUtility.SetTagString( 0, nameShop.sItemInfo.itemName );
      MessageWindowUtility.SetTagValue( 0, selectNum );
      if( lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON ){
        MessageWindowUtility.SetGameItemNo(0,selectItemSet.item_no);
      }

      meStep = eStep.Update;
      isNext = true;
      break;

    case eStep.Update:
      if( MessageWindowUtility.MessageBox(
        mMsgNo, 
        true, 
        MessageWindow.Style.MessageClick, 
        MessageWindow.Style.None, 
        MessageWindow.Position.Upper, 
        true, 
        true, 
        false 
      ) ){
        // Returning false after a step change means the second message is shown on the next frame.
        MessageWindowUtility.FadeBg( false );
        mMsgNo = dq_shop.shop_menu_info.mes_offset + 47;
        // Only the tag value is replaced, from count to total price; the item name tag stays in
        // place.
        MessageWindowUtility.SetTagValue( 0, GetItemMoney( selectItemSet.item_no, selectNum ) );
        meStep = eStep.Update2;
      }
      break;

    case eStep.Update2:
      if( MessageWindowUtility.MessageBox(
        mMsgNo, 
        true, 
        MessageWindow.Style.MessageWithSelect2, 
        MessageWindow.Style.None, 
        MessageWindow.Position.Upper, 
        false, 
        true, 
        true 
      ) ){
        if( MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes ){
          nextSellStatus = eSellStatus.InitSell;
        } else {
          isChangeList = false;
          nextSellStatus = eSellStatus.InitSelectItem;
        }
        meStep = eStep.Term;
        isNext = true;
      }
      break;

    case eStep.Term:
      sellStatus = nextSellStatus;
      meStep = eStep.Init;
      isNext = true;
      break;
    }
    return isNext;
  }



  private bool  SellStatusInitSell() {
    MessageWindowUtility.FadeBg( false );
    // The sale goes ahead only if money afterwards stays at or below 99999999. Example: 99999900
    // plus a price of 150 gives 100000050, so the flow goes to LimmitMoney.
    if( (pUserData.Money + GetItemMoney( selectItemSet.item_no, selectNum )) <= 99999999 ){
      sellStatus = eSellStatus.Sell;
    } else {
      sellStatus = eSellStatus.LimmitMoney;
    }
    return true;
  }


  /// <summary>
  /// Shows one click message and then leaves for the top menu; the Update and Term steps return
  /// false, so each change takes effect on a later frame.
  /// </summary>
  private bool SellStatusLimmitMoney() {
    bool isNext = false;
    switch( meStep ) {
    case eStep.Init:
      mMsgNo = dq_shop.shop_menu_info.mes_offset + 50;
      meStep = eStep.Update;
      isNext = true;
      break;

    case eStep.Update:
      if( MessageWindowUtility.MessageBox(
        mMsgNo, 
        true, 
        MessageWindow.Style.MessageClick, 
        MessageWindow.Style.None, 
        MessageWindow.Position.Upper, 
        false, 
        true, 
        true 
      ) ){
        pIncDecWindow.Close();
        nextSellStatus = eSellStatus.ReturnTopMenu;
        meStep = eStep.Term;
      }
      break;

    case eStep.Term:
      sellStatus = nextSellStatus;
      meStep = eStep.Init;
      break;
    }
    return isNext;
  }



  private bool SellStatusSell() {
    // 売却
    if (curCharId < 4){
      // Indices below 4 are party members: the tab order is mapped to a unit id. The equipped slot
      // is removed before DeleteItem, because DeleteItem skips entries that CheckEquipListNo
      // reports as equipped.
      int cid = GUIUtility.GetUnitIDByOrder( curCharId );
      if( selectItemSet.equip != 255 ) {
        pUserData.RemoveEquipType( cid, selectItemSet.equip );
      }
      DeleteItem( cid, selectItemSet.item_no, selectNum );
    } else {
      // Any other index is the party bag, which is emptied through the item data directly with id
      // 4.
      pPartyItemData.DeleteItem( 4, selectItemSet.item_no, (short)selectNum );
    }

    // ゴールド増やす！
    int money = GetItemMoney( selectItemSet.item_no, selectNum );
    // The price uses oldSellCount from item selection, so it matches the amount shown in the
    // confirmation.
    pUserData.Money += money;

    // 売却回数をカウント
    pUserData.AddSellItemCount( selectItemSet.item_no, selectNum );

    sellStatus = eSellStatus.InitFin;
    return true;
  }


  private bool SellStatusInitFin() {
    // The count animation starts from the amount the money window is showing now.
    beforeMoney = pMoneyWindow.GetDispMoney();
    pMoneyWindow.InitDispCount( beforeMoney, Time.realtimeSinceStartup, 0f );
    sellStatus = eSellStatus.UpdateFin;
    return true;
  }


  private bool SellStatusUpdateFin() {
    pMoneyWindow.UpdateDispCount();
    // Returns false every frame, polling once per frame until the count finishes.
    if( pMoneyWindow.IsFinishedDispCount() ) {
      sellStatus = eSellStatus.TermFin;
    }
    return false;
  }


  private bool SellStatusTermFin() {
    bool isNext = false;
    switch( meStep ){
    case eStep.Init:
      // Two click messages in a row, then Term decides whether selling can go on.
      mMsgNo = dq_shop.shop_menu_info.mes_offset + 48;
      meStep = eStep.Update;
      isNext = true;
      break;

    case eStep.Update:
      if( MessageWindowUtility.MessageBox(
        mMsgNo, 
        true, 
        MessageWindow.Style.MessageClick, 
        MessageWindow.Style.None, 
        MessageWindow.Position.Upper, 
        true, 
        true, 
        false 
      ) ){
        MessageWindowUtility.FadeBg( false );
        mMsgNo = dq_shop.shop_menu_info.mes_offset + 52;
        meStep = eStep.Update2;
      }
      break;

    case eStep.Update2:
      if( MessageWindowUtility.MessageBox(
        mMsgNo, 
        true, 
        MessageWindow.Style.MessageClick, 
        MessageWindow.Style.None, 
        MessageWindow.Position.Upper, 
        false, 
        true, 
        true 
      ) ){
        meStep = eStep.Term;
      }
      break;

    case eStep.Term:
      // The list is rebuilt only if money is strictly below the cap and something sellable
      // remains. Example: at exactly 99999999 the flow returns to the top menu.
      if( pUserData.Money < 99999999 && IsSellEnableItem() ){
        isChangeList = true;
        sellStatus = eSellStatus.InitSelectItem;
      } else {
        sellStatus = eSellStatus.ReturnTopMenu;
      }
      meStep = eStep.Init;
      isNext = true;
      break;
    }
    return isNext;
  }




  // ////////////////////////////////////////////////////////////////////////
  // 終了プロセス
  //
  // Term
  // ////////////////////////////////////////////////////////////////////////
  public void Term() {
    // Only the tab modes are restored here; the sell windows are not closed.
    pCharTab.ChangeTabKind( false, false );
    pBagTab.ShowBag( false );
  }


  // ////////////////////////////////////////////////////////////////////////
  // コールバック関数
  //
  // Call back
  // ////////////////////////////////////////////////////////////////////////
  private void TapCharTab( UIRadioButton obj ) {
    // The selected index comes from the tapped button, and the list switches at once. The
    // list-first-active flag is carried over from the window being hidden.
    curCharId = obj.Data;
    pSellBagWindow.Close();
    pSellWindow.Open();
    if( pSellBagWindow.IsListFirstActive() ) pSellWindow.ListFirstActive();
    pSellWindow.ChangeList( curCharId );
    pSellWindow.SetEnable(true);
  }

  /// <summary>
  /// Mirrors TapCharTab but shows the bag list instead.
  /// </summary>
  private void TapBagTab( UIRadioButton obj ) {
    curCharId = obj.Data;
    pSellWindow.Close();
    pSellBagWindow.Open();

    if( pSellWindow.IsListFirstActive() ) pSellBagWindow.ListFirstActive();
    pSellBagWindow.ChangeList( curCharId );
    pSellBagWindow.SetEnable(true);
  }


  public bool CheckIncEnable( int select_item, int num, int max_num ) {
    // Example: num 3 with max_num 3 blocks the increase.
    return (num+1 <= max_num);
  }

  public bool CheckDecEnable( int select_item, int num ) {
    // The count can never go below 1: num 1 blocks the decrease.
    return (num-1 >= 1);
  }



  /// <summary>
  /// Each unit is priced at the sell count it would reach, so unit i uses oldSellCount + i.
  /// Example: oldSellCount 2 and num 3 sum the prices at counts 3, 4 and 5; num 0 gives 0.
  /// </summary>
  public int GetItemMoney( int select_item, int num ) {
    int money = 0;
    for( int i=1; i<num+1; i++ ) {
      money += shop_cmd_func.GetItemShopSellMoney( select_item, (oldSellCount + i) );
    }
    return money;
  }



  // アイテム削除
  // return : 指定のアイテムを全て削除したら true, 出来なければ false
  private bool DeleteItem( int cid /*ID*/, int item_id /*アイテムID*/, int num /*欲しい個数*/ )
  {
    // Only ids below 4 are edited here: matching entries that are not equipped are cleared until
    // num reaches 0, then PackItem compacts the list. For other ids num stays unchanged, so the
    // result is false.
    if( cid < 4 )
    {
      // アイテムデータに必要アイテムを選ぶ
      USER_PERSON_ITEM_DATA[] item_data = pPartyItemData.GetItemAdr( cid );

      // リスト全検索
      for( int i=0; i<item_data.Length; i++ )
      {
        // 指定アイテムを見つけた
        if( item_id == item_data[i].item_no )
        {
          // 装備品の判定
          if( pPartyItemData.CheckEquipListNo( cid , i ) == 0 )
          {
            // 指定アイテムを削除
            item_data[i].item_no = 0;
            if( --num <= 0 ) break;
          }
        }
      }
      pPartyItemData.PackItem( cid );
    }

    // Fires when fewer copies that are not equipped were found than the count requested.
    Debug.AssertMsg( num == 0 , "売る個数がおかしい！" );

    return num == 0;
  }






  private bool IsSellEnableItem() {
    // Walks the five party order slots. Order 4 is the bag and raises the scan limit to 396; other
    // slots are scanned only if that character is currently in the party.
    int  check_max_party_item = 12;

    for( int i = 0 ; i < 5; ++i ){
      int work_order = pUserData.GetPartyOrder(i);
      if( work_order == 4 ){
        check_max_party_item = 396;
      } else {
        if( pUserData.CheckCharaNowParty( work_order ) == false ){
          continue;
        }
      }

      for( int j = 0; j < check_max_party_item; ++j ){
        int item_no = pPartyItemData.GetItemListNo( work_order, j );
        if( item_no < 1 ){
          continue;
        }
        // Items with check bit 8 set are skipped; the first nonzero item with the bit clear makes
        // the result true.
        if( itemdata.IsCheckItemBit( item_no, 8 ) != 0 ){
          continue;
        }
        return true;
      }
    }
    return false;
  }







  // 売るコマンドのステート定義  
  private enum eSellStatus {
    Init = 0,
    MsgWho,
    InitSelectItem,
    UpdateSelectItem,
    TermSelectItem,
    InitSelectNum,
    UpdateSelectNum,
    TermSelectNum,
    InitValuable,
    UpdateValuable,
    TermValuable,
    MsgConfirmGoldOne,
    MsgConfirmGoldPlural,
    InitSell,
    LimmitMoney,
    Sell,
    InitFin,
    UpdateFin,
    TermFin,
    /// <summary>
    /// MsgBought has no case in Update, so reaching it would end the loop through default.
    /// </summary>
    MsgBought,

    // 行き先のステートを特別に記述
    ReturnTopMenu,
    /// <summary>
    /// Reached through the close button check at the top of Update.
    /// </summary>
    ReturnField,
    Term,
    Unknown,
  }

  // メッセージシーケンス
  private enum eStep {
    /// <summary>
    /// Step counter shared by every message handler; Update2 is used only by the handlers that show
    /// two messages.
    /// </summary>
    Init = 0,
    Update,
    Update2, 
    Term,
  }


}
