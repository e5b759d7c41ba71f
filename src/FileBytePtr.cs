/// <summary>
/// A pointer to a file's bytes read into memory, with the path it was read from.
/// </summary>
public class FileBytePtr : BytePtr
{
	public string filepath;

	public FileBytePtr()
	{
	}

	public FileBytePtr(byte[] bytes) : base(bytes)
	{
	}

	public FileBytePtr(BytePtr ptr) : base(ptr.bytes, ptr.pos)
	{
	}

	public BytePtr byteptr
	{
		get { return this; }
	}
}
