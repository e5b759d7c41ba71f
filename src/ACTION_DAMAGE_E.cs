/// <summary>
/// How an action's damage is worked out (ACTION_DATA.damageType): NORMAL from the actor's attack
/// power against the target's defence, SPELL as a fixed range from the action table.
/// </summary>
public enum ACTION_DAMAGE_E
{
	NONE	= 0,
	NORMAL	= 1,
	SPELL	= 2,
}
