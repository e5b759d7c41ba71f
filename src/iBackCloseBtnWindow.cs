using UnityEngine;

/// <summary>
/// The back and close buttons of the shop screens side by side (view Common/BackClose_Btn). The
/// button pressed (or Back for the device's back key) is kept and locks input until the window
/// closes.
/// </summary>
public class iBackCloseBtnWindow : ShopCmnBtnWindow, IControlPhysicalButton, IPhysicalBackButton
{
	public override bool Open( int move_no = 0 )
	{
		bool ret = base.Open( move_no );
		EnableObjectCollider( this.gameObject, true );
		if ( ret == true ) UICamera.PushInterface( this );
		return( ret );
	}

	public override bool Close( int move_no = 0 )
	{
		bool ret = base.Close( move_no );
		EnableObjectCollider( this.gameObject, false );
		if ( ret == true )
		{
			UICamera.PopInterface( this );
			UICamera.UnlockInput( GetType().FullName );
		}
		return( ret );
	}

	/// <summary>戻るボタンを押した</summary>
	public void PressBackBtn()
	{
		PressCmnBtn( nameShop.ePressCmnBtn.Back );
	}

	/// <summary>閉じるボタンを押した</summary>
	public void PressCloseBtn()
	{
		PressCmnBtn( nameShop.ePressCmnBtn.Close );
	}

	void PressCmnBtn( nameShop.ePressCmnBtn btn )
	{
		dataBtn = btn;
		EnableObjectCollider( this.gameObject, false );
		UICamera.LockInput( GetType().FullName );
	}

	public void OnClickPhysicalBackButton()
	{
		PressBackBtn();
	}

	public bool CanOpenQuitDialog()
	{
		return false;
	}
}
