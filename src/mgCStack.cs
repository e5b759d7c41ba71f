/// <summary>
/// A stack allocator as the original engine had one: it hands out blocks of 16-byte units from a
/// buffer of a set size and is reset as a whole. Each block is its own array here.
/// </summary>
public class mgCStack
{
	const int UNIT = 16;

	BytePtr buffer;
	int size;
	int top;
	int modeTop;

	/// <summary>Gives the stack a buffer of bufSize units (the callers count in 16-byte units).</summary>
	public void SetBuffer(BytePtr buff, int bufSize)
	{
		buffer = buff;
		size = bufSize * UNIT;
		top = 0;
	}

	public void SetBuffer(object buff, int bufSize)
	{
		SetBuffer(buff as BytePtr, bufSize);
	}

	public void Clear()
	{
		top = 0;
	}

	/// <summary>A block of num units, or a null pointer when the stack has no room for it.</summary>
	public BytePtr Alloc(int num)
	{
		int bytes = num * UNIT;
		if (top + bytes > size) {
			Debug.LogWarning("mgCStack.Alloc: no room for " + bytes + " bytes (" + GetRemain() + " left)");
			return BytePtr.Null;
		}
		top += bytes;
		return new FileBytePtr(new byte[bytes]);
	}

	public void Align64()
	{
		top = (top + 63) & ~63;
	}

	/// <summary>The current top of the stack (where the next block starts).</summary>
	public BytePtr GetAddress()
	{
		return new FileBytePtr(new BytePtr(buffer == null ? null : buffer.bytes, top));
	}

	public BytePtr GetTopAddress()
	{
		return new FileBytePtr(new BytePtr(buffer == null ? null : buffer.bytes, 0));
	}

	public int GetRemain()
	{
		return size - top;
	}

	/// <summary>Starts a temporary use of the free part of the stack, aligned as asked.</summary>
	public BytePtr StartStackMode(int mode, int reserve, int align)
	{
		modeTop = top;
		if (align > 1) {
			top = (top + align - 1) / align * align;
		}
		return GetAddress();
	}

	public void EndStackMode()
	{
	}

	/// <summary>Gives back everything from the start of the last stack mode.</summary>
	public void Free(BytePtr ptr)
	{
		top = modeTop;
	}

	/// <summary>Empties the stack and drops its buffer.</summary>
	public void Init()
	{
		buffer = null;
		size = 0;
		top = 0;
		modeTop = 0;
	}

	/// <summary>How many units are handed out.</summary>
	public int GetUsed()
	{
		return top / UNIT;
	}

	/// <summary>How many units the stack holds.</summary>
	public int GetSize()
	{
		return size / UNIT;
	}
}
