/*
 * Static helpers for mirror mode that flip positions, scales, tween endpoints, world rotations and
 * screen rects horizontally; each changes its argument in place.
 */
using UnityEngine;

/// <summary>ミラーモードの場合はこちらを使用する</summary>
public static class TouchGUICommon
{
   public const string LAYER_NAME_GUI = "GUI";
   public const string LAYER_NAME_GUI3D = "GUI 3D";
   public const string LAYER_NAME_GUIBG = "GUI BG";
    
    /// <summary>オブジェクトの座標をミラー反転させる</summary>
    /// <param name="t"></param>
    public static void TransformMirror(Transform t)
    {
        Vector3 localPos = t.localPosition;
        localPos.x = -localPos.x;
        t.localPosition = localPos;
    }

    /// <summary>オブジェクトのスケールをミラー反転させる</summary>
    public static void ScaleMirror(Transform t)
    {
        Vector3 scale = t.localScale;
        scale.x = -scale.x;
        t.localScale = scale;
    }

	/// <summary>タッチできる要素をミラー反転させる</summary>
	public static void TouchGUIMirror(ref Rect r)
	{
		// 移動許容範囲の開始地点から終点の中心座標位置で、反転できる
		
		// 画面サイズを取り出す
		float center = Screen.width * 0.5f;
        // Reflects the rect about the screen centre. Example: width 640 and rect x 100, width 50
        // give 320 - (100 - 320) - 50 = 490, so the rect spans 490 to 540.
        r.x = center - (r.x - center) - r.width;
	}

	/// <summary>TweenPosition をミラー反転させる</summary>
	public static void TweenPositionMirror(TweenPosition t)
	{
		// Only x is negated, so applying this twice restores the tween.
		t.from.x = -t.from.x;
		t.to.x = -t.to.x;
	}

	/// <summary>回転をミラー反転する。X軸をミラーとする。</summary>
	public static void RotationMirror(Transform t)
	{
		Quaternion q = t.rotation;
		// Toggles the Euler Y angle between 0 and 180 degrees.
		Vector3 e = q.eulerAngles;
		// A Y angle other than exactly 0, such as 90, becomes 0; it works on the world rotation.
		e.y = ( e.y == 0.0f ) ? 180 : 0;
		t.rotation = Quaternion.Euler(e);
	}
}
