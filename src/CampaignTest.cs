/*
 * Drives a test screen for redeeming a campaign code as a state machine. OnGUI draws the controls
 * and moves the state on button presses, while Update polls CampaignWrapper's asynchronous calls
 * each frame and either advances or drops into STATE_ERROR. The path runs from fetching campaign
 * info, to choosing a campaign, to either fetching a distribution code or authenticating the typed
 * code, then storing the accepted code in system save data and granting its item to a chosen save
 * slot. campaignCode, selectCampaign, authResult and saveSlot carry data between the steps.
 */
using UnityEngine;
using Fastpath;

public class CampaignTest : MonoBehaviour
{
	// キャンペーンコード入力
	private string campaignCode;
	
	// 強制ブレークセッション入力（未実装）
	private string breakSession;
	
	private State state;
	
	private string authResult;
	
	private int selectCampaign;

	private eSaveCommonProcess saveSlot;
	
	private CampaignWrapper.Campaign_Error errorCode;
	
	private CampaignWrapper.CampaignInfo? campaignInfo;

	private CampaignItem mCampaignItem;
	
	/// <summary>
	/// States without a case in Update wait for a button in OnGUI or stay put; pressing Get
	/// Campaign Info restarts the flow from any state.
	/// </summary>
	private enum State {
		STATE_INIT,
		STATE_GET_CAMPAIGN,
		STATE_WAIT_CAMPAIGN,
		STATE_SELECT_CAMPAIGN,
		STATE_GET_DISTCODE,
		STATE_WAIT_DISTCODE,
		STATE_CONFIRM_AUTHCODE,
		STATE_START_AUTHCODE,
		STATE_WAIT_AUTHCODE,
		STATE_GET_AUTHRESULT,
		STATE_START_SYSTEM_SAVE,
		STATE_SELECT_SAVEDATA,
		STATE_START_SAVE,
		STATE_FINISH_SAVE,
		STATE_ERROR,
	}
	// Use this for initialization
	void Start ()
	{
		GameObject title = GameObject.Find ("TestTitle");
		title.guiText.text += " Android";
		
		state = State.STATE_INIT;
		gameObject.GetComponent<CampaignWrapper>().Init();
		// The code text field starts out holding the library version until the user or a
		// distribution code replaces it.
		campaignCode = gameObject.GetComponent<CampaignWrapper>().GetLibVersion();
		selectCampaign = -1;
		authResult = string.Empty;
		errorCode = CampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_NONE;

		mCampaignItem = new CampaignItem ();
		// Per-slot used-code flags are read only here, so the slot list shows the saves as they
		// were loaded at start.
		mCampaignItem.LoadSaveData ();

	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(state)
		{
		case State.STATE_GET_CAMPAIGN:
			// The request is started once and the machine moves on to waiting; a refused start
			// records the wrapper's error.
			if( gameObject.GetComponent<CampaignWrapper>().StartGetCampaignInfo() )
			{
				state = State.STATE_WAIT_CAMPAIGN;
			}
			else
			{
				errorCode = gameObject.GetComponent<CampaignWrapper>().GetError();
				state = State.STATE_ERROR;
			}
			break;
		case State.STATE_WAIT_CAMPAIGN:
			// Polled every frame until the wrapper reports completion; an info without a value
			// means the request failed.
			if( gameObject.GetComponent<CampaignWrapper>().IsEndGetCampaignInfo() )
			{
				campaignInfo = gameObject.GetComponent<CampaignWrapper>().GetCampaignInfo();
				if( campaignInfo.HasValue )
				{
					state = State.STATE_SELECT_CAMPAIGN;
				}
				else
				{
					errorCode = gameObject.GetComponent<CampaignWrapper>().GetError();
					state = State.STATE_ERROR;
				}
			}
			break;
			
		case State.STATE_GET_DISTCODE:
			// selectCampaign was set by the campaign button in OnGUI before this state could be
			// entered.
			if( gameObject.GetComponent<CampaignWrapper>().StartDistCode(campaignInfo.Value.info[selectCampaign].campaignId) )
			{
				state = State.STATE_WAIT_DISTCODE;
			}
			else
			{
				errorCode = gameObject.GetComponent<CampaignWrapper>().GetError();
				state = State.STATE_ERROR;
			}
			break;
		case State.STATE_WAIT_DISTCODE:
			if( gameObject.GetComponent<CampaignWrapper>().IsEndDistCode() )
			{
				CampaignWrapper.CampaignDistCode? distCode = gameObject.GetComponent<CampaignWrapper>().GetDistCode();
				if( !distCode.HasValue )
				{
					errorCode = gameObject.GetComponent<CampaignWrapper>().GetError();
					campaignCode = "Dist code error";
				}
				else
				{
					// Only the first distribution code is taken; it replaces the text field so it
					// can be authenticated next, and either way the screen returns to campaign
					// selection.
					campaignCode = distCode.Value.data[0].distCode;
				}

				// 仮
				state = State.STATE_SELECT_CAMPAIGN;
			}
			break;
			
		case State.STATE_START_AUTHCODE:
			if( gameObject.GetComponent<CampaignWrapper>().StartAuthCode(campaignInfo.Value.info[selectCampaign].campaignId, campaignCode) )
			{
				state = State.STATE_WAIT_AUTHCODE;
			}
			else
			{
				errorCode = gameObject.GetComponent<CampaignWrapper>().GetError();
				state = State.STATE_ERROR;
			}
			break;
		case State.STATE_WAIT_AUTHCODE:
			if( gameObject.GetComponent<CampaignWrapper>().IsEndAuthCode() )
			{
				authResult = gameObject.GetComponent<CampaignWrapper>().GetAuthCodeResult();
				// A null result is shown as Error so the result box still has text.
				if( authResult == null )
				{
					authResult = "Error";
				}
				errorCode = gameObject.GetComponent<CampaignWrapper>().GetError();
				// An accepted code goes on to the system save and the choice of a slot for its
				// reward; a refused one stays on its result.
				state = errorCode == CampaignWrapper.Campaign_Error.CAMPAIGN_ERROR_NONE ? State.STATE_START_SYSTEM_SAVE : State.STATE_GET_AUTHRESULT;
			}
			
			break;

		case State.STATE_START_SYSTEM_SAVE:
			// If the system save fails, the state is kept, so the save is attempted again on the
			// next frame.
			if (mCampaignItem.SaveGetCode (campaignCode, authResult) == true) {
				state = State.STATE_SELECT_SAVEDATA;		
			}
			break;

		case State.STATE_START_SAVE:
			// authResult holds the item JSON returned by authentication; it is parsed here for the
			// item id and count.
			if (mCampaignItem.AddItemAndSave (authResult, saveSlot, campaignCode) == true) {
				state = State.STATE_FINISH_SAVE;
			} else {
				state = State.STATE_ERROR;
			}
			break;

		default:
			break;
		}
	}
	
