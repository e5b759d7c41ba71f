/*
 * Plays the startup logo sequences and lets a skip button cut them short. Open starts the timed
 * fades in tweenSpecialPlayList[0] and hooks two callbacks: a fade-in finishing turns colliders
 * on, so taps register only once a logo is visible, and the whole sequence finishing sets
 * mIsTweenFinished and turns them off. The skip button only records PressSkipBtn; the caller reads
 * it through PressBtn, answers with LogoSkip or UnityLogoSkip and clears it with PressBtnClear.
 * TweenPlayUnityLogo runs the second sequence, tweenSpecialPlayList[2], the same way.
 */
using UnityEngine;

public class iDaltalorLogoWindow : ShopDelayWindow
{
	public enum ePressBtn : int{None=0,PressSkipBtn,}
	
	/// <summary>
	/// Values repeat because groups index different lists: Tween* entries index tweenList,
	/// TweenSpecial_* index tweenSpecialPlayList, and Invoke_Skip indexes setInvokeList.
	/// </summary>
	enum eListIndex : int
	{
		TweenColor_BG = 0,
		TweenDaltalorLogo1In = 1,
		TweenDaltalorLogo2In,
		TweenDaltalorLogo1Out,
		TweenDaltalorLogo2Out,
		TweenMiniDQ8LogoIn,
		TweenMiniDQ8LogoOut,
		TweenUnityLogoIn,
		TweenUnityLogoOut,
		
		TweenSpecial_Element0 = 0,
		TweenSpecial_Element2 = 2,
		
		Invoke_Skip = 0,
	};
	
	/// <summary>
	/// The first five index the first sequence's delayPlayTweenList; the Unity values restart at 0
	/// for the second sequence's list.
	/// </summary>
	enum eTweenDelayListIndex : int
	{
		TweenColor_logo_1 = 0,
		TweenColor_logo_2,
		TweenColor_logo_1_FadeOut,
		TweenColor_logo_2_FadeOut,
		TweenColor_BG,
		
		TweenColor_Unity_Logo_FadeIn = 0,
		TweenColor_Unity_Logo_FadeOut,
	};
	
	ePressBtn mPressBtn;
	
	bool mIsTweenFinished;
	
	public iDaltalorLogoWindow( )
	{
	}
	
	public override void Init( )
	{
		// The handler is given by name as a string and must match PressSkipBtn below.
		UIButtonInvoke.SetInvokeParameter( windowPrefabTag.setInvokeList[(int)eListIndex.Invoke_Skip], this, "PressSkipBtn" );
	}
	
	protected override void PostCreate( )
	{
		base.PostCreate();
		NGUITools.SetLayer( gameObject, 19 );
	}

	public bool Open( )
	{
		mPressBtn = ePressBtn.None;
		TweenPlayLogo();
		bool	is_open = true;
		return is_open;
	}
	
	public bool Close( )
	{
		mPressBtn = ePressBtn.None;
		// Covers tweenList entries 0 to 7, stopping before TweenUnityLogoOut (8); Close returns
		// false in every case.
		for( int key_id = 0; key_id < (int)eListIndex.TweenUnityLogoOut; key_id++ )
		{
			GameObject game_object = windowPrefabTag.tweenList[key_id].gameObject;
			if (game_object != null)
			{
				game_object.SetActive( false );
			}
		}
		bool	is_close = false;
		return is_close;
	}
	
	public void PressSkipBtn( )
	{
		UIDebug.Log( "PressSkipBtn()" );
		mPressBtn = ePressBtn.PressSkipBtn;
	}

	public ePressBtn PressBtn
	{
		get
		{
			return mPressBtn;
		}
	}
	
	public void PressBtnClear()
	{
		mPressBtn = ePressBtn.None;
	}
	
	public void LogoSkip()
	{
		// Colliders go off first so further skip taps are ignored while the fade-outs run.
		SetEnableCollider( false );
		TweenDelayPlay tween_delay = windowPrefabTag.tweenSpecialPlayList[0] as TweenDelayPlay;
		// Both fade-out entries are disabled in the delay list and then their tweens are started
		// at once.
		tween_delay.delayPlayTweenList[(int)eTweenDelayListIndex.TweenColor_logo_1_FadeOut].enable = false;
		tween_delay.delayPlayTweenList[(int)eTweenDelayListIndex.TweenColor_logo_2_FadeOut].enable = false;
		tween_delay.delayPlayTweenList[(int)eTweenDelayListIndex.TweenColor_logo_1_FadeOut].tween.Play( true );
		tween_delay.delayPlayTweenList[(int)eTweenDelayListIndex.TweenColor_logo_2_FadeOut].tween.Play( true );
	}
	
	public void UnityLogoSkip()
	{
		SetEnableCollider( false );
		TweenDelayPlay tween_delay = windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element2] as TweenDelayPlay;
		tween_delay.delayPlayTweenList[(int)eTweenDelayListIndex.TweenColor_Unity_Logo_FadeOut].enable = false;
		tween_delay.delayPlayTweenList[(int)eTweenDelayListIndex.TweenColor_Unity_Logo_FadeOut].tween.Play( true );
	}
	
	public void TweenPlayLogo()
	{
		TweenDelayPlay tween_delay = windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element0] as TweenDelayPlay;
		tween_delay.PlayForward( TweenDelayPlay.DelayIndex.Max, gameObject, "TweenFinishedCallback", false );
		// Entry 1 is the second logo's fade-in; its end enables the skip colliders.
		TweenColor t = tween_delay.delayPlayTweenList[1].tween as TweenColor;
		t.eventReceiver = gameObject;
		t.callWhenFinished = "TweenFadeInCallBack";
	}
	
	public void TweenPlayUnityLogo()
	{
		TweenDelayPlay tween_delay = windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element2] as TweenDelayPlay;
		tween_delay.PlayForward( TweenDelayPlay.DelayIndex.Max, gameObject, "TweenFinishedCallback", false );
		TweenColor t = tween_delay.delayPlayTweenList[0].tween as TweenColor;
		t.eventReceiver = gameObject;
		t.callWhenFinished = "TweenFadeInCallBack";
		// Only this method clears mIsTweenFinished; TweenPlayLogo leaves it as it was.
		mIsTweenFinished = false;
	}
	
	void TweenFadeInCallBack()
	{
		SetEnableCollider( true );
	}	
	
	/// <summary>
	/// Named as a string in the PlayForward calls above; IsTweenEnd reports the flag it sets.
	/// </summary>
	void TweenFinishedCallback()
	{
		mIsTweenFinished = true;
		SetEnableCollider( false );
	}
	
	public bool IsTweenEnd()
	{
		return mIsTweenFinished;
	}
	
	public void SetEnableCollider( bool enable )
	{
		GUIUtility.SetEnableCollider( windowPrefabTag.gameObject, enable );
	}
};
