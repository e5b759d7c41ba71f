/// <summary>
/// The application's shared services, set up by main at start.
/// </summary>
public static class App
{
	public static AppCameraManager cameraManager;
	public static AssetManager assetManager;
	public static UnityMain unityMain;
	/// <summary>The captured screen shown behind full-screen menus (made by mloop.Init).</summary>
	public static CapturedBgNGUI captureNGUI;
	/// <summary>The main event state (whether message windows are forced shut).</summary>
	public static AppMainEvent mainEvent = new AppMainEvent();
	/// <summary>The root of the interface of the scene that runs (the field's FieldNGUI while the field runs).</summary>
	public static UnityEngine.MonoBehaviour GUIRoot;
}
