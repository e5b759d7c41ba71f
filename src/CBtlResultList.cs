/// <summary>
/// How the battle ends: the round's actions set the result when one side is gone or the party
/// ran away; the battle loop reads it after every action shown.
/// </summary>
public class CBtlResultList
{
	CHK_BTLROUND_INFO result = new CHK_BTLROUND_INFO();

	public void Initialize()
	{
		result = new CHK_BTLROUND_INFO();
	}

	/// <summary>The result so far (a copy).</summary>
	public CHK_BTLROUND_INFO GetResult()
	{
		CHK_BTLROUND_INFO r = new CHK_BTLROUND_INFO();
		r.result = result.result;
		return r;
	}

	public void SetResultCode(BTL_ROUND_RESULT code)
	{
		result.result = code;
	}
}
