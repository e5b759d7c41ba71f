/// <summary>
/// The skill lines (weapon lines and the personal ones). NONE is what a spell learnt by level
/// belongs to.
/// </summary>
public enum SKILL_INDEX_ID
{
	SKILL_ID_NONE			= 0,
	SKILL_ID_SWORD			= 1,
	SKILL_ID_SPEAR			= 2,
	SKILL_ID_THROW			= 3,
	SKILL_ID_FIGHT			= 4,
	SKILL_ID_SHORT_SWORD	= 5,
	SKILL_ID_WHIP			= 6,
	SKILL_ID_STICK			= 7,
	SKILL_ID_AXE			= 8,
	SKILL_ID_SICKLE			= 9,
	SKILL_ID_KNOCK			= 10,
	SKILL_ID_BOW			= 11,
	SKILL_ID_BRAVE			= 12,
	SKILL_ID_CHARISMA		= 13,
	SKILL_ID_SEXUAL			= 14,
	SKILL_ID_KIDNESS		= 15,
}
