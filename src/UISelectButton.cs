/*
 * Serializable data holders for select buttons: the parts of one button, and a target, method name
 * and delay for a call made when a button is pressed.
 */
using UnityEngine;

[System.Serializable]
public class OneSelectButton {//個々のボタン情報
    public GameObject button;//ボタン
    public UISprite frame;//ボタンまわりのフレーム画像
    public UILabel text;//表示するテキスト
    public UIButtonInvoke invoke;//押した時に呼ぶメソッド
}

[System.Serializable]
public class ButtonInvokeInf {//ボタンが押された時に呼ぶメソッドのデータ群を管理
    public MonoBehaviour target;//スクリプト
    public string invoke;//メソッド名
    public float delaySecond;//呼び出し時のディレイ

    //コンストラクタ
    public ButtonInvokeInf(MonoBehaviour mono, string str, float sec){
        target = mono;
        invoke = str;
        delaySecond = sec;
    }
    //デフォルト
    public ButtonInvokeInf(){
        target = null;
        invoke = string.Empty;
        delaySecond = 0;
    }
}
