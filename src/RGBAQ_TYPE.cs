/// <summary>
/// A colour as the original hardware took it: red, green, blue and alpha bytes.
/// </summary>
public struct RGBAQ_TYPE
{
	public byte r;
	public byte g;
	public byte b;
	public byte a;
}
