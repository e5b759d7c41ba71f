/// <summary>How the field is viewed: from behind the player, through the player's eyes, or from above.</summary>
public enum MAINVIEW
{
	MAINVIEW_NORMAL = 0,
	MAINVIEW_EYE,
	MAINVIEW_TOPO,
}
