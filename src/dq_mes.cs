/// <summary>
/// Message windows the menus share: the gold window's message (the field menu shows the gold in
/// its own window; this message keeps the gold window's settings, such as its color).
/// </summary>
public static class dq_mes
{
	static CDQMes s_money_mes;

	public static CDQMes GetMoneyMes()
	{
		if (s_money_mes == null) {
			s_money_mes = new CDQMes(new NullMessageControl());
			s_money_mes.InitDQMes();
		}
		return s_money_mes;
	}
}
