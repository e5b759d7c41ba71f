/// <summary>
/// Action ids: the keys of the action table (btl_action_def_18.bin), the action-name texts and the
/// player-AI data. NULL is "no action yet", NONE "no action at all". Ids from 3000 up are variants
/// that the message code folds back by modulo.
/// </summary>
public enum ACTION_LIST_E
{
	NONE					= -1,
	NULL					= 0,

	// Commands.
	ATTACK					= 1,
	GUARD					= 2,
	ATTACK_2				= 3,
	GUARD_3					= 4,
	ACCMULATE				= 5,
	CONFUSE_P				= 6,
	CONFUSE_M				= 7,
	RUNAWAY_P				= 8,
	RUNAWAY_M				= 9,
	NOTICE_STATUS			= 10,
	ATTACK_BOOMERANG		= 11,
	ATTACK_TEKKYUU_ALL		= 12,
	ATTACK_WHIP_ALL			= 13,

	// Spells.
	HOIMI					= 21,
	BEHOIMI					= 22,
	BEHOMA					= 23,
	BEHOMARA				= 24,
	BEHOMAZUN				= 25,
	ZAORAL					= 26,
	ZAORIKU					= 27,
	MEGAZARU				= 28,
	ACTION_LURA				= 29,

	// Skills.
	METAL_GIRI				= 41,
	ISSEN_DUKI				= 42,
	RAIKOU_ISSEN_DUKI		= 43,
	MAJINGIRI				= 44,
	DAI_MAJIN_GIRI			= 45,
	MIRACLE_SWORD			= 46,
	KABUTOWARI				= 47,
	SOUTENMAZAN				= 48,
	HEARTBREAK				= 49,
	MIND_BREAK				= 50,
	GOLD_HAMMER				= 51,
	GOLD_RUSH				= 52,
	NUSUTTO_GARI			= 53,
	OO_DOROBOU_KAMA			= 54,
	SHINIGAMI_KAMA			= 55,
	JIGOKU_KAMA				= 56,
	POISON_DAGGER			= 57,
	POISON_SWORD			= 58,
	ASASHIN_ATTACK			= 59,
	LIHGTNING_DEATH			= 60,
	SIBIRE_UCHI				= 61,
	AI_MUCHI				= 62,
	LADY_WHIP				= 63,
	QUEEN_WHIP				= 64,
	NAGE_KISS				= 65,
	SEXY_BEAM				= 66,
	RARIHO_ARROW			= 67,
	FAIRY_ARROW				= 68,
	SERIREI_YA				= 69,
	NEEDLE_SHOT				= 70,
	NEEDLE_RUSH				= 71,
	MIRACLE_MOON			= 72,
	ANGEL_EYE				= 73,
	MIWAKU_NO_MANAZASHI		= 74,
	HASSLE_DANCE			= 75,

	// Items used in battle or on the field.
	FUKKATSU_STAFF			= 101,
	KENJA_STONE				= 102,
	KEIRON_BOW				= 103,
	SYUKUHUKU_TUE			= 104,
	CHIKARA_SHIELD			= 105,
	SINCHOU_TSUE			= 106,
	ONORI_RING				= 107,
	KIMERA_WING_FAILURE		= 108,
	KIMERA_WING_FAILURE_DEMO	= 109,
	KAZE_HAT_FAILURE		= 110,
	SINCHOU_TAMASHI_FAILURE	= 111,
	KAENGIRI_EFFECT_2		= 112,

	// Joint actions of monster teams (the team techniques' own actions are data ids 601 up).
	TEAM_GATTAI_SLIME		= 651,
	TEAM_GATTAI_DORAKI		= 652,
	TEAM_IKARI_MAJIN		= 653,
}
