/// <summary>
/// Bits of ACTION_DATA.effect_flags: the kind of action (skill, dance, spell, weapon attack, fire,
/// ice) that the player AI asks about, the special-target mark of single-target enemy actions, and
/// the team-technique rule that leaves confused members out.
/// </summary>
[System.Flags]
public enum ACTION_EFFECT_FLAG : uint
{
	SKILL					= 1u << 1,
	DANCE					= 1u << 2,
	MAGIC					= 1u << 3,
	ATTACK					= 1u << 4,
	FIRE					= 1u << 11,
	SPECIAL_TARGET			= 1u << 14,
	ICE						= 1u << 15,
	NO_CONFUSE_MEMBER_ONLY	= 1u << 16,
}
