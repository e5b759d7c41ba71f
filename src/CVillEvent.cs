/// <summary>
/// The talk event of a villager (the object a villager's script commands get): the scene it runs
/// in, the villager's unique id and scene character id, its action number and how often it has
/// been talked to.
/// </summary>
public class CVillEvent
{
	public dqCScene scene;
	public int unique_id = -1;
	public int chara_id = -1;
	public int action;
	public int talk_cnt;
}
