/// <summary>
/// The item an item command works on: who holds it (who_exe: a member 0 to 3, or the bag 4), who
/// acts with it (who: the holder, or for the bag the first member standing) and its place in the
/// holder's list (list_no).
/// </summary>
public class USECMD_ITEM_INFO
{
	public int who;
	public int who_exe;
	public int list_no;
}
