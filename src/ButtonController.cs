using UnityEngine;


/// <summary>
/// Reacts to an NGUI press on this button. Each release toggles an ON/OFF state, plays the
/// referenced label's position and color tweens, and writes ON or OFF into this object's child
/// label. WhenFinishedMoveLabel then resets and disables the color tween.
/// </summary>
public class ButtonController : MonoBehaviour {
	
	//ラベルを参照するためのクラスメンバ変数
	public UILabel m_label;

    bool                m_switch;
	
	void Start () {

        m_switch = false;

	}
	
	void Update () {

	}

	//ボタンを押した時の処理①  押したときと離した時で判定
	void OnPress(bool isDown) {
		if(isDown) {
			m_label.text = "ボタンが押されました";
		}
		else {
			m_label.text = "ボタンが離されました";
			
            m_switch = !m_switch;

            TweenPosition tweenPosition = m_label.GetComponent<TweenPosition>();
			if(tweenPosition != null) {
						// Play(true) runs the tween forward and Play(false) backward, so the label
						// moves out and back on alternate releases.
						tweenPosition.Play(m_switch);
			}
			
			TweenColor tweenColor = m_label.GetComponent<TweenColor>();
			if(tweenColor != null) {
				tweenColor.Play(true);
			}
			//ラベルを呼んでる
			UILabel label = this.gameObject.GetComponentInChildren<UILabel>();
			if(m_switch ) {
				label.text = "ON";
			}
			else {
				label.text = "OFF";
			}

		}
	}

	void OnClick() {
		
	}
	
	//ラベルが移動し終わった後に呼ばれる(移動し終わった後色を消す)
	void WhenFinishedMoveLabel() {
		//設定処理が終わったので、ラベルをリセットしてから無効化する
		TweenColor tweenColor = m_label.GetComponent<TweenColor>();
		if(tweenColor != null) {
			tweenColor.Reset();
			tweenColor.SetEnable(false);
		}
	}
}
