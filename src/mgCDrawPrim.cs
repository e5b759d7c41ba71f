// Plain stand-in for the original engine's draw primitive (an immediate-mode polygon list): it keeps the material, mode, colour, texture coordinates and vertices it is given; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A primitive built between Begin and End: a material, a drawing mode (6: quads), a colour and
/// vertices with texture coordinates. gl.AddPrim queues it.
/// </summary>
public class mgCDrawPrim
{
	public Material material;
	public int mode;
	public Color32 color;
	public List<Vector2> uvs = new List<Vector2>();
	public List<Vector3> vertices = new List<Vector3>();
	public bool closed;

	Vector2 uv;

	public void Material(Material mtl)
	{
		material = mtl;
	}

	/// <summary>Starts a new primitive of that mode (the old vertices are dropped).</summary>
	public void Begin(int prim_mode)
	{
		mode = prim_mode;
		uvs.Clear();
		vertices.Clear();
		closed = false;
	}

	public void Color(int r, int g, int b, int a)
	{
		color = new Color32((byte)r, (byte)g, (byte)b, (byte)a);
	}

	/// <summary>The texture coordinate of the next vertex.</summary>
	public void TextureCrd(Vector2 coord)
	{
		uv = coord;
	}

	public void Vertex4(Vector3 v)
	{
		uvs.Add(uv);
		vertices.Add(v);
	}

	public void End()
	{
		closed = true;
	}
}
