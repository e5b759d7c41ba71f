/// <summary>
/// What the maps' object animations are stepped with: the point the camera looks at.
/// </summary>
public class CObjAnimeEnv
{
	public UnityEngine.Vector3 look_pos;

	public void Init()
	{
		look_pos = UnityEngine.Vector3.zero;
	}
}
