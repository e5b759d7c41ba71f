/// <summary>Whether the actor's tension multiplies an action's effect (ACTION_DATA.tameEffecive).</summary>
public enum ACTION_TAME
{
	NONE		= 0,
	EFFECTIVE	= 1,
}
