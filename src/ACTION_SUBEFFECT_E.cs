/// <summary>A second effect of an action (ACTION_DATA.subEffectType); NULL is none.</summary>
public enum ACTION_SUBEFFECT_E
{
	NULL	= 0,
}
