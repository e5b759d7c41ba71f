/// <summary>
/// The icon font: the atlas of the button and mark icons that message labels show beside their
/// text. It is loaded with the resident interface and released with it.
/// </summary>
public static class IconFontManager
{
	const string ATLAS_PATH = "NGUI/IconFont_Atlas";

	public static void Load()
	{
		NGUIResource.Instance.Load(ATLAS_PATH);
	}

	public static bool IsLoadEnd()
	{
		return NGUIResource.Instance.IsLoaded(ATLAS_PATH);
	}

	public static void Unload()
	{
		NGUIResource.Instance.Unload(ATLAS_PATH);
	}
}
