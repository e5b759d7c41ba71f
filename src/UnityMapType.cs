/// <summary>
/// The kind of a map built from a Unity scene.
/// </summary>
public enum UnityMapType
{
	World,		// a world area (UnityWorldArea)
	Map,		// a field map (UnityMap.LoadMap)
	BlockMap,	// a block of a block map (UnityMap.LoadBlockMap)
}
