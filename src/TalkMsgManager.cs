/**
 * TalkMsgManager.cs
 * 教会会話、ショップ会話用のテキストの読み込み、アクセスに使用するマネージャ
 * 現在はメッセージ文字列のみで、 wait, scroll等は各会話本体で処理するタグで扱う
 *
 */
using UnityEngine;

public static class TalkMsgManager
{
    public enum PlaceID
    {
        None = 0,
        Church,
        Shop,
        Num,
    }

    private static PlaceID          _place;
    /// <summary>
    /// One entry per PlaceID; SetMsgBuff fills only Church and Shop, so the None entry stays null.
    /// </summary>
    private static CMsgString[][]   _msgData            = new CMsgString[(int)PlaceID.Num][];
    private static bool             _setMsgBuff         = false;

    /// <summary>
    /// Only selects the place; GetMsg finds data only after SetMsgBuff has filled the buffers.
    /// </summary>
    public static void Init(PlaceID place)
    {
        _place = place;
    }

    public static void Exit()
    {
        _place = PlaceID.None;
    }

    /// <summary>
    /// メッセージを取得する。
    /// </summary>
    /// <returns>The message.</returns>
    /// <param name="msgNo">Message no.</param>
    public static string GetMsg(int msgNo)
    {
        return CMsgString.GetStr (GetMsgData(), msgNo);
    }

    // 取得できていなかったら例外とはせずnullを返す
    public static CMsgString[] GetMsgData()
    {
        // Returns null when the current place is None, as after Exit, or before SetMsgBuff has
        // run.
        return _msgData [(int)_place];
    }

    public static void SetMsgBuff()
    {
        // Loads the buffers once; later calls return here, even after Exit.
        if (_setMsgBuff)
        {
            return;
        }
        
        // 教会会話
        _msgData [(int)PlaceID.Church] = MessageManager.SetBuff( dq_menu.mc_talk_message_data.buff.bytes );
        
        // ショップ会話
        _msgData [(int)PlaceID.Shop] = MessageManager.SetBuff( dq_menu.cmd_shoptalk_message_data.buff.bytes );
                
        _setMsgBuff = true;
    }
}
