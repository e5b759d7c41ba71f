using UnityEngine;

/// <summary>
/// The inn's stay or rest: the innkeeper's word, the payment, the screen dimmed while the inn's
/// tune plays and the living members get their HP and MP back, the screen brightened again and
/// the word for the morning (stay) or after the rest. Update runs one frame and returns true at
/// the end.
/// </summary>
public class CtrlRest
{
	private const float FADE_TIME = 0.5f;	// 暗転時間
	private const int	INN_ME_NO = 52;		// 宿屋のME

	private enum eRestStatus
	{
		Init,
		MsgRest,
		Pay,
		UpdatePay,
		InitFadeOut,
		UpdateFadeOut,
		InitMePlay,
		UpdateMePlay,
		Heal,
		InitFadeIn,
		UpdateFadeIn,
		MsgFin,
		Term,
	}

	private eRestStatus	restStatus;
	private eInnMode	innMode;
	private int			payGold;

	/// <summary>Sets the stay or rest up, for the price of the whole party.</summary>
	public void Init( eInnMode mode, int price )
	{
		innMode = mode;
		payGold = price;
		restStatus = eRestStatus.Init;
	}

	public bool Update()
	{
		iMoneyWindow moneyWindow = iInnUI.Get().moneyWindow;

		switch( restStatus ){
		case eRestStatus.Init:
			restStatus = eRestStatus.MsgRest;
			break;

		case eRestStatus.MsgRest:
			if( MessageWindowUtility.MessageBox( 10000 + (int)iInnUI.eMES_NO.REST, false, MessageWindow.Style.MessageClick,
				MessageWindow.Style.None, MessageWindow.Position.Upper, false ) )
			{
				restStatus = eRestStatus.Pay;
			}
			break;

		case eRestStatus.Pay:
			// The money window counts down from the amount shown to the gold left.
			int dispMoney = moneyWindow.GetDispMoney();
			dq_main.SaveData.UserData.Money -= payGold;
			moneyWindow.InitDispCount( dispMoney, Time.realtimeSinceStartup );
			restStatus = eRestStatus.UpdatePay;
			break;

		case eRestStatus.UpdatePay:
			moneyWindow.UpdateDispCount();
			if( moneyWindow.IsFinishedDispCount() ){
				restStatus = eRestStatus.InitFadeOut;
			}
			break;

		case eRestStatus.InitFadeOut:
			FadeBrightness.Start( 1.0f, 0.0f, FADE_TIME, false );
			restStatus = eRestStatus.UpdateFadeOut;
			break;

		case eRestStatus.UpdateFadeOut:
			FadeBrightness.Update();
			if( !FadeBrightness.IsFading() ){
				restStatus = eRestStatus.InitMePlay;
			}
			break;

		case eRestStatus.InitMePlay:
			GUISound.PlayMe( INN_ME_NO, true );
			restStatus = eRestStatus.UpdateMePlay;
			break;

		case eRestStatus.UpdateMePlay:
			if( !GUISound.MonitorMe() ){
				restStatus = eRestStatus.Heal;
			}
			break;

		case eRestStatus.Heal:
			HealParty();
			restStatus = eRestStatus.InitFadeIn;
			break;

		case eRestStatus.InitFadeIn:
			FadeBrightness.Start( 0.0f, 1.0f, FADE_TIME );
			restStatus = eRestStatus.UpdateFadeIn;
			break;

		case eRestStatus.UpdateFadeIn:
			FadeBrightness.Update();
			if( !FadeBrightness.IsFading() ){
				restStatus = eRestStatus.MsgFin;
			}
			break;

		case eRestStatus.MsgFin:
			int msgNo = (int)( ( innMode == eInnMode.Stay ) ? iInnUI.eMES_NO.STAYED : iInnUI.eMES_NO.RESTED );
			if( MessageWindowUtility.MessageBox( 10000 + msgNo, false, MessageWindow.Style.MessageClick,
				MessageWindow.Style.None, MessageWindow.Position.Upper, false ) )
			{
				restStatus = eRestStatus.Term;
			}
			break;
		}

		return restStatus == eRestStatus.Term;
	}

	/// <summary>The quit dialog may open only while a message waits for a tap.</summary>
	public bool CanOpenQuitDialog()
	{
		return restStatus == eRestStatus.MsgRest || restStatus == eRestStatus.MsgFin;
	}

	/// <summary>Every living member gets full HP and MP; the fallen stay fallen.</summary>
	private void HealParty()
	{
		CUserData userData = dq_main.SaveData.UserData;
		for( int i = 0; i < CUserData.PARTY_NUM; i++ ){
			int unitId = userData.GetPartyOrder( i );
			if( unitId < 0 || userData.GetHp( unitId, GETUSER_PARAM.GETUSER_PARAM_NOW ) <= 0 ){
				continue;
			}
			DQ_PERSON_STATUS_PARAM param = userData.GetUnitParamCharaID( unitId );
			param.SetHp( userData.GetHpMax( unitId ), userData.GetHpMaxDiff( unitId ) );
			param.SetMp( userData.GetMpMax( unitId ), userData.GetMpMaxDiff( unitId ) );
			UIDebug.Log( "CtrlRest: " + userData.GetName( unitId ) + " HP " + userData.GetHp( unitId, GETUSER_PARAM.GETUSER_PARAM_NOW )
				+ " MP " + userData.GetMp( unitId, GETUSER_PARAM.GETUSER_PARAM_NOW ) );
		}
	}
}
