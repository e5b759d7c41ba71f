using UnityEngine;

/// <summary>
/// Screen fitting: the part of the fixed screen that is used, and the viewports that leave black
/// belts where the real screen's shape differs from the fixed one.
/// </summary>
public static class Utility
{
	/// <summary>The used rectangle of the fixed screen, in fixed-screen pixels.</summary>
	public static Rect useScreenRect
	{
		get
		{
			float fixedW = ConstDef.GetFixedScreenWidth(), fixedH = ConstDef.GetFixedScreenHeight();
			float realAspect = (float)ConstDef.GetScreenWidth() / ConstDef.GetScreenHeight();
			float fixedAspect = fixedW / fixedH;
			if (realAspect > fixedAspect) {
				// A wider screen keeps the height and loses width to side belts.
				float w = fixedH * realAspect;
				return new Rect(0f, 0f, Mathf.Min(w, fixedW), fixedH);
			}
			float h = fixedW / realAspect;
			return new Rect(0f, 0f, fixedW, Mathf.Min(h, fixedH));
		}
	}

	/// <summary>The real screen's aspect over the fixed one (1 when they match).</summary>
	public static float aspectAdjust
	{
		get
		{
			float realAspect = (float)ConstDef.GetScreenWidth() / ConstDef.GetScreenHeight();
			return realAspect / ((float)ConstDef.GetFixedScreenWidth() / ConstDef.GetFixedScreenHeight());
		}
	}

	/// <summary>The viewport of the used rectangle, centred between the belts.</summary>
	public static Rect viewportUIForBlackBelt
	{
		get
		{
			Rect r = useScreenRect;
			float w = r.width / ConstDef.GetFixedScreenWidth();
			float h = r.height / ConstDef.GetFixedScreenHeight();
			return new Rect((1f - w) / 2f, (1f - h) / 2f, w, h);
		}
	}

	public static void SetViewportForBlackBelt(Camera c)
	{
		c.rect = viewportUIForBlackBelt;
	}

	public static void SetViewportUIForBlackBelt(Camera c)
	{
		c.rect = viewportUIForBlackBelt;
	}

	/// <summary>
	/// Render queue offsets: a kind of object is drawn that many places after the others of its
	/// shader's queue.
	/// </summary>
	public static class ForRenderQueue
	{
		public enum RenderQueueOffset
		{
			None,
			Effect,
		}

		static readonly int[] offsets = { 0, 1 };

		public static int RenderQueueOffsetOf(RenderQueueOffset offset)
		{
			return offsets[(int)offset];
		}
	}

	/// <summary>The first transform named name in root's hierarchy (root itself included); null when none.</summary>
	public static Transform FindTransform(Transform root, string name)
	{
		if (root == null) {
			return null;
		}
		if (root.name == name) {
			return root;
		}
		for (int i = 0; i < root.childCount; i++) {
			Transform t = FindTransform(root.GetChild(i), name);
			if (t != null) {
				return t;
			}
		}
		return null;
	}

	/// <summary>Seeds the game's random numbers (C's rand and the engine's).</summary>
	public static void SetRandomSeed(int seed)
	{
		Conversion.srand(seed);
		Random.seed = seed;
	}

	/// <summary>
	/// The touch interface's position of a world point seen by camera: fixed-screen pixels from
	/// the screen's centre (the touch interface is laid out at the fixed size, whatever the real
	/// screen's resolution), the camera distance as z.
	/// </summary>
	public static Vector3 WorldToTouchGUIForDownResolution(Camera camera, Vector3 pos)
	{
		Vector3 sp = camera.WorldToScreenPoint(pos);
		float x = (sp.x / Screen.width - 0.5f) * ConstDef.GetFixedScreenWidth();
		float y = (sp.y / Screen.height - 0.5f) * ConstDef.GetFixedScreenHeight();
		return new Vector3(x, y, sp.z);
	}
}
