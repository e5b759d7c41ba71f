/// <summary>
/// What a key of the old menu does (its name and handlers): KEYINIT_RESET when it is made active
/// afresh, KEYINIT when it becomes active, SELKEY when its cursor moves, LRPUSH on the left and
/// right keys, OK_2 and CANCEL_2 on a decision or a cancel, ALWAYS every frame it is active.
/// </summary>
public class MKEY_CTRL_DEF
{
	public delegate int KeyFunc(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman);

	public string name;
	public KeyFunc keyinit_reset;
	public KeyFunc keyinit;
	public KeyFunc selkey;
	public KeyFunc lrpush;
	public KeyFunc ok_2;
	public KeyFunc cancel_2;
	public KeyFunc always;
	/// <summary>The grid the key starts with (last column, last row).</summary>
	public short grid_w;
	public short grid_h;

	public MKEY_CTRL_DEF(string name, KeyFunc keyinit_reset, KeyFunc keyinit, KeyFunc selkey, KeyFunc lrpush, KeyFunc ok_2, KeyFunc cancel_2, KeyFunc always, short grid_w, short grid_h)
	{
		this.name = name;
		this.keyinit_reset = keyinit_reset;
		this.keyinit = keyinit;
		this.selkey = selkey;
		this.lrpush = lrpush;
		this.ok_2 = ok_2;
		this.cancel_2 = cancel_2;
		this.always = always;
		this.grid_w = grid_w;
		this.grid_h = grid_h;
	}
}
