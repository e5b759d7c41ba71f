/*
 * Drives the skill-point screen as a state machine. StartMenu registers the flow with the field
 * menu, and Begin loads the main window, restores each member's cursor and rebuilds four skill
 * records. UpdateStatus moves through these steps: it waits for the windows, wires the character
 * tab and the buttons, and asks for confirmation when the decide button is pressed. It then
 * applies five skill lines through SkillDivideUpCommon, shows level-up messages in batches of up
 * to ten and asks whether to continue. The _skillRecords array is handed to both windows, and
 * OnBack and Quit undo the tab delegates and sound that Begin replaced.
 */
using UnityEngine;

public class StrategySkillDivideUp : StateFieldFlowBase<StrategySkillDivideUp, StrategySkillDivideUpStatus>
{
	public StrategySkillDivideUpWindow _windowControl;
	private int _targetPlayerIndex;
	private TweenPauser _tweenPauser;
	private const int NUM_SET_MESSAGE = 10;
	/// <summary>
	/// One record per member index, selected by _targetPlayerIndex, so the character tab's index
	/// must stay within 0 to 3.
	/// </summary>
	private SkillRecord[] _skillRecords = new SkillRecord[ 4 ];
	private MessageBuffer _msgBuffSkillUp;
	private FieldCharacterTabWindow _characterTab;
	/// <summary>
	/// Begin fills the four entries from cursor buffer slots 15 to 18; an entry stays null when the
	/// buffer has no record for its slot.
	/// </summary>
	private CursorRecordData[] _recordLastCursor; //プ??イヤ?ごと前回カーソル位置を?存しておく配列

	/// <summary>
	/// When true, Init keeps the tab's current selection instead of member 0, and OnBack leaves the
	/// tab kind as it is; OnBack and Quit both clear it.
	/// </summary>
	public bool mIsFromStrength;
	public bool mIsFromSkillSeed; // 記録解除による遷移か

	/// <summary>
	/// True only while the press landed on the member already shown; WhenClickCharacterTab needs it
	/// so that only a second tap opens the setting window.
	/// </summary>
	private bool _bDecideCharacterTab; // タブ決定フラグ

	/// <summary>
	/// The tab's own hold sound, saved in Begin; it is played on a real member switch and restored
	/// by OnBack and Quit.
	/// </summary>
	private SystemSeCall.SystemSeId _holdSeIdOld = SystemSeCall.SystemSeId.DUMMY;

	void Awake()
	{
		InitInstance( this );

		_tweenPauser = new TweenPauser();
	}

	public override void StartMenu()
	{
		FieldGUIManager.GUIMenu.SetStateFlow( GetType().FullName, this, BackButton, CloseButton, BringInBack );
		Begin();
	}

	public override void Begin()
	{
		base.Begin();
		LockInputFieldFlow();

		_windowControl.Load();

		//プ??イヤ?数分？カーソル位置を?存できる?果を設定する
		_recordLastCursor = new CursorRecordData[ 4 ];
		CursorRecordData tempData = null;
		for( int i = 0; i < 4; ++i )
		{
			// Member i reads buffer slot i + 15, so member 2 reads slot 17; the id is overwritten
			// with the member index, and an unset record starts at cursor (0, 0).
			tempData = FieldMenuCursorRecordBuffer.Get().GetCursorRecordData( i + 15 );
			if( tempData != null )
			{
				_recordLastCursor[ i ] = tempData;
				_recordLastCursor[ i ].id = i;
				if( ! _recordLastCursor[ i ].IsSet() )
				{
					_recordLastCursor[ i ].Set( 0, 0 );
				}
			}				
		}

		
		oldStatus = StrategySkillDivideUpStatus.Idling;
		// Idling to Init makes the next UpdateStatus run the Init case.
		currentStatus = StrategySkillDivideUpStatus.Init;

		updateStatus = true;

		// Fresh objects are made on every Begin, then SkillDivideUpCommon.InitSkillRecord fills
		// them, so any uncommitted distribution from an earlier visit is dropped.
		for( int i = 0; i< _skillRecords.Length ; ++i)
		{
			_skillRecords[i] = new SkillRecord();
		}
		SkillDivideUpCommon.InitSkillRecord( _skillRecords );

		EnableUIPanel( true );
	}

	public override void End()
	{
		UIDebug.Log( "StrategySkillDivideUp.End()" );
		base.End();
	}
	
