// Plain stand-in for the game's global immediate-mode draw list: it keeps the primitives queued for the frame and draws them through the engine's GL (which draws nothing).
using System.Collections.Generic;
using UnityEngine;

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

	/// <summary>Draws the queued primitives (mode 6: quads), each with its material, and counts them.</summary>
	public static void Draw()
	{
		foreach (mgCDrawPrim prim in prims) {
			prim.material.SetPass(0);
			GL.Begin(GL.QUADS);
			for (int i = 0; i < prim.vertices.Count; i++) {
				GL.TexCoord(prim.uvs[i]);
				GL.Vertex(prim.vertices[i]);
			}
			GL.End();
		}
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
