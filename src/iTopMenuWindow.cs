using UnityEngine;

/// <summary>
/// The shop's top menu: Buy (setInvokeList[0], PressBuyBtn) and Sell (setInvokeList[1],
/// PressSellBtn). The button pressed is kept until the menu opens again.
/// </summary>
public class iTopMenuWindow : ShopDelayWindow
{
	private TopMenuPressBtn	pressBtn = TopMenuPressBtn.None;

	public override bool Open( int move_no = 0 )
	{
		pressBtn = TopMenuPressBtn.None;
		bool ret = base.Open( move_no );
		EnableObjectCollider( gameObject, true );
		return ret;
	}

	public override bool Close( int move_no = 0 )
	{
		EnableObjectCollider( gameObject, false );
		return base.Close( move_no );
	}

	/// <summary>[かう]ボタンが押された</summary>
	public void PressBuyBtn()
	{
		pressBtn = TopMenuPressBtn.Buy;
	}

	/// <summary>[うる]ボタンが押された</summary>
	public void PressSellBtn()
	{
		pressBtn = TopMenuPressBtn.Sell;
	}

	public TopMenuPressBtn PressBtn
	{
		get { return pressBtn; }
	}
}
