/// <summary>
/// A four-float vector of the original console's vector unit, as the sound manager takes the
/// listener's position and direction.
/// </summary>
public struct sceVu0FVECTOR
{
	public float x, y, z, w;

	public static explicit operator sceVu0FVECTOR(UnityEngine.Vector3 v)
	{
		sceVu0FVECTOR r;
		r.x = v.x;
		r.y = v.y;
		r.z = v.z;
		r.w = 1f;
		return r;
	}
}
