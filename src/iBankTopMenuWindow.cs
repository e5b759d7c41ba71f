using UnityEngine;

/// <summary>
/// The bank's menu: Deposit (setInvokeList[0], PressDepositBtn) and Withdraw (setInvokeList[1],
/// PressWithdrawBtn). The choice is kept until the menu opens again.
/// </summary>
public class iBankTopMenuWindow : ShopDelayWindow
{
	private eBankMode	pressBtn = eBankMode.None;

	public bool Open()
	{
		pressBtn = eBankMode.None;
		bool ret = base.Open( 0 );
		EnableObjectCollider( gameObject, true );
		return ret;
	}

	public bool Close()
	{
		EnableObjectCollider( gameObject, false );
		return base.Close( 0 );
	}

	/// <summary>[あずける]ボタンが押された</summary>
	public void PressDepositBtn()
	{
		pressBtn = eBankMode.Deposit;
		EnableObjectCollider( gameObject, false );
	}

	/// <summary>[ひきだす]ボタンが押された</summary>
	public void PressWithdrawBtn()
	{
		pressBtn = eBankMode.Withdraw;
		EnableObjectCollider( gameObject, false );
	}

	public eBankMode PressBtn
	{
		get { return pressBtn; }
	}
}
