/// <summary>
/// What a character file load takes (btl_cmn.sLoadInfo): the pack read from the file, the build
/// settings name, the stacks the model and its motions go to, and whether the motions are added
/// over the ones the character has (ol_flag).
/// </summary>
public class CHR_LOAD_INFO
{
	public FileBytePtr pack;
	public string info;
	public mgCStack model_stack;
	public mgCStack motion_stack;
	public bool ol_flag;

	public void Init()
	{
		pack = (FileBytePtr)BytePtr.Null;
		info = null;
		model_stack = null;
		motion_stack = null;
		ol_flag = false;
	}
}
