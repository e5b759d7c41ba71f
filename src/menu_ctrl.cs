/// <summary>The old menu's key control: which way a cursor ran over its grid, and which way a selection moved.</summary>
public static class menu_ctrl
{
	/// <summary>Where the cursor ran past its grid (bits: the sides, YOKO either side across).</summary>
	[System.Flags]
	public enum eMKEY_OVER_STATUS
	{
		MKEY_OVER_NONE	= 0,
		MKEY_OVER_LEFT	= 1,
		MKEY_OVER_RIGHT	= 2,
		MKEY_OVER_UP	= 4,
		MKEY_OVER_DOWN	= 8,
		MKEY_OVER_YOKO	= MKEY_OVER_LEFT | MKEY_OVER_RIGHT,
	}

	/// <summary>Across (X) or down (Y).</summary>
	public enum eMKEY_SELDIF_MODE
	{
		MKEY_SELDIF_X,
		MKEY_SELDIF_Y,
	}
}
