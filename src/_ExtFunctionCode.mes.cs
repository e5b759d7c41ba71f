/*
 * Script-callable commands that drive event message windows, the event camera and message sound
 * effects. Each method walks the ScriptStack cursor with stack++, reading its arguments in call
 * order with ScriptFunc.GetStack* and writing any result into the next slot with
 * ScriptFunc.SetStack, so the read sequence is the argument contract. Message targets come from
 * mData.GetEventMessage, GetMes or the scene's GetMessage, and camera targets come from GetCamera.
 * A missing target mostly raises ScriptAssertException. Several commands share one CMessage:
 * _LOAD_MES fills its file buffer, which _MES_MAKE_ADD later reads. Every method that returns does
 * so with true.
 */
using UnityEngine;
using System;

// ================================================================================ //
// Class : ScriptExtFunctionCode
// Desc : 拡張スクリプト命令用関数定義クラス
// Date : 2006.05
// ================================================================================ //
public partial class ScriptExtFunctionCode
{
    /// <summary>
    /// メッセージの文字出力速度を変更する
    /// </summary>
    public bool _SET_MES_DRAWSPEED(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        // The first argument selects the message, and a missing one aborts before the speed
        // argument is read; the second argument is a float speed.
        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_DRAWSPEED:No Message");
        }
        float flag = ScriptFunc.GetStackFloat(stack++);

