/*
 * Runs the buy flow of a shop or casino counter as a state machine that the caller drives once per
 * frame. Update keeps calling eBuyStatus handlers while they return true, and stops when one must
 * wait for input, a message box, a sound or an animation. The flow goes from item choice through
 * quantity, price confirmation and recipient choice, with inventory sorting, equipping and
 * cursed-slot checks, to BuyStatusBuy. BuyStatusBuy takes gold or casino coins, hands out the
 * items, and the flow then loops back to item choice. Message states share meStep and reset it
 * when they leave, and nameShop.sItemInfo is a shared lookup that several states reload with
 * GetInfo. Init must run before Update.
 */
using UnityEngine;

public class CtrlBuy
{
	private const int MONEY_COUNTER_MAX = 30;

	/// <summary>
	/// Id given to Init; SetItemTbl uses it to pick the shop list or the casino list.
	/// </summary>
	private int shopId;

	private iBackCloseBtnWindow pBackCloseBtn;

	private iBackBtnWindow pBackBtn;

	private iCloseBtnWindow pCloseBtn;

	private iItemBuyWindow pBuyWindow;

	private iIncDecWindow pIncDecWindow;

	private iMoneyWindow pMoneyWindow;

	private iCharaSelectWindow pCharSelWindow;

	private iPartyItemStatusWindow pPartyItemWindow;

	/// <summary>
	/// Current state read by Update's dispatch loop. The Close check at the top of Update can
	/// overwrite it at the start of any frame.
	/// </summary>
	private CtrlBuy.eBuyStatus buyStatus;

	/// <summary>
	/// Target state chosen by a selection or a yes/no branch. A following Term state or step
	/// applies it, so input unlocking and window disabling happen before the move.
	/// </summary>
	private CtrlBuy.eBuyStatus nextBuyStatus;

	/// <summary>
	/// Sub-step of the current message state: Init sets the text, Update polls the box, and Update2
	/// or Term finish. Every message state resets it to Init when it changes buyStatus, so the next
	/// message starts at its setup step.
	/// </summary>
	private CtrlBuy.eStep meStep;

	/// <summary>
	/// Message id for the current message state: mes_offset plus a fixed step in shop mode, a fixed
	/// id otherwise.
	/// </summary>
	private int mMsgNo;

	/// <summary>
	/// Twelve rows filled by SetItemTbl. id is the item, and the second value given to Set is read
	/// back as num, which is the coin price per unit in casino mode.
	/// </summary>
	private nameShop.sItemSet[] setItemTbl;

	/// <summary>
	/// Cursor row in the buy window. It is set only when leaving item choice and is never reset by
	/// Init, so reopening restores the last row. It also picks the casino price row for
	/// GetItemMoney and CheckIncEnable.
	/// </summary>
	private int selectIndex;

	/// <summary>
	/// Item id of the chosen row, read by the later states and by the inc/dec callbacks.
	/// </summary>
	private int selectItem;

	/// <summary>
	/// Row chosen in the character window. Rows below 4 get the cursed-equipment check; row 4 takes
	/// the MsgToBag path and is passed to GetItem in place of a unit id.
	/// </summary>
	private int selectCharIndex;

	/// <summary>
	/// Quantity being bought. InitSelectItem resets it to 1, and only the item path changes it,
	/// through the inc/dec window.
	/// </summary>
	private int selectNum;

	/// <summary>
	/// Whether the purchase ends in handing the item over (Have) or equipping it (Equip).
	/// BuyStatusBuy goes on to BuyStatusEquip only for Equip.
	/// </summary>
	private CtrlBuy.eBuyAct buyAct;

	/// <summary>
	/// Money value shown before the purchase, used to seed the counting animation in InitFin.
	/// </summary>
	private int beforeMoney;

	private CUserData pUserData;

	private CPartyItemData pPartyItemData;

	private CDqSaveData pSaveData;

	/// <summary>
	/// Stores the windows and caches the save's user data and party item data. The item table is
	/// allocated once here and refilled by each Init.
	/// </summary>
	public CtrlBuy(iItemBuyWindow buyWindow, iIncDecWindow incDecWindow, iMoneyWindow moneyWindow, iCharaSelectWindow charSelWindow, iPartyItemStatusWindow partyItemWindow, iBackBtnWindow backBtn, iCloseBtnWindow closeBtn, iBackCloseBtnWindow backCloseBtn)
	{
		this.pBuyWindow = buyWindow;
		this.pBackCloseBtn = backCloseBtn;
		this.pBackBtn = backBtn;
		this.pCloseBtn = closeBtn;
		this.pIncDecWindow = incDecWindow;
		this.pMoneyWindow = moneyWindow;
		this.pCharSelWindow = charSelWindow;
		this.pPartyItemWindow = partyItemWindow;
		this.setItemTbl = new nameShop.sItemSet[12];
		CDqSaveData saveData = dq_main.SaveData;
		this.pUserData = saveData.UserData;
		this.pPartyItemData = this.pUserData.PartyItemData;
		this.selectIndex = 0;
	}