	protected override void UpdateStatus() 
	{
		switch( currentStatus )
		{
		case StrategySkillDivideUpStatus.Idling :
			break;
		case StrategySkillDivideUpStatus.Init :
			// Polled each frame until Load has finished.
			if( ! _windowControl.IsLoaded )
			{
				break;
			}

			_windowControl.CreateStart();

			//プ??イヤ?切り替?
			_characterTab = StateFlowBaseTemplate<FieldCharacterTab,FieldCharacterTabStatus>.Get().characterTab;
			_characterTab.ChangeTabKind(false, true);
			// Starts on member 0 unless the flow was entered from the strength screen.
			if( ! mIsFromStrength )
			{
				_targetPlayerIndex = 0;
			}
			else
			{
				_targetPlayerIndex = _characterTab.GetSelectedIndex();
			}
			_characterTab.Selected( _targetPlayerIndex );

			// 次のStatusへ
			SetNextStatus( StrategySkillDivideUpStatus.Begin );
			break;
		case StrategySkillDivideUpStatus.Begin :
			MessageWindow window = MessageWindowManager.Instance.Controller.WindowControl;
			// Waits for both the main window and the message window; the input locked in Begin is
			// released only here.
			if( _windowControl.IsCreateWindow && window.IsCreateWindow )
			{
				_characterTab.InputEnabled( true );
				_characterTab.Selected( _targetPlayerIndex );
				_characterTab.SetTapCharacterTabDelegate( WhenCharacterTabChanged );
				_characterTab.SetPressTrueDelegateRadioButton( WhenCharacterTabPressTrue );
				_characterTab.SetClickDelegate( WhenClickCharacterTab );
				// Radio button 0's hold sound is saved and then cleared, so
				// WhenCharacterTabChanged plays it only when the member actually changes.
				_holdSeIdOld = _characterTab.GetHoldSeRadioButton( 0 );
				_characterTab.SetHoldSeRadioButton( SystemSeCall.SystemSeId.DUMMY );
				_windowControl.TargetPlayerIndex = _targetPlayerIndex;
				_windowControl.SetSkillRecords( _skillRecords );
				_windowControl.Init();
				_windowControl.SelectBtnIndex =  _recordLastCursor[ _targetPlayerIndex ].GetCursor();
				// The buttons call these methods by name, so renaming PressDivideUpButton or
				// PressSkillEndButton breaks them without any compile error.
				_windowControl.SetDivideUpBtnInvoke ( this, "PressDivideUpButton" );
				_windowControl.SetDecideBtnInvoke ( this, "PressSkillEndButton" );

				// One-shot: the slide is skipped once and the flag is cleared.
				if ( mIsFromSkillSeed ) {
					_windowControl.PauseAnim ();
					mIsFromSkillSeed = false;
				}
				
				_windowControl.MoveWindow ( true );

				StateFlowBaseTemplate<CommonTitleBar,CommonTitleBarStatus>.Get().GetBar().EnableCommonTitleBar( true );
				StateFlowBaseTemplate<CommonTitleBar,CommonTitleBarStatus>.Get().GetBar().SetCommonTitleBarText( 61023 );

				UnlockInputFieldFlow();

				SetNextStatus( StrategySkillDivideUpStatus.WaitCommand );
			}
			break;

		case StrategySkillDivideUpStatus.PreCommand :
			UIDebug.Log( "StrategySkillDivideUpStatus.PreCommand" );
			OnReturnFromMessageWindow();
			SetNextStatus( StrategySkillDivideUpStatus.WaitCommand );
			break;

		case StrategySkillDivideUpStatus.WaitCommand :
			// Runs every frame, so switching members and coming back restores each member's own
			// list cursor.
			_recordLastCursor[ _targetPlayerIndex ].SetCursor( _windowControl.SelectBtnIndex );
			break;

		case StrategySkillDivideUpStatus.DivideUpList :
			break;

		case StrategySkillDivideUpStatus.DivideUp :
			// Entered from PressSkillEndButton. It opens a yes/no question, pauses the window's
			// TweenColor tweens and locks input, and OnReturnFromMessageWindow undoes all of
			// these.
			string str = btl_msg_act.GetBtlExtMessageText( BTLMES_ID.DIVIDE_UP_COMPLETE );
			MessageWindowUtility.Open( str, MessageWindow.Style.MessageWithSelect2, MessageWindow.Position.Upper, false, true );
			MessageWindowUtility.FadeBgWithRevert( false, null);
		
			// Disable
			UITweener[] tweens = _windowControl.GetComponentsInChildren<TweenColor>();
			_tweenPauser.SetPause( tweens, true );
			
			NoColliderInput.LockInput();
			SetNextStatus( StrategySkillDivideUpStatus.FinalConfirmation );
			break;

		case StrategySkillDivideUpStatus.FinalConfirmation :
			// Polled each frame; any other result keeps the status, so the question waits.
			switch( MessageWindowUtility.GetInputResult() )
			{
			case MessageWindowUtility.InputResult.Yes :
				// 決定
				_windowControl._settingWindow.OnDecide();
				// GetSkillUpInfo writes from offset newActionId and returns how many entries it
				// wrote, so the offset grows across lines.
				ACTION_LIST_E[] newActionList = new ACTION_LIST_E[200];					
				int newActionId = 0;
				bool isSkillUp = false;
				SkillKindRecord skillRecord;
				int skillNum = 5;
				int divideUpPlayer = _targetPlayerIndex; 
				// Each of the five lines gets UpdateSkillSystem whether it levelled up or not;
				// only the debug log, the action info and isSkillUp differ.
				for( int i=0; i < skillNum ; ++i )
				{
					skillRecord = _skillRecords[divideUpPlayer].records[i];
					if ( SkillDivideUpCommon.IsSkillUp( divideUpPlayer, skillRecord, i ) )
					{
						UIDebug.Log("Skill Up!");
					
						newActionId += SkillDivideUpCommon.GetSkillUpInfo( divideUpPlayer, skillRecord, newActionId, ref newActionList );
					
						SkillDivideUpCommon.UpdateSkillSystem( divideUpPlayer, skillRecord, i );
						
						isSkillUp = true;
					}
					else
					{
						SkillDivideUpCommon.UpdateSkillSystem( divideUpPlayer, skillRecord, i );
					}
				}

				// 差分設定
				SkillDivideUpCommon.SetSkillPoint(divideUpPlayer, _skillRecords[divideUpPlayer]);
				
				// 割り振り一時記憶解除
				SkillDivideUpCommon.CommitSkillRecord( _skillRecords );

				// レベルアップメッセージ設定
				if ( isSkillUp )
				{
					MessageWindowUtility.Open( MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, true, true);
					MessageWindowUtility.GetCMessage().SetStr( 0, GUIUtility.GetNameByOrder( _targetPlayerIndex ));
					
					_msgBuffSkillUp = SkillDivideUpCommon.GetSkillUpMessage( _targetPlayerIndex, _skillRecords[_targetPlayerIndex] );
											
					SetNextStatus( StrategySkillDivideUpStatus.EndMessageSetting );
				}
				else
				{
					DispAskContinueMessage();
					SetNextStatus( StrategySkillDivideUpStatus.AskContinue );
				}
				break;			

			// No restores the list UI and sets DivideUpList, where BackButton cancels the setting
			// window.
			case MessageWindowUtility.InputResult.No :
				OnReturnFromMessageWindow();
				SetNextStatus( StrategySkillDivideUpStatus.DivideUpList );
				break;
			}
			break;

		case StrategySkillDivideUpStatus.EndMessageSetting :
			{
				MessageWindowControl window2 = MessageWindowManager.Instance.Controller;
				// AutoClose is off so the window stays open between batches.
				window2.AutoClose = false;
				// Up to ten messages per pass, stopping early when the buffer empties; for
				// example, 23 messages show as 10, 10 and 3, and EndMessage loops back for each
				// remaining batch.
				for (int i = 0; i < NUM_SET_MESSAGE; ++i)
				{

					MessageWindowUtility.AddMessage( _msgBuffSkillUp.ReceiveMessage(), false );
					if ( _msgBuffSkillUp.GetMessageNum() < 1 )
					{
						break;
					}
				}
				MessageWindowUtility.Restart();
			}
			SetNextStatus( StrategySkillDivideUpStatus.EndMessage );
			break;

		case StrategySkillDivideUpStatus.EndMessage :
			{
				
				MessageWindowControl window2 = MessageWindowManager.Instance.Controller;
				// Waits until the batch has finished drawing, then either feeds the next batch or
				// asks whether to continue.
				if( window2.IsDrawFinished() )
				{
				
					if ( _msgBuffSkillUp.GetMessageNum() > 0 )
					{
						MessageWindowUtility.ResetMessageTable();
						SetNextStatus( StrategySkillDivideUpStatus.EndMessageSetting );
					}
					else
					{
						DispAskContinueMessage();
						SetNextStatus( StrategySkillDivideUpStatus.AskContinue );
					}
				}
			}
			break;

		case StrategySkillDivideUpStatus.AskContinue :
			switch( MessageWindowUtility.GetInputResult() )
			{
			case MessageWindowUtility.InputResult.Yes :
				// The input lock key matches the unlock in the End case, which runs on the next
				// update after resetting the records.
				UICamera.LockInput( "SkillDivideUpAskContinue:Yes" );
				SetNextStatus( StrategySkillDivideUpStatus.End );
				break;
			
			case MessageWindowUtility.InputResult.No :
				// 終了
				EndCommonProcess();
				FieldGUIManager.GUIMenu.CallCloseButton();
				break;
			}
			break;

		case StrategySkillDivideUpStatus.End :
			{
				UIDebug.Log("StrategySkillDivideUpStatus.End");

				EndCommonProcess();
				UICamera.UnlockInput( "SkillDivideUpAskContinue:Yes" );
				SetNextStatus( StrategySkillDivideUpStatus.WaitCommand );
			}
			break;

		case StrategySkillDivideUpStatus.Exit :
			break;
		}

		ChangeNextStatus();
	}

