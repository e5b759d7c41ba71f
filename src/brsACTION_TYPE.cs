/// <summary>
/// The kind of action a battle result records; brsACT_NOT is no action.
/// </summary>
public enum brsACTION_TYPE
{
	brsACT_NOT	= 0,	// 行動なし.
}
