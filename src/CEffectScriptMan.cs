// Plain stand-in for the original engine's effect script manager (the party's footstep effects): it keeps its build level, read buffer and time; nothing is drawn.
/// <summary>
/// Runs effect scripts (the footstep dust of the party). The build level says how many effects it
/// may build at once; the battle raises it.
/// </summary>
public class CEffectScriptMan
{
	public enum BUILD_LEVEL
	{
		BUILD_LEVEL_DEFAULT,
		BUILD_LEVEL1,
		BUILD_LEVEL2,
		BUILD_LEVEL3,
		BUILD_LEVEL4,
		BUILD_LEVEL5,
	}

	BUILD_LEVEL buildLevel = BUILD_LEVEL.BUILD_LEVEL_DEFAULT;
	BytePtr readBuffer;
	float frame;

	public void ChengeBuildLevel(BUILD_LEVEL level)
	{
		buildLevel = level;
	}

	public BUILD_LEVEL GetBuildLevel()
	{
		return buildLevel;
	}

	/// <summary>The memory effect files are read into.</summary>
	public void SetReadBuffer(BytePtr buffer)
	{
		readBuffer = buffer;
	}

	public void Step(float rate)
	{
		frame += rate;
	}

	public void Draw()
	{
	}
}
