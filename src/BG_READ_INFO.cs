/// <summary>
/// One background read of a file (file.LoadFileBG): the file's name, where it is read to, its size
/// and whether the read has finished. Like a C++ pointer, a reference converts to bool.
/// </summary>
public class BG_READ_INFO : CppClass
{
	public string fname;
	public FileBytePtr adr;
	public int size;
	public bool end_flag;

	public void Init()
	{
		fname = null;
		adr = (FileBytePtr)BytePtr.Null;
		size = 0;
		end_flag = false;
	}

	/// <summary>The file's bytes (once the read has finished).</summary>
	public FileBytePtr GetFileBytePtr()
	{
		return adr;
	}
}
