/// <summary>
/// One step of a tactic's flow: progress 1 ends the flow once an action is chosen, 2 goes on, 3
/// ends it when the best score so far passes allow_score, 0 or less ends it. calc_judge (0 none)
/// decides the branch, rnd_rate (of 10000) is the chance the step is tried, action names the
/// actions to try (CPlayerAIAction) and calc_score scores them; next_true and next_false are flow
/// indexes (0 or less: the next entry).
/// </summary>
public class CPlayerAIFlow
{
	public int		ID;
	public int		progress;
	public int		calc_judge;
	public int		calc_score;
	public int		rnd_rate;
	public int		next_true;
	public int		next_false;
	public int		action;
	public float	allow_score;
}
