/*
 * Runs the field menu's suspend command as a state machine that moves one step per UpdateStatus
 * call. Begin dims the screen, locks input and starts at Init. The flow then asks whether to
 * suspend-save. Yes saves to the suspend slot, keeps the message up for at least MsgDispTime, then
 * offers continue or quit. No returns to the menu. A save failure offers a retry or the same
 * continue-or-quit choice. Quitting fades brightness and sound, shows an end message, fades out
 * and drives the menu to the title. Cases only call SetNextStatus, and ChangeNextStatus after the
 * switch applies the change. Input is unlocked whenever a selection or message window waits for
 * the player and locked again once an answer is taken.
 */
using UnityEngine;

// フィールド：メニュー：中断
public class FieldSuspend : StateFieldFlowBase< FieldSuspend, FieldSuspendStatus >
{
	/// <summary>
	/// The shortest time, in real seconds counted from startMsgTime, that the saving message stays
	/// before the continue prompt.
	/// </summary>
	private const float MsgDispTime = 3.0f;

	/// <summary>
	/// Brightness goes from 1 to 0 over 1.5 seconds when quitting, and the stream volume fade uses
	/// the same duration.
	/// </summary>
	public const float BLACK_FADE_START = 1.0f;
	public const float BLACK_FADE_END   = 0.0f;
	public const float BLACK_FADE_TIME  = 1.5f;

	// メッセージは共通で使用されるためオフセットを加えて見やすくしている
	private const int MsgOffset						= 500;
	/// <summary>
	/// 0–1 ask about and show the save, 10–12 belong to the success path and quit message, and
	/// 20–21 to the failure path.
	/// </summary>
	private const int MsgIsSuspendSave				= MsgOffset + 0;
	private const int MsgNowSuspendSave				= MsgOffset + 1;
	private const int MsgSuccessContinueGame		= MsgOffset + 10;
	private const int MsgContinueGame				= MsgOffset + 11;
	private const int MsgEndGame					= MsgOffset + 12;
	private const int MsgFailureRetrySuspendSave	= MsgOffset + 20;
	private const int MsgFailureContinueGame		= MsgOffset + 21;

	/// <summary>
	/// Uses Time.realtimeSinceStartup, so the hold is not affected by Time.timeScale.
	/// </summary>
	private float	startMsgTime;
	/// <summary>
	/// Ambient BGM volume, stepped down during SuspendFade.
	/// </summary>
	private float	sceneEnvVol;

	void Awake()
	{
		InitInstance( this );
	}
	
	/// <summary>
	/// Registers the back, close and bring-back handlers with the GUI menu flow before starting.
	/// </summary>
	public override void StartMenu()
	{
		// データバック対応
		FieldGUIManager.GUIMenu.SetStateFlow(gameObject.name, this
		                   , new BackMethod(this.BackButton)
		                   , new CloseMethod(this.CloseButton)
		                   , new BringBackMethod(this.BringInBack));

		Begin();
	}

	/// <summary>
	/// Starts from Idling to Init so the first UpdateStatus step resets the talk data. End clears
	/// updateStatus again.
	/// </summary>
	public override void Begin()
	{
		base.Begin();

		// ゲームプレイ中なので画面の明るさを暗くします
		DownScreenBrightness();
		LockInputFieldFlow();

		oldStatus     = FieldSuspendStatus.Idling;
		currentStatus = FieldSuspendStatus.Init;
		updateStatus  = true;
		
		EnableUIPanel(true);
	}
	
	public override void End()
	{
		base.End();

		updateStatus = false;
	}

