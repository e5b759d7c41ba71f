/// <summary>
/// How a unit answers being threatened (odokasu): no reaction, or an attack.
/// </summary>
public enum THREATEN
{
	NONE	= 0,	// 反応なし.
	ATTACK	,		// 攻撃.
}
