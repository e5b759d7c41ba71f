/// <summary>
/// Base of the classes ported from C++: like a C++ pointer, a reference converts to bool (true when
/// it is set).
/// </summary>
[System.Serializable]
public class CppClass
{
	public static explicit operator bool(CppClass obj)
	{
		return obj != null;
	}

	/// <summary>Like a C++ pointer: !p is true when it is not set.</summary>
	public static bool operator !(CppClass obj)
	{
		return obj == null;
	}

	/// <summary>Like a C++ pointer in a condition: true when it is set.</summary>
	public static bool operator true(CppClass obj)
	{
		return obj != null;
	}

	public static bool operator false(CppClass obj)
	{
		return obj == null;
	}
}
