/// <summary>How many targets an action takes (ACTION_DATA.range).</summary>
public enum TARGET_RANGE
{
	NONE			= 0,
	ONE				= 1,
	GROUP			= 2,
	GROUP_OMIT_SELF	= 3,
	ALL				= 4,
	ALL_OMIT_SELF	= 5,
	ONE_RANDOM		= 6,
	TWO				= 7,
	TWO_RANDOM		= 8,
}
