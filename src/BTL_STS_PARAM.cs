/// <summary>
/// The numbers of a battle character. Each pair holds [0] the maximum or base value and [1] the
/// current one; power and defence are worked out from them (BTL_CHARA_INFO.CalcPower and
/// CalcDefence) with the equipment, and agility and defence carry the change of the battle's
/// raise and lower actions in percent (agility_mod, defence_mod).
/// </summary>
public class BTL_STS_PARAM : CppClass
{
	public short	level;
	public int[]	hp			= new int[2];
	public int[]	br_hp		= new int[2];
	public short[]	mp			= new short[2];
	public int[]	tikara		= new int[2];
	public short[]	agility		= new short[2];
	public short[]	luck		= new short[2];
	public short[]	stamina		= new short[2];
	public short[]	wisdom		= new short[2];
	public int[]	power		= new int[2];
	public int[]	defence		= new int[2];
	public int		agility_mod;
	public int		defence_mod;

	// Tension: the level now, the level before the last raise, how often and how much it rose.
	public int		tame_level;
	public int		tame_before;
	public int		tame_count;
	public int		tame_total;
	public int		tame_limit	= BTL_CHARA_INFO.TAME_LEVEL_LIMIT;
	public int		tame_defence;

	public long		state;
	public byte[]	spell_defence	= new byte[(int)SPELL_DEFENCE.NUM];

	// The item being used: its number (-1 none), whose it is and where it lies.
	public short	use_item_no	= -1;
	public short	use_item_who;
	public short	use_item_pos;
}
