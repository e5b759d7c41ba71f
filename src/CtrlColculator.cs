/*
 * Runs the bank deposit and withdraw amount screen as a state machine over the shared iBankUI.
 * Update dispatches on mStatus in a loop and repeats while a handler returns true, so Init runs
 * into Start, and End into Term, within one call; any other step waits for the next call. It
 * returns None until the flow finishes, then InitFin, or InitTopMenu after Back. mNextStatus holds
 * where TermMain goes once the calculator is closed.
 */
using UnityEngine;

public class CtrlColculator
{
	private CtrlColculator.eColculatorStatus mStatus = CtrlColculator.eColculatorStatus.Init;

	private CtrlColculator.eColculatorStatus mNextStatus = CtrlColculator.eColculatorStatus.Init;

	private iBankUI piBankUI;

	public CtrlColculator(iBankUI ibankUI)
	{
		this.piBankUI = ibankUI;
	}

	public void Init()
	{
		// Call this before each new run, since StatusInit appends to the message list without
		// clearing it.
		this.piBankUI.mMsgNoList.Clear();
		this.piBankUI.mMsgNoList.TrimExcess();
		this.mStatus = CtrlColculator.eColculatorStatus.Init;
	}

	public eBankUIStatus Update()
	{
		bool flag = true;
		eBankUIStatus result = eBankUIStatus.None;
		while (flag)
		{
			switch (this.mStatus)
			{
			case CtrlColculator.eColculatorStatus.Init:
				flag = this.StatusInit();
				break;
			case CtrlColculator.eColculatorStatus.Start:
				flag = this.StatusStart();
				break;
			case CtrlColculator.eColculatorStatus.InitMain:
				flag = this.StatusInitMain();
				break;
			case CtrlColculator.eColculatorStatus.UpdateMain:
				flag = this.StatusUpdateMain();
				break;
			case CtrlColculator.eColculatorStatus.TermMain:
				flag = this.StatusTermMain();
				break;
			case CtrlColculator.eColculatorStatus.OrverMessage:
				flag = this.StatusOrverMessage();
				break;
			case CtrlColculator.eColculatorStatus.CancelMessage:
				flag = this.StatusCancelMessage();
				break;
			case CtrlColculator.eColculatorStatus.InitOk:
				flag = this.StatusInitOk();
				break;
			case CtrlColculator.eColculatorStatus.UpdateOk:
				flag = this.StatusUpdateOk();
				break;
			case CtrlColculator.eColculatorStatus.TermOk:
				flag = this.StatusTermOk();
				break;
			case CtrlColculator.eColculatorStatus.End:
				flag = this.StatusEnd();
				break;
			// Both ending states report a result and stop the loop, so further calls keep
			// returning that same result.
			case CtrlColculator.eColculatorStatus.ReturnTopMenu:
				this.StatusTerm();
				result = eBankUIStatus.InitTopMenu;
				flag = false;
				break;
			case CtrlColculator.eColculatorStatus.Term:
				this.StatusTerm();
				result = eBankUIStatus.InitFin;
				flag = false;
				break;
			}
		}
		return result;
	}

	public bool CanOpenQuitDialog()
	{
		// Allowed in Start, OrverMessage, CancelMessage and UpdateOk; false while the calculator
		// is open or its windows are being opened or closed.
		return this.mStatus == CtrlColculator.eColculatorStatus.Start || this.mStatus == CtrlColculator.eColculatorStatus.OrverMessage || this.mStatus == CtrlColculator.eColculatorStatus.CancelMessage || this.mStatus == CtrlColculator.eColculatorStatus.UpdateOk;
	}

	private bool StatusInit()
	{
		switch (this.piBankUI.BankMode)
		{
		case eBankMode.Deposit:
			this.piBankUI.mMsgNoList.Add(11020);
			// Tag 0 carries the current bank balance into the deposit message.
			MessageWindowUtility.SetTagValue(0, dq_main.SaveData.UserData.BankMoney);
			break;
		case eBankMode.Withdraw:
			this.piBankUI.mMsgNoList.Add(11030);
			break;
		}
		// Messages queued by StatusOrverMessage come first. For a deposit over the limit the list
		// becomes 11024 then 11020, and both are shown before the calculator reopens.
		this.piBankUI.mMsgNo = this.piBankUI.mMsgNoList.ToArray();
		this.mStatus = CtrlColculator.eColculatorStatus.Start;
		return true;
	}

	private bool StatusStart()
	{
		// Stays in Start until MessageBox returns true, then opens the calculator on the next
		// call.
		if (MessageWindowUtility.MessageBox(this.piBankUI.mMsgNo, false, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true))
		{
			this.mStatus = CtrlColculator.eColculatorStatus.InitMain;
		}
		return false;
	}

	private bool StatusInitMain()
	{
		this.piBankUI.moneyWindow.Open(0);
		this.piBankUI.backCloseBtn.Open(0);
		this.piBankUI.colculatorWindow.Init(this.piBankUI.BankMode);
		this.piBankUI.colculatorWindow.Open();
		this.piBankUI.colculatorWindow.SetDispMoney(0);
		this.mStatus = CtrlColculator.eColculatorStatus.UpdateMain;
		return false;
	}

