/*
 * Pauses UI tweens by disabling them and later restores each tween's earlier enabled state. The
 * first SetPause on a tween records whether it was disabled at that moment. Later pauses or
 * resumes leave that record alone, and Revert applies it and deletes the entry. The scene-wide
 * variants find tweens with UnityEngine.Object.FindObjectsOfType and pass them through the same
 * single-tween methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenPauser
{
    /// <summary>
    /// Keyed by tween; the value is true when the tween was disabled before its first SetPause.
    /// </summary>
    protected Dictionary<UITweener, bool >  _originalInfo;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TweenPauser()
    {
        _originalInfo = new Dictionary<UITweener, bool>();
    }


    /// <summary>
    /// 有効化/無効化
    /// </summary>
    public void SetPause( UITweener tween ,bool pause )
    {
        // 元の状態を記録しておく
        if( !_originalInfo.ContainsKey( tween ) )
        {
            // Example: an enabled tween stores false. Pausing and resuming it any number of times
            // keeps false, and Revert then enables it again.
            _originalInfo.Add( tween , !tween.enabled );
        }

        tween.SetEnable( !pause );
    }

    /// <summary>
    /// 有効化/無効化（配列バージョン）
    /// </summary>
    public void SetPause( UITweener[] tweens ,bool pause )
    {
        foreach( var tween in tweens )
        {
            if(tween != null)
            {
                SetPause( tween , pause );
            }
        }
    }

    /// <summary>
    /// シーン内の全Tweenを検索して止める
    /// </summary>
    public void SetPauseAutoSearch( bool pause )
    {
        // 全検索
        var tweens = UnityEngine.Object.FindObjectsOfType( typeof(UITweener) ) as UITweener[];

        // 有効化/無効化
        this.SetPause( tweens , pause );
    }

    /// <summary>
    /// シーン内の全Tweenを検索して止める
    /// ignoreTweens の無いTweenだけ止める
    /// </summary>
    public void SetPauseAutoSearchExclude( UITweener[] ignoreTweens ,bool pause )
    {
        // 全検索
        var tweens = UnityEngine.Object.FindObjectsOfType( typeof(UITweener) ) as UITweener[];

        // 有効化/無効化
        foreach( UITweener tween in tweens )
        {
            // ignoreTweens must not be null, since Array.Exists throws ArgumentNullException for a
            // null array. Tweens are matched with ==.
            if( System.Array.Exists( ignoreTweens , item => item == tween ) == false )
            {
                this.SetPause( tween , pause );
            }
        }
    }

    /// <summary>
    /// 元に戻す
    /// </summary>
    public void Revert( UITweener tween )
    {
        // 保存してたら元に戻すが、記録内容は抹消する
        if( _originalInfo.ContainsKey( tween ) )
        {
            tween.SetEnable( !_originalInfo[ tween ] );
            // Removing the entry means a later SetPause records the tween's state afresh.
            _originalInfo.Remove( tween );
        }
    }

    /// <summary>
    /// 元に戻す（配列バージョン）
    /// </summary>
    public void Revert( UITweener[] tweens )
    {
        foreach( var tween in tweens )
        {
            if( tween != null )
            {
                this.Revert( tween );
            }
        }
    }
    /// <summary>
    /// 止めてたやつを全部戻す
    /// </summary>
    public void Revert()
    {
        // 全検索
        var tweens = UnityEngine.Object.FindObjectsOfType( typeof( UITweener ) ) as UITweener[];

        // 元に戻す
        this.Revert( tweens );
    }
}
