/// <summary>
/// The game's file system; it must start before the path helpers are used.
/// </summary>
public static class mgfs
{
	static bool _initialized;

	public static void InitFileSystem()
	{
		if (_initialized) {
			return;
		}
		_initialized = true;
		Debug.Log("mgfs.InitFileSystem: " + PathManager.GetDataStandAlonePath());
	}
}
