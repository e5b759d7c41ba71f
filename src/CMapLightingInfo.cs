// Plain stand-in for a map's lighting of the original engine: it keeps the two background colours; nothing is lit.
/// <summary>
/// A map's light: the background colours (RGBA, 0 to 255) the sky and far background are cleared
/// with.
/// </summary>
public class CMapLightingInfo
{
	public float[] bg_color = new float[4] { 128f, 128f, 128f, 128f };
	public float[] bg_color2 = new float[4] { 128f, 128f, 128f, 128f };

	public void CopyFrom(CMapLightingInfo src)
	{
		System.Array.Copy(src.bg_color, bg_color, 4);
		System.Array.Copy(src.bg_color2, bg_color2, 4);
	}
}