	/// <summary>
	/// Call before Update on each visit. It fills the item table and opens the buy window on the
	/// remembered cursor row. It wires the inc/dec window to this class's limit and price callbacks
	/// and restarts the state machine at Init.
	/// </summary>
	public void Init(int shop_id)
	{
		this.shopId = shop_id;
		UIDebug.Log("店番号:" + shop_id);
		this.SetItemTbl();
		this.pBuyWindow.Init(this.setItemTbl, this.pPartyItemWindow, this.selectIndex);
		this.pCharSelWindow.Init(this.pPartyItemWindow);
		this.pPartyItemWindow.Init();
		// The inc/dec window asks these callbacks whether + and - are allowed and what the current
		// quantity costs.
		this.pIncDecWindow.SetCheckIncDelegate(new iIncDecWindow.CheckIncDelegate(this.CheckIncEnable));
		this.pIncDecWindow.SetCheckDecDelegate(new iIncDecWindow.CheckDecDelegate(this.CheckDecEnable));
		this.pIncDecWindow.SetGetMoneyDelegate(new iIncDecWindow.GetMoneyDelegate(this.GetItemMoney));
		this.selectCharIndex = 0;
		this.selectItem = 0;
		this.selectNum = 0;
		this.buyStatus = CtrlBuy.eBuyStatus.Init;
	}

	/// <summary>
	/// Called once per frame. A handler that returns true lets the new state run in the same frame;
	/// one that returns false waits for the next call. Exit states set the result and end the loop,
	/// so the method returns None while the buy flow is still running.
	/// </summary>
	public eShopUIStatus Update()
	{
		bool flag = true;
		eShopUIStatus result = eShopUIStatus.None;
		// A Close press on the back/close button overrides any active state and leaves to the
		// field this frame.
		if (this.pBackCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close)
		{
			this.buyStatus = CtrlBuy.eBuyStatus.ReturnField;
		}
		while (flag)
		{
			switch (this.buyStatus)
			{
			case CtrlBuy.eBuyStatus.Init:
				flag = this.BuyStatusInit();
				break;
			case CtrlBuy.eBuyStatus.MsgWhat:
				flag = this.BuyStatusMsgWhat();
				break;
			case CtrlBuy.eBuyStatus.InitSelectItem:
				flag = this.BuyStatusInitSelectItem();
				break;
			case CtrlBuy.eBuyStatus.UpdateSelectItem:
				flag = this.BuyStatusUpdateSelectItem();
				break;
			case CtrlBuy.eBuyStatus.TermSelectItem:
				flag = this.BuyStatusTermSelectItem();
				break;
			case CtrlBuy.eBuyStatus.InitSelectNum:
				flag = this.BuyStatusInitSelectNum();
				break;
			case CtrlBuy.eBuyStatus.UpdateSelectNum:
				flag = this.BuyStatusUpdateSelectNum();
				break;
			case CtrlBuy.eBuyStatus.TermSelectNum:
				flag = this.BuyStatusTermSelectNum();
				break;
			case CtrlBuy.eBuyStatus.MsgConfirmGoldEquip:
				flag = this.BuyStatusMsgConfirmGoldEquip();
				break;
			case CtrlBuy.eBuyStatus.MsgConfirmGoldItem:
				flag = this.BuyStatusMsgConfirmGoldItem();
				break;
			case CtrlBuy.eBuyStatus.MsgWho:
				flag = this.BuyStatusMsgWho();
				break;
			case CtrlBuy.eBuyStatus.InitSelectWhom:
				flag = this.BuyStatusInitSelectWhom();
				break;
			case CtrlBuy.eBuyStatus.UpdateSelectWhom:
				flag = this.BuyStatusUpdateSelectWhom();
				break;
			case CtrlBuy.eBuyStatus.TermSelectWhom:
				flag = this.BuyStatusTermSelectWhom();
				break;
			case CtrlBuy.eBuyStatus.CheckWho:
				flag = this.BuyStatusCheckWho();
				break;
			case CtrlBuy.eBuyStatus.MsgArrange:
				flag = this.BuyStatusMsgArrange();
				break;
			case CtrlBuy.eBuyStatus.MsgCannotArrange:
				flag = this.BuyStatusMsgCannotArrange();
				break;
			case CtrlBuy.eBuyStatus.MsgArranged:
				flag = this.BuyStatusMsgArranged();
				break;
			case CtrlBuy.eBuyStatus.CheckEquip:
				flag = this.BuyStatusCheckEquip();
				break;
			case CtrlBuy.eBuyStatus.MsgEquipHere:
				flag = this.BuyStatusMsgEquipHere();
				break;
			case CtrlBuy.eBuyStatus.MsgCannotEquip:
				flag = this.BuyStatusMsgCannotEquip();
				break;
			case CtrlBuy.eBuyStatus.MsgOtherHave:
				flag = this.BuyStatusMsgOtherHave();
				break;
			case CtrlBuy.eBuyStatus.InitCurse:
				flag = this.BuyStatusInitCurse();
				break;
			case CtrlBuy.eBuyStatus.UpdateCurse0:
				flag = this.BuyStatusUpdateCurse0();
				break;
			case CtrlBuy.eBuyStatus.UpdateCurse1:
				flag = this.BuyStatusUpdateCurse1();
				break;
			case CtrlBuy.eBuyStatus.MsgToBag:
				flag = this.BuyStatusMsgToBag();
				break;
			case CtrlBuy.eBuyStatus.MsgToUser:
				flag = this.BuyStatusMsgToUser();
				break;
			case CtrlBuy.eBuyStatus.MsgToCoffin:
				flag = this.BuyStatusMsgToCoffin();
				break;
			case CtrlBuy.eBuyStatus.CheckDead:
				flag = this.BuyStatusCheckDead();
				break;
			case CtrlBuy.eBuyStatus.Buy:
				flag = this.BuyStatusBuy();
				break;
			case CtrlBuy.eBuyStatus.Equip:
				flag = this.BuyStatusEquip();
				break;
			case CtrlBuy.eBuyStatus.IntoBag:
				flag = this.BuyStatusIntoBag();
				break;
			case CtrlBuy.eBuyStatus.MsgEquipped:
				flag = this.BuyStatusMsgEquipped();
				break;
			case CtrlBuy.eBuyStatus.InitFin:
				flag = this.BuyStatusInitFin();
				break;
			case CtrlBuy.eBuyStatus.UpdateFin:
				flag = this.BuyStatusUpdateFin();
				break;
			case CtrlBuy.eBuyStatus.TermFin:
				flag = this.BuyStatusTermFin();
				break;
			case CtrlBuy.eBuyStatus.MsgHokanimo:
				flag = this.BuyStatusMsgHokanimo();
				break;
			case CtrlBuy.eBuyStatus.ReturnTopMenu:
				// Back from item choice: tells the caller which menu follows, with a different
				// result in shop and casino mode.
				if (ShopUtility.IsShopMode())
				{
					result = eShopUIStatus.MsgElse;
				}
				else
				{
					result = eShopUIStatus.UpdateCasinoBeginSecond;
				}
				flag = false;
				break;
			// Close from any state ends up here and reports InitFin to the caller.
			case CtrlBuy.eBuyStatus.ReturnField:
				result = eShopUIStatus.InitFin;
				flag = false;
				break;
			// States without a case, such as Term and Unknown, stop the loop and return None.
			default:
				flag = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// True only in message states and IntoBag. A quit dialog therefore cannot open during
	/// selection windows, checks, the purchase itself or the money animation.
	/// </summary>
	public bool CanOpenQuitDialog()
	{
		return this.buyStatus == CtrlBuy.eBuyStatus.MsgWhat || this.buyStatus == CtrlBuy.eBuyStatus.MsgConfirmGoldEquip || this.buyStatus == CtrlBuy.eBuyStatus.MsgConfirmGoldItem || this.buyStatus == CtrlBuy.eBuyStatus.MsgArrange || this.buyStatus == CtrlBuy.eBuyStatus.MsgCannotArrange || this.buyStatus == CtrlBuy.eBuyStatus.MsgArranged || this.buyStatus == CtrlBuy.eBuyStatus.MsgEquipHere || this.buyStatus == CtrlBuy.eBuyStatus.MsgCannotEquip || this.buyStatus == CtrlBuy.eBuyStatus.MsgOtherHave || this.buyStatus == CtrlBuy.eBuyStatus.MsgToBag || this.buyStatus == CtrlBuy.eBuyStatus.MsgToUser || this.buyStatus == CtrlBuy.eBuyStatus.MsgToCoffin || this.buyStatus == CtrlBuy.eBuyStatus.IntoBag || this.buyStatus == CtrlBuy.eBuyStatus.MsgEquipped || this.buyStatus == CtrlBuy.eBuyStatus.MsgHokanimo;
	}

	/// <summary>
	/// Entry state of each visit. It resets meStep so MsgWhat starts with its setup step.
	/// </summary>
	private bool BuyStatusInit()
	{
		this.buyStatus = CtrlBuy.eBuyStatus.MsgWhat;
		this.meStep = CtrlBuy.eStep.Init;
		return true;
	}

	private bool BuyStatusMsgWhat()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			// Hides every window before the greeting, so returning here from MsgOtherHave also
			// starts from a bare screen.
			this.pBuyWindow.Close();
			this.pBuyWindow.CloseDescriptWindow(false);
			this.pBackCloseBtn.Close(0.0);
			this.pBackBtn.Close(0.0);
			this.pCloseBtn.Close(0.0);
			this.pIncDecWindow.Close(0.0);
			this.pCharSelWindow.Close();
			this.pPartyItemWindow.Close(0.0);
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 11) : 13006);
			this.meStep = CtrlBuy.eStep.Update;
			// Returning true lets the Update step show the message in this same frame.
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			// MessageBox is polled each frame and returns true once the message is done.
			if (MessageWindowUtility.MessageBox(this.mMsgNo, false, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				this.buyStatus = CtrlBuy.eBuyStatus.InitSelectItem;
				this.meStep = CtrlBuy.eStep.Init;
			}
			break;
		}
		return result;
	}

