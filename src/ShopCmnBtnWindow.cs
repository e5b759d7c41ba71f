using UnityEngine;

/// <summary>
/// A window of the common shop buttons (close, back): the last button pressed is kept in dataBtn
/// until the window opens again.
/// </summary>
public class ShopCmnBtnWindow : ShopDelayWindow
{
	protected nameShop.ePressCmnBtn	dataBtn = nameShop.ePressCmnBtn.None;

	public override bool Open( int move_no = 0 )
	{
		dataBtn = nameShop.ePressCmnBtn.None;
		return base.Open( move_no );
	}

	public nameShop.ePressCmnBtn PressBtn
	{
		get{ return dataBtn; }
	}
}
