using UnityEngine;

/// <summary>
/// The back and close buttons of the shop screens side by side (view Common/BackClose_Btn): the
/// back button's window with a close button. The button pressed (or Back for the device's back
/// key) is kept and locks input until the window closes.
/// </summary>
public class iBackCloseBtnWindow : iBackBtnWindow
{
	/// <summary>閉じるボタンを押した</summary>
	public void PressCloseBtn()
	{
		PressCmnBtn( nameShop.ePressCmnBtn.Close );
	}
}
