/*
 * Turns button presses into the next shop UI status each time UpdateCommand is polled: close comes
 * before buy and sell, and no press returns None. InitCommand and TermCommand do nothing.
 */
using UnityEngine;

public class CtrlTopMenu {

  // /* メンバ変数 */
  iCloseBtnWindow pCloseBtn; 
  iTopMenuWindow pTopMenu;


  // /* コンストラクタ */
  public CtrlTopMenu( iTopMenuWindow topMenu,  iCloseBtnWindow	closeBtn ) {
    pTopMenu = topMenu;
    pCloseBtn = closeBtn;

  }


  // コマンド初期化
  public void InitCommand() {

  }

  // コマンド更新
  public eShopUIStatus UpdateCommand() {
    eShopUIStatus retState = eShopUIStatus.None;

    if( pCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close ) {
      retState = eShopUIStatus.InitFin;
    } else if( pTopMenu.PressBtn == TopMenuPressBtn.Buy ) {
      retState = eShopUIStatus.LoadBuy;
    } else if( pTopMenu.PressBtn == TopMenuPressBtn.Sell ) {
      retState = eShopUIStatus.LoadSell;
    } else {
      retState = eShopUIStatus.None;
    }

    return retState;
  }

  // コマンド後始末
  public void TermCommand() {

  }
}
