/// <summary>
/// Pairs an action's data with its ActCalcInfo context and public call and act_type fields. Both
/// references stay null until SetInfo runs.
/// </summary>
public class NEW_ACTION_INFO : CppClass
{
	public NEW_ACTION_INFO()
	{
		this.calc_info = null;
		this.call = 0;
		this.act_type = brsACTION_TYPE.brsACT_NOT;
		this.act_dat = null;
	}

	public void SetInfo(CActionData a, ActCalcInfo c)
	{
		this.calc_info = c;
		this.act_dat = a;
	}

	public CActionData ActionData()
	{
		return this.act_dat;
	}

	public ActCalcInfo CalcInfo()
	{
		return this.calc_info;
	}

	public int call;

	public brsACTION_TYPE act_type;

	protected ActCalcInfo calc_info;

	protected CActionData act_dat;
}
