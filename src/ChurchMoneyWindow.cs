/// <summary>
/// Money window whose auto flag is turned off at construction.
/// </summary>
public class ChurchMoneyWindow : iMoneyWindow
{
	// コンストラクタ
	public ChurchMoneyWindow()
	{
		SetAutoFlg( false );
	}
}
