/// <summary>One formula of the player-AI data: its tokens in postfix order.</summary>
public class CPlayerAICalc
{
	public int				ID;
	public VARIANT_DATA[]	data;
	public int				length;
}
