/// <summary>
/// How the battle stands after the actions shown so far (CBtlResultList.GetResult).
/// </summary>
public class CHK_BTLROUND_INFO
{
	public BTL_ROUND_RESULT result = BTL_ROUND_RESULT.NONE;
}
