/// <summary>How the map screen was opened (GUIMap.gMapEntrance): from the world map item.</summary>
public enum GUIMapEntrance
{
	Item = 0,
}