	protected override void UpdateStatus()
	{
		switch( currentStatus )
		{
		case FieldSuspendStatus.Idling:		// アイドル
			;	// 待機中のため何もしない
			break;

		case FieldSuspendStatus.Init:	// 初期化
			// 会話用のデータを初期化
			// オブジェクトの開始のタイミングではPlaceIdとして教会が設定されているためここで再設定を行います
			TalkMsgManager.Exit();
			TalkMsgManager.Init( TalkMsgManager.PlaceID.Church );

			SetNextStatus( FieldSuspendStatus.Begin );
			break;
			
		// Goes straight on to the prompt, one state per call.
		case FieldSuspendStatus.Begin:		// 開始
			SetNextStatus( FieldSuspendStatus.InitCheckSuspendSave );
			break;

		case FieldSuspendStatus.WaitCommand:	// 選択肢待ち
			;	// コマンド入力待ちなので何もしない
			break;

		case FieldSuspendStatus.InitCheckSuspendSave:
			// 中断セーブするかメッセージを出しウィンドウを入力出来る状態にします
			UnlockInputFieldFlow();

			MessageWindowUtility.Open( MsgIsSuspendSave
			                          , MessageWindow.Style.MessageWithSelect2
			                          , MessageWindow.Position.Upper
			                          , false
			                          , true );

			SetNextStatus( FieldSuspendStatus.CheckSuspendSave );
			break;

		// GetInputResult is polled on each call. Until the player picks Yes or No, the status
		// stays here.
		case FieldSuspendStatus.CheckSuspendSave:
			// 中断セーブするか
			MessageWindowUtility.InputResult suspendSaveInputResult = MessageWindowUtility.GetInputResult();

			if( suspendSaveInputResult == MessageWindowUtility.InputResult.Yes )
			{
				// 入力受付停止
				LockInputFieldFlow();

				// はいを選択した場合は中断セーブを行う
				SetNextStatus( FieldSuspendStatus.InitSuspendSave );
			}
			else if( suspendSaveInputResult == MessageWindowUtility.InputResult.No )
			{
				// 入力受付停止
				LockInputFieldFlow();

				// メニュー内の状態に遷移
				SetNextStatus( FieldSuspendStatus.ReturnFieldMenu );
			}
			break;

		// The timer starts before the save, so save time counts toward the 3 seconds. A false
		// return from StartSave goes straight to the error prompt.
		case FieldSuspendStatus.InitSuspendSave:
			// 中断セーブ実行
			startMsgTime = Time.realtimeSinceStartup;

			// メッセージを出します
			MessageWindowUtility.Open( MsgNowSuspendSave
			                          , MessageWindow.Style.Message
			                          , MessageWindow.Position.Upper
			                          , false
			                          , true );

			// 中断スロットにセーブ開始
			bool isSuccess = SaveCommonProcess.StartSave( eSaveCommonProcess.SuspendSlot, eAutoSaveType.None, -1, false, false );
			if( isSuccess == true )
				SetNextStatus( FieldSuspendStatus.WaitSuspendSave );
			else
				SetNextStatus( FieldSuspendStatus.InitErrorSuspendSave );
			break;

		// UpdateSave is called each step while it reports busy, and errors are checked only once
		// it finishes.
		case FieldSuspendStatus.WaitSuspendSave:
			bool isSaveBusy = SaveCommonProcess.UpdateSave();
			if( isSaveBusy == false )
			{
				if( SaveCommonProcess.HasAnySaveError() == true )
					SetNextStatus( FieldSuspendStatus.InitErrorSuspendSave );
				else
					SetNextStatus( FieldSuspendStatus.TermSuspendSave );
			}
			break;

		// For example, a save started at 10.0 and done at 11.2 waits here until 13.0 before
		// EndSave.
		case FieldSuspendStatus.TermSuspendSave:
			// メッセージが表示しきれたら遷移
			float nowRealTime = Time.realtimeSinceStartup;
			if( ( nowRealTime - startMsgTime ) >= MsgDispTime )
			{
				SaveCommonProcess.EndSave();

				SetNextStatus( FieldSuspendStatus.InitWaitContinueCommand );
			}
			break;

		case FieldSuspendStatus.InitWaitContinueCommand:
			// セーブ完了したのでここで続けますか、やめますかを選択させます
			UnlockInputFieldFlow();

			MessageWindowUtility.Open( MsgSuccessContinueGame
			                          , MessageWindow.Style.MessageWithSelect2
			                          , MessageWindow.Position.Upper
			                          , false
			                          , true );

			SetNextStatus( FieldSuspendStatus.WaitContinueCommand );
			break;

		// Yes continues play through ExitFieldSuspend, and No starts the quit fade.
		case FieldSuspendStatus.WaitContinueCommand:
			MessageWindowUtility.InputResult continueCommand = MessageWindowUtility.GetInputResult();

			if( continueCommand == MessageWindowUtility.InputResult.Yes )
			{
				LockInputFieldFlow();

				SetNextStatus( FieldSuspendStatus.ExitFieldSuspend );
			}
			else if( continueCommand == MessageWindowUtility.InputResult.No )
			{
				LockInputFieldFlow();

				SetNextStatus( FieldSuspendStatus.InitSuspendFade );
			}
			break;

		// Reached when the player declines to save; WaitCommand then parks the machine.
		case FieldSuspendStatus.ReturnFieldMenu:
			UIDebug.Log( "Return Field Menu" );

			// 元の場所に中断メッセージを戻します
			BackButtonInner();

			// メニュー的に戻して処理が続けられないため戻すのみ行う
			FieldGUIManager.GUIMenu.BackStateFlow();

			SetNextStatus( FieldSuspendStatus.WaitCommand );
			break;
			
		// Puts the field back (brightness, talk data, input) before ExitFieldMenu resumes play.
		case FieldSuspendStatus.ExitFieldSuspend:
			UIDebug.Log( "Exit Suspend Game." );

			// 元の場所に中断メッセージを戻します
			BackButtonInner();

			SetNextStatus( FieldSuspendStatus.ExitFieldMenu );
			break;
			
		case FieldSuspendStatus.ExitFieldMenu:
			UIDebug.Log( "Exit Field Menu." );

			// データ保存終了のためゲーム状態を保存とメニューを閉じることにします
			UnlockInputFieldFlow();
			
			// ゲーム再開
			dq_menu.GetMenuDriver().Drive( 2 , true );

			SetNextStatus( FieldSuspendStatus.WaitCommand );
			break;
	
		// The volume restarts at 1.0 each time the quit fade begins.
		case FieldSuspendStatus.InitSuspendFade:
			sceneEnvVol = 1.0f;

			// フィールドの明るさの変更
			FadeBrightness.Start( BLACK_FADE_START, BLACK_FADE_END, BLACK_FADE_TIME );

			// 音も徐々に小さくする
			snd_strm.VolFadeOut( mloop.GetMainScene() , BLACK_FADE_TIME );

			// フェード状態に遷移
			SetNextStatus( FieldSuspendStatus.SuspendFade );
			break;
		// Brightness advances once per call, and the volume drops 0.025 per call, so from 1.0 it
		// reaches 0 after 40 calls. The state ends when the brightness fade finishes, whatever the
		// volume has reached by then.
		case FieldSuspendStatus.SuspendFade:
			FadeBrightness.Update();

			sceneEnvVol -= 0.025f;
			if( sceneEnvVol < 0f ) sceneEnvVol = 0f;

			mloop.GetMainScene().SetEnvBGMVol( sceneEnvVol ); 

			if( FadeBrightness.IsFading() == false )
				SetNextStatus( FieldSuspendStatus.InitSuspendGameMsg );
			break;

		case FieldSuspendStatus.InitSuspendGameMsg:
			// ゲーム終了メッセージを出します
			MessageWindowUtility.Revert( FadeBrightness.colorChanger );

			// 入力受付
			UnlockInputFieldFlow();

			// メッセージを出します
			MessageWindowUtility.Open( MsgEndGame
			                          , MessageWindow.Style.MessageClick
			                          , MessageWindow.Position.Upper
			                          , false
			                          , true );

			SetNextStatus( FieldSuspendStatus.SuspendGameMsg );
			break;
			
		// Waits for the player to close the end message.
		case FieldSuspendStatus.SuspendGameMsg:
			// メッセージを消したら入力不可とする
			if( MessageWindowUtility.IsWindowClosed() == true )
			{
				LockInputFieldFlow();

				SetNextStatus( FieldSuspendStatus.InitReturnTitle );
			}
			break;

		// The main scene fade-out is started here, and ReturnTitle polls FadeCheck until it
		// finishes.
		case FieldSuspendStatus.InitReturnTitle:
			mloop.GetMainScene().FadeOut( 0 ,0,0,0,true );

			// 同一シーンに遷移するので変更はないができるだけ作る物とクリアするデータは処理上重なりがないように見せる
			SetNextStatus( FieldSuspendStatus.ReturnTitle );
			break;
			
		// WaitCommand is set before the title drive so the machine idles afterwards instead of
		// repeating these calls.
		case FieldSuspendStatus.ReturnTitle:
			if( mloop.GetMainScene().FadeCheck() == true)
			{
				UIDebug.Log( "Return Title" );

				UnlockInputFieldFlow();

				SetNextStatus( FieldSuspendStatus.WaitCommand );

				// データ保存準備
				SaveCommonProcess.ReturnTitleScene();

				// セーブしているためこの時点でタイトル扱いに変更する
				dq_menu.GetMenuDriver().Drive( 22, true );
				
				// 演出用描画情報の時間表示
				dq_main.GetMainDrawInfo().SetBit( 4, false );
			}
			break;

		// Reached when StartSave fails or UpdateSave finishes with an error.
		case FieldSuspendStatus.InitErrorSuspendSave:
			UnlockInputFieldFlow();

			MessageWindowUtility.Open( MsgFailureRetrySuspendSave
			                          , MessageWindow.Style.MessageWithSelect2
			                          , MessageWindow.Position.Upper
			                          , false
			                          , true );

			SetNextStatus( FieldSuspendStatus.ErrorSuspendSave );
			break;

		// Yes goes back to InitSuspendSave, which restarts the timer and the save.
		case FieldSuspendStatus.ErrorSuspendSave:
			MessageWindowUtility.InputResult errorSuspendSaveInputResult = MessageWindowUtility.GetInputResult();

			if( errorSuspendSaveInputResult == MessageWindowUtility.InputResult.Yes )
			{
				// 入力受付停止
				LockInputFieldFlow();

				// はいを選択した場合は中断セーブを行う
				SetNextStatus( FieldSuspendStatus.InitSuspendSave );
			}
			else if( errorSuspendSaveInputResult == MessageWindowUtility.InputResult.No )
			{
				// 入力受付停止
				LockInputFieldFlow();

				// 再度中断セーブをするわけではないので続けるか抜けるかの選択状態に遷移する
				SetNextStatus( FieldSuspendStatus.InitWaitContinueNoRetry );
			}
			break;
			
		case FieldSuspendStatus.InitWaitContinueNoRetry:
			// ここで続けますか、やめますかを選択させます
			UnlockInputFieldFlow();
			
			MessageWindowUtility.Open( MsgFailureContinueGame
			                          , MessageWindow.Style.MessageWithSelect2
			                          , MessageWindow.Position.Upper
			                          , false
			                          , true );

			SetNextStatus( FieldSuspendStatus.WaitContinueNoRetry );
			break;
			
		// Same choice as WaitContinueCommand, shown with the failure message.
		case FieldSuspendStatus.WaitContinueNoRetry:
			MessageWindowUtility.InputResult continueCommandForErr = MessageWindowUtility.GetInputResult();
			
			if( continueCommandForErr == MessageWindowUtility.InputResult.Yes )
			{
				LockInputFieldFlow();
				
				SetNextStatus( FieldSuspendStatus.ExitFieldSuspend );
			}
			else if( continueCommandForErr == MessageWindowUtility.InputResult.No )
			{
				LockInputFieldFlow();
				
				SetNextStatus( FieldSuspendStatus.InitSuspendFade );
			}
			break;

		// No case in this file sets End or Finish; they are handled when something else sets them.
		case FieldSuspendStatus.End:	// 終了
			break;

		case FieldSuspendStatus.Finish:	// 終了
			UIDebug.Log( "Finish!" );

			SetNextStatus( FieldSuspendStatus.Exit );
			break;

		// isRunFinishDelegate makes finishDelegate run at most once, even though this state
		// repeats on every call.
		case FieldSuspendStatus.Exit:	// 終了
			if( isRunFinishDelegate == false )
			{
				if( finishDelegate != null )
					finishDelegate();
				isRunFinishDelegate = true;
			}
			break;

		}

		// Runs after every case, including the waiting ones, so a status set in a case takes
		// effect here.
		ChangeNextStatus();
	}

	/// <summary>
	/// The menu back action is ignored while suspending; the state machine returns to the field
	/// itself through BackButtonInner.
	/// </summary>
	public override void BackButton()
	{
		// なにもしない
	}

	/// <summary>
	/// Shared by ReturnFieldMenu and ExitFieldSuspend. It switches talk data to the shop place,
	/// undoes the dimming from Begin and unlocks input.
	/// </summary>
	private void BackButtonInner()
	{
		// 会話用のデータを初期化
		TalkMsgManager.Exit();
		TalkMsgManager.Init( TalkMsgManager.PlaceID.Shop );
		
		// フィールドに戻る時はフィールドの明るさを元に戻しておく
		ForceResetScreenBrightness();
		
		// 入力受付
		UnlockInputFieldFlow();
	}

	protected override void Quit()
	{
		;	// ステータス画面を終了するだけなのでなにもしない
	}

	// 閉じる音が鳴る
	public override void CloseButton()
	{
		base.CloseButton();
	}

	// 下位メニューから戻される
	public override void BringInBack( int type )
	{
		
	}

	// 終了
	private void MoveWindowAndDestroyFinish()
	{
		// Hides the UI panel that Begin enabled.
		EnableUIPanel(false);
	}
}
