using UnityEngine;

/// <summary>
/// The original engine's vector and matrix arithmetic, in the game's coordinates (angles in
/// radians, rotations about Y turn +Z toward +X).
/// </summary>
public static class mg_calc
{
	static System.Random s_rnd = new System.Random();

	/// <summary>A random number from 0 up to (not including) 1.</summary>
	public static float mgRnd()
	{
		return (float)s_rnd.NextDouble();
	}

	/// <summary>The angle brought into -pi..pi (3.5 pi gives -0.5 pi).</summary>
	public static float mgAngleLimit(float angle)
	{
		while (angle > Mathf.PI) {
			angle -= 2f * Mathf.PI;
		}
		while (angle <= -Mathf.PI) {
			angle += 2f * Mathf.PI;
		}
		return angle;
	}

	public static void mgZeroVector(out Vector3 v)
	{
		v = Vector3.zero;
	}

	public static void mgSET_VECTOR4(out Vector4 v, float x, float y, float z, float w)
	{
		v = new Vector4(x, y, z, w);
	}

	public static void mgVu0ScaleVector(out Vector4 dst, Vector4 src, float scale)
	{
		dst = src * scale;
	}

	public static void mgVu0ScaleVector(out Vector3 dst, Vector3 src, float scale)
	{
		dst = src * scale;
	}

	public static void mgVu0AddVector(out Vector3 dst, Vector3 a, Vector3 b)
	{
		dst = a + b;
	}

	public static float mgDistVector(Vector3 a, Vector3 b)
	{
		return (a - b).magnitude;
	}

	/// <summary>
	/// The distance from point p to the line through a and b, and the nearest point of the line
	/// (a when a and b meet).
	/// </summary>
	public static float mgDistLinePoint(Vector3 p, Vector3 a, Vector3 b, out Vector3 nearest)
	{
		Vector3 ab = b - a;
		float len2 = ab.sqrMagnitude;
		float t = len2 > 0f ? Vector3.Dot(p - a, ab) / len2 : 0f;
		nearest = a + ab * t;
		return (p - nearest).magnitude;
	}

	public static void mgUnitMatrix(out Matrix4x4 m)
	{
		m = Matrix4x4.identity;
	}

	/// <summary>The rotation by angle about Y: it turns (0, 0, 1) into (sin, 0, cos).</summary>
	public static void mgRotMatrixY(out Matrix4x4 m, float angle)
	{
		float s = Mathf.Sin(angle), c = Mathf.Cos(angle);
		m = Matrix4x4.identity;
		m.m00 = c;
		m.m02 = s;
		m.m20 = -s;
		m.m22 = c;
	}

	/// <summary>The point v (w = 1) transformed by m.</summary>
	public static void mgApplyMatrixW1(out Vector3 dst, Matrix4x4 m, Vector3 v)
	{
		dst = m.MultiplyPoint3x4(v);
	}
}
