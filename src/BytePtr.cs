using System;
using System.Text;

/// <summary>
/// A pointer into a byte buffer, as the original C code used one: reads take values at the
/// position and move it on. Values are little-endian; strings are UTF-8, ending at the first zero
/// byte of their field.
/// </summary>
public class BytePtr
{
	public byte[] bytes;
	public int pos;

	public BytePtr()
	{
	}

	public BytePtr(byte[] bytes)
	{
		this.bytes = bytes;
	}

	public BytePtr(byte[] bytes, int pos)
	{
		this.bytes = bytes;
		this.pos = pos;
	}

	/// <summary>A pointer to nothing (a new one each time, so it can be cast to FileBytePtr).</summary>
	public static BytePtr Null
	{
		get { return new FileBytePtr(); }
	}

	public bool isNull
	{
		get { return bytes == null; }
	}

	/// <summary>Like a C pointer: true when it points at something.</summary>
	public static explicit operator bool(BytePtr p)
	{
		return p != null && p.bytes != null;
	}

	/// <summary>Like a C pointer: !p is true when it points at nothing.</summary>
	public static bool operator !(BytePtr p)
	{
		return !(bool)p;
	}

	/// <summary>Like a C string: the text from the position to the first zero byte (or the end); the position stays.</summary>
	public override string ToString()
	{
		if (bytes == null) {
			return string.Empty;
		}
		int end = pos;
		while (end < bytes.Length && bytes[end] != 0) {
			end++;
		}
		string s = Encoding.UTF8.GetString(bytes, pos, end - pos);
		return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
	}

	public static BytePtr operator +(BytePtr p, int offset)
	{
		return new BytePtr(p.bytes, p.pos + offset);
	}

	public static BytePtr operator -(BytePtr p, int offset)
	{
		return new BytePtr(p.bytes, p.pos - offset);
	}

	public byte GetByte()
	{
		return bytes[pos++];
	}

	public short GetInt16()
	{
		short v = BitConverter.ToInt16(bytes, pos);
		pos += 2;
		return v;
	}

	public ushort GetUInt16()
	{
		ushort v = BitConverter.ToUInt16(bytes, pos);
		pos += 2;
		return v;
	}

	public int GetInt32()
	{
		int v = BitConverter.ToInt32(bytes, pos);
		pos += 4;
		return v;
	}

	public int PeekInt32()
	{
		return BitConverter.ToInt32(bytes, pos);
	}

	public uint GetUInt32()
	{
		uint v = BitConverter.ToUInt32(bytes, pos);
		pos += 4;
		return v;
	}

	public float GetFloat()
	{
		float v = BitConverter.ToSingle(bytes, pos);
		pos += 4;
		return v;
	}

	public void GetByteArray(byte[] dst)
	{
		Buffer.BlockCopy(bytes, pos, dst, 0, dst.Length);
		pos += dst.Length;
	}

	public void GetUInt16Array(ushort[] dst)
	{
		for (int i = 0; i < dst.Length; i++) {
			dst[i] = GetUInt16();
		}
	}

	public void GetInt32Array(int[] dst)
	{
		for (int i = 0; i < dst.Length; i++) {
			dst[i] = GetInt32();
		}
	}

	public void GetFloatArray(float[] dst)
	{
		for (int i = 0; i < dst.Length; i++) {
			dst[i] = GetFloat();
		}
	}

	/// <summary>A pointer to the next size bytes; this one moves past them.</summary>
	public BytePtr GetBytePtr(int size)
	{
		BytePtr p = new BytePtr(bytes, pos);
		pos += size;
		return p;
	}

	/// <summary>
	/// Reads a fixed-length text field; with stopAtZero false the whole field is read and what
	/// follows its first zero byte is dropped.
	/// </summary>
	public string GetString(int length, bool stopAtZero)
	{
		int end = pos;
		while (end < pos + length && bytes[end] != 0) {
			end++;
		}
		string s = Encoding.UTF8.GetString(bytes, pos, end - pos);
		pos += stopAtZero ? Math.Min(end - pos + 1, length) : length;
		return s;
	}

	/// <summary>Reads size bytes of a text file.</summary>
	public string GetFileString(int size)
	{
		string s = Encoding.UTF8.GetString(bytes, pos, size);
		pos += size;
		return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
	}
}
