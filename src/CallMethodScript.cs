/*
 * Gathers every UISprite on its object at wake; PrintOK logs "ok" and switches the first one to
 * the "Light" sprite.
 */
using UnityEngine;

public class CallMethodScript : MonoBehaviour
{
	/** キャンペーン画像用スプライト */
	public UISprite m_ui_sprite;
	private UISprite[] ui_sprite;


	// Use this for initialization
	void Awake ()
	{
		ui_sprite = gameObject.GetComponents<UISprite> ();
	}
	
	//Android側から命令を受け取るメソッド
	void PrintOK ()
	{
		print ("ok\n");
		ui_sprite [0].spriteName = "Light";
	}
}
