/// <summary>
/// The sepia screen effect of the camera rig (a screen effect: it keeps whether it is on).
/// </summary>
public class SepiaTone
{
	public bool enabled;
}
