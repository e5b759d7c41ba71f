/// <summary>
/// The world areas. An area's scene is "world" plus its number in two digits, except the ship and
/// bird areas, whose scenes are wm03 and wm04 (UnityWorldArea.CreateObject).
/// The callers name only these three and give no numbers: SHIP and BIRD take those of their
/// scenes; L's is a choice (its scene world01; its resources are in world02res either way).
/// </summary>
public enum FIELD_AREA
{
	L = 1,
	SHIP = 3,
	BIRD = 4,
}
