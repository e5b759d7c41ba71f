/// <summary>
/// Where a map built from a Unity scene is: bundles loading, loaded, scene being instantiated, done.
/// </summary>
public enum UnityMapLoadState
{
	None,
	Loading,
	Loaded,
	StartInstance,
	Done,
}
