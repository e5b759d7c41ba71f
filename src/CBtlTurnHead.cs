/// <summary>
/// The head turning of a party member in battle: its turn head and the member it belongs to.
/// </summary>
public class CBtlTurnHead
{
	public CTurnHead turn_head = new CTurnHead();

	int own_id = -1;

	public void Initialize()
	{
		turn_head.Initialize();
		own_id = -1;
	}

	public void SetOwnID(int id)
	{
		own_id = id;
	}

	public int GetOwnID()
	{
		return own_id;
	}

	public void StepHead(dqCScene scene)
	{
		if (own_id >= 0) {
			turn_head.Step(scene);
		}
	}
}
