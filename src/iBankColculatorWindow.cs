using UnityEngine;

/// <summary>
/// The bank's keypad: digits build the amount (textList[0]), back drops the last digit, Clear and
/// Fix are kept for the keypad's controller (CtrlColculator), which reads them through PressBtn.
/// A deposit can be fixed only up to the gold in hand; the bank's limits are IsOverMoney's.
/// </summary>
public class iBankColculatorWindow : ShopDelayWindow
{
	private enum eInvoke
	{
		BackBtn		= 0,	// バックスペースボタン
		ClearBtn,			// クリアボタン
		btn_0,
		btn_1,
		btn_2,
		btn_3,
		btn_4,
		btn_5,
		btn_6,
		btn_7,
		btn_8,
		btn_9,
		FixBtn,				// 決定ボタン
	}

	/// <summary>The most gold the bank and the purse each hold.</summary>
	private const int BANK_MONEY_MAX = 99999999;

	private eBankColculatorPressBtn	pressBtn = eBankColculatorPressBtn.None;
	private eBankMode				bankMode;
	private int						mDispMoney;

	/// <summary>Sets what the amount is for (deposit or withdraw), starting from 0.</summary>
	public void Init( eBankMode mode )
	{
		bankMode = mode;
		mDispMoney = 0;
	}

	public bool Open()
	{
		pressBtn = eBankColculatorPressBtn.None;
		bool ret = base.Open( 0 );
		EnableObjectCollider( gameObject, true );
		UpdateButtons();
		return ret;
	}

	public bool Close()
	{
		pressBtn = eBankColculatorPressBtn.None;
		EnableObjectCollider( gameObject, false );
		return base.Close( 0 );
	}

	public void Press0Btn() { SetNumDispMoney( 0 ); }
	public void Press1Btn() { SetNumDispMoney( 1 ); }
	public void Press2Btn() { SetNumDispMoney( 2 ); }
	public void Press3Btn() { SetNumDispMoney( 3 ); }
	public void Press4Btn() { SetNumDispMoney( 4 ); }
	public void Press5Btn() { SetNumDispMoney( 5 ); }
	public void Press6Btn() { SetNumDispMoney( 6 ); }
	public void Press7Btn() { SetNumDispMoney( 7 ); }
	public void Press8Btn() { SetNumDispMoney( 8 ); }
	public void Press9Btn() { SetNumDispMoney( 9 ); }

	/// <summary>Drops the last digit (1234 becomes 123).</summary>
	public void PressBackBtn()
	{
		SetDispMoney( mDispMoney / 10 );
	}

	public void PressClearBtn()
	{
		pressBtn = eBankColculatorPressBtn.Clear;
	}

	public void PressFixBtn()
	{
		pressBtn = eBankColculatorPressBtn.Fix;
	}

	public eBankColculatorPressBtn PressBtn
	{
		get { return pressBtn; }
	}

	public int GetDispMoney()
	{
		return mDispMoney;
	}

	/// <summary>Shows an amount; the press kept is dropped, as it has been acted on.</summary>
	public void SetDispMoney( int value )
	{
		mDispMoney = Mathf.Max( value, 0 );
		if( windowPrefabTag != null ){
			windowPrefabTag.textList[0].text = mDispMoney.ToString();
		}
		UpdateButtons();
		pressBtn = eBankColculatorPressBtn.None;
	}

	/// <summary>A digit is added only while the amount keeps eight digits.</summary>
	private void SetNumDispMoney( int num )
	{
		if( mDispMoney <= BANK_MONEY_MAX / 10 ){
			SetDispMoney( mDispMoney * 10 + num );
		}
	}

	/// <summary>
	/// True when the amount does not fit: a deposit past the bank's limit, a withdrawal past the
	/// savings or past the purse's limit.
	/// </summary>
	public bool IsOverMoney()
	{
		CUserData userData = dq_main.SaveData.UserData;
		bool ret = false;
		switch( bankMode ){
		case eBankMode.Deposit:
			ret = ( (long)userData.BankMoney + mDispMoney > BANK_MONEY_MAX );
			break;
		case eBankMode.Withdraw:
			ret = ( mDispMoney > userData.BankMoney ) || ( (long)userData.Money + mDispMoney > BANK_MONEY_MAX );
			break;
		}
		return ret;
	}

	/// <summary>Back and Clear need an amount; a deposit can be fixed up to the gold in hand.</summary>
	private void UpdateButtons()
	{
		if( windowPrefabTag == null ){
			return;
		}
		bool isMin = ( mDispMoney > 0 );
		bool isFix = ( bankMode != eBankMode.Deposit ) || ( mDispMoney <= user_param.GetPartyMoney() );
		EnableObject( GetInvoke( (int)eInvoke.BackBtn ).gameObject, isMin );
		EnableObject( GetInvoke( (int)eInvoke.ClearBtn ).gameObject, isMin );
		EnableObject( GetInvoke( (int)eInvoke.FixBtn ).gameObject, isFix );
	}
}
