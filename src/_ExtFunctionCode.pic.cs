/*
 * Script commands for an image window: each of the seven raises ScriptAssertException carrying its
 * own name the moment it is called. None reads a stack argument, writes a result or changes window
 * state, so none of them returns.
 */
using UnityEngine;

// ================================================================================ //
// Class : ScriptExtFunctionCode
// Desc : 拡張スクリプト命令用関数定義クラス
// Date : 2006.05
// ================================================================================ //
public partial class ScriptExtFunctionCode
{

    /// <summary>
    /// 画像ウィンドウを表示状態にセットする
    /// </summary>
    public bool _IMG_SET_DRAW(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_IMG_SET_DRAW: is comment ps2 file");
    }

    /// <summary>
    /// 画像ウィンドウ現在の状態を取得
    /// </summary>
    public bool _IMG_SET_GET(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No value reaches the stack, because the exception is raised before any SetStack.
        throw new ScriptAssertException("_IMG_SET_GET: is comment ps2 file");
    }

    /// <summary>
    /// 画像ウィンドウ現在の表示位置を細かく指定
    /// </summary>
    public bool _IMG_SET_PUT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_IMG_SET_PUT: is comment ps2 file");
    }

    /// <summary>
    /// 画像ウィンドウに表示するグラフィック指定
    /// </summary>
    public bool _IMG_SET_NAME(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // The graphic name argument is not read.
        throw new ScriptAssertException("_IMG_SET_NAME: is comment ps2 file");
    }

    /// <summary>
    /// 画像ウィンドウ画像の移動を指定
    /// </summary>
    public bool _IMG_SET_MOVE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_IMG_SET_MOVE: is comment ps2 file");
    }

    /// <summary>
    /// 画像ウィンドウ画像のフェードを指定
    /// </summary>
    public bool _IMG_SET_FADE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_IMG_SET_FADE: is comment ps2 file");
    }

    /// <summary>
    /// 画像ウィンドウ枠色の色を指定
    /// </summary>
    public bool _IMG_SET_COLOR(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No frame colour is applied.
        throw new ScriptAssertException("_IMG_SET_COLOR: is comment ps2 file");
    }
}
