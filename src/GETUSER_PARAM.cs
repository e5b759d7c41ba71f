/// <summary>
/// Which value of HP or MP a getter returns: the current one or the maximum.
/// </summary>
public enum GETUSER_PARAM
{
	GETUSER_PARAM_NOW	= 0,
	GETUSER_PARAM_MAX,
}
