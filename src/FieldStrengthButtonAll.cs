/*
 * Window holding the party-status button; PressAll forwards the press by name to
 * FieldStrength.ToAll through SendMessage, and Init does nothing.
 */
using UnityEngine;

/// <summary>
/// 強さ確認ボタン.
/// title : "04転職と強さ確認"
/// </summary>
[ExecuteInEditMode]
public class FieldStrengthButtonAll : GUIDelayWindow
{
    #region 変数・定数
    // 識別用の列挙.
    private enum ListIndex
    {
        // アニメーション関係.
        MoveTween,
    };


    #endregion


    public override void Init()
    {

    }

    //--------------------------------------------------------------------
    // パーティステータスボタン.
    //--------------------------------------------------------------------
    private void PressAll()
    {
        FieldStrength.Get().SendMessage("ToAll");
    }
}
