/// <summary>The conditions of the battle messages' &lt;IF_...&gt; tags (btl_mess.btlif_table).</summary>
public enum BTLIF
{
	NONE = 0,
	ACTOR_SOLO,				// 行動者が一人
	TARGET_SOLO,			// 対象が一人
	VALUE_SINGLE,			// 数値が単数
	PARTY_SOLO,				// パーティが一人
	MIX_SOLO,				// 混成
	ACTOR_SEXCHECK,			// 行動者の性別
	TARGET_SEXCHECK,		// 対象の性別
	ACTOR_EQUAL_TARGET,		// 行動者＝対象
	TARGETTOP_SIDECHECK,	// 先頭対象の陣営
	IS_TEAMCAPTION_EXIST,	// チーム称号あり
	PR_CHECK,				// 固有名詞
	ITEM_SEXCHECK,			// アイテムの性別
	R_VOWELCHECK,			// 母音（韓国語）
}
