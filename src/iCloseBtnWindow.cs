/*
 * Close button window for the shop that also listens to the device's back button. Open turns on
 * the collider and pushes this window onto UICamera's interface stack; Close turns the collider
 * off, pops the window and releases the input lock. PressCloseBtn, reached by tap or back key,
 * records Close as the pressed button, disables the collider and locks input under the type's full
 * name until Close unlocks it.
 */
using UnityEngine;

using InterfaceButtonDefine;
using GUIUtility = GUIUtility3;

public class iCloseBtnWindow : ShopCmnBtnWindow, IControlPhysicalButton, IPhysicalBackButton
{
	public iCloseBtnWindow()
	{
	}

	public override bool Open( int move_no = 0 )
	{
		bool ret = base.Open( move_no );
		EnableObjectCollider( this.gameObject, true );
		// Pushes onto the stack only when the window actually opened, so pushes and pops stay
		// paired.
		if ( ret == true ) InitPhysicalButtonManager();
		return( ret );
	}

	public override bool Close( int move_no = 0 )
	{
		bool ret = base.Close( move_no );
		EnableObjectCollider( this.gameObject, false );
		if ( ret == true )
		{
			TermPhysicalButtonManager();
			// Releases the lock PressCloseBtn took under the same key.
			UICamera.UnlockInput( GetType().FullName );
		}
		return( ret );
	}

	/// <summary>閉じるボタンを押した</summary>
	public void PressCloseBtn()
	{
		dataBtn = nameShop.ePressCmnBtn.Close;
		EnableObjectCollider( this.gameObject, false );
		UICamera.LockInput( GetType().FullName );
	}

	public void OnClickPhysicalBackButton()
	{
		UIDebug.Log("Press Physical BackButton.");
		PressCloseBtn();
	}

	/// <summary>
	/// Returning false tells the back-button handling that this window never opens the quit dialog.
	/// </summary>
	public bool CanOpenQuitDialog()
	{
		return false;
	}

	private void InitPhysicalButtonManager()
	{
		UICamera.PushInterface( this );
	}

	private void TermPhysicalButtonManager()
	{
		UICamera.PopInterface( this );
	}
}
