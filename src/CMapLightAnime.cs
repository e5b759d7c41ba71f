/// <summary>
/// The battle's map light: how bright the battlefield is (1 outdoors by day). Night dims it, and
/// dungeons and towers (where the map's own light is off) keep it at 1.
/// </summary>
public class CMapLightAnime
{
	/// <summary>Daytime runs from 6 to 18 o'clock.</summary>
	const float DAY_BEGIN = 6f;
	const float DAY_END = 18f;
	const float NIGHT_RATE = 0.6f;

	float lightRate = 1f;
	float targetRate = 1f;

	public void Initialize()
	{
		lightRate = 1f;
		targetRate = 1f;
	}

	/// <summary>Sets the light for the scene's time of day (hours); a map without its own light stays at full light.</summary>
	public void SetEnv(float time, bool map_enable)
	{
		if (!map_enable) {
			targetRate = 1f;
		} else {
			targetRate = (DAY_BEGIN <= time && time < DAY_END) ? 1f : NIGHT_RATE;
		}
		lightRate = targetRate;
	}

	/// <summary>Moves the light a step toward its target.</summary>
	public void Step()
	{
		if (lightRate < targetRate) {
			lightRate = UnityEngine.Mathf.Min(lightRate + 0.05f, targetRate);
		} else if (lightRate > targetRate) {
			lightRate = UnityEngine.Mathf.Max(lightRate - 0.05f, targetRate);
		}
	}

	public float GetLightRate()
	{
		return lightRate;
	}
}
