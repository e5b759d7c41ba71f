/// <summary>
/// What a motion sequence is started with: the sequence to use and the action it shows.
/// </summary>
public class EZMOS_SEQ_ARG
{
	public EZMOS_SEQ seq;
	public VIS_COMMAND_OBJ visobj;
}
