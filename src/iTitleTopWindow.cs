/*
 * Drives the title screen: logo, tap-to-start prompt, background fades and the top menu buttons.
 * Init binds eight buttons to Press* handlers and picks a language-specific logo, switching
 * atlases for three languages that LoadLocalizeData loads from asset bundles and
 * UnloadLocalizeData releases. Open starts the title sequence in tweenSpecialPlayList[3], whose
 * white fade-in and fade-out callbacks set two flags; PressStartBtn is ignored until the fade-out
 * flag is set. Every handler only stores an eTitlePressBtn, which the caller polls through
 * PressBtn and resets with PressBtnClear, then shows the menu through the TweenPlay* methods.
 */
using UnityEngine;

public class iTitleTopWindow : ShopDelayWindow
{
	/// <summary>
	/// Three groups that restart at 0 because they index different lists of the top-button child:
	/// Text_* its textList, Tween_* its tweenList and Invoke_* its setInvokeList. Tween_Buttons (0)
	/// is also used as a prefabChildList index, the same slot as Child_Top_Buttons.
	/// </summary>
	public enum eChildListIndex : int
	{
		Text_Label1 = 0,
		Text_Label2,
		Text_Label3,
		Text_Label4,
		Text_Label5,
		Text_Label6,
		Text_Label7,
		
		Tween_Buttons = 0,
		Tween_Retry,
		Tween_Caution,
		Tween_DQPortal,
		
		Invoke_btn_02_1 = 0,
		Invoke_btn_02_2,
		Invoke_btn_02_3,
		Invoke_btn_02_4,
		Invoke_btn_02_5,
		Invoke_btn_02_6,
		Invoke_btn_02_7,
		Invoke_btn_02_8,
	};
	
	enum eChildListScale : int
	{
		Sprite_Title_logo = 0,
	};
	
	enum eChildListScaleStart : int
	{
		Sprite_TapToStart_logo = 0,
	};
	
	/// <summary>
	/// Groups restart at 0 for each list they index: Tween_* tweenList, Child_* prefabChildList and
	/// TweenSpecial_* tweenSpecialPlayList.
	/// </summary>
	enum eListIndex : int
	{
		Text_CopyRight = 0,
		
		Tween_title_logo = 0,
		Tween_TaptoStart,
		Tween_CopyRight,
		Tween_BG_WhiteFadeIn,
		Tween_BG_wmapA,
		Tween_BG_wmapB,
		Tween_BG_WhiteFadeOut,
		Tween_CopyRightNew,

		Invoke_TaptoStart = 0,
		
		Child_Top_Buttons = 0,
		Child_Scale,
		Child_Scale_Start,
		
		TweenSpecial_Element0 = 0,
		TweenSpecial_Element1,
		TweenSpecial_Element2,
		TweenSpecial_Element3,
	};

	/// <summary>
	/// Indexes the delayPlayTweenList of tweenSpecialPlayList[2], used by TweenPlayMenu.
	/// </summary>
	enum eTweenDelayPlayListIndex : int
	{
		TSElm1_title_logo = 0,
		TSElm1_btns,
	};
	
	/// <summary>
	/// Indexes the delayPlayTweenList of the title sequence, tweenSpecialPlayList[3].
	/// </summary>
	enum eTweenDelayTitleListIndex : int
	{
		TweenColor_logo = 0,
		TweenScale_logo,
		TweenColor_bg_white,
		TweenColor_bg_whiteFadeOut,
		TweenColor_bg_wmapA,
		TweenColor_bg_wmapB,
		TweenColor_tap_start,
		TweenColor_copyright,
	};
	
	eTitlePressBtn pressBtn;
	
	//アトラス
	private static readonly string KAN_ATLAS_PATH = "NGUI/title_kan_Atlas";
    /// <summary>
    /// These paths are shared by Init, LoadLocalizeData, IsLoadedLocalizeData and
    /// UnloadLocalizeData, so a new language needs a case in each.
    /// </summary>
    private static readonly string HAN_ATLAS_PATH = "NGUI/title_han_Atlas";
    private static readonly string KOR_ATLAS_PATH = "NGUI/title_kor_Atlas";
	/// <summary>
	/// Set by LoadLocalizeData so repeated calls issue one load, and cleared by UnloadLocalizeData
	/// so a later load runs again.
	/// </summary>
	private bool m_bCallLoadLocalizeData;
	
