/// <summary>
/// The status effects' tuning value the effect test scene sets: how many frames a sleep particle
/// lives.
/// </summary>
public static class TestStrangeStatusStatic
{
	public static int DebutEnableTimer = 100;
}
