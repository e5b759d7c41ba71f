/// <summary>
/// Sound ports: each holds the banks loaded for one purpose and its own volume.
/// </summary>
public enum SND_PORT
{
	SYSTEM,
	FG,
	ENEMY,
	SP,
	MAX
}
