using UnityEngine;
using AnimationOrTween;

/// <summary>
/// コライダーのIsTriggerによる当たり判定をずらす機能を実現させる為のクラス
/// </summary>
[AddComponentMenu("NGUI/CALLETIA/UIColliderGroup")]
public class UIColliderGroup : MonoBehaviour
{
	/// <summary>
	/// ID
	/// </summary>
	public ID id;

	/// <summary>
	/// ID一覧
	/// </summary>
	public enum ID
	{
		/// <summary>
		/// なし
		/// </summary>
		None = 0,
		/// <summary>
		///  キャラクターステータスのタブメニュー
		/// </summary>
		CharacterTab_ListMenu,
	}
}
