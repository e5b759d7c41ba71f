/// <summary>How a target reacted to an action (NONE, 0: a plain reaction with no message of its own).</summary>
public enum BTL_DMG_REACT
{
	NONE			= 0,
	DMG				= 1,	// ダメージ
	DMG2			= 2,	// 大ダメージ
	DEAD			= 3,	// 死亡
	DEAD2			= 4,	// 死亡（消滅）
	STATUS_CHNG		= 5,	// 状態変化
	ABOUT_FAILURE	= 6,	// 失敗に近い
	STEAL_ITEM		= 7,	// アイテムを盗まれた
}
