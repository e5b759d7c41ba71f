/// <summary>The kind of place a map is (dq_mapinfo.GetMapSelType).</summary>
public enum DQ_MT
{
	FIELD,
	TOWN,
	CASTLE,
	SINDEN,
	SUB,
	TOWER,
	DUNGEON,
}
