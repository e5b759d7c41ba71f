/// <summary>
/// A monster's entry in the monster book list: the monster and where it sorts in the syllabary
/// order of the list (monster_name.txt's sort ids).
/// </summary>
public class MONC_DIC_LISTINFO
{
	public int monster_id;
	public short sort_id_aiueo;
}
