// Plain stand-in for the field's ride objects (the great cat the party rides): it keeps whether the party rides; nothing is drawn or moved.
/// <summary>Whether the party rides on the field.</summary>
public static class ride_obj
{
	static bool s_ride_mode;

	public static void SetRideMode(bool ride)
	{
		s_ride_mode = ride;
	}

	public static bool IsRideMode()
	{
		return s_ride_mode;
	}
}