        // A negative value switches to skip mode instead of setting a speed: -1 turns the skip
        // flag on, while 0 or 2.5 goes to SetDrawSpeed unchanged. Math.Sign throws
        // ArithmeticException on NaN, so a NaN speed fails here.
        if (System.Math.Sign(flag) == -1)
        {
            // The skip-button table move runs only on the transition into skip mode; a further
            // negative call while the flag is already set just sets the flag again.
            if (!m.GetFontDrawSkipFlg())
            {
                m.MoveMesWinTbl_forward_skipbutton();
            }
            m.SetFontDrawSkipFlg(true);
        }
        else
        {
            //通常のドロースピード変更
            m.SetDrawSpeed(flag);
        }
        return (true);
    }

    /// <summary>
    /// カーソルを設定する
    /// </summary>
    public bool _SET_MES_CURSOR(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        // Unlike its neighbours, this command does not treat a missing message as an error: it
        // returns true without reading the cursor row argument.
        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            return (true);
        }
        m.SetCursorGyou(ScriptFunc.GetStackInt(stack++));
        return (true);
    }

    /// <summary>
    /// メッセージが終了しているかをチェックする
    /// </summary>
    public bool _CHECK_MES_COMPLETE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_CHECK_MES_COMPLETE:No Message");
        }
        // The result overwrites the slot after the message id: 1 when drawing has reached
        // MES_STS_DRAW_END, otherwise 0. _CHECK_MES_WAIT and _CHECK_MES follow the same shape for
        // MES_STS_WAIT and MES_STS_NONE.
        ScriptFunc.SetStack(stack++, (m.State() == MES_STS.MES_STS_DRAW_END) ? (1) : (0));
        return (true);
    }

    /// <summary>
    /// メッセージが最終行で停止しているかをチェックする
    /// </summary>
    public bool _CHECK_MES_WAIT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_CHECK_MES_WAIT:No Message");
        }
        ScriptFunc.SetStack(stack++, (m.State() == MES_STS.MES_STS_WAIT) ? (1) : (0));
        return (true);
    }

    /// <summary>
    /// メッセージの状態をチェックをする
    /// </summary>
    public bool _CHECK_MES(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_CHECK_MES:No Message");
        }
        ScriptFunc.SetStack(stack++, (m.State() == MES_STS.MES_STS_NONE) ? (1) : (0));
        return (true);
    }

    /// <summary>
    /// メッセージに送り文字を付加する
    /// </summary>
    public bool _SET_MES_OKURI(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_OKURI:No Message");
        }
        // Any nonzero int turns the okuri mark on and only 0 turns it off; for example, 2 sets
        // true.
        m.DrawOkuri = ScriptFunc.GetStackInt(stack++) != 0;
        return (true);
    }

    /// <summary>
    /// メッセージウインドウのサイズを変更する
    /// </summary>
    public bool _SET_MES_WIN_FLAG(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        // The lookup still runs, so a bad id reports No Message; with a valid id the command
        // raises the second ScriptAssertException instead.
        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_WIN_FLAG:No Message");
        }
        throw new ScriptAssertException("_SET_MES_WIN_FLAG: WindowMode set isnot public !!");
    }

    /// <summary>
    /// カメラ移動・回転の目標設定
    /// </summary>
    public bool _SET_CAMERA_POS(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CCameraControl pCamera;
        // Camera commands fail with ScriptAssertException when GetCamera yields null; the setters
        // check this before reading any argument.
        if (null == (pCamera = GetCamera()))
        {
            throw new ScriptAssertException("_SET_CAMERA_POS:Empty camera");
        }

        if (true)
        {
            Vector4 v;
            v.x = ScriptFunc.GetStackFloat(stack++);
            v.y = ScriptFunc.GetStackFloat(stack++);
            v.z = ScriptFunc.GetStackFloat(stack++);
            // Only x, y and z come from the script; w is fixed at 1 in the Vector4 given to
            // SetPos.
            v.w = 1;
            pCamera.SetPos(v);
        }

        return (true);
    }

    /// <summary>
    /// カメラ移動・回転の目標取得
    /// </summary>
    public bool _GET_CAMERA_POS(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CCameraControl pCamera;

        // Three result slots are written, so argc must be at least 3; argc 2 throws before the
        // camera is touched.
        if (3 > argc)
        {
            throw new ScriptAssertException("_GET_CAMERA_POS:Invalid arg num[" + argc + "]");
        }
        if (null == (pCamera = GetCamera()))
        {
            throw new ScriptAssertException("_SET_CAMERA_POS:Empty camera");
        }

        if (true)
        {
            Vector3 v = pCamera.GetPos();

            // The position components land in three consecutive slots starting at the first
            // argument slot, in x, y, z order.
            ScriptFunc.SetStack(stack++, v.x);
            ScriptFunc.SetStack(stack++, v.y);
            ScriptFunc.SetStack(stack++, v.z);
        }

        return (true);
    }

    /// <summary>
    /// カメラ注視点の目標設定
    /// </summary>
    public bool _SET_CAMERA_REF(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CCameraControl pCamera;
        if (null == (pCamera = GetCamera()))
        {
            throw new ScriptAssertException("_SET_CAMERA_REF:Empty camera");
        }

        if (true)
        {
            Vector3 v;
            v.x = ScriptFunc.GetStackFloat(stack++);
            v.y = ScriptFunc.GetStackFloat(stack++);
            v.z = ScriptFunc.GetStackFloat(stack++);
            // Unlike SetPos, the look-at target is passed as a plain Vector3 with no fourth
            // component.
            pCamera.SetRef(v);
        }

        return (true);
    }

    /// <summary>
    /// カメラ注視点の目標取得
    /// </summary>
    public bool _GET_CAMERA_REF(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CCameraControl pCamera;

        if (3 > argc)
        {
            throw new ScriptAssertException("_GET_CAMERA_REF:Invalid arg num[" + argc + "]");
        }
        if (null == (pCamera = GetCamera()))
        {
            throw new ScriptAssertException("_GET_CAMERA_REF:Empty camera");
        }

        if (true)
        {
            Vector3 v = pCamera.GetRef();

            ScriptFunc.SetStack(stack++, v.x);
            ScriptFunc.SetStack(stack++, v.y);
            ScriptFunc.SetStack(stack++, v.z);
        }
        return (true);
    }

    /// <summary>
    /// カメラの移動速度を設定する
    /// </summary>
    public bool _SET_CAMERA_SPEED(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CCameraControl pCamera;
        if (null == (pCamera = GetCamera()))
        {
            throw new ScriptAssertException("_SET_CAMERA_SPEED:Empty camera");
        }
        // Only one float comes from the script; the second SetSpeed argument is always -1 here.
        pCamera.SetSpeed(ScriptFunc.GetStackFloat(stack++), -1);

        return (true);
    }

    /// <summary>
    /// カメラを指定した分だけ移動させる
    /// </summary>
    public bool _CAMERA_STEP(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CCameraControl pCamera;
        if (null == (pCamera = GetCamera()))
        {
            throw new ScriptAssertException("_CAMERA_STEP:Empty camera");
        }
        // The step count is read as an int, and SetStepCancel(true) follows Step on every call.
        pCamera.Step(ScriptFunc.GetStackInt(stack++));
        pCamera.SetStepCancel(true);
        return (true);
    }

    /// <summary>
    /// メッセージウィンドウのモードを設定する
    /// </summary>
    public bool _SET_MES_WINDOW_MODE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_WINDOW_MODE:No Message");
        }
        m.SetWindowMode(ScriptFunc.GetStackInt(stack++));
        return (true);
    }

    /// <summary>
    /// メッセージのプリセットをする
    /// </summary>
    public bool _SET_MES_PRESET(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_PRESET:No Message");
        }
        // The second argument is the preset number; _SET_MES_ETC also calls Preset(0) when leaving
        // tutorial mode.
        m.Preset(ScriptFunc.GetStackInt(stack++));
        return (true);
    }

    /// <summary>
    /// ITEM取得メッセージウィンドウにアイテム文字列をセットする
    /// </summary>
    public bool _SET_MES_ITEM_DIRECT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_ITEM_DIRECT:No Message");
        }
        // Script message numbers start at 1 and are converted to 0-based, so 1 addresses entry 0.
        // The item number is passed raw, whereas _SET_MES_ITEM first maps it through itemdata.
        int message_no = ScriptFunc.GetStackInt(stack++) - 1;
        int item_no = ScriptFunc.GetStackInt(stack++);
        m.SetItemNo(message_no, item_no);
        return (true);
    }

    /// <summary>
    /// ITEM取得メッセージウィンドウにアイテム文字列をセットする
    /// </summary>
    public bool _SET_MES_ITEM(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        // All three arguments are read before the null check, in this order: message id, 1-based
        // message number, item number.
        m = GetMes(ScriptFunc.GetStackInt(stack++));
        int message_no = ScriptFunc.GetStackInt(stack++) - 1;
        int item_no = ScriptFunc.GetStackInt(stack++);
        if (m == null)
        {
            throw new ScriptAssertException("_SET_MES_ITEM:No Message");
        }
        // itemdata.GetItemNameSystemNo turns the item number into a system string number before
        // SetItemNo receives it.
        m.SetItemNo(message_no, itemdata.GetItemNameSystemNo(item_no));
        return (true);
    }

    /// <summary>
    /// メッセージ中にシステムメッセージ中の数値をセットする
    /// </summary>
    public bool _SET_MES_VALUE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        m = GetMes(ScriptFunc.GetStackInt(stack++));
        int value_no = ScriptFunc.GetStackInt(stack++);
        int value = ScriptFunc.GetStackInt(stack++);
        if (m == null)
        {
            throw new ScriptAssertException("_SET_MES_VALUE:No Message");
        }
        // value_no 0 selects the single-value form. Any other value is 1-based, so value_no 3
        // becomes SetValue(2, value, 0).
        if (value_no == 0)
        {
            m.SetValue(value);
        }
        else
        {
            m.SetValue(value_no - 1, value, 0);
        }
        return (true);
    }

    /// <summary>
    /// メッセージウィンドウの状態を取得する
    /// </summary>
    public bool _GET_MES_STATUS(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_GET_MES_STATUS:No Message");
        }

        // メッセージウィンドウを強制的に非表示にする処理を追加
        if (1 == App.mainEvent.mesExit)
        {
            ScriptFunc.SetStack(stack++, (int)MES_STS.MES_STS_TOP);
            return (true);
        }

        // The MES_STS value is written as its int into the slot after the message id.
        ScriptFunc.SetStack(stack++, (int)m.State());
        return (true);
    }

    /// <summary>
    /// パーティメンバの性別でメッセージNoを取得する
    /// </summary>
    public bool _GET_PARTY_CHARA_MES_NO(ScriptStack stack, int argc, ref int retry, object obj)
    {
        throw new ScriptAssertException("_GET_PARTY_CHARA_MES_NO: is not availe ps2 file");
    }

    /// <summary>
    /// メッセージウィンドウのモードを取得する
    /// </summary>
    public bool _GET_MES_WINDOW_MODE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_GET_MES_WINDOW_MODE:No Message");
        }
        int result = m.WindowMode;
        ScriptFunc.SetStack(stack++, result);
        return (true);
    }

    /// <summary>
    /// ボイスセットナンバーを取得する
    /// </summary>
    public bool _GET_MES_VOICE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        // No argument is consumed: the voice set number from mData.mEvInfo goes into the first
        // slot, independent of any message.
        ScriptFunc.SetStack(stack++, mData.mEvInfo.voice);
        return (true);
    }

    /// <summary>
    /// メッセージウィンドウの質問用行を指定する
    /// </summary>
    public bool _SET_MES_QUESTION_GYOU(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_QUESTION_GYOU:No Message");
        }
        throw new ScriptAssertException("_SET_MES_QUESTION_GYOU: QuestionGyou set isnot public !!");
    }

    /// <summary>
    /// メッセージウィンドウの質問用行の行数を取得する
    /// </summary>
    public bool _GET_MES_QUESTION_GYOU(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_GET_MES_QUESTION_GYOU:No Message");
        }
        ScriptFunc.SetStack(stack++, m.QuestionGyou);
        return (true);
    }

    /// <summary>
    /// メッセージウィンドウ表示後、何フレーム経過で閉じる処理に移るのかを指定。
    /// </summary>
    public bool _SET_MES_CLOSE_CNT(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_CLOSE_CNT:No Message");
        }
        throw new ScriptAssertException("_SET_MES_CLOSE_CNT: AutoCloseCnt set isnot public !!");
    }

    // ベース文とID文を\nで連結して返す
    protected string MsgCombine(string msg, int msg_no)
    {
        string split = string.Empty;
        // A separator is added only when the base text is non-empty. An empty msg with number 5
        // yields just system string 5, while "A" yields "A", a newline, then that string. A null
        // msg throws NullReferenceException on Length.
        if (msg.Length != 0)
            split = "\n";
        return msg + split + mloop.GetSystemString(msg_no);
    }

    /// <summary>
    /// メッセージに様々な設定をする
    /// </summary>
    public bool _SET_MES_ETC(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        bool b;
        float f, f2;
        int i;

        // After the message id, the second argument picks a SET_MES_ETC_TYPE. Each case then reads
        // exactly the further arguments it needs, so the script must pass them in that case's
        // order.
        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_ETC:No Message");
        }

        // 指定パラメータに応じて変更できる処理を切り替える
        switch (ScriptFunc.GetStackInt(stack++))
        {
            case (int)SET_MES_ETC_TYPE.CENTERING:
                b = ScriptFunc.GetStackBool(stack++);
                m.AutoCenteringH = b;
                break;
            case (int)SET_MES_ETC_TYPE.CURSOR:
                b = ScriptFunc.GetStackBool(stack++);
                m.CursorAutoCenteringH = b;
                break;
            case (int)SET_MES_ETC_TYPE.FONT_WIDTH:
                f = ScriptFunc.GetStackFloat(stack++);
                m.SetHalfFontWPercent(f);
                break;
            case (int)SET_MES_ETC_TYPE.WINDOW_CLOSE_FLG:
                b = ScriptFunc.GetStackBool(stack++);
                m.SetWindowCloseFlg(b);
                break;
            case (int)SET_MES_ETC_TYPE.DQ_WIN_CP:
                f = ScriptFunc.GetStackFloat(stack++);
                f2 = ScriptFunc.GetStackFloat(stack++);
                m.SetDQWinCP(f, f2);
                break;
            case (int)SET_MES_ETC_TYPE.GYOU_SPACE:
                i = ScriptFunc.GetStackInt(stack++);
                m.SetGyouSpace(i);
                break;
            case (int)SET_MES_ETC_TYPE.SURPRISE:
                // SURPRISE takes no further argument.
                m.SetSurprise();
                break;
            case (int)SET_MES_ETC_TYPE.MES_WINDOW_FLG:
                b = ScriptFunc.GetStackBool(stack++);
                m.SetWindowFlg(b);
                break;
            case (int)SET_MES_ETC_TYPE.DRAW_FUCHI:
                // The int is cast straight to font.FUCHI, and C# does not range-check enum casts,
                // so any int reaches SetDrawFuchi.
                font.FUCHI fuchi = (font.FUCHI)ScriptFunc.GetStackInt(stack++);
                m.SetDrawFuchi(fuchi);
                break;
            case (int)SET_MES_ETC_TYPE.NOT_USED_SET_AUTOLINEFEED:
                // Selecting this type always raises ScriptAssertException with its own text rather
                // than the Invalid type one.
                throw new ScriptAssertException("_SET_MES_ETC:Delete Type(Ryujin)");
            case (int)SET_MES_ETC_TYPE.KAGIKAKKO_GAIJI_FLG:
                // This setting goes to the message's Font object and takes an int, not a bool.
                m.Font.SetKagikakkoGaijiDrawFlg(ScriptFunc.GetStackInt(stack++));
                break;
            case (int)SET_MES_ETC_TYPE.ASTERKAKKO_CLEARANCE:
                m.SetAsterkakkoClearanceFlg(ScriptFunc.GetStackBool(stack++));
                break;
            case (int)SET_MES_ETC_TYPE.KAGIKAKKO_NONVOICESE:
                m.Set_Kagikakko_NonVoiceSe_Flg(ScriptFunc.GetStackBool(stack++));
                break;
            case (int)SET_MES_ETC_TYPE.VOICEFLAG:
                m.SetVoiceStreamFlag(ScriptFunc.GetStackBool(stack++));
                break;
            case (int)SET_MES_ETC_TYPE.AUTOLINEFEED:
                // The int is cast to uint unchecked, so -1 reaches SetAutoLinefeedW as 4294967295.
                m.SetAutoLinefeedW((uint)ScriptFunc.GetStackInt(stack++));
                break;
            case (int)SET_MES_ETC_TYPE.WINDOW_KIND:
                m.SetWindowKind((message.WINDOW_KIND)ScriptFunc.GetStackInt(stack++));
                break;
            case (int)SET_MES_ETC_TYPE.TUTORIAL_MODE_ON:
                {
                    // PresetTutorialMessage configures m first, and only then is m given message
                    // 0's lpTextLineTbl. Message 0 must exist, or the property access on the
                    // lookup result fails.
                    DummyFunc.PresetTutorialMessage(m);
                    // メッセージNo0のテキストを使用
                    m.SetBuff(mData.GetEventMessage(0).lpTextLineTbl);
                }
                break;
            case (int)SET_MES_ETC_TYPE.TUTORIAL_MODE_OFF:
                {
                    // Passing null detaches the text table attached when tutorial mode was turned
                    // on.
                    m.SetBuff(null);
                }
                break;
            case (int)SET_MES_ETC_TYPE.TUTORIAL_MODE_PRESET_OFF:
                // Preset(0) runs first and RecoverTutorialMessage runs second.
                m.Preset(0);
                DummyFunc.RecoverTutorialMessage(m);
                break;
            case (int)SET_MES_ETC_TYPE.COPY_SETTINGS:
                CMessage mCopy;
                // The third argument names the source message, whose settings SetEtc copies into m
                // with a fixed second argument of 1.
                if (null == (mCopy = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
                {
                    throw new ScriptAssertException("_SET_MES_ETC:No Message(oya)");
                }
                m.SetEtc(mCopy, 1);
                break;
            case (int)SET_MES_ETC_TYPE.AUTOLINEFEED_PLUS:
                // AUTOLINEFEED_PLUS reads four values in this fixed order: line spacing int,
                // window flag bool, font width int, then auto line-feed width int, which is cast
                // to uint as in AUTOLINEFEED.
                i = ScriptFunc.GetStackInt(stack++);
                m.SetGyouSpace(i);
                b = ScriptFunc.GetStackBool(stack++);
                m.SetWindowFlg(b);
                i = ScriptFunc.GetStackInt(stack++);
                m.FontW = i;
                i = ScriptFunc.GetStackInt(stack++);
                m.SetAutoLinefeedW((uint)i);
                break;
            case (int)SET_MES_ETC_TYPE.MAIN_WINDOW_MODE:
                i = ScriptFunc.GetStackInt(stack++);
                // This setting goes to dq_draw rather than to m, yet the message id must still
                // resolve or the command throws earlier.
                dq_draw.SetMainMessageMode(i);
                break;
            default:
                // Unknown type values throw after both the message id and the type have been
                // consumed.
                throw new ScriptAssertException("_SET_MES_ETC:Invalid type");
        }
        return (true);
    }

    /// <summary>
    /// メッセージに様々な設定を取得する
    /// </summary>
    public bool _GET_MES_ETC(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        // A missing message returns true without reading the type or writing a result, so the
        // caller's result slot keeps whatever it held.
        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            return (true);
        }
        // Only CENTERING, CURSOR, WINDOW_CLOSE_FLG and VOICEFLAG can be read back; every other
        // type throws, including ones _SET_MES_ETC accepts.
        switch (ScriptFunc.GetStackInt(stack++))
        {
            case (int)SET_MES_ETC_TYPE.CENTERING:
                ScriptFunc.SetStack(stack++, m.AutoCenteringH);
                break;
            case (int)SET_MES_ETC_TYPE.CURSOR:
                ScriptFunc.SetStack(stack++, m.CursorAutoCenteringH);
                break;
            case (int)SET_MES_ETC_TYPE.WINDOW_CLOSE_FLG:
                ScriptFunc.SetStack(stack++, m.GetWindowCloseFlg());
                break;
            case (int)SET_MES_ETC_TYPE.VOICEFLAG:
                ScriptFunc.SetStack(stack++, m.GetVoiceStreamFlag());
                break;
            default:
                throw new ScriptAssertException("_GET_MES_ETC:Invalid type");
        }
        return (true);
    }

    /// <summary>
    /// ファイル名からメッセージをロードする
    /// </summary>
    public bool _LOAD_MES(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        BytePtr pBuff;
        int size, id;
        string fname;
        byte[] puts;
        string pPath;
        string pFileName;

        if (null == (m = mData.GetEventMessage(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_LOAD_MES:No Message");
        }

        // A negative second argument clears the message's file buffer and returns before any file
        // name is read. A value of 0 or more is also the index into mEvInfo.stack_id used below.
        if (0 > (id = ScriptFunc.GetStackInt(stack++)))
        {
            m.SetMesFileBuff(null, 0);
            return (true);
        }

        mgCStack pStack;

        fname = ScriptFunc.GetStackString(stack++);
        // The language-specific pack path is written into pPath, which DivPathName later
        // overwrites with its path output for fname.
        lang_func.ConvertLanguageFilePath(EVENT_TEXT_PACK_FILE_NAME, out pPath);
        // The explicit bool conversion of BytePtr is the success test after each load.
        if (!(bool)(pBuff = (BytePtr)GetLoadBGBuff(pPath, out size)))
        {
            throw new ScriptAssertException("_LOAD_MES:Load error");
        }
        file.DivPathName(fname, out pPath, out pFileName);
        // The file name part is first looked up inside the pack; only if that fails is fname
        // loaded directly as a file of its own.
        if (!(bool)(pBuff = (BytePtr)file.GetPackFile((FileBytePtr)pBuff, pFileName, out size)))
        {
            if (!(bool)(pBuff = (BytePtr)GetLoadBGBuff(fname, out size)))
            {
                throw new ScriptAssertException("_LOAD_MES:no data");
            }
        }

        // id must be a valid index into mEvInfo.stack_id; the stack it names receives the copied
        // text.
        if (null == (pStack = mData.mEventScene.GetStack(mData.mEvInfo.stack_id[id])))
        {
            throw new ScriptAssertException("_LOAD_MES:Stack empty");
        }

        pStack.Align64();

        // After 64-alignment, Alloc receives size/0x10 + 1. For example, 100 bytes gives 7 and 96
        // also gives 7, which covers size in 16-byte units with room to spare.
        if (null == (puts = pStack.Alloc(size / (0x10) + 1).bytes))
        {
            throw new ScriptAssertException("_LOAD_MES:Memory alloc error");
        }

        // size bytes are copied from the loaded data's current position into the stack buffer, and
        // the message gets that buffer with size, not the allocated length.
        Buffer.BlockCopy(pBuff.bytes, pBuff.pos, puts, 0, size);

        m.SetMesFileBuff(puts, size);
        return (true);
    }

    /// <summary>
    /// メッセージウィンドウを経由する効果音を鳴らす
    /// </summary>
    public bool _MES_SE_PLAY(ScriptStack stack, int argc, ref int retry, object obj)
    {
        bool se_flag = true;
        int kind;

        // With exactly two arguments, the first is a message id used to decide muting; with any
        // other count, only the kind is read.
        if (2 == argc)
        {
            CMessage m;
            if (null == (m = ((dqCScene)mData.mEventScene).GetMessage(ScriptFunc.GetStackInt(stack++))))
            {
                throw new ScriptAssertException("_MES_SE_PLAY:Message is NULL");
            }
            // 最終ページでウィンドウを閉じる場合は鳴らさない
            if (m.GetWindowCloseFlg() && m.GetPageNum() >= 1 && m.GetNowPage() + 1 == m.GetPageNum())
            {
                // With 3 pages and the current page at 2, 2 + 1 == 3, so the sound is muted; a
                // page count of 0 never mutes.
                se_flag = false;
            }
        }

        kind = ScriptFunc.GetStackInt(stack++);
        // Only kind 0 honours the mute. Kind 1 always plays with 1 as the second argument, kinds 2
        // and 3 are accepted silently, and any other kind throws.
        switch (kind)
        {
            case 0:
                if (se_flag)
                {
                    snd_mngr.sndSePlay(dq_sound.GetSystemSndID(), 0, 0);
                }
                break;
            case 1:
                snd_mngr.sndSePlay(dq_sound.GetSystemSndID(), 1, 0);
                break;
            case 2:
                break;
            case 3:
                break;
            default:
                throw new ScriptAssertException("_MES_SE_PLAY:Invalid kind type[" + kind + "]");
        }
        return (true);
    }

    /// <summary>
    /// メッセージを作成する
    /// </summary>
    public bool _SET_MES_STR(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        if (null == (m = GetMes(ScriptFunc.GetStackInt(stack++))))
        {
            throw new ScriptAssertException("_SET_MES_STR:No Message");
        }
        int id = ScriptFunc.GetStackInt(stack++);
        string str = ScriptFunc.GetStackString(stack++);
        // The script's id is 1-based, so 1 sets string slot 0.
        m.SetStr(id - 1, str);
        return (true);
    }

    // ( メッセージウィンドウに送りかなを表示しているかを判定する )
    public bool _GET_MES_OKURI(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        int mes_id;

        // Exactly one argument is required, and the bool result overwrites the slot following the
        // id.
        if (1 != argc)
        {
            throw new ScriptAssertException("_GET_MES_OKURI: Invalid argc=" + argc);
        }
        mes_id = ScriptFunc.GetStackInt(stack++);            /* mes_id */
        if (null == (m = GetMes(mes_id)))
        {
            throw new ScriptAssertException("_GET_MES_OKURI:No Message");
        }
        ScriptFunc.SetStack(stack++, m.DrawOkuri);
        return (true);
    }

    // ( メッセージデータ内の指定行のデータ番号を確認する )
    public bool _CHECK_MES_NO(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;
        int mes_id, gyou, result;

        // argc 3 counts the message id, the row and the slot that receives the result; the result
        // is 1 when CheckMesNo reports data for that row, otherwise 0.
        if (3 != argc)
        {
            throw new ScriptAssertException("_CHECK_MES_NO: Invalid argc=" + argc);
        }
        mes_id = ScriptFunc.GetStackInt(stack++);            /* mes_id */
        gyou = ScriptFunc.GetStackInt(stack++);            /* gyou */
        if (null == (m = GetMes(mes_id)))
        {
            throw new ScriptAssertException("_CHECK_MES_NO: GetMes( mes_id) fail mes_id=" + mes_id);
        }
        bool is_data = m.CheckMesNo(gyou);
        result = (is_data) ? (1) : (0);                    /* result */
        ScriptFunc.SetStack(stack++, result);
        return (true);
    }

    // ( メッセージウィンドウの中に、既存のメッセージぐらいの
    //   メッセージを描いて、直前の描き位置までを表示する)
    public bool _MES_MAKE_ADD(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        int mes_id = ScriptFunc.GetStackInt(stack++);            /* mes_id */

        if (null == (m = ((dqCScene)mData.mEventScene).GetMessage(mes_id)))
        {
            throw new ScriptAssertException("_MES_MAKE_ADD:Message is NULL");
        }

        // The branch depends on the type of the next slot: an int selects text by index and a
        // string is drawn directly. Any other type consumes nothing and returns true.
        switch (stack.GetStackType())
        {
            case SCRIPT_DATA_TYPE.TYPE_INT:
                int mes_index = ScriptFunc.GetStackInt(stack++);

                if (mes_index == -1)
                {
                    // 改行追加
                    m.MakeMesWinAdd(mes_index);
                }
                else
                {
                    string full_text;
                    // Text comes from the buffer set by _LOAD_MES when one is present; without it,
                    // the index goes to MakeMesWin.
                    if (m.GetMesFileBuff() != null && m.GetMesFileSize() >= 0)
                    {
                        if (null == (full_text = m.GetMesFileBuff()))
                        {
                            throw new ScriptAssertException("_MES_MAKE_ADD:Message is NULL");
                        }
                        int mesFileSize = m.GetMesFileSize();
                        // A buffer with size 0 passes the outer test but throws here.
                        if (0 >= mesFileSize)
                        {
                            throw new ScriptAssertException("_MES_MAKE_ADD:Message is NULL");
                        }
                        string p;
                        // GetBuffMesIdPtr finds the text for mes_index within the buffer. That
                        // text is stored as the make pointer and read back before MakeMesWin2
                        // draws it.
                        p = CMessage.GetBuffMesIdPtr(full_text, mesFileSize, mes_index);
                        m.SetMesMakePtr(p);
                        p = m.GetMesMakePtr();
                        m.MakeMesWin2(p);
                    }
                    else
                    {
                        m.MakeMesWin(mes_index);
                    }
                }
                break;

            case SCRIPT_DATA_TYPE.TYPE_STR:
                string str = ScriptFunc.GetStackString(stack++);
                m.MakeMesWin2(str);
                break;
        }
        return (true);
    }

    // ( メッセージに使用している声をセットする )
    public bool _SET_MES_VOICE_SE(ScriptStack stack, int argc, ref int retry, object obj)
    {
        CMessage m;

        // Both mes_id and the second int are read before the message check, and a missing message
        // raises ScriptAssertException.
        int mes_id = ScriptFunc.GetStackInt(stack++);            /* mes_id */
        int var_name = ScriptFunc.GetStackInt(stack++);          /* var_name */

        if (null == (m = GetMes(mes_id)))
        {
            throw new ScriptAssertException("_SET_MES_VOICE_SE:No Message");
        }
        return (true);
    }
}