	private bool BuyStatusInitSelectItem()
	{
		// Re-entered after cancels, back presses and each finished purchase. It reopens the buy
		// window and resets the recipient row and quantity every time.
		this.pBuyWindow.Open();
		this.pBuyWindow.SetEnable(true);
		this.pBuyWindow.SetEnableBuyButton();
		// Shop mode offers the back-and-close button, casino mode only the close button.
		if (ShopUtility.IsShopMode())
		{
			this.pBackBtn.Close(0.0);
			this.pCloseBtn.Close(0.0);
			this.pBackCloseBtn.Open(0.0);
		}
		else
		{
			this.pBackCloseBtn.Close(0.0);
			this.pBackBtn.Close(0.0);
			this.pCloseBtn.Open(0.0);
		}
		this.pCharSelWindow.Close();
		this.pPartyItemWindow.Open(0.0);
		this.pPartyItemWindow.SetPartyItemInfo(this.selectItem);
		this.pPartyItemWindow.SetEnableParty(255);
		this.selectCharIndex = 0;
		// Equipment skips the quantity window, so it is bought one at a time.
		this.selectNum = 1;
		this.buyStatus = CtrlBuy.eBuyStatus.UpdateSelectItem;
		return true;
	}

	private bool BuyStatusUpdateSelectItem()
	{
		// Button checks are ordered: back wins over close, which wins over buy.
		if (this.pBackCloseBtn.PressBtn == nameShop.ePressCmnBtn.Back)
		{
			this.selectIndex = this.pBuyWindow.GetSelectedIndex();
			this.buyStatus = CtrlBuy.eBuyStatus.ReturnTopMenu;
		}
		else if (this.pCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close)
		{
			this.buyStatus = CtrlBuy.eBuyStatus.ReturnField;
		}
		else if (this.pBuyWindow.IsPressBuyBtn)
		{
			// Input stays locked until TermSelectItem unlocks it on the next frame, since this
			// handler returns false.
			UICamera.LockInput(base.GetType().FullName);
			this.selectIndex = this.pBuyWindow.GetSelectedIndex();
			this.selectItem = this.setItemTbl[this.selectIndex].id;
			// Loads the shared item info so IsEquip describes the chosen item.
			nameShop.sItemInfo.GetInfo(this.selectItem, false);
			if (nameShop.sItemInfo.IsEquip)
			{
				this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgConfirmGoldEquip;
			}
			else
			{
				this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectNum;
			}
			this.buyStatus = CtrlBuy.eBuyStatus.TermSelectItem;
		}
		return false;
	}

