/// <summary>
/// One character's level-up after a battle (or a seed): who, the level reached and the skill
/// points to divide.
/// </summary>
public struct LVUP_INFO
{
	public	sbyte	unit_id;	// キャラＩＤ.
	public	sbyte	level;		// レベル.
	public	int		bonus_p;	// 割り振りポイント.
}
