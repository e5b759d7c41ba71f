/// <summary>
/// How a battle stands after an action. NONE (0) goes on; every end result is above 0, as the
/// callers test "(int)result &gt; 0".
/// </summary>
public enum BTL_ROUND_RESULT
{
	NONE = 0,
	WIN,
	LOSE,
	ESCAPE,
	HIKIWAKE,
}
