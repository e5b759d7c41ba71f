/// <summary>The kinds of unit id (btl_chrinfo.get_unit_category).</summary>
public enum UNIT_CATEGORY
{
	NONE = 0,
	MONSTER,		// モンスター
	MONSTER_EX,		// 徘徊モンスター（固有の名前あり）
	HERO,			// 主人公たち
}
