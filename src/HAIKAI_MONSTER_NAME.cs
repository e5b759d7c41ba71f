/// <summary>
/// A wandering monster's own name: the monster's unique id, the unit id of its species and the
/// name it goes by.
/// </summary>
public class HAIKAI_MONSTER_NAME : CppClass
{
	public	int		unique_id;			// モンスターユニークＩＤ.
	public	int		species_unit_id;	// 種族のユニットＩＤ.
	public	string	name;				// 名前.

	public HAIKAI_MONSTER_NAME()
	{
		name = string.Empty;
	}
}
