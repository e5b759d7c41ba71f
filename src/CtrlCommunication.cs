/*
 * Runs a menu screen as a state machine that the owner polls once per frame through Update,
 * between a call to Init and a call to Term. Each eStatus value maps to one handler that shows or
 * hides windows, starts or polls asynchronous work, and sets m_currentStatus, often with
 * m_nextStatus, to choose the next step. Most screens follow an Init, Update, Term pattern: the
 * Term handler moves all windows out and copies m_nextStatus into m_currentStatus, and several
 * Init handlers wait until IsClosedWindowAll reports the previous windows gone. One flow fetches
 * campaign information and codes from CCampaignWrapper, takes a typed code, checks it locally and
 * then with the server, and writes the returned items into a chosen save slot. Another signs in
 * through CloudWrapper to save or load data. Outcomes are put in m_resultType or m_retryType and
 * shown by the Result or Retry screens, which lead to the cloud menu, the top screen, code input
 * or Term.
 */
using System;

public class CtrlCommunication
{
    /// <summary>
    /// Steps of the state machine, each with one handler in Update. Most screens have an Init step
    /// that sets up windows, an Update step that waits for input or a result, and a Term step that
    /// moves windows out and jumps to m_nextStatus. None has no case in Update, so it falls to the
    /// default branch and ends the loop at once.
    /// </summary>
    public enum eStatus
    {
        None = 0,
        Init,
        Term,
        TopWaitInit,
        TopWaitGetCampaign,
        TopWaitTerm,
        TopInit,
        TopUpdate,
        TopTerm,
        GetCodeWaitInit,
        GetCodeWaitGetCodeStart,
        GetCodeWaitGetCode,
        GetCodeWaitTerm,
        GetCodeDispInit,
        GetCodeDispUpdate,
        GetCodeDispTerm,
        InputCodeInit,
        InputCodeUpdate,
        InputCodeTerm,
        AttestationWaitInit,
        AttestationWaitCheckSaveData,
        AttestationWaitSendCode,
        AttestationWaitGetResult,
        AttestationWaitTerm,
        SelectDataInit,
        SelectDataUpdate,
        SelectDataTerm,
        SelectDataCheckInit,
        SelectDataCheckUpdate,
        SelectDataCheckTerm,
        WriteDataWaitInit,
        WriteDataWaitUpdate,
        WriteDataWaitTerm,
        CloudMenuInit,
        CloudMenuUpdate,
        CloudMenuTerm,
        CloudSaveCheckInit,
        CloudSaveCheckUpdate,
        CloudSaveCheckTerm,
        CloudSaveWaitInit,
        CloudSaveWaitSignIn,
        CloudSaveWaitUpdate,
        CloudSaveWaitTerm,
        CloudLoadCheckInit,
        CloudLoadCheckUpdate,
        CloudLoadCheckTerm,
        CloudLoadWaitInit,
        CloudLoadWaitSignIn,
        CloudLoadWaitUpdate,
        CloudLoadWaitTerm,
        RetryInit,
        RetryUpdate,
        RetryTerm,
        ResultInit,
        ResultUpdate,
        ResultTerm,
    }

    /// <summary>
    /// Outcomes shown by StatusResultInit, which turns each one into the number it passes to
    /// SetLabelText. CantAccessNetWork, FailAttestation and FailGetCode are first folded into
    /// FailCommunication there, so their own cases in that switch do not choose the text.
    /// </summary>
    public enum eResultType
    {
        None = 0,
        SuccessAddItem,
        NotFoundSaveData,
        NotFoundSDCard,
        NotFoundEnableCode,
        CantAccessNetWork,
        CantInputCode,
        UsedCode,
        UsedCampaign,
        FailCommunication,
        FailAttestation,
        FailGetCode,
        FailAddItem,
        ServerMaintenance,
        SuccessCloudSave,
        SuccessCloudLoad,
        FailCloudSave,
        FailCloudSaveInvalidFile,
        FailCloudSaveICloud,
        FailCloudLoad,
        FailCloudLoadVersion,
        FailCloudLoadInvalidFile,
        FailCloudLoadICloud,
        CantAccessICloud,
    }

    /// <summary>
    /// Reason for the Retry screen; with CodeIsWrong a Yes answer returns to code input, with any
    /// other value it returns to the top screen.
    /// </summary>
    public enum eRetryType
    {
        None = 0,
        CodeIsWrong,
    }



    /// <summary>
    /// Window set used by every screen; its PressBtn is read by the Update handlers, and Update
    /// clears it after each handler.
    /// </summary>
    private CommunicationWindow		m_communicationWindow;
    /// <summary>
    /// Back button; Init handlers open it on screens that allow going back and close it on loading
    /// and confirmation screens, and Term closes it.
    /// </summary>
    private iBackBtnWindow			m_backBtnWindow;

    /// <summary>
    /// Handler that Update runs next. Handlers set it, and so does the submit callback installed in
    /// StatusInputCodeInit, which runs outside Update.
    /// </summary>
    private eStatus					m_currentStatus;
    /// <summary>
    /// Destination held while a Term handler runs; Term handlers copy it into m_currentStatus and
    /// reset it to None.
    /// </summary>
    private eStatus					m_nextStatus;
    /// <summary>
    /// Outcome read by StatusResultInit; every route into ResultInit sets it first.
    /// </summary>
    private eResultType				m_resultType;
    /// <summary>
    /// Read by StatusRetryInit to choose the text and where a Yes answer goes.
    /// </summary>
    private eRetryType				m_retryType;

    private CodeInput				m_codeInput;
    private CCampaignItem			m_campaignItem;
    private CCampaignWrapper		m_campaignWrapper;
    /// <summary>
    /// Campaign list from the last successful fetch. Its num is zeroed in StatusTopWaitInit, so a
    /// failed fetch leaves no entries for the code scan.
    /// </summary>
    private CCampaignWrapper.CampaignInfo m_campaignInfo;
    /// <summary>
    /// Position in m_campaignInfo.info during the code scan of the GetCode flow.
    /// </summary>
    private int						m_currentInfoIndex;
    /// <summary>
    /// Item payload text for the entered code, taken from the server result or from the local
    /// record. GetItemByJson parses it for display and AddItemAndSave receives it. It is emptied at
    /// the start of each attestation.
    /// </summary>
    private string					m_itemInfo;
    /// <summary>
    /// Set when a campaign's code request fails with an error that does not end the scan, so an
    /// empty list of codes reads as FailGetCode instead of NotFoundEnableCode.
    /// </summary>
    private bool					m_bErrorGetCode;

    /// <summary>
    /// Result of the campaign fetch; it sets the top screen's buttons and its scale.
    /// </summary>
    private bool					m_bCanConnectServer;

    /// <summary>
    /// Component added to the communication window's game object in Init and destroyed in Term.
    /// </summary>
    private CloudWrapper			m_cloudWrapper;
    private AlphabetInputWindow		m_alphabetInputWindow;
    /// <summary>
    /// Set once the code input has been bound to the alphabet window's input data, labels and
    /// submit callback, so that binding is done only on the first visit to code input.
    /// </summary>
    private bool					m_bInitAlphabetInput;

    /// <summary>
    /// Stores the two windows only; the state stays at its default None until Init, so Update does
    /// nothing before then and returns None.
    /// </summary>
    public		CtrlCommunication( CommunicationWindow communicationWindow, iBackBtnWindow backBtnWindow )
    {
        this.m_communicationWindow = communicationWindow;
        this.m_backBtnWindow = backBtnWindow;
    }

