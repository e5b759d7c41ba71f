using UnityEngine;

/// <summary>
/// Conversions between the interface's coordinates and the touch screen's: the interface is laid
/// out on the fixed screen with its origin at the centre; touches come in real-screen pixels from
/// the bottom-left corner.
/// </summary>
public static class TouchInputEventBase
{
	/// <summary>Real-screen pixels per fixed-screen pixel, on each axis.</summary>
	public static Vector2 ConvertRatio_FixedToRealScreen
	{
		get { return new Vector2((float)ConstDef.GetScreenWidth() / ConstDef.GetFixedScreenWidth(), (float)ConstDef.GetScreenHeight() / ConstDef.GetFixedScreenHeight()); }
	}

	/// <summary>Real-screen pixels per interface pixel (the interface is laid out on the fixed screen).</summary>
	public static Vector2 ConvertRatio_GUIBaseToRealScreen
	{
		get { return ConvertRatio_FixedToRealScreen; }
	}

	/// <summary>Moves a rectangle from the centre origin to the bottom-left origin.</summary>
	public static void ConvertAxisGUIToUnity(ref Rect dst, Rect src)
	{
		dst = new Rect(src.x + ConstDef.GetFixedScreenWidth() * 0.5f, src.y + ConstDef.GetFixedScreenHeight() * 0.5f, src.width, src.height);
	}

	/// <summary>Scales a fixed-screen rectangle to real-screen pixels.</summary>
	public static void ConvertBaseToRealRect(ref Rect dst, Rect src)
	{
		Vector2 r = ConvertRatio_FixedToRealScreen;
		dst = new Rect(src.x * r.x, src.y * r.y, src.width * r.x, src.height * r.y);
	}

	/// <summary>
	/// Shifts an interface rectangle by the black belt, so that it matches the used part of the
	/// screen (or back with toVirtual false).
	/// </summary>
	public static void AdjustPos(ref Rect rect, bool toVirtual)
	{
		float belt = App.cameraManager == null ? 0.0f : App.cameraManager.GetBlackBeltHeight();
		rect.y += toVirtual ? belt : -belt;
	}
}
