/// <summary>
/// The game's languages; the values index xglobal.LANG_TRIGRAPH and the per-language label settings.
/// </summary>
public enum eDQ_LANG_CODE
{
	LANG_START,
	LANG_NIPPON,
	LANG_EUROPE,
	LANG_USA,
	LANG_GER,
	LANG_SPA,
	LANG_FRA,
	LANG_KAN,
	LANG_HAN,
	LANG_KOR
}
