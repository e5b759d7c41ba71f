// Plain stand-in for the game's global immediate-mode draw list: it keeps the primitives queued for the frame and counts what it was asked to draw; nothing is drawn.
using System.Collections.Generic;

/// <summary>
/// The draw list shared by the whole game: primitives are queued during the frame (AddPrim) and
/// drawn in one go (Draw); Clear empties it for the next frame.
/// </summary>
public static class gl
{
	static List<mgCDrawPrim> prims = new List<mgCDrawPrim>();
	static int drawnCount;

	public static void Clear()
	{
		prims.Clear();
	}

	public static void AddPrim(mgCDrawPrim prim)
	{
		prims.Add(prim);
	}

	/// <summary>Draws the queued primitives (here: counts them).</summary>
	public static void Draw()
	{
		drawnCount = prims.Count;
	}

	public static int GetPrimCount()
	{
		return prims.Count;
	}

	public static int GetDrawnCount()
	{
		return drawnCount;
	}
}