	private bool BuyStatusTermSelectItem()
	{
		UICamera.UnlockInput(base.GetType().FullName);
		this.pBuyWindow.SetEnable(false);
		this.buyStatus = this.nextBuyStatus;
		return true;
	}

	private bool BuyStatusInitSelectNum()
	{
		this.pIncDecWindow.SetEnable(true);
		// Opens the quantity window for the chosen item. Its + and - limits come from
		// CheckIncEnable and CheckDecEnable.
		this.pIncDecWindow.Open(this.selectItem, 9);
		this.pBackCloseBtn.Close(0.0);
		this.pCloseBtn.Close(0.0);
		this.pBackBtn.Open(0.0);
		this.buyStatus = CtrlBuy.eBuyStatus.UpdateSelectNum;
		return true;
	}

	private bool BuyStatusUpdateSelectNum()
	{
		// Back closes the quantity window and returns to item choice. Decide leaves the window
		// open until MsgConfirmGoldItem's Term step closes it.
		if (this.pBackBtn.PressBtn == nameShop.ePressCmnBtn.Back)
		{
			UICamera.LockInput(base.GetType().FullName);
			this.pIncDecWindow.Close(0.0);
			this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectItem;
			this.buyStatus = CtrlBuy.eBuyStatus.TermSelectNum;
		}
		else if (this.pIncDecWindow.IsPressDecideBtn)
		{
			UICamera.LockInput(base.GetType().FullName);
			this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgConfirmGoldItem;
			this.buyStatus = CtrlBuy.eBuyStatus.TermSelectNum;
		}
		return false;
	}

	private bool BuyStatusTermSelectNum()
	{
		UICamera.UnlockInput(base.GetType().FullName);
		this.pIncDecWindow.SetEnable(false);
		// The chosen quantity is read here, after the window has been disabled.
		this.selectNum = this.pIncDecWindow.SelectNum;
		this.buyStatus = this.nextBuyStatus;
		return true;
	}

