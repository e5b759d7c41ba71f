/// <summary>
/// One row of the learning table (param/skill_table.txt): a party member learns action_id when
/// its level (type SKILL_ID_NONE) or its points in skill line type reach need.
/// </summary>
public class LEARN_SKILL_INFO
{
	public int		unit_id;
	public int		type;
	public int		need;
	public int		action_id;
}
