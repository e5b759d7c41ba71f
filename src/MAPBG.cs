/// <summary>
/// The kind of map background a field folder belongs to (dq_fieldmap.GetFieldRootDir).
/// </summary>
public enum MAPBG
{
	MAPBG_NONE,
}