	/// <summary>
	/// Confirms an equipment purchase. In shop mode, unless the item's battle action id is one of
	/// the two listed values, a click message runs first and the yes/no prompt then uses mes_offset
	/// + 17. Otherwise the yes/no prompt uses the id set in Init. Yes goes to MsgWho, no goes back
	/// to item choice.
	/// </summary>
	private bool BuyStatusMsgConfirmGoldEquip()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
		{
			this.pBackCloseBtn.Close(0.0);
			this.pCloseBtn.Close(0.0);
			this.pBackBtn.Close(0.0);
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 15) : 13010);
			nameShop.sItemInfo.GetInfo(this.selectItem, false);
			MessageWindowUtility.SetTagString(0, nameShop.sItemInfo.itemName);
			// The price goes into tag slot 1 in shop mode and slot 0 in casino mode.
			MessageWindowUtility.SetTagValue(ShopUtility.IsShopMode() ? 1 : 0, this.GetItemMoney(this.selectItem, this.selectNum));
			// Languages other than Japanese also get an item tag.
			if (lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON)
			{
				MessageWindowUtility.SetTagItem(0, 10000 + nameShop.sItemInfo.GetItemID());
			}
			int actionBattleId = itemdata.GetActionBattleID(this.selectItem);
			if (ShopUtility.IsShopMode() && actionBattleId != 237 && actionBattleId != 651)
			{
				this.meStep = CtrlBuy.eStep.Update;
			}
			else
			{
				this.meStep = CtrlBuy.eStep.Update2;
			}
			result = true;
			break;
		}
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, true, false, true))
			{
				// Only this path switches to the follow-up message; the direct path to Update2
				// keeps the id from Init.
				this.mMsgNo = dq_shop.shop_menu_info.mes_offset + 17;
				MessageWindowUtility.FadeBg(false, null);
				this.meStep = CtrlBuy.eStep.Update2;
			}
			break;
		case CtrlBuy.eStep.Update2:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
				{
					MessageWindowUtility.FadeBg(false, null);
					this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgWho;
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectItem;
				}
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		// Runs on a later frame because the Update2 branch returned false. It applies the branch
		// the prompt chose.
		case CtrlBuy.eStep.Term:
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	/// <summary>
	/// Confirms an item purchase, with name, quantity and total cost in the message. Yes goes to
	/// MsgWho, no goes back to item choice.
	/// </summary>
	private bool BuyStatusMsgConfirmGoldItem()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.pBackCloseBtn.Close(0.0);
			this.pCloseBtn.Close(0.0);
			this.pBackBtn.Close(0.0);
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 16) : 13013);
			nameShop.sItemInfo.GetInfo(this.selectItem, false);
			MessageWindowUtility.SetTagString(0, nameShop.sItemInfo.itemName);
			MessageWindowUtility.SetTagValue(0, this.selectNum);
			// Total cost: for example, a price of 8 with a quantity of 5 gives 40 in shop mode.
			MessageWindowUtility.SetTagValue(1, this.GetItemMoney(this.selectItem, this.selectNum));
			if (lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON)
			{
				MessageWindowUtility.SetGameItemNo(0, this.selectItem);
			}
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
				{
					MessageWindowUtility.FadeBg(false, null);
					this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgWho;
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectItem;
				}
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		case CtrlBuy.eStep.Term:
			// Closes the quantity window that has stayed open since UpdateSelectNum.
			this.pIncDecWindow.Close(0.0);
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	private bool BuyStatusMsgWho()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 20) : 13011);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				this.buyStatus = CtrlBuy.eBuyStatus.InitSelectWhom;
				this.meStep = CtrlBuy.eStep.Init;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Replaces the buy window with the character window, which shows the item, quantity and total.
	/// It starts on the previously chosen row.
	/// </summary>
	private bool BuyStatusInitSelectWhom()
	{
		this.pBuyWindow.Close();
		this.pCharSelWindow.Open(this.selectItem, this.selectNum, this.GetItemMoney(this.selectItem, this.selectNum));
		this.pCharSelWindow.SetEnable(true);
		this.pPartyItemWindow.SetEnableParty(0);
		this.pBackBtn.Close(0.0);
		this.pCloseBtn.Close(0.0);
		this.pBackCloseBtn.Open(0.0);
		this.pCharSelWindow.SetItemList(this.selectCharIndex);
		this.buyStatus = CtrlBuy.eBuyStatus.UpdateSelectWhom;
		return true;
	}

	private bool BuyStatusUpdateSelectWhom()
	{
		// Back returns to item choice; the hand button gives the item to the highlighted row.
		if (this.pBackCloseBtn.PressBtn == nameShop.ePressCmnBtn.Back)
		{
			this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectItem;
			this.buyStatus = CtrlBuy.eBuyStatus.TermSelectWhom;
		}
		else if (this.pCharSelWindow.IsPressHandBtn)
		{
			UICamera.LockInput(base.GetType().FullName);
			// Have is the default act; MsgEquipHere may change it to Equip.
			this.buyAct = CtrlBuy.eBuyAct.Have;
			this.nextBuyStatus = CtrlBuy.eBuyStatus.CheckWho;
			this.buyStatus = CtrlBuy.eBuyStatus.TermSelectWhom;
		}
		return false;
	}

	private bool BuyStatusTermSelectWhom()
	{
		UICamera.UnlockInput(base.GetType().FullName);
		this.pCharSelWindow.SetEnable(false);
		// Recorded on both paths, so going back and returning keeps the last row.
		this.selectCharIndex = this.pCharSelWindow.CurCharIndex;
		this.buyStatus = this.nextBuyStatus;
		return true;
	}

	/// <summary>
	/// Row 4 goes straight to MsgToBag. Otherwise the code checks, for a single unit, whether the
	/// chosen character can hold the item. If so it moves to the equip check; if not, it offers to
	/// sort the character's inventory.
	/// </summary>
	private bool BuyStatusCheckWho()
	{
		this.pBackCloseBtn.Close(0.0);
		this.pBackBtn.Close(0.0);
		if (this.selectCharIndex == 4)
		{
			this.buyStatus = CtrlBuy.eBuyStatus.MsgToBag;
		}
		else if (nameShop.sItemInfo.CanPartyHave(this.pCharSelWindow.CurUnitId, this.selectItem, 1))
		{
			this.buyStatus = CtrlBuy.eBuyStatus.CheckEquip;
		}
		else
		{
			this.buyStatus = CtrlBuy.eBuyStatus.MsgArrange;
		}
		return true;
	}

	private bool BuyStatusMsgArrange()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 21) : 13020);
			MessageWindowUtility.SetTagItem(0, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
				{
					MessageWindowUtility.FadeBg(false, null);
					// A result of 0 leads to MsgCannotArrange. Any other value refreshes the
					// character list and leads to MsgArranged.
					int num = this.pPartyItemData.SeiriItemPerson(this.pCharSelWindow.CurUnitId);
					if (num == 0)
					{
						this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgCannotArrange;
					}
					else
					{
						this.pCharSelWindow.SetItemList(this.selectCharIndex);
						this.pCharSelWindow.SetEnable(false);
						this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgArranged;
					}
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectWhom;
				}
				this.meStep = CtrlBuy.eStep.Term;
				result = true;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	private bool BuyStatusMsgCannotArrange()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 23) : 13023);
			MessageWindowUtility.SetTagItem(0, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, true, true, false))
			{
				MessageWindowUtility.FadeBg(false, null);
				// After a failed sort, the flow offers to pick someone else.
				this.buyStatus = CtrlBuy.eBuyStatus.MsgOtherHave;
				this.meStep = CtrlBuy.eStep.Init;
			}
			break;
		}
		return result;
	}

	private bool BuyStatusMsgArranged()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 22) : 13022);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, true, true, false))
			{
				MessageWindowUtility.FadeBg(false, null);
				// Sorting made room, so the equip check runs next.
				this.buyStatus = CtrlBuy.eBuyStatus.CheckEquip;
				this.meStep = CtrlBuy.eStep.Init;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// ITEMTYPE_ITEM items skip the equip questions. Other types ask about equipping when the
	/// character can wear them, and warn otherwise.
	/// </summary>
	private bool BuyStatusCheckEquip()
	{
		nameShop.sItemInfo.GetInfo(this.selectItem, false);
		if (nameShop.sItemInfo.itemType == ITEMTYPE.ITEMTYPE_ITEM)
		{
			this.buyStatus = CtrlBuy.eBuyStatus.CheckDead;
		}
		else if (nameShop.sItemInfo.CanPartyEquip(this.pCharSelWindow.CurUnitId, this.selectItem))
		{
			this.buyStatus = CtrlBuy.eBuyStatus.MsgEquipHere;
		}
		else
		{
			this.buyStatus = CtrlBuy.eBuyStatus.MsgCannotEquip;
		}
		return true;
	}

	private bool BuyStatusMsgEquipHere()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 26) : 13031);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				MessageWindowUtility.FadeBg(false, null);
				// Yes marks the purchase for equipping but first checks the current slot for a
				// cursed item. No keeps the item unequipped.
				if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
				{
					this.buyAct = CtrlBuy.eBuyAct.Equip;
					this.nextBuyStatus = CtrlBuy.eBuyStatus.InitCurse;
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.CheckDead;
				}
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	private bool BuyStatusMsgCannotEquip()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 27) : 13030);
			MessageWindowUtility.SetTagItem(0, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				MessageWindowUtility.FadeBg(false, null);
				// Yes buys the item without equipping it; no offers another recipient.
				if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.CheckDead;
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgOtherHave;
				}
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	private bool BuyStatusMsgOtherHave()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 24) : 13092);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				// Yes returns to character choice; no restarts from the greeting.
				if (MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Yes)
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.InitSelectWhom;
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgWhat;
				}
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	/// <summary>
	/// Runs only for party rows below 4 and items with a non-negative equip slot. If the
	/// character's current item in that slot is cursed, sItemInfo is pointed at that equipped item
	/// so UpdateCurse1 can name it, and a sound starts for UpdateCurse0 to wait on. Otherwise the
	/// flow goes straight to Buy.
	/// </summary>
	private bool BuyStatusInitCurse()
	{
		bool flag = false;
		if (this.selectCharIndex < 4)
		{
			nameShop.sItemInfo.GetInfo(this.selectItem, false);
			int equipItem = (int)nameShop.sItemInfo.equipItem;
			if (equipItem >= 0)
			{
				flag = (user_param.NowCurseEquip(this.pCharSelWindow.CurUnitId, (EQUIP_ITEM)equipItem, 0) != 0);
				if (flag)
				{
					int num = this.pUserData.GetNowEquipNo(this.pCharSelWindow.CurUnitId, (int)nameShop.sItemInfo.equipItem);
					// From here on sItemInfo describes the equipped item, not the one being
					// bought.
					nameShop.sItemInfo.GetInfo(num, false);
					GUISound.PlayMe(64, true);
				}
			}
		}
		this.buyStatus = (flag ? CtrlBuy.eBuyStatus.UpdateCurse0 : CtrlBuy.eBuyStatus.Buy);
		return true;
	}

	private bool BuyStatusUpdateCurse0()
	{
		// Returns false every frame until the sound has stopped.
		if (!GUISound.MonitorMe())
		{
			this.buyStatus = CtrlBuy.eBuyStatus.UpdateCurse1;
		}
		return false;
	}

	private bool BuyStatusUpdateCurse1()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 28) : 13032);
			MessageWindowUtility.SetTagString(0, nameShop.sItemInfo.itemName);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			// Yes changes the act to Have, so the item is bought without equipping; no offers
			// another recipient.
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.MessageWithSelect2, MessageWindow.Position.Upper, false, true, true))
			{
				MessageWindowUtility.FadeBg(false, null);
				if (MessageWindowUtility.GetMessageBoxResult() == MessageWindowUtility.InputResult.Yes)
				{
					this.buyAct = CtrlBuy.eBuyAct.Have;
					this.nextBuyStatus = CtrlBuy.eBuyStatus.CheckDead;
				}
				else
				{
					this.nextBuyStatus = CtrlBuy.eBuyStatus.MsgOtherHave;
				}
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = this.nextBuyStatus;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	private bool BuyStatusCheckDead()
	{
		// Dead and living recipients get different hand-over messages, and both lead to Buy.
		if (GUIUtility.IsPlayerIndexDead(this.selectCharIndex))
		{
			this.buyStatus = CtrlBuy.eBuyStatus.MsgToCoffin;
		}
		else
		{
			this.buyStatus = CtrlBuy.eBuyStatus.MsgToUser;
		}
		return true;
	}

	private bool BuyStatusMsgToBag()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 25) : 13021);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				this.buyStatus = CtrlBuy.eBuyStatus.Buy;
				this.meStep = CtrlBuy.eStep.Init;
				result = true;
			}
			break;
		}
		return result;
	}

	private bool BuyStatusMsgToUser()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 29) : 13040);
			MessageWindowUtility.SetTagItem(0, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
		{
			// Recomputed each frame for the full quantity. It and its negation are passed to the
			// message box.
			bool flag = nameShop.sItemInfo.CanPartyHave(this.pCharSelWindow.CurUnitId, this.selectItem, this.selectNum);
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, !flag, true, flag))
			{
				this.buyStatus = CtrlBuy.eBuyStatus.Buy;
				this.meStep = CtrlBuy.eStep.Init;
				result = true;
			}
			break;
		}
		}
		return result;
	}

	private bool BuyStatusMsgToCoffin()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 30) : 13041);
			MessageWindowUtility.SetTagItem(0, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
		{
			bool flag = nameShop.sItemInfo.CanPartyHave(this.pCharSelWindow.CurUnitId, this.selectItem, this.selectNum);
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, !flag, true, flag))
			{
				this.buyStatus = CtrlBuy.eBuyStatus.Buy;
				this.meStep = CtrlBuy.eStep.Init;
				result = true;
			}
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Charges the total and delivers the items. Shop mode subtracts buyMoney × quantity from the
	/// party's money, and casino mode subtracts the row's coin price × quantity from the casino
	/// coins. GetItem returns how many units the recipient took; for a character, any shortfall
	/// goes to slot 4 and IntoBag reports it. For example, buying 5 when 3 are taken sends 2 there.
	/// Equipping is tried only when nothing overflowed.
	/// </summary>
	private bool BuyStatusBuy()
	{
		int num;
		if (ShopUtility.IsShopMode())
		{
			nameShop.sItemInfo.GetInfo(this.selectItem, false);
			num = nameShop.sItemInfo.buyMoney * this.selectNum;
			this.pUserData.Money -= num;
		}
		else
		{
			num = this.setItemTbl[this.selectIndex].num * this.selectNum;
			dq_main.SaveData.CasinoData.Coin -= num;
		}
		// Row 4 passes 4 directly; the other rows pass the character's unit id.
		int num2 = this.pUserData.GetItem((this.selectCharIndex == 4) ? 4 : this.pCharSelWindow.CurUnitId, (short)this.selectItem, this.selectNum);
		if (num2 < this.selectNum && this.selectCharIndex != 4)
		{
			this.pUserData.GetItem(4, (short)this.selectItem, this.selectNum - num2);
			this.buyStatus = CtrlBuy.eBuyStatus.IntoBag;
		}
		else if (this.buyAct == CtrlBuy.eBuyAct.Equip)
		{
			this.buyStatus = CtrlBuy.eBuyStatus.Equip;
		}
		else
		{
			this.buyStatus = CtrlBuy.eBuyStatus.InitFin;
		}
		// Refreshes the character list so the new item appears.
		this.pCharSelWindow.SetItemList(this.selectCharIndex);
		MessageWindowUtility.FadeBg(false, null);
		return true;
	}

	private bool BuyStatusIntoBag()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			MessageWindowUtility.FadeBg(false, null);
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 31) : 13050);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				this.buyStatus = CtrlBuy.eBuyStatus.InitFin;
				this.meStep = CtrlBuy.eStep.Init;
			}
			break;
		}
		return result;
	}

	private bool BuyStatusEquip()
	{
		// Equips the first matching item in the character's inventory. If none is found, nothing
		// is equipped, but the equipped message still follows.
		int num = this.pPartyItemData.SearchSameItemTopPos(this.pCharSelWindow.CurUnitId, this.selectItem);
		if (num >= 0)
		{
			this.pUserData.EquipItem(this.pCharSelWindow.CurUnitId, num);
			menuutil.MenuSePlay(9);
		}
		this.buyStatus = CtrlBuy.eBuyStatus.MsgEquipped;
		return true;
	}

	private bool BuyStatusMsgEquipped()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 32) : 13035);
			nameShop.sItemInfo.GetInfo(this.selectItem, false);
			MessageWindowUtility.SetTagItem(0, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
			// Shop mode tags the item name, plus the character and item for non-Japanese text;
			// casino mode puts an item tag in slot 1.
			if (ShopUtility.IsShopMode())
			{
				MessageWindowUtility.SetTagString(0, nameShop.sItemInfo.itemName);
				if (lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON)
				{
					MessageWindowUtility.SetTagItem(1, menu_mes.GetDQCharacterNameID(this.pCharSelWindow.CurUnitId));
					MessageWindowUtility.SetGameItemNo(0, this.selectItem);
				}
			}
			else
			{
				MessageWindowUtility.SetTagItem(1, 10000 + this.selectItem);
			}
			// Starts a load check of the character's equipment list. Update2 waits until
			// LoadEndCheck returns false before it finishes.
			dq_mainchara.GetEquipListMan().LoadCheck(dq_menu.GetCmdEnvInfo().GetScene(), this.pCharSelWindow.CurUnitId, dq_menu.GetCmdEnvInfo().getStack(), true, false);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				this.meStep = CtrlBuy.eStep.Update2;
				result = true;
			}
			break;
		case CtrlBuy.eStep.Update2:
			if (!dq_mainchara.GetEquipListMan().LoadEndCheck())
			{
				this.meStep = CtrlBuy.eStep.Term;
				result = true;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = CtrlBuy.eBuyStatus.InitFin;
			this.meStep = CtrlBuy.eStep.Init;
			result = true;
			break;
		}
		return result;
	}

	private bool BuyStatusInitFin()
	{
		// Starts the money window's count from the value currently shown, timed from
		// realtimeSinceStartup.
		this.beforeMoney = this.pMoneyWindow.GetDispMoney();
		this.pMoneyWindow.InitDispCount(this.beforeMoney, Time.realtimeSinceStartup, 0f);
		this.buyStatus = CtrlBuy.eBuyStatus.UpdateFin;
		return true;
	}

	private bool BuyStatusUpdateFin()
	{
		// Stays here, one update per frame, until the counter finishes.
		this.pMoneyWindow.UpdateDispCount();
		if (this.pMoneyWindow.IsFinishedDispCount())
		{
			this.buyStatus = CtrlBuy.eBuyStatus.TermFin;
		}
		return false;
	}

	private bool BuyStatusTermFin()
	{
		this.buyStatus = CtrlBuy.eBuyStatus.MsgHokanimo;
		return true;
	}

	private bool BuyStatusMsgHokanimo()
	{
		bool result = false;
		switch (this.meStep)
		{
		case CtrlBuy.eStep.Init:
			// After this follow-up message the flow returns to item choice for another purchase.
			this.mMsgNo = (ShopUtility.IsShopMode() ? (dq_shop.shop_menu_info.mes_offset + 35) : 13090);
			this.meStep = CtrlBuy.eStep.Update;
			result = true;
			break;
		case CtrlBuy.eStep.Update:
			if (MessageWindowUtility.MessageBox(this.mMsgNo, true, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
			{
				this.meStep = CtrlBuy.eStep.Term;
			}
			break;
		case CtrlBuy.eStep.Term:
			this.buyStatus = CtrlBuy.eBuyStatus.InitSelectItem;
			this.meStep = CtrlBuy.eStep.Init;
			break;
		}
		return result;
	}

	public void Term()
	{
	}

	private void SetItemTbl()
	{
		nameShop.sItemSet[] array = this.setItemTbl;
		for (int i = 0; i < array.Length; i++)
		{
			nameShop.sItemSet sItemSet = array[i];
			// Each row first gets Set(0, 0, 255) before the lists are read.
			sItemSet.Set(0, 0, 255);
		}
		// Shop mode fills up to 10 rows with a count of 1; casino mode fills up to 8 rows, with
		// each good's coin cost as num.
		if (ShopUtility.IsShopMode())
		{
			dq_shop.SHOP_LIST_DATA shopDataList = dq_shop.GetShopDataList(this.shopId);
			for (int j = 0; j < this.setItemTbl.Length; j++)
			{
				if (j >= 10)
				{
					break;
				}
				this.setItemTbl[j].Set(shopDataList.GetItem(j), 1, 255);
			}
		}
		else
		{
			dq_shop.CASINO_SHOPLIST casinoShopData = dq_shop.GetCasinoShopData(this.shopId);
			for (int k = 0; k < this.setItemTbl.Length; k++)
			{
				if (k >= 8)
				{
					break;
				}
				dq_shop.CASINO_GOODLIST data = casinoShopData.GetData(k);
				this.setItemTbl[k].Set(data.ItemNo, data.CoinNum, 255);
			}
		}
	}

	/// <summary>
	/// Checks one more unit. It is allowed only if quantity + 1 stays within max_num and the total
	/// fits the party's money in shop mode or the casino coins otherwise. For example, price 100,
	/// num 4 and money 450 give 5 × 100 = 500, which exceeds 450, so the result is false.
	/// </summary>
	public bool CheckIncEnable(int select_item, int num, int max_num)
	{
		nameShop.sItemInfo.GetInfo(select_item, false);
		num++;
		int num3;
		int partyMoney;
		if (ShopUtility.IsShopMode())
		{
			num3 = nameShop.sItemInfo.buyMoney * num;
			partyMoney = user_param.GetPartyMoney();
		}
		else
		{
			num3 = this.setItemTbl[this.selectIndex].num * num;
			partyMoney = dq_main.SaveData.CasinoData.Coin;
		}
		bool result;
		if (num > max_num)
		{
			result = false;
		}
		else if (num3 > partyMoney)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Allows - only while the result stays at least 1: num 2 gives true, num 1 gives false.
	/// </summary>
	public bool CheckDecEnable(int select_item, int num)
	{
		return num - 1 >= 1;
	}

	/// <summary>
	/// Total cost for num units. In casino mode select_item is ignored and the price comes from the
	/// row at selectIndex.
	/// </summary>
	public int GetItemMoney(int select_item, int num)
	{
		int result;
		if (ShopUtility.IsShopMode())
		{
			nameShop.sItemInfo.GetInfo(select_item, false);
			result = nameShop.sItemInfo.buyMoney * num;
		}
		else
		{
			result = this.setItemTbl[this.selectIndex].num * num;
		}
		return result;
	}

	private enum eBuyAct
	{
		Have,
		Equip
	}

	/// <summary>
	/// States roughly in the order of the flow. Term and Unknown have no case in Update and end its
	/// loop.
	/// </summary>
	private enum eBuyStatus
	{
		Init,
		MsgWhat,
		InitSelectItem,
		UpdateSelectItem,
		TermSelectItem,
		InitSelectNum,
		UpdateSelectNum,
		TermSelectNum,
		MsgConfirmGoldEquip,
		MsgConfirmGoldItem,
		MsgWho,
		InitSelectWhom,
		UpdateSelectWhom,
		TermSelectWhom,
		CheckWho,
		CheckEquip,
		MsgArrange,
		MsgCannotArrange,
		MsgArranged,
		MsgEquipHere,
		MsgCannotEquip,
		MsgOtherHave,
		InitCurse,
		UpdateCurse0,
		UpdateCurse1,
		CheckDead,
		MsgToBag,
		MsgToUser,
		MsgToCoffin,
		Buy,
		IntoBag,
		Equip,
		MsgEquipped,
		InitFin,
		UpdateFin,
		TermFin,
		MsgHokanimo,
		ReturnTopMenu,
		ReturnField,
		Term,
		Unknown
	}

	/// <summary>
	/// Sub-steps shared by the message states through meStep.
	/// </summary>
	private enum eStep
	{
		Init,
		Update,
		Update2,
		Term
	}
}
