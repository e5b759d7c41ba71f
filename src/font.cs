/// <summary>Font settings of the message windows.</summary>
public static class font
{
	/// <summary>The outline (fuchi) drawn round the characters.</summary>
	public enum FUCHI
	{
		NONE = 0,
		NORMAL,
		SHADOW,
	}

	/// <summary>The size a font draws its characters at.</summary>
	public enum FONT_MODE
	{
		NORMAL = 0,
		SMALL,
		LARGE,
	}
}
