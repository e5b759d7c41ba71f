/// <summary>
/// How a field camera keeps its height over the look point: a height that grows with the
/// horizontal distance (height_rate per unit), plus an offset.
/// </summary>
public class CameraParam
{
	public float height_rate = 0.5f;
	public float height_offset;

	/// <summary>The camera's height over the look point at a horizontal distance, before the offset.</summary>
	public float CalcDistHeight(float dist)
	{
		return dist * height_rate;
	}
}
