/// <summary>
/// The light a battle character gives off (BTL_CHARA_INFO.SetCharaLight); NONE turns it off.
/// </summary>
public enum BTL_CHARA_LIGHT
{
	NONE,
	ON,
}
