/// <summary>
/// The battle's extra messages (act_ext_mes.txt, btl_msg_act.GetBtlExtMessageText): words the
/// battle text is built from and the messages of no action. The numbers are the message numbers
/// of that file; the status messages (2000 + status bit, 2050 + bit for a monster) and the
/// alchemy hints (51001, 51002) are asked for by number.
/// </summary>
public enum BTLMES_ID
{
	MAMONONOMURE			= 300,	// 魔物の群れ
	AVERAGE					= 301,	// 平均の見出し
	SUMMARY					= 302,	// 合計の見出し
	PLURAL_SUFFIX			= 303,	// 複数の接尾辞
	PARTY					= 304,	// 〜たち（パーティ）
	APPEAR					= 310,	// 出現
	FIRST_ATTACK_P			= 311,	// 先制（味方）
	FIRST_ATTACK_M			= 312,	// 先制（敵）
	DEFEAT_M				= 320,	// 敵を倒した
	DEAD_P					= 321,	// 味方が死んだ
	LEVEL_UP				= 330,	// レベルアップ
	WIN_EXP					= 331,	// 経験値を得た
	WIN_GOLD				= 332,	// ゴールドを得た
	SP_NOTCHANGE_VALUE_0	= 355,	// 変化なし
	SP_NOTCHANGE_VALUE_0_P	= 356,	// 変化なし（全体）
	DIVIDE_UP_COMPLETE		= 400,	// スキル振り分けの確認
}