	/// <summary>
	/// Restores the UI after both the message window and the setting window, then re-reads the
	/// records, discarding anything uncommitted.
	/// </summary>
	void EndCommonProcess(){
		OnReturnFromMessageWindow();
		OnReturnFromSettingWindow();

		SkillDivideUpCommon.InitSkillRecord( _skillRecords );
	}
	
	public override void BackButton()
	{
		// Back is ignored in every other status, for example while a question is open.
		switch( currentStatus )
		{
		case StrategySkillDivideUpStatus.WaitCommand :
			OnBack();
			break;

		case StrategySkillDivideUpStatus.DivideUpList :
			// Cancels the setting window before OnReturnFromSettingWindow copies its tab index
			// into the list selection.
			_windowControl._settingWindow.OnCancel();
			OnReturnFromSettingWindow();
			SetNextStatus( StrategySkillDivideUpStatus.WaitCommand );
			break;
		}
	}

	public override void CloseButton()
	{
		base.CloseButton();
	}

	protected override void Quit()
	{
		UIDebug.Log( "Quit" );

		// Unlike OnBack, the window is destroyed only if it exists, and the tab kind is always
		// reset.
		if ( _windowControl.windowInstance != null )
		{
			_windowControl.MoveWindowAndDestroy();
			_windowControl._settingWindow.MoveWindowAndDestroy();
		}

		_characterTab.SetClickDelegate( null );
		_characterTab.SetPressTrueDelegateRadioButton( null );
		_characterTab.SetTapCharacterTabDelegate( null );
		_characterTab.SetHoldSeRadioButton( _holdSeIdOld );
		mIsFromStrength = false;
		_characterTab.ChangeTabKind(false, false);

		End();
	}

