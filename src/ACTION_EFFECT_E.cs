/// <summary>
/// What an action does (ACTION_DATA.effectType). NULL is an action with no battle effect of its
/// own (guard, teleport); NONE marks items used for a special purpose.
/// </summary>
public enum ACTION_EFFECT_E
{
	NULL				= 0,
	NONE				= 1,
	DAMAGE				= 2,
	SOKUSHI				= 3,
	KAIFUKU				= 4,
	ZENKAIFUKU			= 5,
	FUKKATSU			= 6,
	MP_ADD				= 7,
	MP_SUB				= 8,
	MOUDOKU				= 9,
	NEMURI				= 10,
	MAHI				= 11,
	KONRAN				= 12,
	MAHOAGERU			= 13,
	ITETSUKU_HADOU		= 14,
	DEFENCE_UP			= 15,
	DEFENCE_DOWN		= 16,
	BAIKIRUTO			= 17,
	DOUSHU_NAKAMA_YOBI	= 18,
	ISHU_NAKAMA_YOBI	= 19,
	PARAMETER_HENKA		= 20,
	TAME				= 21,
}