    /// <summary>
    /// The top flow checks for null before using it, but StatusInputCodeInit and the submit
    /// callback use it directly, so it must be set before code input is reached.
    /// </summary>
    public void SetAlphabetInputWindow( AlphabetInputWindow alphabetInputWindow )
    {
        this.m_alphabetInputWindow = alphabetInputWindow;
    }

    /// <summary>
    /// Prepares the communication window, adds a CloudWrapper only if none is held, and starts the
    /// machine at Init with no pending next step. A second Init without Term keeps the existing
    /// component.
    /// </summary>
    public		void		Init()
    {
        this.m_communicationWindow.Init();
        if( this.m_cloudWrapper == null )
        {
            this.m_cloudWrapper = this.m_communicationWindow.gameObject.AddComponent<CloudWrapper>();
        }

        this.m_currentStatus = eStatus.Init;
        this.m_nextStatus = eStatus.None;
    }

    /// <summary>
    /// Runs handlers in a loop within one call. A handler returns true when the next step should
    /// run in the same frame and false to wait for the next call. termStatus stays None unless the
    /// Term step is reached, which reports InitTopMenu. StatusTerm leaves the state unchanged, so
    /// every later call returns InitTopMenu again until Term or Init resets the state.
    /// </summary>
    public		eTitleUIStatus	Update()
    {
        eTitleUIStatus termStatus = eTitleUIStatus.None;

        bool			bUpdate = true;
        // The loop ends as soon as a handler returns false. Handlers that return true have already
        // moved m_currentStatus on, except StatusGetCodeWaitGetCodeStart, which advances
        // m_currentInfoIndex instead.
        while( bUpdate )
        {
            switch( this.m_currentStatus )
            {
                case eStatus.Init:
                    bUpdate = StatusInit();
                    break;
                case eStatus.TopWaitInit:
                    bUpdate = StatusTopWaitInit();
                    break;
                case eStatus.TopWaitGetCampaign:
                    bUpdate = StatusTopWaitGetCampaign();
                    break;
                case eStatus.TopWaitTerm:
                    bUpdate = StatusTopWaitTerm();
                    break;
                case eStatus.TopInit:
                    bUpdate = StatusTopInit();
                    break;
                case eStatus.TopUpdate:
                    bUpdate = StatusTopUpdate();
                    break;
                case eStatus.TopTerm:
                    bUpdate = StatusTopTerm();
                    break;
                case eStatus.GetCodeWaitInit:
                    bUpdate = StatusGetCodeWaitInit();
                    break;
                case eStatus.GetCodeWaitGetCodeStart:
                    bUpdate = StatusGetCodeWaitGetCodeStart();
                    break;
                case eStatus.GetCodeWaitGetCode:
                    bUpdate = StatusGetCodeWaitGetCode();
                    break;
                case eStatus.GetCodeWaitTerm:
                    bUpdate = StatusGetCodeWaitTerm();
                    break;
                case eStatus.GetCodeDispInit:
                    bUpdate = StatusGetCodeDispInit();
                    break;
                case eStatus.GetCodeDispUpdate:
                    bUpdate = StatusGetCodeDispUpdate();
                    break;
                case eStatus.GetCodeDispTerm:
                    bUpdate = StatusGetCodeDispTerm();
                    break;
                case eStatus.InputCodeInit:
                    bUpdate = StatusInputCodeInit();
                    break;
                case eStatus.InputCodeUpdate:
                    bUpdate = StatusInputCodeUpdate();
                    break;
                case eStatus.InputCodeTerm:
                    bUpdate = StatusInputCodeTerm();
                    break;
                case eStatus.AttestationWaitInit:
                    bUpdate = StatusAttestationWaitInit();
                    break;
                case eStatus.AttestationWaitCheckSaveData:
                    bUpdate = StatusAttestationWaitCheckSaveData();
                    break;
                case eStatus.AttestationWaitSendCode:
                    bUpdate = StatusAttestationWaitSendCode();
                    break;
                case eStatus.AttestationWaitGetResult:
                    bUpdate = StatusAttestationWaitGetResult();
                    break;
                case eStatus.AttestationWaitTerm:
                    bUpdate = StatusAttestationWaitTerm();
                    break;
                case eStatus.SelectDataInit:
                    bUpdate = StatusSelectDataInit();
                    break;
                case eStatus.SelectDataUpdate:
                    bUpdate = StatusSelectDataUpdate();
                    break;
                case eStatus.SelectDataTerm:
                    bUpdate = StatusSelectDataTerm();
                    break;
                case eStatus.SelectDataCheckInit:
                    bUpdate = StatusSelectDataCheckInit();
                    break;
                case eStatus.SelectDataCheckUpdate:
                    bUpdate = StatusSelectDataCheckUpdate();
                    break;
                case eStatus.SelectDataCheckTerm:
                    bUpdate = StatusSelectDataCheckTerm();
                    break;
                case eStatus.WriteDataWaitInit:
                    bUpdate = StatusWriteDataWaitInit();
                    break;
                case eStatus.WriteDataWaitUpdate:
                    bUpdate = StatusWriteDataWaitUpdate();
                    break;
                case eStatus.WriteDataWaitTerm:
                    bUpdate = StatusWriteDataWaitTerm();
                    break;
                case eStatus.CloudMenuInit:
                    bUpdate = StatusCloudMenuInit();
                    break;
                case eStatus.CloudMenuUpdate:
                    bUpdate = StatusCloudMenuUpdate();
                    break;
                case eStatus.CloudMenuTerm:
                    bUpdate = StatusCloudMenuTerm();
                    break;
                case eStatus.CloudSaveCheckInit:
                    bUpdate = StatusCloudSaveCheckInit();
                    break;
                case eStatus.CloudSaveCheckUpdate:
                    bUpdate = StatusCloudSaveCheckUpdate();
                    break;
                case eStatus.CloudSaveCheckTerm:
                    bUpdate = StatusCloudSaveCheckTerm();
                    break;
                case eStatus.CloudSaveWaitInit:
                    bUpdate = StatusCloudSaveWaitInit();
                    break;
                case eStatus.CloudSaveWaitSignIn:
                    bUpdate = StatusCloudSaveWaitSignIn();
                    break;
                case eStatus.CloudSaveWaitUpdate:
                    bUpdate = StatusCloudSaveWaitUpdate();
                    break;
                case eStatus.CloudSaveWaitTerm:
                    bUpdate = StatusCloudSaveWaitTerm();
                    break;
                case eStatus.CloudLoadCheckInit:
                    bUpdate = StatusCloudLoadCheckInit();
                    break;
                case eStatus.CloudLoadCheckUpdate:
                    bUpdate = StatusCloudLoadCheckUpdate();
                    break;
                case eStatus.CloudLoadCheckTerm:
                    bUpdate = StatusCloudLoadCheckTerm();
                    break;
                case eStatus.CloudLoadWaitInit:
                    bUpdate = StatusCloudLoadWaitInit();
                    break;
                case eStatus.CloudLoadWaitSignIn:
                    bUpdate = StatusCloudLoadWaitSignIn();
                    break;
                case eStatus.CloudLoadWaitUpdate:
                    bUpdate = StatusCloudLoadWaitUpdate();
                    break;
                case eStatus.CloudLoadWaitTerm:
                    bUpdate = StatusCloudLoadWaitTerm();
                    break;
                case eStatus.RetryInit:
                    bUpdate = StatusRetryInit();
                    break;
                case eStatus.RetryUpdate:
                    bUpdate = StatusRetryUpdate();
                    break;
                case eStatus.RetryTerm:
                    bUpdate = StatusRetryTerm();
                    break;
                case eStatus.ResultInit:
                    bUpdate = StatusResultInit();
                    break;
                case eStatus.ResultUpdate:
                    bUpdate = StatusResultUpdate();
                    break;
                case eStatus.ResultTerm:
                    bUpdate = StatusResultTerm();
                    break;
                case eStatus.Term:
                    bUpdate = StatusTerm( out termStatus );
                    break;
                default:
                    bUpdate = false;
                    break;
            }

            // The pressed button is cleared after every handler, so each press is acted on by one
            // handler only. When a handler returns true, the next step runs in the same frame
            // without seeing that press.
            this.m_communicationWindow.ClearPressBtn();
        }

        return termStatus;
    }

