using UnityEngine;

/// <summary>
/// An event's general sprite (one of four): whether it is drawn, how (on the screen or as a
/// primitive), its texture, centre position, size, UV rectangle and colour, as event scripts set
/// them.
/// </summary>
public class CEventSprite2
{
	public enum SPRITETYPE
	{
		SCREEN = 0,
		PRIM,
	}

	public bool drawFlag;
	public SPRITETYPE spriteType = SPRITETYPE.SCREEN;
	public string textureName = string.Empty;
	public int textureIndex;
	public Vector3 position;
	public int putW, putH;
	public int uvX, uvY, uvW, uvH;
	public Vector4 color = new Vector4(1f, 1f, 1f, 1f);

	/// <summary>Back to a hidden screen sprite with no texture, white.</summary>
	public void Initialize()
	{
		drawFlag = false;
		spriteType = SPRITETYPE.SCREEN;
		textureName = string.Empty;
		textureIndex = 0;
		position = Vector3.zero;
		putW = putH = 0;
		uvX = uvY = uvW = uvH = 0;
		color = new Vector4(1f, 1f, 1f, 1f);
	}

	public void SetDrawFlag(bool flag)
	{
		drawFlag = flag;
	}

	public void SetSpriteType(SPRITETYPE type)
	{
		spriteType = type;
	}

	public void SetTexture(string fname, int index)
	{
		textureName = fname;
		textureIndex = index;
	}

	public void SetPosition(Vector3 pos)
	{
		position = pos;
	}

	public void SetPutSize(int w, int h)
	{
		putW = w;
		putH = h;
	}

	public void SetUvSize(int x, int y, int w, int h)
	{
		uvX = x;
		uvY = y;
		uvW = w;
		uvH = h;
	}

	public void SetColor(Vector4 col)
	{
		color = col;
	}
}
