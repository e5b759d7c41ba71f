/// <summary>
/// Title screen result codes valued by order: CREATE 0, LOAD 1, QUIT 2.
/// </summary>
public enum eTitleUIReturnCord
{
	CREATE,
	LOAD,
	QUIT,
};
