/// <summary>
/// Where a key's cursor is: its place on the key's grid (pos) and the grid (grid_wh, last column
/// and row). The touch screens write the place a key is to act on here before they send OK.
/// </summary>
public class MKEY_CTRL_ENV
{
	public MKEY_POS pos;
	public MKEY_GRID grid_wh;

	public void Reset()
	{
		pos.x = 0;
		pos.y = 0;
	}

	/// <summary>The column on the visible grid.</summary>
	public int GetOfsX()
	{
		return pos.x;
	}

	/// <summary>The row on the visible grid.</summary>
	public int GetOfsY()
	{
		return pos.y;
	}

	public int GetCrdY()
	{
		return pos.y;
	}
}
