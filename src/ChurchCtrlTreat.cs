/*
 * Runs the church's treatment menu (death, poison or curse) as a state machine. Init sets the kind
 * and resets the effect flags. Update is then called each frame and dispatches on treatStatus
 * until the Term state returns the menu status the caller should move to. The flow opens the party
 * list with fees from CalcPayGoldParty and waits for a character or Back, then asks to confirm the
 * fee. On Yes it plays a streamed ME sound with the BGM paused, then Treat changes the save data,
 * the fee is deducted and the money counter runs; on No a message is shown instead.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class ChurchCtrlTreat
{
	// 治療の種類
	public enum eTreatKind {
		/// <summary>
		/// The kind also chooses the message offsets and the fee formula in CalcPayGold.
		/// </summary>
		Death = 0,	// 死の宣告
		Poison,		// 毒
		Curse,		// 呪い
	};

	/// <summary>
	/// The constructor supplies these windows; pTreatWindow holds one row per party slot with its
	/// fee and reports the pressed row through PressBtn.
	/// </summary>
	public ChurchUI				pChurchUI;
	public ChurchTreatWindow	pTreatWindow;
	public ChurchTitleWindow	pTitleWindow;
	public ChurchTopExpWindow	pTopExpWindow;
	public ChurchMoneyWindow	pMoneyWindow;
	public FieldBackCloseButtonWindow	pBackCloseBtn;
	/// <summary>
	/// Used to reset brightness in Init and Term, to dim the treat list and back/close button in
	/// Term, and to fade message backgrounds.
	/// </summary>
	private ColorChanger		pColorChanger;
	
	/// <summary>
	/// Seconds for the BGM volume fade-out when the treatment sound begins.
	/// </summary>
	private const float	FadeTime = 0.6f;		// 暗転時間
	
	// 処理ステータス
	private enum eTreatStatus {
		/// <summary>
		/// Most steps have Init/Update/Term states, and the Term states only switch state, so each
		/// step takes at least two frames.
		/// </summary>
		Init = 0,
		InitSelectChar,		// メッセージ[だれの〜？]のオープン
		UpdateSelectChar,	// キャラ選択
		TermSelectChar,		// メッセージ[だれの〜？]のクローズ
		InitSelectCharBack,		// 戻るメッセージのオープン
		UpdateSelectCharBack,	// クリック待ち
		TermSelectCharBack,		// 戻るメッセージのクローズ
		InitCheckPayGold,	// メッセージ[お布施は〜ゴールド〜よろしいですか？]のオープン
		PreUpdateCheckPayGold,	// クリック待ち
		UpdateCheckPayGold,	// 選択肢の監視
		TermCheckPayGold,	// メッセージ[お布施は〜ゴールド〜よろしいですか？]のクローズ
		InitTreatMessage,	// 治療メッセージのオープン
		UpdateTreatMessage,	// 治療メッセージのクリック待ち
		TermTreatMessage,	// 治療メッセージのクローズ
		InitDispMoney,		// 残金表示のオープン
		UpdateDispMoney,	// 残金表示
		TermDispMoney,		// 残金表示のクローズ
		InitNotPayGold,		// 所持お布施表示のオープン
		UpdateNotPayGold,	// 所持お布施表示
		TermNotPayGold,		// 所持お布施表示のクローズ
		Term,
	};

	// 処理ステータス
	private eTreatStatus treatStatus;
	/// <summary>
	/// Status returned by Term(). It is set to InitTopMenu on Back, after the money counter, or
	/// after No, and is only read once the Term state is reached.
	/// </summary>
	private eChurchUIStatus termStatus;
	
	private eTreatKind treatKind;
	
	/// <summary>
	/// Party slot (0-3) of the chosen row, or -1 until a row is picked; it indexes payGoldArray and
	/// is mapped to a character number with GetPartyOrder.
	/// </summary>
	private int treatOrder;

	/// <summary>
	/// Fee of the chosen row, copied from payGoldArray; it is shown in the confirm message and
	/// subtracted from Money after the treatment.
	/// </summary>
	private int payGold;
	/// <summary>
	/// One fee per party slot, filled by CalcPayGoldParty; created once in the constructor, so it
	/// keeps its values between visits.
	/// </summary>
	private int[] payGoldArray;

	// 演出関連変数
	private bool healBegFlag;		// 演出開始フラグ
	private bool healEndFlag;		// 演出終了フラグ
	/// <summary>
	/// waitMeSec is 0.85 s before the sound starts and 3.05 s after; both waits are measured from
	/// waitMeSecBeg, which is set only once, so the second wait ends 3.05 s after the start, not
	/// after the sound begins.
	/// </summary>
	private float waitMeSec;		// 演出時間(sec)
	private float waitMeSecBeg;	// 演出開始時間
	private float waitMeSecCur;	// 演出中時間

	private int priestType;
	private int msgPriestID;


	/// <summary>
	/// Static, so every instance shares it; it holds the control-character pack preloaded for a
	/// revive until Treat passes it on and sets it back to Null.
	/// </summary>
	private static FileBytePtr tmp_loadbuf = (FileBytePtr)BytePtr.Null;	// ロード用

	// コンストラクタ
	public ChurchCtrlTreat(
		ChurchUI				churchUI, 
		ChurchTreatWindow		treatWindow, 
		ChurchTopExpWindow		topExpWindow,
		ChurchTitleWindow		titleWindow,
		ChurchMoneyWindow		moneyWindow,
		FieldBackCloseButtonWindow	backCloseBtn,
		int argPriestType,
		int argMsgPriestID,
		ColorChanger			colorChanger)
	{
		pChurchUI			= churchUI;
		pTreatWindow		= treatWindow;
		pTopExpWindow		= topExpWindow;
		pTitleWindow		= titleWindow;
		pMoneyWindow		= moneyWindow;
		pBackCloseBtn		= backCloseBtn;
		msgPriestID			= argPriestType;
		msgPriestID	= argMsgPriestID;
		pColorChanger		= colorChanger;

		payGoldArray		= new int[ 4 ];
	}
	
	// 初期化
	public void Init(eTreatKind kind)
	{
		// Must be called before the first Update of a visit: it rewinds the state machine, and the
		// flags reset here let the effect in TreatStatusUpdateTreatMessage run again.
		treatKind = kind;
		treatStatus = eTreatStatus.Init;
		
		// Starts from full brightness (1.0).
		pColorChanger.ChangeBrightnessAutoSearch( 1.0f );

		// 演出用初期化
		healBegFlag = false;
		healEndFlag = false;
		waitMeSec = 0;
		
		// オーダが未選択を意味する値で初期化
		treatOrder = -1;
	}

	// 更新
	public eChurchUIStatus Update()
	{
		// None tells the caller to keep calling Update; only the Term state returns anything else.
		var result = eChurchUIStatus.None;
		
		// Close is checked before the dispatch, so it leaves the church from any state, even
		// mid-treatment, without going through Term.
		if( pChurchUI.PressCmnBtn == nsChurch.PressCmnBtn.Close ){
			return eChurchUIStatus.InitLeaveChurchMessage;
		}
		
		switch( treatStatus ){
			case eTreatStatus.Init:
				TreatStatusInit();
				break;
			case eTreatStatus.InitSelectChar:
				TreatStatusInitSelectChar();
				break;
			case eTreatStatus.UpdateSelectChar:
				TreatStatusUpdateSelectChar();
				break;
			case eTreatStatus.TermSelectChar:
				TreatStatusTermSelectChar();
				break;
			case eTreatStatus.InitSelectCharBack:
				TreatStatusInitSelectCharBack();
				break;
			case eTreatStatus.UpdateSelectCharBack:
				TreatStatusUpdateSelectCharBack();
				break;
			case eTreatStatus.TermSelectCharBack:
				TreatStatusTermSelectCharBack();
				break;
			case eTreatStatus.InitCheckPayGold:
				TreatStatusInitCheckPayGold();
				break;
			case eTreatStatus.PreUpdateCheckPayGold:
				TreatStatusPreUpdateCheckPayGold();
				break;
			case eTreatStatus.UpdateCheckPayGold:
				TreatStatusUpdateCheckPayGold();
				break;
			case eTreatStatus.TermCheckPayGold:
				TreatStatusTermCheckPayGold();
				break;
			case eTreatStatus.InitTreatMessage:
				TreatStatusInitTreatMessage();
				break;
			case eTreatStatus.UpdateTreatMessage:
				TreatStatusUpdateTreatMessage();
				break;
			case eTreatStatus.TermTreatMessage:
				TreatStatusTermTreatMessage();
				break;
			case eTreatStatus.InitDispMoney:
				TreatStatusInitDispMoney();
				break;
			case eTreatStatus.UpdateDispMoney:
				TreatStatusUpdateDispMoney();
				break;
			case eTreatStatus.TermDispMoney:
				TreatStatusTermDispMoney();
				break;
			case eTreatStatus.InitNotPayGold:
				TreatStatusInitNotPayGold();
				break;
			case eTreatStatus.UpdateNotPayGold:
				TreatStatusUpdateNotPayGold();
				break;
			case eTreatStatus.TermNotPayGold:
				TreatStatusTermNotPayGold();
				break;
			case eTreatStatus.Term:
				// While treatStatus stays at Term, each call runs Term() again and returns
				// termStatus.
				result = Term();
				break;
			default:
				break;
        }
		
        return result;
    }

    // 終了処理
    public eChurchUIStatus Term()
    {
		// 暗転解除
		pColorChanger.ChangeBrightnessAutoSearch( 1.0f );
		
		// Brightness is reset to 1.0 first, then the treat list and the back/close button are
		// dimmed with the default darkness rate.
		UIWidget[] widgets = pTreatWindow.GetComponentsInChildren<UIWidget>();
		pColorChanger.ChangeBrightness(widgets, ColorChangerSettings.DEFAULT_DARKNESS_RATE);
		widgets = pBackCloseBtn.GetComponentsInChildren<UIWidget>();
		pColorChanger.ChangeBrightness(widgets, ColorChangerSettings.DEFAULT_DARKNESS_RATE);

        return termStatus;
	}

	// 初期化
	public void TreatStatusInit()
	{
		// リストウィンドウのオープン
		pTreatWindow.Open();
		// 所持お布施ウィンドウのクローズ
		pTopExpWindow.Close();
		
		// Moves the back/close button in; Back in the select step moves it out again.
		pBackCloseBtn.MoveWindow( true );

		// 支払いゴールド一覧を計算する
		CalcPayGoldParty( treatKind, payGoldArray );
		
		// The list receives payGoldArray, so the fees must be computed first.
		pTreatWindow.SetTreatList( payGoldArray, treatKind );
		
		treatStatus = eTreatStatus.InitSelectChar;
	}

	// メッセージ[だれの〜？]のオープン
	private void TreatStatusInitSelectChar()
	{
		// Message ids are offsets from msgPriestID chosen by kind: 55, 60 or 65, and offset 0 for
		// any other kind.
		var messageId = 0;
		switch( treatKind ){
		case eTreatKind.Death:
			messageId = 55;
			break;
		case eTreatKind.Poison:
			messageId = 60;
			break;
		case eTreatKind.Curse:
			messageId = 65;
			break;
		default:
			break;
		}
		MessageWindowUtility.Open( msgPriestID + messageId, MessageWindow.Style.Message, MessageWindow.Position.Upper, false );
		
		treatStatus = eTreatStatus.UpdateSelectChar;
	}

	private void TreatStatusUpdateSelectChar()
	{
		// 戻るボタンが押されたら
		if( pChurchUI.PressCmnBtn == nsChurch.PressCmnBtn.Back ){
			// 選択肢ウィンドウを閉じる
			for(int i = 0; i < 4; i++)
			{
				// All four list rows are disabled before the back message opens.
				pTreatWindow.SetEnabledListWindow(false, i);
			}
			pBackCloseBtn.MoveWindow( false );

			termStatus = eChurchUIStatus.InitTopMenu;
			treatStatus = eTreatStatus.InitSelectCharBack;
			return;
		}
		
		// The enum value of PressBtn is used directly as the party slot: a value of 2 selects
		// payGoldArray[2] and party slot 2.
		var result = pTreatWindow.PressBtn;
		if( result != nsChurch.TreatPressBtn.None ){
			treatOrder = (int)result;
			treatStatus = eTreatStatus.TermSelectChar;

			// お布施獲得
			payGold = payGoldArray[treatOrder];
		}
	}

	private void TreatStatusTermSelectChar()
	{
		treatStatus = eTreatStatus.InitCheckPayGold;
	}
	// 戻るメッセージのオープン
	private void TreatStatusInitSelectCharBack()
	{
		// Offset 70 is opened in click style; the next state waits for that click, then Term
		// returns InitTopMenu.
		MessageWindowUtility.Open( msgPriestID + 70, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false );
		MessageWindowUtility.FadeBg(false, pColorChanger);
		
		treatStatus = eTreatStatus.UpdateSelectCharBack;
	}
	
	private void TreatStatusUpdateSelectCharBack()
	{
		// Only a click on the window (InputResult.Window) advances; other results keep waiting.
		var ret = MessageWindowUtility.GetInputResult();
		if (ret == MessageWindowUtility.InputResult.Window)
		{
			treatStatus = eTreatStatus.TermSelectCharBack;
		}
	}

	private void TreatStatusTermSelectCharBack()
	{
        treatStatus = eTreatStatus.Term;
	}
	
	// 確認メッセージオープン
	private void TreatStatusInitCheckPayGold()
	{
		// メッセージのタグ埋込み
		MessageWindowUtility.SetTagValue( 0, payGold );
		
		// [お布施は〜ゴールド〜よろしいですか？]
		MessageWindowUtility.Open( msgPriestID + 90, MessageWindow.Style.MessageWithSelect2, MessageWindow.Position.Upper, false );
		MessageWindowUtility.FadeBg(false, pColorChanger);
		
		// 選択肢ウィンドウのクローズ
		for(int i = 0; i < 4; i++)
		{
			pTreatWindow.SetEnabledListWindow(false, i);
		}
        StateFlowBaseTemplate<FieldCharacterTab,FieldCharacterTabStatus>.Get().backCloseBtn.MoveWindow(false);

		// 次がいたらポーズ挿入
        if( MessageWindowUtility.HasNextMessage() ){
			// If the confirm text has more than one page, the earlier pages use click style and
			// only the last page shows the Yes/No choice.
			MessageWindowUtility.ChangeStyle( MessageWindow.Style.MessageClick );
			treatStatus = eTreatStatus.PreUpdateCheckPayGold;
        }
        else{
					treatStatus = eTreatStatus.UpdateCheckPayGold;
        }
	}

	// クリック待ち
	private void TreatStatusPreUpdateCheckPayGold()
	{
		var result = MessageWindowUtility.GetInputResult();
		// Each click turns a page; once one message remains, the Yes/No style is restored and the
		// choice is watched.
		if( result == MessageWindowUtility.InputResult.Window ){
			// 最後のメッセージだったらぬける。
			if( MessageWindowUtility.GetRemainingMessage() == 1 ){
				MessageWindowUtility.ChangeStyle( MessageWindow.Style.MessageWithSelect2 );
				treatStatus = eTreatStatus.UpdateCheckPayGold;
			}
		}
	}
	
	// 確認選択肢監視
	private void TreatStatusUpdateCheckPayGold()
	{
		// Any other result, including none yet, keeps waiting; Yes leads to the treatment and No
		// to the declined message.
		var result = MessageWindowUtility.GetInputResult();
		if( result == MessageWindowUtility.InputResult.Yes ){
			treatStatus = eTreatStatus.TermCheckPayGold;
		}
		if( result == MessageWindowUtility.InputResult.No ){
			treatStatus = eTreatStatus.InitNotPayGold;
		}
	}

	private void TreatStatusTermCheckPayGold()
    {
        treatStatus = eTreatStatus.InitTreatMessage;
    }
	
	private void TreatStatusInitTreatMessage()
	{
		CUserData userData = dq_main.SaveData.UserData;
		// Maps the chosen slot to the character number used for the name tag and for Treat.
		var order = userData.GetPartyOrder( treatOrder );
		
		var messageId = 0;
		switch( treatKind ){
		case eTreatKind.Death:
			messageId = 57;
			break;
		case eTreatKind.Poison:
			messageId = 62;
			break;
		case eTreatKind.Curse:
			messageId = 67;
			break;
		default:
			break;
		}
		
		// タグ設定：メッセージに加わるキャラの名前
		MessageWindowUtility.SetTagItem( 0, 60 + order );
		
		// Tag 0 was set to item 60 + character number before the open, so the message names the
		// treated character.
		MessageWindowUtility.Open( msgPriestID + messageId, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false );
		
		treatStatus = eTreatStatus.UpdateTreatMessage;
	}
	
	private void TreatStatusUpdateTreatMessage()
	{
		// 時間の監視
		waitMeSecCur = Time.realtimeSinceStartup;
		
		// This state runs once per frame; the waits use realtimeSinceStartup, so Time.timeScale
		// does not change them.
		dqCScene	pScene = dq_menu.GetCmdEnvInfo().GetScene();
		
		// 治療演出(high)終了
		if( healEndFlag ){
			// The treatment happens only on a frame where three things hold: the background file
			// read is done, 3.05 s have passed since waitMeSecBeg, and the streamed ME has
			// stopped.
			if( !file.ReadBGSync() && 
				waitMeSecCur - waitMeSecBeg > waitMeSec &&
				!dq_sound.IsNowPlayingStreamingMe() )
			{
				// Audio is restored in the reverse order of the start: close the ME, fade the BGM
				// in over 0.5 s, replay the environment BGM and restore the saved BGM state.
				dq_sound.CloseStreamingMe();
				snd_strm.VolFadeIn( pScene, 0.5f );
				pScene.PlayEnvBGM(0, 1.0f);
				pScene.SetActiveBgmStatus( dq_menu.save_bgm_state );
				
				// The save data changes and the fee is deducted only here, after the sound, so a
				// Close before this point leaves the party and the money unchanged.
				Treat( treatKind );
				dq_main.SaveData.UserData.Money -= payGold;
				
				MessageWindowUtility.Close( true );
				
				// healEndFlag stays set until the next Init.
				healBegFlag = false;
				treatStatus = eTreatStatus.TermTreatMessage;
			}
		}
		else{
			// Once the message has no further pages, this preparation runs a single time, guarded
			// by healBegFlag.
			if( !healBegFlag ){
				// 次がいたらスルー
				if( MessageWindowUtility.HasNextMessage() ){
            		return;
				}
				// 蘇生の場合、主人公を予めロードしておく
				if(treatKind == eTreatKind.Death)
				{
					var order = dq_main.SaveData.UserData.GetPartyOrder(treatOrder);
					var id = pScene.GetControlCharaID();
					// The pack is preloaded only when the revived character is in slot 0; for
					// other slots nothing is loaded here.
					if(treatOrder == 0)
					{
						tmp_loadbuf = dq_mainchara.LoadControlCharaPack2(pScene, order, id, true);
					}
				}
				
				// セーブしていたBGMを止めて再生バッファをクリア
				snd_strm.VolFadeOut( pScene, FadeTime );
				// The current BGM state is stored in dq_menu.save_bgm_state so the end branch can
				// restore it.
				pScene.GetActiveBgmStatus( dq_menu.save_bgm_state );
				pScene.PauseBGM();
				pScene.StopEnvBGM();
				
				// Start time for both waits; it is not reset when the sound starts.
				waitMeSecBeg = Time.realtimeSinceStartup;
				waitMeSec = 0.85f;
				healBegFlag = true;
			}
			
			// After 0.85 s the streamed ME is opened and played and the wait becomes 3.05 s;
			// healEndFlag then sends later frames to the branch above.
			if( waitMeSecCur - waitMeSecBeg > waitMeSec ){
				pScene.InitSeMe();
				dq_sound.OpenStreamingMe(	62, false );
				dq_sound.PlayStreamingMe( true );
				healEndFlag = true;
				waitMeSec = 3.05f;
			}
		}
	}
	
	private void TreatStatusTermTreatMessage()
	{
		treatStatus = eTreatStatus.InitDispMoney;
	}
	
	// 残金ウィンドウオープン
	private void TreatStatusInitDispMoney()
	{
		// Starts the counter from the amount currently shown and the current real time; the next
		// state advances it each frame until IsFinishedDispCount.
		var dispMoney = pMoneyWindow.GetDispMoney();
		pMoneyWindow.InitDispCount( dispMoney, Time.realtimeSinceStartup );
		
		treatStatus = eTreatStatus.UpdateDispMoney;
	}
	// 残金カウンター監視
	private void TreatStatusUpdateDispMoney()
	{
		pMoneyWindow.UpdateDispCount();
		if( pMoneyWindow.IsFinishedDispCount() ){

			treatStatus = eTreatStatus.TermDispMoney;
		}
	}
	// 残金ウィンドウクローズ
	private void TreatStatusTermDispMoney()
	{
		// Returns to the top menu after the counter, the same as after No.
		termStatus = eChurchUIStatus.InitTopMenu;
		treatStatus = eTreatStatus.Term;
	}
	
	// [お布施が足りません]メッセージ表示開始
	private void TreatStatusInitNotPayGold()
	{
		MessageWindowUtility.Open( msgPriestID + 91, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false );
		
		treatStatus = eTreatStatus.UpdateNotPayGold;
	}
	// [お布施が足りません]メッセージ表示終了待ち
	private void TreatStatusUpdateNotPayGold()
	{
		// 日本語以外はウィンドウが閉じるのを待つ
		if(lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON)
		{
			// Languages other than Japanese wait for the window to close, while Japanese waits for
			// a click on the window; both then end at the top menu.
			if(MessageWindowUtility.IsWindowClosed())
			{
				treatStatus = eTreatStatus.TermNotPayGold;
			}
		}
		else
		{
			var ret = MessageWindowUtility.GetInputResult();
			if(ret == MessageWindowUtility.InputResult.Window)
			{
				treatStatus = eTreatStatus.TermNotPayGold;
			}
		}
	}
	
	// [お布施が足りません]メッセージ表示終了
	private void TreatStatusTermNotPayGold()
	{
		termStatus = eChurchUIStatus.InitTopMenu;
		treatStatus = eTreatStatus.Term;
	}

	// 指定キャラの治療代を計算する
	private int CalcPayGold( eTreatKind kind, int lv )
	{
		// Integer fees by level. Death is ((lv*lv + 20) / 20) * 10 with integer division: lv 10
		// gives 120 / 20 = 6, so 60, and lv 1 gives 21 / 20 = 1, so 10. Poison is always 5. Curse
		// is lv * 30, e.g. 300 at lv 10. Any other kind costs 0.
		int result = 0;
		
		switch( kind ){
		case eTreatKind.Death:
			result = ( ( lv*lv+20 ) /20 )*10;
			break;
		case eTreatKind.Poison:
			result = 5;
			break;
		case eTreatKind.Curse:
			result = lv*30;
			break;
		default:
			break;
		}
		
		return result;
	}
	
	// 指定パーティーの治療代を計算する
	private void CalcPayGoldParty( eTreatKind kind, int[] pay )
	{
		CUserData userData = dq_main.SaveData.UserData;
		
		for( var i=0; i<4; i++ ){
			// Slot i is mapped to a character number; a number outside 0-3 skips the slot, which
			// keeps its earlier fee (0 until first filled).
			var no = userData.GetPartyOrder( i );
			if( no < 0 || no > 3 ){
				continue;
			}

			// The level is looked up by character number, not by slot.
			var lv = userData.GetLevel( no );
			pay[ i ] = CalcPayGold( kind, lv );
		}
	}
	
	// 治療処理
	private void Treat( eTreatKind kind )
	{
		CUserData userData = dq_main.SaveData.UserData;
		var order = userData.GetPartyOrder( treatOrder );
		DQ_PERSON_STATUS_PARAM pInUnitParam = userData.GetUnitParamCharaID( order );
		// If the character has no unit parameters, nothing is changed here, but the caller still
		// subtracts the fee.
		if( pInUnitParam == null ){
			return;
		}
		
		dqCScene scene = dq_menu.GetCmdEnvInfo().GetScene();
		
		switch( kind ){
		case eTreatKind.Death:
			// Death adds 999 HP, then changes the control character with the preloaded pack and
			// discards it.
			userData.AddHp( order, 999 );
			dq_menu.change_control_chara( scene, tmp_loadbuf );
			tmp_loadbuf = (FileBytePtr)BytePtr.Null;	// ロードデータ破棄
			break;
		case eTreatKind.Poison:
			userData.SetStatusInfo( order, 6291456L, 0 );
			break;
		case eTreatKind.Curse:
			userData.SetStatusInfo( order,  33554432L, 0 );
			
			// 呪いの武器を外す
			for( var i=0; i< 5; i++ )
			{
				// Checks the five equipment types 0-4 and removes each one for which NowCurseEquip
				// returns nonzero; LoadCheck then rebuilds that character's equipment list.
				if( user_param.NowCurseEquip( order, (EQUIP_ITEM)i, 0 ) == 0 ){
					continue;
				}
				
				userData.RemoveEquipType( order, i );
			}
			
			// ---------------------------------------------------
			// 装備リストの単体を再生成
			// 装備リスト生成
			// ---------------------------------------------------
			dq_mainchara.EquipListMan.LoadCheck( scene, order,
												(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false );
			break;
		default:
			break;
		}
	}
}
