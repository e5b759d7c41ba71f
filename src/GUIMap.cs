/// <summary>
/// The map screen's settings for its next opening: what it shows and from where it was opened
/// (the world map item sets both before the map is built).
/// </summary>
public static class GUIMap
{
	public static GUIMapMode gMapMode;
	public static GUIMapEntrance gMapEntrance;
}
