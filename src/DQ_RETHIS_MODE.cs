/// <summary>
/// How the party stands on the flying bird part of a map (the "rethis" map part): not at all (0),
/// at the part's height, or following the part's frames.
/// </summary>
public enum DQ_RETHIS_MODE
{
	NONE = 0,
	ON,
	REF,
}
