using UnityEngine;

/// <summary>
/// The inn's menu: Stay (setInvokeList[0], PressStayBtn) and Rest (setInvokeList[1],
/// PressRestBtn). Resting is offered in the daytime only. The button pressed is kept until the
/// menu opens again.
/// </summary>
public class iInnTopMenu : ShopDelayWindow
{
	private enum eInvoke
	{
		StayBtn = 0,
		RestBtn,
	}

	private eInnPressBtn	pressBtn = eInnPressBtn.None;

	/// <summary>Opens the menu for the time of day (Rest only in the daytime).</summary>
	public bool Open( dqCScene.NOW_SCN timeBand )
	{
		pressBtn = eInnPressBtn.None;
		bool ret = base.Open( 0 );
		EnableObject( GetInvoke( (int)eInvoke.StayBtn ).gameObject, true );
		EnableObject( GetInvoke( (int)eInvoke.RestBtn ).gameObject, timeBand == dqCScene.NOW_SCN.DAY );
		return ret;
	}

	public bool Close()
	{
		EnableObjectCollider( gameObject, false );
		return base.Close( 0 );
	}

	/// <summary>[とまる]ボタンが押された</summary>
	public void PressStayBtn()
	{
		pressBtn = eInnPressBtn.Stay;
		EnableObjectCollider( gameObject, false );
	}

	/// <summary>[やすむ]ボタンが押された</summary>
	public void PressRestBtn()
	{
		pressBtn = eInnPressBtn.Rest;
		EnableObjectCollider( gameObject, false );
	}

	public eInnPressBtn PressBtn
	{
		get { return pressBtn; }
	}
}