    /// <summary>
    /// Destroys the CloudWrapper, moves every window out, closes the back button and sets the state
    /// to None, so later Update calls return None until Init runs again.
    /// </summary>
    public		void		Term()
    {
        if( this.m_cloudWrapper != null )
        {
            UnityEngine.Object.Destroy( this.m_cloudWrapper );
            this.m_cloudWrapper = null;
        }

        this.m_communicationWindow.MoveOutWindowAll();
        this.m_backBtnWindow.Close( 0 );

        this.m_currentStatus = eStatus.None;
        this.m_nextStatus = eStatus.None;
    }

    /// <summary>
    /// Entry step. When cloud use is unavailable it shows the CantAccessICloud result, which leads
    /// to Term. Otherwise it sets up the common window for the cloud menu and continues into
    /// CloudMenuInit in the same frame.
    /// </summary>
    private		bool		StatusInit()
    {
        if( !IsCanUseICloud() )
        {
            this.m_resultType = eResultType.CantAccessICloud;
            this.m_currentStatus = eStatus.ResultInit;
            return	false;
        }


        this.m_communicationWindow.SetCloudMenuCommonWindow( true, true );
        this.m_currentStatus = eStatus.CloudMenuInit;
        return	true;
    }

    /// <summary>
    /// Reports InitTopMenu to the caller and stops the loop, leaving m_currentStatus at Term.
    /// </summary>
    private		bool		StatusTerm( out eTitleUIStatus termStatus )
    {
        termStatus = eTitleUIStatus.InitTopMenu;
        return false;
    }