	/// <summary>
	/// Set by the white fade-in callback and cleared when the title sequence starts.
	/// </summary>
	bool isTweenWhiteFadeEnd;
	/// <summary>
	/// Set by the white fade-out callback; gates PressStartBtn.
	/// </summary>
	bool isTweenWhiteFadeOutEnd;
	
	//動的に変わる値
	Vector3 mTaptoStartScale;
	
	public bool IsTweenWhiteFadeEnd
	{
		get{ return isTweenWhiteFadeEnd; }
	}
	
	public bool IsTweenWhiteFadeOutEnd
	{
		get{ return isTweenWhiteFadeOutEnd; }
	}
	
	public override void Init( )
	{
		PrefabChildTag prefab_child = windowPrefabTag.prefabChildList[(int)eChildListIndex.Tween_Buttons];
		// Handlers are named by string and must match the Press* methods below.
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_1], this, "PressBeginInterruptBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_2], this, "PressAdventureContinueBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_3], this, "PressBeginAutoSavedataBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_4], this, "PressVolumeSettingsBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_5], this, "PressCommunicationBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_6], this, "PressLicenseBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_7], this, "PressDQPortalBtn" );
		UIButtonInvoke.SetInvokeParameter( prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_8], this, "PressAttentionBtn" );
		UISprite	sprite = windowPrefabTag.prefabChildList[(int)eListIndex.Child_Scale].spriteList[(int)eChildListScale.Sprite_Title_logo];
		UISprite	sprite_start = windowPrefabTag.prefabChildList[(int)eListIndex.Child_Scale_Start].spriteList[(int)eChildListScaleStart.Sprite_TapToStart_logo];
		UISprite	sprite_copyright = windowPrefabTag.tweenList[(int)eListIndex.Tween_CopyRightNew].gameObject.GetComponent<UISprite>();
		
		// ロゴ画像切り替え
		switch( lang_func.GetLanguageCode() )
		{
			case eDQ_LANG_CODE.LANG_NIPPON:
				sprite.spriteName = "_title_logo_j";
				break;
			case eDQ_LANG_CODE.LANG_USA:
				sprite.spriteName = "_title_logo_e";
				break;
			case eDQ_LANG_CODE.LANG_FRA:
				sprite.spriteName = "_title_logo_f";
				break;
			case eDQ_LANG_CODE.LANG_KAN:
				UIAtlas kan_atlas = NGUIResource.Instance.GetPrefabResource(KAN_ATLAS_PATH).GetComponent<UIAtlas>();
	            sprite.atlas = kan_atlas;
				sprite_start.atlas = kan_atlas;
				sprite_copyright.atlas = kan_atlas;
				sprite.spriteName = "_title_logo_kan";
				break;
			case eDQ_LANG_CODE.LANG_HAN:
				UIAtlas han_atlas = NGUIResource.Instance.GetPrefabResource(HAN_ATLAS_PATH).GetComponent<UIAtlas>();
	            sprite.atlas = han_atlas;
				sprite_start.atlas = han_atlas;
				sprite_copyright.atlas = han_atlas;
				sprite.spriteName = "_title_logo_han";
				break;
			case eDQ_LANG_CODE.LANG_KOR:
				UIAtlas kor_atlas = NGUIResource.Instance.GetPrefabResource(KOR_ATLAS_PATH).GetComponent<UIAtlas>();
	            sprite.atlas = kor_atlas;
				sprite_start.atlas = kor_atlas;
				sprite_copyright.atlas = kor_atlas;
				sprite.spriteName = "_title_logo_kor";
				break;
		}
	}
	
	protected override void PostCreate( )
	{
		base.PostCreate();

		// 音量アイコンをアクティブ解除
		PrefabChildTag prefab_child = windowPrefabTag.prefabChildList[(int)eChildListIndex.Tween_Buttons];
		// Hides the sound icon inside button 4 and, below, the crown icon inside button 5.
		GameObject	voice_vol = prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_4].gameObject;
		UISprite	voice_vol_sp = voice_vol.transform.FindChild( "Sprite (_sound)" ).GetComponent<UISprite>();
		voice_vol_sp.enabled = false;

		// ダウンロードコンテンツアイコンをアクティブ解除
		GameObject	dlc_button = prefab_child.setInvokeList[(int)eChildListIndex.Invoke_btn_02_5].gameObject;
		UISprite	crown_sp = dlc_button.transform.FindChild( "Sprite (_crown)" ).GetComponent<UISprite>();
		crown_sp.enabled = false;
		
		// アイコン画像位置調整
		UILabel	label_voise = prefab_child.textList[(int)eChildListIndex.Text_Label4];
		// IsIconFreePosMode is set before ReCreateText so the rebuilt text uses it.
		CMessage voice_msg = LabelMsgDic.GetMessage( label_voise );
		voice_msg.IsIconFreePosMode = true;
		ReCreateText( label_voise );
		
		UILabel	label_dlc = prefab_child.textList[(int)eChildListIndex.Text_Label5];
		CMessage dlc_msg = LabelMsgDic.GetMessage( label_dlc );
		dlc_msg.IsIconFreePosMode = true;
		ReCreateText( label_dlc );

		// The labels are centred, and lineWidth grows by each hidden icon's x scale, cast down to
		// an int.
		label_voise.transform.localPosition = new Vector3( 0.0f, 0.0f, label_voise.transform.localPosition.z );
		label_voise.pivot = UIWidget.Pivot.Center;

		label_dlc.transform.localPosition = new Vector3( 0.0f, 0.0f, label_dlc.transform.localPosition.z );
		label_dlc.pivot = UIWidget.Pivot.Center;
		label_voise.lineWidth += (int)voice_vol_sp.transform.localScale.x;
		label_dlc.lineWidth += (int)crown_sp.transform.localScale.x;

		GameObject buttons = windowPrefabTag.tweenList[(int)eListIndex.Tween_TaptoStart].gameObject;
		// mTaptoStartScale records the prompt's starting scale for SetDisplayTapStart to restore;
		// before this runs it is Vector3.zero.
		mTaptoStartScale = buttons.transform.localScale;
		
		// The screen starts with the prompt unclickable and its objects inactive until Open.
		SetEnableTapStart( false );
		SetActiveVarious( false );
	}
	
	public bool Open( )
	{
		pressBtn = eTitlePressBtn.None;
		bool is_open;
		// Only if base.Open succeeds are tweenList entries 0 to 5 activated, without the top
		// buttons, and the title sequence started; otherwise false is returned.
		if( base.Open() == true )
		{
			SetActiveVarious( true, false );
			TweenPlayTitle( true );
			is_open = true;
		}
		else
		{
			is_open = false;
		}
		return is_open;
	}
	
	public bool Close()
	{
		pressBtn = eTitlePressBtn.None;
		bool is_close = base.Close();
		return is_close;
	}
	
	public void PressStartBtn()
	{
		// Taps before the white fade-out finishes are dropped; after one is accepted the collider
		// goes off, so it registers once.
		if( IsTweenWhiteFadeOutEnd == false )
		{
			return;
		}
		
		pressBtn = eTitlePressBtn.TaptoStart;
		SetEnableTapStart( false );
	}
	
	public void PressBeginInterruptBtn()
	{
		pressBtn = eTitlePressBtn.BeginInterrupt;
	}
	
	public void PressAdventureContinueBtn()
	{
		pressBtn = eTitlePressBtn.AdventureContinue;
	}
	
	public void PressBeginAutoSavedataBtn()
	{
		pressBtn = eTitlePressBtn.BeginAutoSavedata;
	}
	
	public void PressVolumeSettingsBtn()
	{
		pressBtn = eTitlePressBtn.VolumeSettings;
	}
	
	public void PressCommunicationBtn()
	{
		pressBtn = eTitlePressBtn.Communication;
	}
	
	public void PressLicenseBtn()
	{
		pressBtn = eTitlePressBtn.Lincense;
	}

	public void PressDQPortalBtn()
	{
		pressBtn = eTitlePressBtn.DQPortal;
	}

	public void PressAttentionBtn()
	{
		pressBtn = eTitlePressBtn.Attention;
	}

	/// <summary>
	/// Holds the last handler's value until PressBtnClear or Open or Close resets it to None.
	/// </summary>
	public eTitlePressBtn PressBtn
	{
		get
		{
			return pressBtn;
		}
	}
	
	public void PressBtnClear()
	{
		pressBtn = eTitlePressBtn.None;
	}
	
	/// <summary>
	/// With enable true the sequence plays forward, the prompt stays unclickable and both fade
	/// flags are cleared before their callbacks are hooked; with false it plays in reverse and the
	/// flags keep their values.
	/// </summary>
	public void TweenPlayTitle( bool enable )
	{
		TweenDelayPlay	tween_delay = windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element3] as TweenDelayPlay;
		if( enable == true )
		{
			tween_delay.PlayForward();
			SetEnableTapStart( false );
			isTweenWhiteFadeEnd = false;
			TweenColor tween = tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_bg_white].tween as TweenColor;
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "TweenWhiteFadeInCallBack";
			
			isTweenWhiteFadeOutEnd = false;
			tween = tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_bg_whiteFadeOut].tween as TweenColor;
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "TweenWhiteFadeOutCallBack";
		}
		else
		{
			tween_delay.PlayReverse();
		}
	}
	
	void TweenWhiteFadeInCallBack()
	{
		// The wmapA and wmapB animations start only after the white fade-in ends.
		SetEnableBGAnimation( true );
		isTweenWhiteFadeEnd = true;
	}
	
	void TweenWhiteFadeOutCallBack()
	{
		isTweenWhiteFadeOutEnd = true;
	}
	
	void SetEnableBGAnimation( bool enable )
	{
		// A missing Animation component is skipped rather than failing.
		Animation anim = windowPrefabTag.tweenList[(int)eListIndex.Tween_BG_wmapA].gameObject.GetComponent<Animation>();
		if( anim != null )
		{
			anim.enabled = enable;
		}
		anim = windowPrefabTag.tweenList[(int)eListIndex.Tween_BG_wmapB].gameObject.GetComponent<Animation>();
		if( anim != null )
		{
			anim.enabled = enable;
		}
	}
	
	/// <summary>
	/// Stops the background animations, then calls PlayImmediate(false) on each of the eight title
	/// tweens.
	/// </summary>
	public void TweenResetTitle()
	{
		SetEnableBGAnimation( false );
		
		TweenDelayPlay	tween_delay = windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element3] as TweenDelayPlay;
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_logo].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenScale_logo].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_bg_whiteFadeOut].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_bg_white].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_bg_wmapA].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_bg_wmapB].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_tap_start].tween.PlayImmediate( false );
		tween_delay.delayPlayTweenList[(int)eTweenDelayTitleListIndex.TweenColor_copyright].tween.PlayImmediate( false );
	}
	
	public void SetEnableTapStart( bool enable )
	{
		GameObject buttons = windowPrefabTag.tweenList[(int)eListIndex.Tween_TaptoStart].gameObject;
		EnableObjectCollider( buttons, enable );
	}
	
	public void SetDisplayTapStart( bool display )
	{		
		// The TweenColor is reset and enabled with the sprite, and the scale recorded in
		// PostCreate is restored.
		GameObject buttons = windowPrefabTag.tweenList[(int)eListIndex.Tween_TaptoStart].gameObject;
		TweenColor	tween = buttons.GetComponent<TweenColor>();
		tween.enabled = display;
		tween.Reset();
		UISprite	sprite = buttons.GetComponent<UISprite>();
		sprite.enabled = display;
		buttons.transform.localScale = mTaptoStartScale;
	}
	
	public void TweenPlayTapStart( bool enable )
	{
		// Top buttons are activated whether enable is true or false.
		SetActiveTopButtons(true);
		
		if( enable == true )
		{
			// When enabled, the DQPortal child tween and tweenSpecialPlayList[1] play forward and
			// the prompt is made unclickable; otherwise tweenSpecialPlayList[1] plays in reverse.
			PrefabChildTag prefab_child = windowPrefabTag.prefabChildList[(int)eListIndex.Child_Top_Buttons];
			prefab_child.tweenList[(int)eChildListIndex.Tween_DQPortal].Play( true );

			windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element1].PlayForward();
			SetEnableTapStart( false );
		}
		else
		{
			windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element1].PlayReverse();
		}
	}
	
	public void TweenPlayMenu( bool enable )
	{
		// The as cast yields null when entry 2 is not a TweenDelayPlay, and then nothing plays;
		// otherwise only its TSElm1_btns tween runs, forward when enable is true.
		TweenDelayPlay	tween_delay = windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element2] as TweenDelayPlay;
		if( tween_delay != null )
		{
			tween_delay.delayPlayTweenList[(int)eTweenDelayPlayListIndex.TSElm1_btns].tween.Play( enable );
		}
	}
	
	public void TweenPlayTitleMenu( bool enable )
	{
		if( enable == true )
		{
			windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element2].PlayForward();
		}
		else
		{
			windowPrefabTag.tweenSpecialPlayList[(int)eListIndex.TweenSpecial_Element2].PlayReverse();
		}
	}
	
	/// <summary>
	/// id is an index into setInvokeList, matching the Invoke_btn_02_* values; colour and collider
	/// change together so a disabled button is both dimmed and unclickable.
	/// </summary>
	public void SetTopButtonEnable( int id, bool enable )
	{
		PrefabChildTag prefab_child = windowPrefabTag.prefabChildList[(int)eListIndex.Child_Top_Buttons];
		GameObject	button = prefab_child.setInvokeList[id].gameObject;
		EnableObjectColor( button, enable );
		EnableObjectCollider( button, enable );
	}
	
	public void SetTopButtonActive( int id, bool enable )
	{
		PrefabChildTag prefab_child = windowPrefabTag.prefabChildList[(int)eListIndex.Child_Top_Buttons];
		GameObject	button = prefab_child.setInvokeList[id].gameObject;
		button.SetActive( enable );
	}
	
	public void SetActiveVarious( bool enable, bool is_top_button=true )
	{
		if( is_top_button == true )
		{
			SetActiveTopButtons( enable );
		}
		GameObject	game_object;
		
		for( int key_id = 0; key_id <= 5; ++key_id )
		{
			game_object = windowPrefabTag.tweenList[key_id].gameObject;
			GUIUtility.SetActiveRecursively( game_object, enable );
		}
	}
	
	protected void SetActiveTopButtons( bool enable )
	{
		GameObject	game_object = windowPrefabTag.prefabChildList[(int)eChildListIndex.Tween_Buttons].gameObject;
		GUIUtility.SetActiveRecursively( game_object, enable );
	}
	
	// 言語データのロード
	public void LoadLocalizeData()
	{
		// Only the three atlas languages request an asset bundle load; others need nothing.
		if( !m_bCallLoadLocalizeData )
		{
			m_bCallLoadLocalizeData = true;
            switch( lang_func.GetLanguageCode() )
            {
                case eDQ_LANG_CODE.LANG_KAN:
		            NGUIResource.Instance.Load( NGUIResource.LoadType.AssetBundle, KAN_ATLAS_PATH );
                    break;
                case eDQ_LANG_CODE.LANG_HAN:
		            NGUIResource.Instance.Load( NGUIResource.LoadType.AssetBundle, HAN_ATLAS_PATH );
                    break;
                case eDQ_LANG_CODE.LANG_KOR:
		            NGUIResource.Instance.Load( NGUIResource.LoadType.AssetBundle, KOR_ATLAS_PATH );
                    break;
                default:
                    break;
            }
		}
	}

	// 言語データのロード完了まち
	public bool IsLoadedLocalizeData()
	{
		// Languages without an atlas report loaded at once; the others depend on
		// NGUIResource.IsLoaded for their path.
		bool b_ret = false;
		switch( lang_func.GetLanguageCode() ){
			case eDQ_LANG_CODE.LANG_KAN:
				b_ret = NGUIResource.Instance.IsLoaded( KAN_ATLAS_PATH );
				break;
			case eDQ_LANG_CODE.LANG_HAN:
				b_ret = NGUIResource.Instance.IsLoaded( HAN_ATLAS_PATH );
				break;
			case eDQ_LANG_CODE.LANG_KOR:
				b_ret = NGUIResource.Instance.IsLoaded( KOR_ATLAS_PATH );
				break;
			default:
				b_ret = true;
				break;
		}
		return b_ret;
	}

	// 言語データのアンロード
	public void UnloadLocalizeData()
	{
		// Unloads only after a load was requested, choosing the path from the language code at the
		// time of this call.
		if( m_bCallLoadLocalizeData )
		{
			m_bCallLoadLocalizeData = false;
			switch( lang_func.GetLanguageCode() )
			{
				case eDQ_LANG_CODE.LANG_KAN:
					NGUIResource.Instance.Unload ( KAN_ATLAS_PATH );
					break;
				case eDQ_LANG_CODE.LANG_HAN:
					NGUIResource.Instance.Unload ( HAN_ATLAS_PATH );
					break;
				case eDQ_LANG_CODE.LANG_KOR:
					NGUIResource.Instance.Unload ( KOR_ATLAS_PATH );
					break;
				default:
					break;
			}
		}
	}

	protected override void OnDestroyInner()
	{
		// Releases the language atlas before base cleanup.
		UnloadLocalizeData();
		base.OnDestroyInner();
	}
};
