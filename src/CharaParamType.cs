/// <summary>
/// Arguments of CUserData.GetCharaParamOne: the value asked for (attack, agility as hit,
/// defence, wisdom as dodge) and whether equipment is added (ALL) or the bare value is read
/// (BATTLE, the base the battle formulas start from).
/// </summary>
public static class CharaParamType
{
	public const int ATK	= 0;
	public const int HIT	= 1;
	public const int DEF	= 2;
	public const int DODGE	= 3;

	public const int BATTLE	= 0;
	public const int ALL	= 1;
}
