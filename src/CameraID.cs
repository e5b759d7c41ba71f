/// <summary>
/// The scene's cameras.
/// </summary>
public enum CameraID
{
	None = -1,
	MAIN,
	EVENT,
	FIX,
	PARTY,
	MENU,
	BATTLE,
	EFFECT,
	MAX
}
