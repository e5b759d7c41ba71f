// Plain stand-in for the battle's action sprites (the pictures shown for special actions): it keeps which are loaded; nothing is drawn.
/// <summary>
/// The pictures special actions show: loaded by a play sequence, released at the battle's end.
/// </summary>
public static class btl_actspt
{
	static int s_loaded;

	public static void Load(string name)
	{
		mglib.mgGetTextureManager().GetTexture(name, 395);
		s_loaded++;
	}

	public static void Release()
	{
		mglib.mgGetTextureManager().DeleteBlock(395);
		s_loaded = 0;
	}
}