	public override void BringInBack( int type )
	{
		// 割り振りメニューウィンドウを表示
		_windowControl.MoveWindow ( true );
	}
	
	private void OnBack()
	{
		UIDebug.Log( "OnBack" );
		
		_windowControl.MoveWindowAndDestroy();
		_windowControl._settingWindow.MoveWindowAndDestroy();

		_characterTab.SetClickDelegate( null );
		_characterTab.SetPressTrueDelegateRadioButton( null );
		_characterTab.SetTapCharacterTabDelegate( null );
		_characterTab.SetHoldSeRadioButton( _holdSeIdOld );
		// From the strength screen, the tab kind is left as it is and only the flag is cleared.
		if( ! mIsFromStrength )
		{
			_characterTab.ChangeTabKind(false, false);
		}
		else
		{
			mIsFromStrength = false;
		}		
		FieldGUIManager.GUIMenu.BackStateFlow();
	}
	
	/// <summary>
	/// Hides the list, description and tab, and hands the setting window the current member's
	/// record and the chosen line.
	/// </summary>
	private void PressDivideUpButton()
	{
		_windowControl.MoveDescriptionWindow ( false );
		_windowControl.GetSkillListWindowObj().SetActive( false );
		_characterTab.MoveWindow ( false );
		_windowControl._settingWindow.SetSkillRecord( _skillRecords[_targetPlayerIndex] );
		_windowControl._settingWindow.TargetPlayerIndex = _targetPlayerIndex;
		_windowControl._settingWindow.SetSelectTabIndex ( _windowControl.SelectBtnIndex );
		_windowControl._settingWindow.MoveWindow( true );
		SetNextStatus( StrategySkillDivideUpStatus.DivideUpList );
	}

