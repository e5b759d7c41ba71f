// ================================================================================ //
// Class : ScriptExtFunctionCode
// Desc : 拡張スクリプト命令用関数定義クラス
// Date : 2006.05
// ================================================================================ //
public partial class ScriptExtFunctionCode
{
    /// <summary>
    /// MPEG:内部データ初期化. 使用する data file を読み込んでおくこと
    /// </summary>
    public bool _ASQ_INIT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // Raises ScriptAssertException as soon as it is called, so the data-file precondition in
        // the summary is never checked, no argument is popped and no state changes. Each _ASQ_
        // command below ends the same way, naming itself in the message.
        throw new ScriptAssertException("_ASQ_INIT: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:キャラ取得
    /// </summary>
    public bool _ASQ_SYNC_CHARA(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No character is fetched, so no later command can use one obtained here.
        throw new ScriptAssertException("_ASQ_SYNC_CHARA: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:位置初期化(初期化、移動に使用)
    /// </summary>
    public bool _ASQ_SET_POS(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No position is initialised, and any script reaching this call stops with the exception.
        throw new ScriptAssertException("_ASQ_SET_POS: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:移動指示(１移動)
    /// </summary>
    public bool _ASQ_MOVE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No move is queued, and the move arguments stay unread on the stack.
        throw new ScriptAssertException("_ASQ_MOVE: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:移動フレーム指定
    /// </summary>
    public bool _ASQ_MOVE_STEP(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // The frame count argument is not read.
        throw new ScriptAssertException("_ASQ_MOVE_STEP: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:回転注視点指示
    /// </summary>
    public bool _ASQ_ROT_REF(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // Neither the reference point nor any rotation state is changed.
        throw new ScriptAssertException("_ASQ_ROT_REF: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:回転角度指示
    /// </summary>
    public bool _ASQ_ROT_ANGLE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_ROT_ANGLE: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:回転角度クリア
    /// </summary>
    public bool _ASQ_CLEAR_ROT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // Nothing is cleared; rotation state is left exactly as it was.
        throw new ScriptAssertException("_ASQ_CLEAR_ROT: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:回転完了待ち
    /// </summary>
    public bool _ASQ_WAIT_ROT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // This does not wait: the exception ends the call on its first attempt, and retry is left
        // untouched.
        throw new ScriptAssertException("_ASQ_WAIT_ROT: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:回転移動終了待ち
    /// </summary>
    public bool _ASQ_ROT_MOVE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_ROT_MOVE: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:補完無しで回転をセット
    /// </summary>
    public bool _ASQ_SET_ROT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_SET_ROT: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:ト書き用カメラ計算を一フレーム遅延させる
    /// </summary>
    public bool _ASQ_DELAY_ROT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No frame delay is applied to the camera calculation.
        throw new ScriptAssertException("_ASQ_DELAY_ROT: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:動き待ち
    /// </summary>
    public bool _ASQ_CHECK(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No result slot is written for the caller to test.
        throw new ScriptAssertException("_ASQ_CHECK: not availe ps2 file");
    }

    /// <summary>
    /// MPEG:モーションデータ更新
    /// </summary>
    public bool _ASQ_MOTION_TRG(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // Motion data is not updated.
        throw new ScriptAssertException("_ASQ_MOTION_TRG: not availe ps2 file");
    }

    /// <summary>
    /// 汎用スプライト：セットされてるキャラをトレースさせる
    /// </summary>
    public bool _ASQ_MOTION_PLAY(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No character is traced, and the sprite keeps its current state.
        throw new ScriptAssertException("_ASQ_MOTION_PLAY: not availe ps2 file");
    }

    /// <summary>
    /// 汎用スプライト：移動停止
    /// </summary>
    public bool _ASQ_MOTION_STOP(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_MOTION_STOP: not availe ps2 file");
    }

    /// <summary>
    /// 汎用スプライト：次の移動地まで移動
    /// </summary>
    public bool _ASQ_MOTION_NEXT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_MOTION_NEXT: not availe ps2 file");
    }

    /// <summary>
    /// 汎用スプライト：トレースしてるキャラにそって移動 任意のアニメ
    /// </summary>
    public bool _ASQ_ANIME_TRG(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_ANIME_TRG: not availe ps2 file");
    }

    /// <summary>
    /// 汎用スプライト：指定アニメを繰り返す
    /// </summary>
    public bool _ASQ_ANIME(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_ASQ_ANIME: not availe ps2 file");
    }

    /// <summary>
    /// 汎用スプライト：効果音再生
    /// </summary>
    public bool _ASQ_SE_PLAY(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No sound is played, unlike _MES_SE_PLAY, which reaches snd_mngr.
        throw new ScriptAssertException("_ASQ_SE_PLAY: not availe ps2 file");
    }
}
