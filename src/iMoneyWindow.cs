using UnityEngine;

/// <summary>
/// The party's gold (view Common/Money, label textList[0]). With the auto flag the label follows
/// the gold every frame; without it the label changes only through SetDispMoney or a count from
/// the shown amount to the gold (InitDispCount, then UpdateDispCount until IsFinishedDispCount).
/// </summary>
public class iMoneyWindow : ShopDelayWindow
{
	/// <summary>Seconds a count takes from the shown amount to the gold.</summary>
	const float DISP_COUNT_SEC = 1.0f;

	bool	autoFlg = true;
	int		dispMoney;
	int		countFrom;
	int		countTo;
	float	countStartTime;
	bool	isCounting;

	public void SetAutoFlg( bool flg )
	{
		autoFlg = flg;
	}

	public int GetDispMoney()
	{
		return dispMoney;
	}

	/// <summary>Shows the gold at once.</summary>
	public void SetDispMoney()
	{
		isCounting = false;
		SetDispLabel( user_param.GetPartyMoney() );
	}

	/// <summary>Starts a count from money to the gold at time start_time (+ delay seconds).</summary>
	public void InitDispCount( int money, float start_time, float delay = 0f )
	{
		countFrom = money;
		countTo = user_param.GetPartyMoney();
		countStartTime = start_time + delay;
		isCounting = true;
		SetDispLabel( money );
	}

	public void UpdateDispCount()
	{
		if( !isCounting ){
			return;
		}
		float rate = Mathf.Clamp01( ( Time.realtimeSinceStartup - countStartTime ) / DISP_COUNT_SEC );
		SetDispLabel( countFrom + (int)( ( countTo - countFrom ) * rate ) );
		if( rate >= 1f ){
			isCounting = false;
		}
	}

	public bool IsFinishedDispCount()
	{
		return !isCounting;
	}

	protected override void PostCreate()
	{
		base.PostCreate();
		SetDispLabel( user_param.GetPartyMoney() );
	}

	protected override void UpdateInner()
	{
		if( autoFlg && !isCounting && IsCreateWindow && dispMoney != user_param.GetPartyMoney() ){
			SetDispLabel( user_param.GetPartyMoney() );
		}
	}

	void SetDispLabel( int money )
	{
		dispMoney = money;
		if( windowPrefabTag != null ){
			windowPrefabTag.textList[0].text = money.ToString();
		}
	}
}
