/*
 * Script commands for generic event sprites. Each takes a sprite id first, fetches the
 * CEventSprite2 through GetEventSprite and forwards the remaining arguments to one method on it.
 * Apart from _SPRITE_INIT, every command reads all its arguments before the lookup, so the stack
 * cursor has already moved past them when a missing sprite raises ScriptAssertException with the
 * id in the message. No command writes a result to the stack, and each returns true on success.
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
    /// 汎用スプライト：スプライトを初期化する
    /// </summary>
    public bool _SPRITE_INIT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        int spid;

        // spid is assigned inside the lookup so that the exception text can report it.
        if (null == (pSp = GetEventSprite(spid = ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SPRITE_INIT:Empty sprite2 [" + spid + "]");
        }
        pSp.Initialize();
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：表示/非表示をセットする
    /// </summary>
    public bool _SPRITE_SET_DRAW(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        int spid;

        spid = ScriptFunc.GetStackInt(stack++);
        bool flag = ScriptFunc.GetStackBool(stack++);
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_DRAW:Empty sprite2 [" + spid + "]");
        }
        pSp.SetDrawFlag(flag);
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：スプライトタイプをセットする
    /// </summary>
    public bool _SPRITE_SET_TYPE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        int type, spid;

        spid = ScriptFunc.GetStackInt(stack++);
        type = ScriptFunc.GetStackInt(stack++);
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_TYPE:Empty sprite2 [" + spid + "]");
        }
        // The int is cast to SPRITETYPE without a range check, since C# enum casts accept any int;
        // 99, for example, passes straight through.
        pSp.SetSpriteType((CEventSprite2.SPRITETYPE)type);
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：テクスチャをロードする
    /// </summary>
    public bool _SPRITE_SET_TEXTURE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        int spid;

        spid = ScriptFunc.GetStackInt(stack++);
        string fname = ScriptFunc.GetStackString(stack++);

        int index;
        // The third argument is an int index passed to SetTexture together with the file name.
        index = ScriptFunc.GetStackInt(stack++);
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_TEXTURE:Empty sprite2 [" + spid + "]");
        }
        pSp.SetTexture(fname, index);
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：表示位置指定（中心指定）
    /// </summary>
    public bool _SPRITE_SET_POS(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        // v starts at zero, so z stays 0 when it is not supplied.
        Vector3 v = default(Vector3);
        int spid;

        spid = ScriptFunc.GetStackInt(stack++);
        v[0] = ScriptFunc.GetStackFloat(stack++);
        v[1] = ScriptFunc.GetStackFloat(stack++);
        // argc includes the sprite id: 3 gives (x, y, 0), while 4 or more also reads z.
        if (4 <= argc)
        {
            v[2] = ScriptFunc.GetStackFloat(stack++);
        }
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_POS:Empty sprite2 [" + spid + "]");
        }
        pSp.SetPosition(v);
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：左上基準のサイズ設定
    /// </summary>
    public bool _SPRITE_SET_PUTSIZE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        int x, y, spid;

        spid = ScriptFunc.GetStackInt(stack++);
        x = ScriptFunc.GetStackInt(stack++);
        y = ScriptFunc.GetStackInt(stack++);
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_PUTSIZE:Empty sprite2 [" + spid + "]");
        }
        // Width and height are read as ints, unlike the float position arguments.
        pSp.SetPutSize(x, y);
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：左上基準のサイズ設定
    /// </summary>
    public bool _SPRITE_SET_UVSIZE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        int x, y, w, h, spid;

        spid = ScriptFunc.GetStackInt(stack++);
        x = ScriptFunc.GetStackInt(stack++);
        y = ScriptFunc.GetStackInt(stack++);
        // The argument order after the id is x, y, w, h, matching SetUvSize's parameter order.
        w = ScriptFunc.GetStackInt(stack++);
        h = ScriptFunc.GetStackInt(stack++);
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_UVSIZE:Empty sprite2 [" + spid + "]");
        }
        pSp.SetUvSize(x, y, w, h);
        return (true);
    }

    /// <summary>
    /// 汎用スプライト：カラー設定
    /// </summary>
    public bool _SPRITE_SET_COLOR(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CEventSprite2 pSp;
        Vector4 col = default(Vector4);
        int spid;

        spid = ScriptFunc.GetStackInt(stack++);
        // Four floats fill indices 0 to 3 of the Vector4 in argument order, and none is clamped
        // here.
        col[0] = ScriptFunc.GetStackFloat(stack++);
        col[1] = ScriptFunc.GetStackFloat(stack++);
        col[2] = ScriptFunc.GetStackFloat(stack++);
        col[3] = ScriptFunc.GetStackFloat(stack++);
        if (null == (pSp = GetEventSprite(spid)))
        {
            throw new ScriptAssertException("_SPRITE_SET_COLOR:Empty sprite2 [" + spid + "]");
        }
        pSp.SetColor(col);
        return (true);
    }
}
