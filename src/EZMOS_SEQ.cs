/// <summary>
/// One running motion sequence of an action shown without a motion script (btl_motion): its kind
/// (mode), step, frame count, the character it moves, the action it shows, and the sequence it
/// waits for (before_seq).
/// </summary>
public class EZMOS_SEQ
{
	public bool active;
	public int mode;
	public int step;
	public int frame;
	public int scene_id = -1;
	public VIS_COMMAND_OBJ visobj = new VIS_COMMAND_OBJ();
	public EZMOS_SEQ before_seq;

	/// <summary>Makes the sequence free.</summary>
	public void ZeroClear()
	{
		active = false;
		mode = 0;
		step = 0;
		frame = 0;
		scene_id = -1;
		visobj.Clear();
		before_seq = null;
	}
}
