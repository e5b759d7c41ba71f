// Plain stand-in for the original engine's library entry points: it keeps the one draw manager and the texture manager; nothing is drawn.

/// <summary>
/// The library's managers.
/// </summary>
public static class mglib
{
	static mgCDrawManager drawManager = new mgCDrawManager();
	static mgCTextureManager textureManager = new mgCTextureManager();

	public static mgCTextureManager mgGetTextureManager()
	{
		return textureManager;
	}

	public static mgCDrawManager mgGetDrawManager()
	{
		return drawManager;
	}
}
