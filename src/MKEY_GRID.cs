/// <summary>A key's grid: the last column (s0) and the last row (s1).</summary>
public struct MKEY_GRID
{
	public short s0;
	public short s1;
}
