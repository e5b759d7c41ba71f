using UnityEngine;

/// <summary>
/// The back button of the shop screens (view Common/Back_Btn). A press, or the device's back key
/// while it is open, is kept as ePressCmnBtn.Back and locks input until the window closes.
/// </summary>
public class iBackBtnWindow : ShopCmnBtnWindow, IControlPhysicalButton, IPhysicalBackButton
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

	/// <summary>Keeps the button pressed and locks input until the window closes.</summary>
	protected void PressCmnBtn( nameShop.ePressCmnBtn btn )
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
		// The back key steps back rather than offering the quit dialog.
		return false;
	}
}
