/// <summary>
/// The five skill lines of a party member, in the order of DQ_PERSON_STATUS_PARAM.skill_param.
/// </summary>
public enum eDQ_SKILL_POINT
{
	SKILL_POINT_SWORD	= 0,
	SKILL_POINT_SPEAR,
	SKILL_POINT_STAFF,
	SKILL_POINT_FIST,
	SKILL_POINT_SPECIAL,
	SKILL_POINT_MAX,
}
