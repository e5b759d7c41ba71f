using System;
using UnityEngine;

/// <summary>
/// Conversions between the original game's coordinates (units of 1/20 metre, right-handed) and
/// Unity's (metres, left-handed), and C-style helpers.
/// </summary>
public static class Conversion
{
	const float DQ8_TO_UNITY = 0.05f;

	public static Vector3 DQ8ToUnityPos(Vector3 v)
	{
		return new Vector3(v.x * DQ8_TO_UNITY, v.y * DQ8_TO_UNITY, -v.z * DQ8_TO_UNITY);
	}

	public static Vector3 DQ8ToUnityDir(Vector3 v)
	{
		return new Vector3(v.x, v.y, -v.z);
	}

	/// <summary>
	/// Euler angles in radians to Unity's in degrees: flipping z turns the rotations about x and y
	/// the other way.
	/// </summary>
	public static Vector3 DQ8ToUnityRot(Vector3 rad)
	{
		return new Vector3(-rad.x, -rad.y, rad.z) * Mathf.Rad2Deg;
	}

	public static void ZeroClear(uint[] array)
	{
		Array.Clear(array, 0, array.Length);
	}

	public static void ZeroClear(short[] array)
	{
		Array.Clear(array, 0, array.Length);
	}

	public static void ZeroClear(int[] array)
	{
		Array.Clear(array, 0, array.Length);
	}

	/// <summary>A zeroed text buffer is an empty string.</summary>
	public static void ZeroClear(string[] array)
	{
		for (int i = 0; i < array.Length; i++) {
			array[i] = string.Empty;
		}
	}

	/// <summary>C's strcmp: below, at or above 0 as a sorts before, equal to or after b (null is empty).</summary>
	public static int strcmp(string a, string b)
	{
		return Math.Sign(string.CompareOrdinal(a ?? string.Empty, b ?? string.Empty));
	}

	/// <summary>C's strncmp: strcmp over at most the first n characters of each.</summary>
	public static int strncmp(string a, string b, int n)
	{
		a = a ?? string.Empty;
		b = b ?? string.Empty;
		return Math.Sign(string.CompareOrdinal(a.Length > n ? a.Substring(0, n) : a, b.Length > n ? b.Substring(0, n) : b));
	}

	/// <summary>strncmp with the letters' case ignored.</summary>
	public static int strncmpi(string a, string b, int n)
	{
		a = a ?? string.Empty;
		b = b ?? string.Empty;
		return Math.Sign(string.Compare(a.Length > n ? a.Substring(0, n) : a, b.Length > n ? b.Substring(0, n) : b, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>C's atoi on str from pos: spaces, a sign, then the digits; 0 when there are none.</summary>
	public static int atoi(string str, int pos)
	{
		int i = pos;
		while (i < str.Length && char.IsWhiteSpace(str[i])) {
			i++;
		}
		int sign = 1;
		if (i < str.Length && (str[i] == '-' || str[i] == '+')) {
			sign = (str[i] == '-') ? -1 : 1;
			i++;
		}
		int value = 0;
		while (i < str.Length && '0' <= str[i] && str[i] <= '9') {
			value = value * 10 + (str[i] - '0');
			i++;
		}
		return sign * value;
	}

	static System.Random s_rand = new System.Random();

	/// <summary>C's rand: a random number from 0 to 32767.</summary>
	public static int rand()
	{
		return s_rand.Next(32768);
	}

	/// <summary>Reseeds rand (a fixed seed gives the same numbers every run).</summary>
	public static void srand(int seed)
	{
		s_rand = new System.Random(seed);
	}

	/// <summary>Unity's position (metres, left-handed) in the original game's units.</summary>
	public static Vector3 ToDQ8Pos(Vector3 v)
	{
		return new Vector3(v.x / DQ8_TO_UNITY, v.y / DQ8_TO_UNITY, -v.z / DQ8_TO_UNITY);
	}

	public static float sin(float rad)
	{
		return (float)Math.Sin(rad);
	}

	public static float cos(float rad)
	{
		return (float)Math.Cos(rad);
	}

	public static float sinf(float rad)
	{
		return (float)Math.Sin(rad);
	}

	public static float atan2f(float y, float x)
	{
		return (float)Math.Atan2(y, x);
	}

	/// <summary>C's memcpy: size bytes from src's position to dst's position.</summary>
	public static void memcpy(BytePtr dst, BytePtr src, int size)
	{
		Buffer.BlockCopy(src.bytes, src.pos, dst.bytes, dst.pos, size);
	}

	/// <summary>
	/// C's memcpy of a whole record: every field of src into dst; arrays are copied, not shared, and
	/// records inside arrays are copied the same way.
	/// </summary>
	public static void memcpy<T>(T dst, T src) where T : class
	{
		CopyFields(dst, src, typeof(T));
	}

	static void CopyFields(object dst, object src, Type type)
	{
		foreach (System.Reflection.FieldInfo f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) {
			f.SetValue(dst, CopyValue(f.GetValue(src)));
		}
	}

	static object CopyValue(object v)
	{
		Array a = v as Array;
		if (a == null) {
			return v;
		}
		Array copy = (Array)a.Clone();
		Type elem = a.GetType().GetElementType();
		if (!elem.IsValueType && elem != typeof(string)) {
			for (int i = 0; i < a.Length; i++) {
				object e = a.GetValue(i);
				if (e != null) {
					object ce = Activator.CreateInstance(e.GetType());
					CopyFields(ce, e, e.GetType());
					copy.SetValue(ce, i);
				}
			}
		}
		return copy;
	}

	/// <summary>C's memset: every element of the array set to the value.</summary>
	public static void memset<T>(T[] array, T value)
	{
		for (int i = 0; i < array.Length; i++) {
			array[i] = value;
		}
	}

	/// <summary>C's strncpy: at most count characters of src.</summary>
	public static void strncpy(out string dst, string src, int count)
	{
		dst = src.Length > count ? src.Substring(0, count) : src;
	}
}
