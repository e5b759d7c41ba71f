/// <summary>
/// One value or token of a player-AI formula: an integer, a float, or an operator, function or
/// sentence token carrying its id. Arithmetic stays integer while both sides are integers and
/// turns float otherwise; a division by integer zero gives an ERROR value.
/// </summary>
public class VARIANT_DATA
{
	/// <summary>Numbered as AI_DATA_TYPE, with ERROR after them.</summary>
	public enum TYPE
	{
		INT			= 0,
		FLOAT		= 1,
		OPERATOR	= 2,
		FUNCTION	= 3,
		SENTENCE	= 4,
		ERROR		= 5,
	}

	private TYPE	m_type;
	private int		m_int;
	private float	m_float;

	public VARIANT_DATA()
	{
		ZeroClear();
	}

	public VARIANT_DATA(int val)
	{
		as_int = val;
	}

	public VARIANT_DATA(float val)
	{
		as_float = val;
	}

	/// <summary>A token of the given type; val is its id (or its integer value).</summary>
	public VARIANT_DATA(int val, TYPE type)
	{
		m_type = type;
		m_int = val;
		m_float = (float)val;
	}

	/// <summary>Reads the value as an integer; setting it makes this an INT.</summary>
	public int as_int
	{
		get { return (m_type == TYPE.FLOAT) ? (int)m_float : m_int; }
		set { m_type = TYPE.INT; m_int = value; m_float = (float)value; }
	}

	/// <summary>Reads the value as a float; setting it makes this a FLOAT.</summary>
	public float as_float
	{
		get { return (m_type == TYPE.FLOAT) ? m_float : (float)m_int; }
		set { m_type = TYPE.FLOAT; m_float = value; m_int = (int)value; }
	}

	public new TYPE GetType()
	{
		return m_type;
	}

	/// <summary>The id of an operator, function or sentence token.</summary>
	public int GetID()
	{
		return m_int;
	}

	public int GetInt()
	{
		return as_int;
	}

	public float GetFloat()
	{
		return as_float;
	}

	public void ZeroClear()
	{
		m_type = TYPE.INT;
		m_int = 0;
		m_float = 0f;
	}

	public void Copy(VARIANT_DATA src)
	{
		m_type = src.m_type;
		m_int = src.m_int;
		m_float = src.m_float;
	}

	public bool isValue()
	{
		return m_type == TYPE.INT || m_type == TYPE.FLOAT;
	}

	public bool isError()
	{
		return m_type == TYPE.ERROR;
	}

	public override string ToString()
	{
		return (m_type == TYPE.FLOAT) ? m_float.ToString() : m_int.ToString();
	}

	public static implicit operator VARIANT_DATA(int val)
	{
		return new VARIANT_DATA(val);
	}

	public static implicit operator VARIANT_DATA(float val)
	{
		return new VARIANT_DATA(val);
	}

	public static explicit operator float(VARIANT_DATA v)
	{
		return v.as_float;
	}

	static bool BothInt(VARIANT_DATA a, VARIANT_DATA b)
	{
		return a.m_type != TYPE.FLOAT && b.m_type != TYPE.FLOAT;
	}

	static VARIANT_DATA Error()
	{
		return new VARIANT_DATA(0, TYPE.ERROR);
	}

	public static VARIANT_DATA operator +(VARIANT_DATA a, VARIANT_DATA b)
	{
		if (!a.isValue() || !b.isValue()) return Error();
		if (BothInt(a, b)) return new VARIANT_DATA(a.m_int + b.m_int);
		return new VARIANT_DATA(a.as_float + b.as_float);
	}

	public static VARIANT_DATA operator -(VARIANT_DATA a, VARIANT_DATA b)
	{
		if (!a.isValue() || !b.isValue()) return Error();
		if (BothInt(a, b)) return new VARIANT_DATA(a.m_int - b.m_int);
		return new VARIANT_DATA(a.as_float - b.as_float);
	}

	public static VARIANT_DATA operator *(VARIANT_DATA a, VARIANT_DATA b)
	{
		if (!a.isValue() || !b.isValue()) return Error();
		if (BothInt(a, b)) return new VARIANT_DATA(a.m_int * b.m_int);
		return new VARIANT_DATA(a.as_float * b.as_float);
	}

	public static VARIANT_DATA operator /(VARIANT_DATA a, VARIANT_DATA b)
	{
		if (!a.isValue() || !b.isValue()) return Error();
		if (BothInt(a, b)) {
			if (b.m_int == 0) return Error();
			return new VARIANT_DATA(a.m_int / b.m_int);
		}
		return new VARIANT_DATA(a.as_float / b.as_float);
	}

	static int Compare(VARIANT_DATA a, VARIANT_DATA b)
	{
		if (BothInt(a, b)) return a.m_int.CompareTo(b.m_int);
		return a.as_float.CompareTo(b.as_float);
	}

	public static bool operator ==(VARIANT_DATA a, VARIANT_DATA b)
	{
		return Compare(a, b) == 0;
	}

	public static bool operator !=(VARIANT_DATA a, VARIANT_DATA b)
	{
		return Compare(a, b) != 0;
	}

	public static bool operator <(VARIANT_DATA a, VARIANT_DATA b)
	{
		return Compare(a, b) < 0;
	}

	public static bool operator <=(VARIANT_DATA a, VARIANT_DATA b)
	{
		return Compare(a, b) <= 0;
	}

	public static bool operator >(VARIANT_DATA a, VARIANT_DATA b)
	{
		return Compare(a, b) > 0;
	}

	public static bool operator >=(VARIANT_DATA a, VARIANT_DATA b)
	{
		return Compare(a, b) >= 0;
	}
}