	private void PressSkillEndButton()
	{
		// Input is disabled here, before the DivideUp status opens the confirmation.
		_windowControl.DisableRadioButton();
		_windowControl.SetUIAreaItemSelectEnable( false );
		_characterTab.InputEnabled( false );
		StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().backCloseBtn.MoveWindow( false );
		SetNextStatus( StrategySkillDivideUpStatus.DivideUp );
	}

	private void WhenCharacterTabChanged( UIRadioButton btn )
	{
		// btn.Data is the member index; tapping the member already shown does nothing here, and a
		// switch clears the second-tap flag.
		int nextIndex = btn.Data;

		if ( _targetPlayerIndex != nextIndex )
		{
			_targetPlayerIndex = nextIndex;
			_bDecideCharacterTab = false;
			_windowControl.TargetPlayerIndex = _targetPlayerIndex;
			_windowControl.SetSkillInfomation();
			_windowControl.SelectBtnIndex = _recordLastCursor[ _targetPlayerIndex ].GetCursor();
			_windowControl.ResetSelectBtnDisp();

			GUISound.PlaySystemSe( _holdSeIdOld );
		}
	}

	private void WhenClickCharacterTab( int index )
	{
		// Opens the setting window only on a tap on the shown member that followed a press on that
		// same member.
		if ( _targetPlayerIndex == index && _bDecideCharacterTab )
		{
			GUISound.PlaySystemSe( SystemSeCall.SystemSeId.SY_OK );
			PressDivideUpButton();
		}
	}

	private void WhenCharacterTabPressTrue( UIRadioButton btn )
	{
		int pressedIndex = btn.Data;

		_bDecideCharacterTab = ( _targetPlayerIndex == pressedIndex );
	}

	private void OnReturnFromSettingWindow()
	{
		_windowControl.MoveDescriptionWindow ( true );
		_windowControl._settingWindow.MoveWindow ( false );
		_windowControl.GetSkillListWindowObj().SetActive( true );
		_characterTab.MoveWindow ( true );
		_windowControl.MoveWindow ( true );
		// The list selection follows the tab last chosen in the setting window.
		_windowControl.SelectBtnIndex = _windowControl._settingWindow.SelectTabIndex;
		_windowControl.ResetSelectBtnDisp();
	}
	
	private void OnReturnFromMessageWindow()
	{
		// Reverses DivideUp's background fade, tween pause, input lock and disabled controls, then
		// closes the message window.
		MessageWindowUtility.FadeBgWithRevert( true, null);
		_tweenPauser.Revert();

		NoColliderInput.UnlockInput();
		_windowControl.ResetDisableRadioButton();
		_windowControl.ResetSelectBtnDisp();
		_windowControl.SetUIAreaItemSelectEnable( true );
		StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().backCloseBtn.MoveWindow( true );
		HideMessageWindow();
		_characterTab.InputEnabled( true );
	}

	private void HideMessageWindow()
	{
		MessageWindowUtility.Close( true );
	}

	private void DispAskContinueMessage()
	{
		MessageWindowUtility.Open( 1125, MessageWindow.Style.MessageWithSelect2, MessageWindow.Position.Upper, false, true );
	}

	protected override StrategySkillDivideUpStatus GetStatusReadyToUse()
	{
		return StrategySkillDivideUpStatus.WaitCommand;
	}

	protected override void OnDestroyInner()
	{
		// Fields are cleared only when the memory-leak measure flag is on.
		if( UIDebug.IsMeasuresMemoryLeak )
		{
			_windowControl = null;
			_skillRecords = null;
			_tweenPauser = null;
			_characterTab = null;
			_msgBuffSkillUp = null;
			_recordLastCursor = null;
		}
		base.OnDestroyInner();
	}
}
