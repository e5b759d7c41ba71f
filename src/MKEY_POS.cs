/// <summary>A cursor place on a key's grid.</summary>
public struct MKEY_POS
{
	public short x;
	public short y;
}
