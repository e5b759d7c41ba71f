/// <summary>What the map screen shows (GUIMap.gMapMode): the whole world.</summary>
public enum GUIMapMode
{
	World = 0,
}
