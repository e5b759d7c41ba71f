/// <summary>Which colliders a hit check tests, as bits: the map's.</summary>
[System.Flags]
public enum UNITY_COL_FLAG
{
	None = 0,
	Map = 1 << 0,
}