	private bool StatusUpdateMain()
	{
		// Close leads to the cancel message and Back to the top menu; both pass through TermMain
		// first, which closes the calculator.
		if (this.piBankUI.backCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close)
		{
			this.mNextStatus = CtrlColculator.eColculatorStatus.CancelMessage;
			this.mStatus = CtrlColculator.eColculatorStatus.TermMain;
		}
		else if (this.piBankUI.backCloseBtn.PressBtn == nameShop.ePressCmnBtn.Back)
		{
			this.mNextStatus = CtrlColculator.eColculatorStatus.ReturnTopMenu;
			this.mStatus = CtrlColculator.eColculatorStatus.TermMain;
		}
		else
		{
			switch (this.piBankUI.colculatorWindow.PressBtn)
			{
			case eBankColculatorPressBtn.Clear:
				this.piBankUI.colculatorWindow.SetDispMoney(0);
				break;
			case eBankColculatorPressBtn.Fix:
				// The over-limit check comes first, and an amount of zero is treated as a cancel.
				if (this.piBankUI.colculatorWindow.IsOverMoney())
				{
					this.mNextStatus = CtrlColculator.eColculatorStatus.OrverMessage;
				}
				else if (this.piBankUI.colculatorWindow.GetDispMoney() > 0)
				{
					this.mNextStatus = CtrlColculator.eColculatorStatus.InitOk;
				}
				else
				{
					this.mNextStatus = CtrlColculator.eColculatorStatus.CancelMessage;
				}
				this.mStatus = CtrlColculator.eColculatorStatus.TermMain;
				break;
			}
		}
		return false;
	}

	private bool StatusTermMain()
	{
		this.piBankUI.colculatorWindow.Close();
		this.piBankUI.backCloseBtn.Close(0);
		// Every exit from the calculator closes its windows here, then moves to the state chosen
		// in StatusUpdateMain.
		this.mStatus = this.mNextStatus;
		return false;
	}

	private bool StatusOrverMessage()
	{
		this.piBankUI.mMsgNoList.Clear();
		this.piBankUI.mMsgNoList.TrimExcess();
		switch (this.piBankUI.BankMode)
		{
		case eBankMode.Deposit:
			this.piBankUI.mMsgNoList.Add(11024);
			MessageWindowUtility.SetTagValue(1, this.GetSpaceMoney());
			break;
		case eBankMode.Withdraw:
			this.piBankUI.mMsgNoList.Add(11034);
			break;
		}
		// Returns to Init, which appends the usual opening message and restarts the entry flow.
		this.mStatus = CtrlColculator.eColculatorStatus.Init;
		return false;
	}

	private bool StatusInitOk()
	{
		this.piBankUI.mMsgNo = new int[1];
		this.piBankUI.mMsgNoList.Clear();
		this.piBankUI.mMsgNoList.TrimExcess();
		int dispMoney = this.piBankUI.colculatorWindow.GetDispMoney();
		CUserData userData = dq_main.SaveData.UserData;
		switch (this.piBankUI.BankMode)
		{
		case eBankMode.Deposit:
			// For example, a deposit of 500 adds 500 to BankMoney and takes 500 from Money; a
			// withdraw does the reverse.
			userData.BankMoney += dispMoney;
			userData.Money -= dispMoney;
			this.piBankUI.mMsgNo[0] = 11023;
			break;
		case eBankMode.Withdraw:
			userData.BankMoney -= dispMoney;
			userData.Money += dispMoney;
			this.piBankUI.mMsgNo[0] = 11035;
			break;
		}
		// Tag 0 shows the amount moved, and the money window is refreshed to the new balances.
		MessageWindowUtility.SetTagValue(0, dispMoney);
		this.piBankUI.moneyWindow.SetDispMoney();
		this.mStatus = CtrlColculator.eColculatorStatus.UpdateOk;
		return false;
	}

	private bool StatusUpdateOk()
	{
		if (MessageWindowUtility.MessageBox(this.piBankUI.mMsgNo, false, MessageWindow.Style.MessageClick, MessageWindow.Style.None, MessageWindow.Position.Upper, true, true, true))
		{
			this.mStatus = CtrlColculator.eColculatorStatus.TermOk;
		}
		return false;
	}

	private bool StatusTermOk()
	{
		this.mStatus = CtrlColculator.eColculatorStatus.End;
		return false;
	}

	private bool StatusCancelMessage()
	{
		this.piBankUI.mMsgNoList.Clear();
		this.piBankUI.mMsgNoList.TrimExcess();
		// Leaves message 11033 in the list and goes straight to End.
		this.piBankUI.mMsgNoList.Add(11033);
		this.mStatus = CtrlColculator.eColculatorStatus.End;
		return false;
	}

	private bool StatusEnd()
	{
		this.piBankUI.colculatorWindow.Close();
		this.mStatus = CtrlColculator.eColculatorStatus.Term;
		// Returning true lets Update handle Term in the same call and report InitFin.
		return true;
	}

	private bool StatusTerm()
	{
		return false;
	}

	public void Term()
	{
	}

	private int GetSpaceMoney()
	{
		int result = 0;
		if (this.piBankUI.BankMode == eBankMode.Deposit)
		{
			// Room left below 99999999 on the side that receives money. For example, a bank
			// balance of 99,000,000 leaves 999,999 for a deposit; a withdraw measures against
			// Money instead.
			result = 99999999 - dq_main.SaveData.UserData.BankMoney;
		}
		else if (this.piBankUI.BankMode == eBankMode.Withdraw)
		{
			result = 99999999 - dq_main.SaveData.UserData.Money;
		}
		return result;
	}

	private enum eColculatorStatus
	{
		Init,
		Start,
		InitMain,
		UpdateMain,
		TermMain,
		OrverMessage,
		CancelMessage,
		InitOk,
		UpdateOk,
		TermOk,
		End,
		Term,
		ReturnTopMenu
	}
}
