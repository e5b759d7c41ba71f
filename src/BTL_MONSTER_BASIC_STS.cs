/// <summary>A monster team member's basic strength: maximum HP and MP, attack, defence and agility.</summary>
public class BTL_MONSTER_BASIC_STS
{
	public int hp;
	public int mp;
	public int power;
	public int defence;
	public int agility;
}