    /// <summary>
    /// Shows a Load window and starts two things at once: the campaign info request and, when an
    /// alphabet window is set and not yet loaded, its loading. Returning false leaves the polling
    /// to StatusTopWaitGetCampaign on the next call.
    /// </summary>
    private		bool		StatusTopWaitInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel	pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65353 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Load );
        this.m_communicationWindow.MoveCommonWindow( true );
        // Zeroed first because m_campaignInfo is overwritten only when the fetch succeeds; after a
        // failure the later code scan then finds no campaigns.
        this.m_campaignInfo.num = 0;

        this.m_bCanConnectServer = false;
        this.m_campaignWrapper.StartGetCampaignInfo();

        if( this.m_alphabetInputWindow != null && !this.m_alphabetInputWindow.IsLoaded )
        {
            this.m_alphabetInputWindow.Load();
        }
        this.m_currentStatus = eStatus.TopWaitGetCampaign;
        return	false;
    }

    /// <summary>
    /// Waits until the campaign request has finished and the alphabet window, if set, has loaded,
    /// then starts its creation if needed; StatusInputCodeInit waits for that creation later. A
    /// non-null result is copied in and marks the server as reachable, while null means failure and
    /// only the error is logged.
    /// </summary>
    private		bool		StatusTopWaitGetCampaign()
    {
        if( !this.m_campaignWrapper.IsEndGetCampaignInfo() )
        {
            return	false;
        }

        // ロード待機
        if( this.m_alphabetInputWindow != null && !this.m_alphabetInputWindow.IsLoaded )
        {
            return	false;
        }

        // 生成必須
        if( this.m_alphabetInputWindow != null && !this.m_alphabetInputWindow.IsCreateWindow )
        {
            this.m_alphabetInputWindow.CreateStart();
        }

        CCampaignWrapper.CampaignInfo? pInfo = this.m_campaignWrapper.GetCampaignInfo();
        if( pInfo != null )
        {
            UIDebug.Log( "GetCampaignInfo Success:" + pInfo.Value.num );
            this.m_campaignInfo = pInfo.Value;
            this.m_bCanConnectServer = true;
        }
        else
        {
            CCampaignWrapper.Campaign_Error error = this.m_campaignWrapper.GetError();
            UIDebug.Log( "GetCampaignInfo Error:" + error );

            this.m_bCanConnectServer = false;
        }

        // Goes through TopWaitTerm so the loading window is moved out before TopInit opens the top
        // window.
        this.m_currentStatus = eStatus.TopWaitTerm;
        this.m_nextStatus = eStatus.TopInit;
        return	false;
    }

    private		bool		StatusTopWaitTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;

        // Passes the fetch result to the top window's buttons after the loading window has been
        // moved out and before TopInit shows the screen.
        this.m_communicationWindow.SetTopButtonCommonWindow( this.m_bCanConnectServer );
        return	false;
    }

    /// <summary>
    /// Waits until the previous windows have finished moving out, then opens the top screen, scaled
    /// down when the server could not be reached. It reloads the campaign save records, resets the
    /// selected save slot and the displayed code, and, once code input has been set up, restores
    /// the default keyboard display. Every return to the top screen therefore starts from these
    /// reset values.
    /// </summary>
    private		bool		StatusTopInit()
    {
        if( !this.m_communicationWindow.IsClosedWindowAll() )
        {
            return	false;
        }

        this.m_backBtnWindow.Open( 0 );
        UILabel	pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65300 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Top );
        this.m_communicationWindow.SetScaleCommonWindow( !this.m_bCanConnectServer );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_campaignItem.LoadSaveData();
        this.m_communicationWindow.ResetSelectSaveDataIndex();

        this.m_codeInput.ResetDisplayCode();

        if( this.m_bInitAlphabetInput )
        {
            this.m_alphabetInputWindow.SetDefaultDisplayKeyboard();
        }

        this.m_currentStatus = eStatus.TopUpdate;
        return	false;
    }

    /// <summary>
    /// Handles the top screen's buttons. Every branch that changes screens goes through TopTerm
    /// with the real destination in m_nextStatus. The game info button only opens an external page
    /// and stays on this screen.
    /// </summary>
    private		bool		StatusTopUpdate()
    {
        if( this.m_backBtnWindow.PressBtn == nameShop.ePressCmnBtn.Back )
        {
            this.m_currentStatus = eStatus.TopTerm;
            this.m_nextStatus = eStatus.Term;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonTopInput )
        {
            // Code input needs at least one of the three normal save slots to exist; otherwise
            // NotFoundSaveData is shown.
            bool bExist = SaveDataAccessor.ForNormal.exist( eSaveCommonProcess.Slot01 ) ||
                          SaveDataAccessor.ForNormal.exist( eSaveCommonProcess.Slot02 ) ||
                          SaveDataAccessor.ForNormal.exist( eSaveCommonProcess.Slot03 );

            if( bExist )
            {
                // IsCanAddCode must also find a free entry in the present code list; otherwise
                // CantInputCode is shown.
                if( IsCanAddCode() )
                {
                    this.m_nextStatus = eStatus.InputCodeInit;
                }
                else
                {
                    this.m_resultType = eResultType.CantInputCode;
                    this.m_nextStatus = eStatus.ResultInit;
                }
            }
            else
            {
                this.m_resultType = eResultType.NotFoundSaveData;
                this.m_nextStatus = eStatus.ResultInit;

            }
            this.m_currentStatus = eStatus.TopTerm;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonTopGet )
        {
            this.m_currentStatus = eStatus.TopTerm;
            this.m_nextStatus = eStatus.GetCodeWaitInit;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonTopCloud )
        {
            // This branch returns false, so TopTerm runs on the next call instead of in the same
            // frame as in the other branches.
            if( !IsCanUseICloud() )
            {
                this.m_resultType = eResultType.CantAccessICloud;
                this.m_nextStatus = eStatus.ResultInit;
                this.m_currentStatus = eStatus.TopTerm;
                return	false;
            }

            this.m_currentStatus = eStatus.TopTerm;
            this.m_nextStatus = eStatus.CloudMenuInit;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonTopGameInfo )
        {
            UnityEngine.Application.OpenURL( "http://portal.example/?utm_source=DQ8&utm_medium=app" );
            return	false;
        }

        return	false;
    }

    /// <summary>
    /// Generic exit step: moves windows out and jumps to the stored destination, whose Init step
    /// runs on the next call.
    /// </summary>
    private		bool		StatusTopTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Starts the code scan with a Load window, index 0, no recorded error and an empty list of
    /// codes to display.
    /// </summary>
    private		bool		StatusGetCodeWaitInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel	pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65340 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Load );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentInfoIndex = 0;
        this.m_bErrorGetCode = false;
        this.m_communicationWindow.ClearDispCode();
        this.m_currentStatus = eStatus.GetCodeWaitGetCodeStart;
        return	false;
    }


    /// <summary>
    /// Scans m_campaignInfo.info from m_currentInfoIndex. An entry whose campaignType is 1 starts a
    /// code request and waits in GetCodeWaitGetCode; any other entry is skipped by returning true,
    /// which reruns this step in the same frame. For example, with num 3 and types 0, 1, 1, entry 0
    /// is skipped at once, entry 1 starts a request, and entry 2 starts after that request
    /// finishes. When the index reaches num, any collected code leads to the display screen. With
    /// none, a recorded error gives FailGetCode and otherwise NotFoundEnableCode.
    /// </summary>
    private		bool		StatusGetCodeWaitGetCodeStart()
    {
        if( this.m_currentInfoIndex < this.m_campaignInfo.num )
        {
            var	pInfo = this.m_campaignInfo.info[this.m_currentInfoIndex];
            if( pInfo.campaignType == 1 )
            {
                this.m_campaignWrapper.StartDistCode( pInfo.campaignId );
                this.m_currentStatus = eStatus.GetCodeWaitGetCode;
            }
            else
            {
                this.m_currentInfoIndex++;
                return true;
            }
        }
        else
        {
            if( this.m_communicationWindow.GetNumDispCode() > 0 )
            {
                this.m_nextStatus = eStatus.GetCodeDispInit;
            }
            else
            {
                if( this.m_bErrorGetCode )
                {
                    this.m_resultType = eResultType.FailGetCode;
                }
                else
                {
                    this.m_resultType = eResultType.NotFoundEnableCode;
                }
                this.m_nextStatus = eStatus.ResultInit;
            }
            this.m_currentStatus = eStatus.GetCodeWaitTerm;
        }

        return	false;
    }

    /// <summary>
    /// Polls the code request for the current entry. On success each returned code is added
    /// together with the entry's campaignName and msg1, and the scan moves to the next entry.
    /// </summary>
    private		bool		StatusGetCodeWaitGetCode()
    {
        if( !this.m_campaignWrapper.IsEndDistCode() )
        {
            return	false;
        }

        CCampaignWrapper.CampaignDistCode? pCode = this.m_campaignWrapper.GetDistCode();
        if( pCode != null )
        {
            // One value is used for all codes of an entry; only campaignCode changes between the
            // AddDispCode calls.
            CommunicationWindow.DispCodeInfo		pCodeInfo;
            pCodeInfo.campaignTitle= this.m_campaignInfo.info[this.m_currentInfoIndex].campaignName;
            pCodeInfo.campaignInfo = this.m_campaignInfo.info[this.m_currentInfoIndex].msg1;
            for( var i = 0 ; i < pCode.Value.num ; i++ )
            {
                pCodeInfo.campaignCode = pCode.Value.data[i].distCode;
                this.m_communicationWindow.AddDispCode( pCodeInfo );
                UIDebug.Log( "StatusGetCodeWaitGetCode Success:" + pCode.Value.data[i].distCode );
            }
            this.m_currentInfoIndex++;
            this.m_currentStatus = eStatus.GetCodeWaitGetCodeStart;
        }
        else
        {
            CCampaignWrapper.Campaign_Error error = this.m_campaignWrapper.GetError();
            UIDebug.Log( "StatusGetCodeWaitGetCode Error:" + error );
            // Network, maintenance and save-data errors end the whole scan with a result. A
            // member-only refusal skips the entry without recording an error. Any other error sets
            // m_bErrorGetCode, and the scan continues with the next entry.
            switch( error )
            {
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_NETWORK:
                    this.m_resultType = eResultType.CantAccessNetWork;
                    this.m_nextStatus = eStatus.ResultInit;
                    this.m_currentStatus = eStatus.GetCodeWaitTerm;
                    return	false;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_SERVER_MAINTENACNCE:
                    this.m_resultType = eResultType.ServerMaintenance;
                    this.m_nextStatus = eStatus.ResultInit;
                    this.m_currentStatus = eStatus.GetCodeWaitTerm;
                    return	false;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_SAVEDATA_FAIL:
                    this.m_resultType = eResultType.NotFoundSDCard;
                    this.m_nextStatus = eStatus.ResultInit;
                    this.m_currentStatus = eStatus.GetCodeWaitTerm;
                    return	false;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_DIST_NG_MEMBER_ONLY:
                    break;
                default:
                    this.m_bErrorGetCode = true;
                    break;
            }
            this.m_currentInfoIndex++;
            this.m_currentStatus = eStatus.GetCodeWaitGetCodeStart;
        }
        return	false;
    }

    private		bool		StatusGetCodeWaitTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Fills and shows the code list built during the scan; Back is the only way out and leads to
    /// TopInit.
    /// </summary>
    private		bool		StatusGetCodeDispInit()
    {
        this.m_backBtnWindow.Open( 0 );
        this.m_communicationWindow.SetContentsCodeDisplayWindow();
        this.m_communicationWindow.MoveCodeDisplayWindow( true );
        this.m_currentStatus = eStatus.GetCodeDispUpdate;
        return	false;
    }

    private		bool		StatusGetCodeDispUpdate()
    {
        if( this.m_backBtnWindow.PressBtn == nameShop.ePressCmnBtn.Back )
        {
            this.m_currentStatus = eStatus.GetCodeDispTerm;
            this.m_nextStatus = eStatus.TopInit;
            return	true;
        }

        return	false;
    }

    /// <summary>
    /// Releases the UICamera input lock keyed by this class's full name before moving on.
    /// </summary>
    private		bool		StatusGetCodeDispTerm()
    {
        UICamera.UnlockInput( this.GetType().FullName );
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Waits until the alphabet window has been created; that creation starts in
    /// StatusTopWaitGetCampaign. The first visit binds CodeInput to the window's input data and its
    /// four edit labels and installs the submit callback, and later visits reuse that binding. Each
    /// visit clears the committed code and opens the input together with the back button.
    /// </summary>
    private		bool		StatusInputCodeInit()
    {
        if( !this.m_alphabetInputWindow.IsCreateWindow )
        {
            return	false;
        }

        if( !this.m_bInitAlphabetInput )
        {
            this.m_codeInput.SetInput( this.m_alphabetInputWindow.InputData );
            this.m_codeInput.SetLabel(
                    this.m_alphabetInputWindow.GetEditLabel( 0 ),
                    this.m_alphabetInputWindow.GetEditLabel( 1 ),
                    this.m_alphabetInputWindow.GetEditLabel( 2 ),
                    this.m_alphabetInputWindow.GetEditLabel( 3 ) );
            this.m_alphabetInputWindow.SetDefaultDisplayKeyboard();

            // The callback runs outside Update and sets the state directly, so the switch to
            // InputCodeTerm and then to attestation happens on the next Update call. When nothing
            // is committed yet, the text being typed is passed to PressSubmitKey first.
            this.m_alphabetInputWindow.SetSubmitDelegate(() =>
                {
                    if( !this.m_codeInput.IsCommit() )
                    {
                        this.m_codeInput.PressSubmitKey( this.m_codeInput.GetNowText() );
                    }

                    this.m_currentStatus = eStatus.InputCodeTerm;
                    this.m_nextStatus = eStatus.AttestationWaitInit;
                } );
            this.m_bInitAlphabetInput = true;
        }

        this.m_codeInput.ResetCommitedCode();

        this.m_backBtnWindow.Open( 0 );
        this.m_codeInput.Open();
        this.m_alphabetInputWindow.MoveWindow( true );
        this.m_currentStatus = eStatus.InputCodeUpdate;
        return	false;
    }

    /// <summary>
    /// Back returns to the top screen. Otherwise the Done button is enabled only while IsFillCode
    /// holds, and the labels are refreshed on each call; submission itself arrives through the
    /// callback.
    /// </summary>
    private		bool		StatusInputCodeUpdate()
    {
        if( this.m_backBtnWindow.PressBtn == nameShop.ePressCmnBtn.Back )
        {
            this.m_currentStatus = eStatus.InputCodeTerm;
            this.m_nextStatus = eStatus.TopInit;
            return	true;
        }

        this.m_alphabetInputWindow.SetEnableDoneButton( this.m_codeInput.IsFillCode() );

        this.m_codeInput.UpdateLabel();
        return	false;
    }

    /// <summary>
    /// Shared by Back and by submission: releases the input lock, closes the code input and moves
    /// the alphabet window out.
    /// </summary>
    private		bool		StatusInputCodeTerm()
    {
        UICamera.UnlockInput( this.GetType().FullName );
        this.m_codeInput.Close();
        this.m_alphabetInputWindow.MoveWindow( false );
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Shows a Load window and clears the item payload and the get-item list, so a failed check
    /// does not show items from an earlier code.
    /// </summary>
    private		bool		StatusAttestationWaitInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel	pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65322 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Load );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_itemInfo = string.Empty;
        this.m_communicationWindow.ClearGetItem();

        this.m_currentStatus = eStatus.AttestationWaitCheckSaveData;

        return	false;
    }

    /// <summary>
    /// Checks the code locally before any server call. A code already recorded as used can be used
    /// again if a loaded slot among 0, 1 and 2 has not yet received it; its stored item data is
    /// then fetched and slot selection follows, otherwise UsedCode is shown. A code flagged by
    /// IsUsedCodeCampaign goes to the wrong-code retry. Only a code that passes both checks is sent
    /// to the server.
    /// </summary>
    private		bool		StatusAttestationWaitCheckSaveData()
    {
        string strCode = this.m_codeInput.GetCodeText();
        if( this.m_campaignItem.IsUsedCode( strCode ) )
        {
            bool	bIsOK = false;

            // Covers slot indices 0 through 2 inclusive. A slot counts only if its data loaded and
            // it has not received this code, and one such slot is enough.
            for( int i = 0 ; i <= 2 ; ++i )
            {
                if( this.m_campaignItem.IsLoadSuccess( i ) && !this.m_campaignItem.IsUsedCodeSave( i, strCode ) )
                {
                    bIsOK = true;
                }
            }


            if( bIsOK )
            {
                this.m_campaignItem.GetItemByUsedCode( strCode, ref this.m_itemInfo );
                this.m_nextStatus = eStatus.SelectDataInit;
            }
            else
            {
                this.m_resultType = eResultType.UsedCode;
                this.m_nextStatus = eStatus.ResultInit;
            }

            this.m_currentStatus = eStatus.AttestationWaitTerm;
        }
        else if( this.m_campaignItem.IsUsedCodeCampaign( strCode ) )
        {
            this.m_retryType = eRetryType.CodeIsWrong;
            this.m_nextStatus = eStatus.RetryInit;
            this.m_currentStatus = eStatus.AttestationWaitTerm;
        }
        else
        {
            this.m_currentStatus = eStatus.AttestationWaitSendCode;
        }
        return	false;
    }

    /// <summary>
    /// Derives the campaign number from the code text and starts the server check; the next step
    /// polls the result.
    /// </summary>
    private		bool		StatusAttestationWaitSendCode()
    {
        string strCode = this.m_codeInput.GetCodeText();
        string campaignNo = CCampaignItem.GetCampaignID( strCode );
        this.m_campaignWrapper.StartAuthCode( campaignNo, strCode );
        this.m_currentStatus = eStatus.AttestationWaitGetResult;
        return	false;
    }

    /// <summary>
    /// A non-null result is the item payload. It is kept in m_itemInfo and recorded with the code
    /// through SaveGetCode before slot selection. On failure each error maps to a result, except
    /// mismatched, ended or unknown codes, which go to the retry screen so the code can be entered
    /// again.
    /// </summary>
    private		bool		StatusAttestationWaitGetResult()
    {
        if( !this.m_campaignWrapper.IsEndAuthCode() )
        {
            return	false;
        }

        string pResult = this.m_campaignWrapper.GetAuthCodeResult();
        if( pResult != null )
        {
            UIDebug.Log( "StatusAttestationWaitGetResult Success:" + pResult );
            this.m_itemInfo = pResult;
            this.m_campaignItem.SaveGetCode( this.m_codeInput.GetCodeText(), this.m_itemInfo );
            this.m_nextStatus = eStatus.SelectDataInit;
        }
        else
        {
            CCampaignWrapper.Campaign_Error error = this.m_campaignWrapper.GetError();
            UIDebug.Log( "StatusAttestationWaitGetResult Error:" + error );
            switch( error )
            {
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_NETWORK:
                    this.m_resultType = eResultType.CantAccessNetWork;
                    this.m_nextStatus = eStatus.ResultInit;
                    break;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_SERVER_MAINTENACNCE:
                    this.m_resultType = eResultType.ServerMaintenance;
                    this.m_nextStatus = eStatus.ResultInit;
                    break;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_SAVEDATA_FAIL:
                    this.m_resultType = eResultType.NotFoundSDCard;
                    this.m_nextStatus = eStatus.ResultInit;
                    break;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_AUTH_UNMATCH:
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_AUTH_ENDED:
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_AUTH_UNEXIST:
                    this.m_retryType = eRetryType.CodeIsWrong;
                    this.m_nextStatus = eStatus.RetryInit;
                    break;
                case CCampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_AUTH_USED:
                    this.m_resultType = eResultType.UsedCode;
                    this.m_nextStatus = eStatus.ResultInit;
                    break;
                default:
                    this.m_resultType = eResultType.FailAttestation;
                    this.m_nextStatus = eStatus.ResultInit;
                    break;
            }
        }

        this.m_currentStatus = eStatus.AttestationWaitTerm;
        return	false;
    }

    /// <summary>
    /// After moving windows out, parses a non-empty payload into parallel id and count arrays and
    /// adds each pair to the get-item list used by slot selection; the returned num bounds both
    /// arrays. On the failure paths the payload is still empty, so nothing is added.
    /// </summary>
    private		bool		StatusAttestationWaitTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        if( !string.IsNullOrEmpty( this.m_itemInfo ) )
        {
            int[]		itemId;
            int[]		itemNum;
            var	num = this.m_campaignItem.GetItemByJson( this.m_itemInfo, out itemId, out itemNum );
            for( var i = 0 ; i < num ; i++ )
            {
                CommunicationWindow.ItemInfo	pInfo;
                pInfo.id = itemId[i];
                pInfo.num = itemNum[i];
                this.m_communicationWindow.AddGetItem( pInfo );
            }
        }

        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Shows the slot list with the items. The arrow buttons are enabled only when more than one
    /// slot can be chosen. The back button stays closed, so Decide is the only way out of this
    /// screen.
    /// </summary>
    private		bool		StatusSelectDataInit()
    {
        this.m_backBtnWindow.Close( 0 );
        this.m_communicationWindow.SetEnabledSelectArrowButton( ( this.m_communicationWindow.GetNumEnableSabeSlot() > 1 ) );
        this.m_communicationWindow.SetItemListSelectDataWindow();
        this.m_communicationWindow.MoveSelectDataWindow( true );

        this.m_currentStatus = eStatus.SelectDataUpdate;
        return	false;
    }

    private		bool		StatusSelectDataUpdate()
    {
        // isUsed is true when the selected slot has not yet received this code. Only then is
        // Decide enabled; otherwise the sub message is shown and a Decide press is ignored.
        bool isUsed = !this.m_campaignItem.IsUsedCodeSave( this.m_communicationWindow.GetCurrentSaveSlot(), this.m_codeInput.GetCodeText() );
        this.m_communicationWindow.SetEnabledSelectDataDecideButton( isUsed );
        this.m_communicationWindow.SetEnabledSelectSubMessage( !isUsed );

        if( ( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.SelectDecide ) && isUsed )
        {
            this.m_currentStatus = eStatus.SelectDataTerm;
            this.m_nextStatus = eStatus.SelectDataCheckInit;
            return	true;
        }

        return	false;
    }

    private		bool		StatusSelectDataTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Asks for confirmation, passing the slot index plus one as tag value 0, so slot 0 is shown as
    /// 1; No goes back to slot selection.
    /// </summary>
    private		bool		StatusSelectDataCheckInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel	pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetTagValue( pLabel, 0, this.m_communicationWindow.GetCurrentSaveSlot() + 1, false );
        this.m_communicationWindow.SetLabelText( pLabel, 65324 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.YesNo );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentStatus = eStatus.SelectDataCheckUpdate;
        return	false;
    }

    private		bool		StatusSelectDataCheckUpdate()
    {
        if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonYes )
        {
            this.m_currentStatus = eStatus.SelectDataCheckTerm;
            this.m_nextStatus = eStatus.WriteDataWaitInit;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonNo )
        {
            this.m_currentStatus = eStatus.SelectDataCheckTerm;
            this.m_nextStatus = eStatus.SelectDataInit;
            return	true;
        }
        return	false;
    }

    private		bool		StatusSelectDataCheckTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Writes the items and the code into the chosen slot in one call while the Load window is up;
    /// the slot index is cast straight to eSaveCommonProcess as its numeric value. Success
    /// continues in WriteDataWaitUpdate on the next call, and failure shows FailAddItem.
    /// </summary>
    private		bool		StatusWriteDataWaitInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65325 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Load );
        this.m_communicationWindow.MoveCommonWindow( true );
        if( this.m_campaignItem.AddItemAndSave( this.m_itemInfo, (eSaveCommonProcess)this.m_communicationWindow.GetCurrentSaveSlot(), this.m_codeInput.GetCodeText() ) )
        {
            this.m_currentStatus = eStatus.WriteDataWaitUpdate;
        }
        else
        {
            this.m_resultType = eResultType.FailAddItem;
            this.m_nextStatus = eStatus.ResultInit;
            this.m_currentStatus = eStatus.WriteDataWaitTerm;
        }
        return	false;
    }

    /// <summary>
    /// Runs one call after a successful write and routes to the success result.
    /// </summary>
    private		bool		StatusWriteDataWaitUpdate()
    {
        this.m_resultType = eResultType.SuccessAddItem;

        this.m_nextStatus = eStatus.ResultInit;
        this.m_currentStatus = eStatus.WriteDataWaitTerm;
        return	false;
    }

    private		bool		StatusWriteDataWaitTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Waits for earlier windows to close, then shows the cloud menu in the Top window type at full
    /// scale; Back from here leads to Term.
    /// </summary>
    private		bool		StatusCloudMenuInit()
    {
        if( !this.m_communicationWindow.IsClosedWindowAll() )
        {
            return	false;
        }

        this.m_backBtnWindow.Open( 0 );

        UILabel			pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65300 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Top );
        this.m_communicationWindow.SetScaleCommonWindow( true );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentStatus = eStatus.CloudMenuUpdate;
        return	false;
    }

    /// <summary>
    /// Each branch moves windows out itself and hands over to CloudMenuTerm in the same frame,
    /// which then waits for them to close.
    /// </summary>
    private		bool		StatusCloudMenuUpdate()
    {
        if( this.m_backBtnWindow.PressBtn == nameShop.ePressCmnBtn.Back )
        {
            this.m_communicationWindow.MoveOutWindowAll();
            this.m_currentStatus = eStatus.CloudMenuTerm;
            this.m_nextStatus = eStatus.Term;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonCloudSave )
        {
            this.m_communicationWindow.MoveOutWindowAll();
            this.m_currentStatus = eStatus.CloudMenuTerm;
            this.m_nextStatus = eStatus.CloudSaveCheckInit;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonCloudLoad )
        {
            this.m_communicationWindow.MoveOutWindowAll();
            this.m_currentStatus = eStatus.CloudMenuTerm;
            this.m_nextStatus = eStatus.CloudLoadCheckInit;
            return	true;
        }
        return	false;
    }

    /// <summary>
    /// Waits until all windows are closed before releasing the input lock and moving to the chosen
    /// step.
    /// </summary>
    private		bool		StatusCloudMenuTerm()
    {
        if( !this.m_communicationWindow.IsClosedWindowAll() )
        {
            return	false;
        }

        UICamera.UnlockInput( this.GetType().FullName );
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Waits for the menu to close, then shows a Yes/No confirmation before a cloud save; No
    /// returns to the cloud menu.
    /// </summary>
    private		bool		StatusCloudSaveCheckInit()
    {
        if( !this.m_communicationWindow.IsClosedWindowAll() )
        {
            return	false;
        }

        this.m_backBtnWindow.Close( 0 );
        UILabel			pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65311 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.YesNo );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentStatus = eStatus.CloudSaveCheckUpdate;
        return	false;
    }

    private		bool		StatusCloudSaveCheckUpdate()
    {
        if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonYes )
        {
            this.m_currentStatus = eStatus.CloudSaveCheckTerm;
            this.m_nextStatus = eStatus.CloudSaveWaitInit;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonNo )
        {
            this.m_currentStatus = eStatus.CloudSaveCheckTerm;
            this.m_nextStatus = eStatus.CloudMenuInit;
            return	true;
        }
        return	false;
    }

    private		bool		StatusCloudSaveCheckTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Shows a Load window and starts sign-in. CloudWrapper reports completion through isBusy and
    /// the outcome through result, which the next step polls.
    /// </summary>
    private		bool		StatusCloudSaveWaitInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel			pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65312 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Load );
        this.m_communicationWindow.MoveCommonWindow( true );

        UIDebug.Log( "CloudSave:SignInStart" );
        this.m_cloudWrapper.SignIn();

        this.m_currentStatus = eStatus.CloudSaveWaitSignIn;
        return	false;
    }

    /// <summary>
    /// When sign-in finishes, success starts the save and any other result shows FailCloudSave
    /// without signing out. Returning true lets the next step poll in the same frame.
    /// </summary>
    private		bool		StatusCloudSaveWaitSignIn()
    {
        if( this.m_cloudWrapper.isBusy )
        {
            return	false;
        }

        switch( this.m_cloudWrapper.result )
        {
            case CloudWrapper.eResult.SUCCESS:
                UIDebug.Log( "CloudSave:SignInSuccess" );

                UIDebug.Log( "CloudSave:Start" );
                this.m_cloudWrapper.Save();

                this.m_currentStatus = eStatus.CloudSaveWaitUpdate;
                break;
            default:
                UIDebug.Log( "CloudSave:SignInError" );
                this.m_resultType = eResultType.FailCloudSave;

                this.m_nextStatus = eStatus.ResultInit;
                this.m_currentStatus = eStatus.CloudSaveWaitTerm;
                break;
        }

        return	true;
    }

    /// <summary>
    /// Maps the save outcome, with broken save data giving FailCloudSaveInvalidFile. It then starts
    /// sign-out for every outcome before going to the exit step.
    /// </summary>
    private		bool		StatusCloudSaveWaitUpdate()
    {
        if( this.m_cloudWrapper.isBusy )
        {
            return	false;
        }

        switch( this.m_cloudWrapper.result )
        {
            case CloudWrapper.eResult.SUCCESS:
                UIDebug.Log( "CloudSave:Success" );
                this.m_resultType = eResultType.SuccessCloudSave;
                break;
            case CloudWrapper.eResult.ERROR_SAVE_BROKE:
                UIDebug.Log( "CloudSave:Error_Save_Broke" );
                this.m_resultType = eResultType.FailCloudSaveInvalidFile;
                break;

            default:
                UIDebug.Log( "CloudSave:Error" );
                this.m_resultType = eResultType.FailCloudSave;
                break;
        }
        UIDebug.Log( "CloudSave:SignOutStart" );
        this.m_cloudWrapper.SignOut();

        this.m_nextStatus = eStatus.ResultInit;
        this.m_currentStatus = eStatus.CloudSaveWaitTerm;
        return	true;
    }

    /// <summary>
    /// Waits until CloudWrapper is no longer busy, which covers the sign-out started before, then
    /// moves windows out and goes on to the result.
    /// </summary>
    private		bool		StatusCloudSaveWaitTerm()
    {
        if( this.m_cloudWrapper.isBusy )
        {
            return	false;
        }
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Waits for the menu to close, then shows a Yes/No confirmation before a cloud load; No
    /// returns to the cloud menu.
    /// </summary>
    private		bool		StatusCloudLoadCheckInit()
    {
        if( !this.m_communicationWindow.IsClosedWindowAll() )
        {
            return	false;
        }

        this.m_backBtnWindow.Close( 0 );
        UILabel			pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65315 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.YesNo );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentStatus = eStatus.CloudLoadCheckUpdate;
        return	false;
    }

    private		bool		StatusCloudLoadCheckUpdate()
    {
        if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonYes )
        {
            this.m_currentStatus = eStatus.CloudLoadCheckTerm;
            this.m_nextStatus = eStatus.CloudLoadWaitInit;
            return	true;
        }
        else if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonNo )
        {
            this.m_currentStatus = eStatus.CloudLoadCheckTerm;
            this.m_nextStatus = eStatus.CloudMenuInit;
            return	true;
        }
        return	false;
    }

    private		bool		StatusCloudLoadCheckTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Shows a Load window and starts sign-in for the load; the next step polls it.
    /// </summary>
    private		bool		StatusCloudLoadWaitInit()
    {
        this.m_backBtnWindow.Close( 0 );
        UILabel			pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        this.m_communicationWindow.SetLabelText( pLabel, 65316 );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.Load );
        this.m_communicationWindow.MoveCommonWindow( true );

        UIDebug.Log( "CloudLoad:SignInStart" );
        this.m_cloudWrapper.SignIn();

        this.m_currentStatus = eStatus.CloudLoadWaitSignIn;
        return	false;
    }

    /// <summary>
    /// Works like the save sign-in step, but starts a load on success and maps failure to
    /// FailCloudLoad.
    /// </summary>
    private		bool		StatusCloudLoadWaitSignIn()
    {
        if( this.m_cloudWrapper.isBusy )
        {
            return	false;
        }

        switch( this.m_cloudWrapper.result )
        {
            case CloudWrapper.eResult.SUCCESS:
                UIDebug.Log( "CloudLoad:SignInSuccess" );

                UIDebug.Log( "CloudLoad:Start" );
                this.m_cloudWrapper.Load();

                this.m_currentStatus = eStatus.CloudLoadWaitUpdate;
                break;
            default:
                UIDebug.Log( "CloudLoad:SignInError" );
                this.m_resultType = eResultType.FailCloudLoad;

                this.m_nextStatus = eStatus.ResultInit;
                this.m_currentStatus = eStatus.CloudLoadWaitTerm;
                break;
        }

        return	true;
    }

    /// <summary>
    /// After a successful load, reloads dq_main.SystemSaveData and then calls SoundPortVolUpdate,
    /// in that order. Version and broken-data errors have their own results. Sign-out is started
    /// for every outcome.
    /// </summary>
    private		bool		StatusCloudLoadWaitUpdate()
    {
        if( this.m_cloudWrapper.isBusy )
        {
            return	false;
        }

        switch( this.m_cloudWrapper.result )
        {
            case CloudWrapper.eResult.SUCCESS:
                UIDebug.Log( "CloudLoad:Success" );
                this.m_resultType = eResultType.SuccessCloudLoad;
                dq_main.SystemSaveData.Load();
                dq_sound.SoundPortVolUpdate();
                break;

            case CloudWrapper.eResult.ERROR_VERSION:
                UIDebug.Log( "CloudLoad:Error_Version" );
                this.m_resultType = eResultType.FailCloudLoadVersion;
                break;
            case CloudWrapper.eResult.ERROR_LOAD_BROKE:
                UIDebug.Log( "CloudLoad:Error_Load_Broke" );
                this.m_resultType = eResultType.FailCloudLoadInvalidFile;
                break;

            default:
                UIDebug.Log( "CloudLoad:Error" );
                this.m_resultType = eResultType.FailCloudLoad;
                break;
        }
        UIDebug.Log( "CloudLoad:SignOutStart" );
        this.m_cloudWrapper.SignOut();

        this.m_nextStatus = eStatus.ResultInit;
        this.m_currentStatus = eStatus.CloudLoadWaitTerm;
        return	true;
    }

    private		bool		StatusCloudLoadWaitTerm()
    {
        if( this.m_cloudWrapper.isBusy )
        {
            return	false;
        }
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;

        return	false;
    }

    /// <summary>
    /// Chooses the text and the destination for a Yes answer from m_retryType. CodeIsWrong leads
    /// back to code input; any other type leads to the top screen with text number 0.
    /// </summary>
    private		bool		StatusRetryInit()
    {
        this.m_backBtnWindow.Close( 0 );

        UILabel			pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];
        int nIndex = 0;
        switch( this.m_retryType )
        {
            case eRetryType.CodeIsWrong:
                nIndex = 65328;
                this.m_nextStatus = eStatus.InputCodeInit;
                break;
            default:
                nIndex = 0;
                this.m_nextStatus = eStatus.TopInit;
                break;
        }
        this.m_communicationWindow.SetLabelText( pLabel, nIndex );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.YesNo );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentStatus = eStatus.RetryUpdate;
        return	false;
    }

    /// <summary>
    /// Yes keeps the destination chosen in StatusRetryInit, and No replaces it with TopInit. Any
    /// other press keeps waiting.
    /// </summary>
    private		bool		StatusRetryUpdate()
    {
        switch( this.m_communicationWindow.PressBtn )
        {
            case CommunicationWindow.ePressBtn.CommonYes:
                this.m_currentStatus = eStatus.RetryTerm;
                break;
            case CommunicationWindow.ePressBtn.CommonNo:
                this.m_nextStatus = eStatus.TopInit;
                this.m_currentStatus = eStatus.RetryTerm;
                break;
            default:
                return	false;
        }
        return	true;
    }

    private		bool		StatusRetryTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Waits for earlier windows to close, then shows an OK window whose text follows m_resultType.
    /// The destination defaults to the cloud menu. For example, CantAccessNetWork is first turned
    /// into FailCommunication and is shown with 65354.
    /// </summary>
    private		bool		StatusResultInit()
    {
        if( !this.m_communicationWindow.IsClosedWindowAll() )
        {
            return	false;
        }

        this.m_backBtnWindow.Close( 0 );
        UILabel	pLabel = this.m_communicationWindow.GetTagCommonWindow().textList[0];

        int nIndex = 0;
        this.m_nextStatus = eStatus.CloudMenuInit;

        // These three outcomes share one message. m_resultType itself is overwritten, so it keeps
        // the folded value afterwards.
        if( ( this.m_resultType == eResultType.CantAccessNetWork ) ||
            ( this.m_resultType == eResultType.FailAttestation ) ||
            ( this.m_resultType == eResultType.FailGetCode ) )
        {
            this.m_resultType = eResultType.FailCommunication;
        }

        switch( this.m_resultType )
        {
            case eResultType.SuccessAddItem:
                // The success text gets the chosen slot index plus one as tag value 0.
                this.m_communicationWindow.SetTagValue( pLabel, 0, this.m_communicationWindow.GetCurrentSaveSlot() + 1, false );
                nIndex = 65326;
                break;
            case eResultType.NotFoundSaveData:
                nIndex = 65320;
                break;
            case eResultType.NotFoundSDCard:
                nIndex = 65351;
                break;
            case eResultType.NotFoundEnableCode:
                nIndex = 65341;
                break;
            case eResultType.CantAccessNetWork:
                nIndex = 65350;
                break;
            case eResultType.CantInputCode:
                nIndex = 65352;
                break;
            case eResultType.UsedCode:
                nIndex = 65327;
                break;
            case eResultType.UsedCampaign:
                nIndex = 65355;
                break;
            case eResultType.FailCommunication:
                nIndex = 65354;
                break;
            case eResultType.FailAttestation:
                nIndex = 65329;
                break;
            case eResultType.FailGetCode:
                nIndex = 65342;
                break;
            case eResultType.FailAddItem:
                nIndex = 65330;
                break;
            case eResultType.ServerMaintenance:
                nIndex = 65356;
                break;
            case eResultType.SuccessCloudSave:
                nIndex = 65313;
                break;
            case eResultType.SuccessCloudLoad:
                nIndex = 65317;
                break;
            case eResultType.FailCloudSave:
                nIndex = 65314;
                break;
            case eResultType.FailCloudSaveInvalidFile:
                nIndex = 65371;
                break;
            case eResultType.FailCloudSaveICloud:
                nIndex = 65319;
                break;
            case eResultType.FailCloudLoad:
                nIndex = 65318;
                break;
            case eResultType.FailCloudLoadICloud:
                nIndex = 65319;
                break;
            case eResultType.FailCloudLoadVersion:
                nIndex = 65370;
                break;
            case eResultType.FailCloudLoadInvalidFile:
                nIndex = 65372;
                break;
            case eResultType.CantAccessICloud:
                nIndex = 65319;
                // Unlike every other outcome, leads to Term, so Update then reports InitTopMenu to
                // its caller.
                this.m_nextStatus = eStatus.Term;
                break;
            default:
                nIndex = 0;
                break;
        }
        this.m_communicationWindow.SetLabelText( pLabel, nIndex );
        this.m_communicationWindow.SetTypeCommonWindow( CommunicationWindow.eCommonWindowType.OK );
        this.m_communicationWindow.MoveCommonWindow( true );

        this.m_currentStatus = eStatus.ResultUpdate;
        return	false;
    }

    /// <summary>
    /// Only OK leaves this screen; StatusResultTerm then moves to the destination set in
    /// StatusResultInit.
    /// </summary>
    private		bool		StatusResultUpdate()
    {
        if( this.m_communicationWindow.PressBtn == CommunicationWindow.ePressBtn.CommonOK )
        {
            this.m_currentStatus = eStatus.ResultTerm;
            return	true;
        }
        return	false;
    }

    private		bool		StatusResultTerm()
    {
        this.m_communicationWindow.MoveOutWindowAll();
        this.m_currentStatus = this.m_nextStatus;
        this.m_nextStatus = eStatus.None;
        return	false;
    }

    /// <summary>
    /// Returns true when the present code list exists and has at least one null entry; a null list,
    /// or a list with every entry filled, gives false. For example, entries a, null, b return true
    /// at index 1.
    /// </summary>
    private static bool IsCanAddCode()
    {
        var code = dq_main.SystemSaveData.PresentCode.Code;
        if( code != null )
        {
            for( var i = 0 ; i < code.Length ; i++ )
            {
                if( code[i] == null )
                {
                    return	true;
                }
            }
        }

        return	false;
    }

    private		bool	IsCanUseICloud()
    {
        return	true;
    }

    /// <summary>
    /// Returns true only in ResultUpdate and RetryUpdate, the two steps that wait for an OK or
    /// Yes/No answer.
    /// </summary>
    public		bool		CanOpenQuitDialog()
    {
        bool bResult = false;
        if( this.m_currentStatus == eStatus.ResultUpdate || this.m_currentStatus == eStatus.RetryUpdate )
        {
            bResult = true;
        }

        return	bResult;
    }
}