	void OnGUI ()
	{
		GUI.backgroundColor = new Color (1, 1, 1, 1);
		
		string strstate = "State : " + state.ToString ();
		GUI.Box (new Rect (10, 100, Screen.width - 20, 40), strstate);
		
		string strerr = "Error : " + errorCode.ToString ();
		GUI.Box (new Rect (10, 140, Screen.width - 20, 40), strerr);
		
		// Campaign
		bool bgetcampaign = GUI.Button (new Rect (10, 280, Screen.width - 20, 40), "Get Campaign Info");
		GUI.Box (new Rect (10, 180, 100, 40), "CampaignCode");
		campaignCode = GUI.TextField (new Rect (110, 180, Screen.width - 120, 40), campaignCode);
		if( bgetcampaign )
		{
			state = State.STATE_GET_CAMPAIGN;
		}
		
		if( state == State.STATE_SELECT_CAMPAIGN )
		{
			if( campaignInfo != null )
			{
				bool[] bselect = new bool[campaignInfo.Value.num];
				for( int i = 0 ; i < campaignInfo.Value.num ; i++ )
				{
					// Each button sits 40 pixels below the previous one starting at y 360, so the
					// third campaign is drawn at y 440.
					bselect[i] = GUI.Button (new Rect (10, 360+40*i, Screen.width - 20, 40), "Campaign " + campaignInfo.Value.info[i].campaignId + " : " + campaignInfo.Value.info[i].campaignName + "\n" + campaignInfo.Value.info[i].msg1);
				}
				for( int i = 0 ; i < campaignInfo.Value.num ; i++ )
				{
					if( bselect[i] )
					{
						selectCampaign = i;
						
						// Type 1 campaigns fetch a distribution code first, type 0 goes straight
						// to confirming the typed code, and any other type only records the
						// selection.
						if( campaignInfo.Value.info[i].campaignType == 1 )
						{
							state = State.STATE_GET_DISTCODE;
						}
						else if( campaignInfo.Value.info[i].campaignType == 0 )
						{
							state = State.STATE_CONFIRM_AUTHCODE;
						}
					}
				}
			}
		}
		
		if( state == State.STATE_GET_DISTCODE ||
		   state == State.STATE_WAIT_DISTCODE ||
		   state == State.STATE_CONFIRM_AUTHCODE ||
		   state == State.STATE_START_AUTHCODE ||
		   state == State.STATE_WAIT_AUTHCODE ||
		   state == State.STATE_GET_AUTHRESULT )
		{
			// These states follow a selection, so selectCampaign indexes the chosen campaign here.
			GUI.Box (new Rect (10, 360, Screen.width - 20, 40), "Campaign " + campaignInfo.Value.info[selectCampaign].campaignId + " : " + campaignInfo.Value.info[selectCampaign].campaignName + "\n" + campaignInfo.Value.info[selectCampaign].msg1);
		}
		
		// 認証コード確認状態
		if( state == State.STATE_CONFIRM_AUTHCODE )
		{
			GUI.Box (new Rect (10, 420, Screen.width - 20, 40), "Edit CampaignCode and tap StartAuthCode");
			
			bool bstart = GUI.Button (new Rect (10, 460, Screen.width - 20, 40), "StartAuthCode");
			if( bstart )
			{
				state = State.STATE_START_AUTHCODE;
			}
			
			// キャンセルボタン
			bool breselect = GUI.Button (new Rect (10, 500, Screen.width - 20, 40), "Cancel");
			if( breselect )
			{
				state = State.STATE_SELECT_CAMPAIGN;
			}
			
		}
		
		if( state == State.STATE_GET_AUTHRESULT )
		{
			GUI.Box (new Rect (10, 420, Screen.width - 20, 40), authResult);
		}
		
		// セーブスロット選択
		if( state == State.STATE_SELECT_SAVEDATA )
		{
			for( int i = 0 ; i <= 2 ; i++ )
			{
				bool isusedslot = mCampaignItem.IsUsedCodeSave(i, campaignCode);
				bool isLoadSuccess = mCampaignItem.IsLoadSuccess(i);
				// A slot already holding this code shows Already Saved, otherwise a failed load
				// shows load failed; either one blocks the choice below.
				bool bselect = GUI.Button (new Rect (10, 320+40*i, Screen.width - 20, 40), "Save Slot " + i + (isusedslot ? "(Already Saved)" : (!isLoadSuccess ? "(load failed)" : string.Empty )));
				if( bselect && !isusedslot && isLoadSuccess )
				{
					// The button index doubles as the slot value, matching the int index
					// CampaignItem uses for its slot arrays.
					saveSlot = (eSaveCommonProcess)i;
					state = State.STATE_START_SAVE;
				}
			}
			
			GUI.Box (new Rect (10, 460, Screen.width - 20, 40), "item : " + authResult);
		}
	}
}
