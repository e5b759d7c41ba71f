/*
 * This builds a four-row treatment list. For each party slot it hides rows whose character id is
 * outside 0 to 3, sets the face sprite by character id, and lets CheckStatusAndSetWindow show the
 * dead, curse or poison status and enable or dim the row for the chosen treatKind. SetGoldString
 * then writes the price, and for a row whose status matches it compares party gold against that
 * price. That check can dim the price and disable the row's collider again after the status step
 * enabled it. Button handlers store the pressed row in pressBtn, which Open and Close reset to
 * None.
 */
using UnityEngine;
using nsChurch;


public class ChurchTreatWindow : ChurchDelayWindow{


	private const string STATUS_LABEL = "Label_Dead";
	private const string STATUS_SPRITE = "_statusWindow_Dead";
	/// <summary>
	/// A single instance is shared by SetEnabledListWindow and SetGoldString for brightening and
	/// darkening widgets.
	/// </summary>
	private ColorChanger colorChanger = new ColorChanger();


	/**
	 * 押されたボタン
	 */
	public TreatPressBtn pressBtn ;

	protected override void PreCreate()
	{
		base.PreCreate();
		// This is set after base.PreCreate so the value assigned here is the one that remains.
		IgnoreRootTrs = false;
	}

	/**
	 * 1人目のキャラのボタンが押された
	 */
	public void PressChar1Btn()
	{
		pressBtn = TreatPressBtn.Char1;
	}

	
	/**
	 * 2人目のキャラのボタンが押された
	 */
	public void PressChar2Btn()
	{
		pressBtn = TreatPressBtn.Char2;
	}

	/**
	 * 3人目のキャラのボタンが押された
	 */
	public void PressChar3Btn()
	{
		pressBtn = TreatPressBtn.Char3;
	}

	/**
	 * 4人目のキャラのボタンが押された
	 */
	public void PressChar4Btn()
	{
		pressBtn = TreatPressBtn.Char4;
	}

	/// <summary>
	/// Entries are indexed by character id 0 to 3, so their order must match the ids; SetTreatList
	/// skips any other id before indexing.
	/// </summary>
	private static string[] FACE_SPRITE_NAME = 
	{
	"_tabEightFace",	// 8
	"_tabYangusFace",	// ヤンガス
	"_tabJssicaFace",	// ゼシカ
	"_tabKukuluFace"	// ククール
	};
	
	
	/**
	 * リスト扱いのウィンドウの文章
	 * payGoldArrayは必ず教会にいるキャラ4人分ある、
	 */
	public void SetTreatList(int[] payGoldArray , ChurchCtrlTreat.eTreatKind treatKind)
	{
		
		// とりあえずenableしてるキャラの数だけ実行する
		int i;
		// The loop always runs four times and indexes payGoldArray by slot, so the array needs at
		// least four entries.
		for(i=0;i<4;i++)
		{
			// 序列から、キャラを引く
			int charId = dq_main.SaveData.UserData.GetPartyOrder(i);
			
			// 表示しないパーティ
			if ( !((0 <= charId) && (charId<=3))){
				// 無効にして終了
				SetListActivity(false, i);
				// A skipped row gets no face, status or price update.
				continue ;
			}
			
			// 顔のスプライトを設定する
			UnityEngine.GameObject win = windowPrefabTag.prefabChildList[i].gameObject;
			// The face sprite sits at scale/face_01 under each list row.
			win = win.transform.FindChild("scale").gameObject;
			win = win.transform.FindChild("face_01").gameObject;
			win.GetComponent<UISprite>().spriteName
				= FACE_SPRITE_NAME[charId];
			

			// ステータスを調べてウィンドウを設定する
			bool isMatch = CheckStatusAndSetWindow(charId, treatKind,i);
			
			// 金額を設定する
			SetGoldString(payGoldArray[i], i ,isMatch );
		}
	}


	/*
	 * charId : キャラID
	 * treatKind : 治療対処
	 * labelId : 表示順とリンクさせる
	 *
	 * 返り値 : treatMenuで選択されたステータスの場合true
	 * 例: statusがdeadでtreatKindがDeathの場合は治療可能なのでtrue
	 */
	private bool CheckStatusAndSetWindow(int charId,ChurchCtrlTreat.eTreatKind treatKind, int labelId)
	{
		bool ret = false;
		
		// 各ステータスを調べる
		bool isDead = dq_main.SaveData.UserData.GetHp(charId, GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0;
		// Any nonzero result from NowCurseEquipAll counts as cursed.
		bool isCursed = (user_param.NowCurseEquipAll(charId) != 0);
		// 毒
		bool isPoisoned = dq_main.SaveData.UserData.CheckStatusInfo(charId, 6291456L ) == 1;
		
		// treatKindとステータスがマッチしているかどうか
		bool isDeadTreat = isDead
			&& treatKind == ChurchCtrlTreat.eTreatKind.Death;
		bool isCurseTreat = isCursed
			&& treatKind == ChurchCtrlTreat.eTreatKind.Curse;
		bool isPoisonTreat = isPoisoned
			&& treatKind == ChurchCtrlTreat.eTreatKind.Poison ;
		
		// ステータス一致度計算
		ret = isDeadTreat || isCurseTreat || isPoisonTreat ;
		
		
		// 表示を設定する
		bool isWindowActive = true;
		bool viewTreatFlag = false;
		
		// 本来はウィンドウをselfVariableを作成して一元管理して
		// やりたかったけど、それだとsetActiveが取れないのでこの形に
		if (isDead && !isCurseTreat && !isPoisonTreat )
		{
			SetStatusWindow(MsgUtility.GetDeadString()
			,STATUS_SPRITE , labelId);
			// 表示するステータスと治療処理が一致している場合のみ
			// 治療クリック出来るようにする
			viewTreatFlag = isDeadTreat;
			
		}else if(isCursed && !isDeadTreat && !isPoisonTreat ){
			SetStatusWindow(MsgUtility.GetCurseEquipString()
			,"_statusWindow_Abnormale" , labelId);
			
			// 表示するステータスと治療処理が一致している場合のみ
			// 治療クリック出来るようにする
			viewTreatFlag = isCurseTreat;
		}else if(isPoisoned && !isDeadTreat && !isCurseTreat ){
			SetStatusWindow(MsgUtility.GetPoisonString()
			,"_statusWindow_Abnormale" , labelId);
			
			// 表示するステータスと治療処理が一致している場合のみ
			// 治療クリック出来るようにする
			viewTreatFlag = isPoisonTreat;
		}else{
			// With no status to show, the label is hidden and viewTreatFlag stays false, so the
			// row is dimmed and unclickable.
			isWindowActive = false;
		}

		// This runs before SetGoldString, which may later turn the collider off again when gold is
		// short.
		SetEnabledListWindow( viewTreatFlag , labelId );
		
		// ステータスを表示する
		SetStatusWindowActivity( isWindowActive , labelId);
		
		// The result is true whenever any status matches treatKind, whichever status was chosen
		// for display.
		return ret ;
	}

	/**
	 * ステータスウィンドウの文字と表示を設定する
	 */
	private void SetStatusWindow(string text, string spriteName , int labelId)
	{
		// 描画されていないウィンドウは参照できない
		Debug.AssertMsg( IsCreateWindow , "window is not created!");
		// STATUS_SPRITE is the name of the child object, but the sprite it shows is set separately
		// from the spriteName argument.
		UnityEngine.GameObject win = windowPrefabTag.prefabChildList[labelId].gameObject;
		// 子供取得しないといけけないので
		// 毎回FindChildするのもなんなので
		// UILabelとUISprite取得するように変更
		UILabel label
			= win.transform.FindChild(STATUS_LABEL).gameObject.GetComponent<UILabel>();
		UISlicedSprite sprite
			= win.transform.FindChild(STATUS_SPRITE).gameObject.GetComponent<UISlicedSprite>();
		
		// テキスト
		label.text = text;
		sprite.spriteName = spriteName;
	}
	
	/**
	 * ステータスウィンドウの表示・非表示を設定する
	 */
	private void SetStatusWindowActivity(bool activity , int labelId)
	{
		// 描画されていないウィンドウは参照できない
		Debug.AssertMsg( IsCreateWindow , "window is not created!");
		UnityEngine.GameObject win = windowPrefabTag.prefabChildList[labelId].gameObject;
		var label = win.transform.FindChild(STATUS_LABEL).gameObject;
		var sprite = win.transform.FindChild(STATUS_SPRITE).gameObject;
		
		//表示・非表示を設定
		label.SetActive(activity);
		sprite.SetActive(activity);

	}

	/**
	 * 選択状態かどうかをセットする
	 * falseで無効で暗くなります
	 */
	public void SetEnabledListWindow(bool enabled , int labelId){
		// 描画されていないウィンドウは参照できない
		Debug.AssertMsg( IsCreateWindow , "window is not created!");
		UnityEngine.GameObject win = windowPrefabTag.prefabChildList[labelId].gameObject;
		
		// 有効無効設定
		win.GetComponent<BoxCollider>().enabled = enabled;
		
		// 色変更
		float darknessRate = enabled? 1f: ColorChangerSettings.DEFAULT_DARKNESS_RATE;
		UIWidget[] widgets = win.GetComponentsInChildren<UIWidget>();
		colorChanger.ChangeBrightness( widgets ,darknessRate,false);
	}

	/**
	 * 金額の文字列を変化させる
	 */
	private void SetGoldString(int payGold , int labelId , bool isMatch)
	{
		// 描画されていないウィンドウは参照できない
		Debug.AssertMsg( IsCreateWindow , "window is not created!");

		// 一致時は70＋labelId (0,1,2,3)、不一致時は75のメッセージを使う
		int msgIndex = isMatch ? 70 + labelId : 75;
		UnityEngine.GameObject win = windowPrefabTag.prefabChildList[labelId].gameObject;
		// Labels are numbered from 01, so row 0 reads "Label_GPoint01".
		UnityEngine.GameObject labelObj =
			win.transform.FindChild("Label_GPoint" + string.Format("{0:D2}", (labelId + 1))).gameObject;
		

		// メッセージを設定
		SetLabelText( labelObj.GetComponent<UILabel>(),65000 + msgIndex) ;
		// 金額を設定
		SetTagValue( labelObj.GetComponent<UILabel>() , labelId , payGold , true );


		// お金が足りているか確認
		if(isMatch)
		{
			int nowPartyMoney = user_param.GetPartyMoney();
			// Gold exactly equal to the price counts as enough.
			bool isValid = (nowPartyMoney >= payGold) ;
			
			UnityEngine.GameObject labelObjInsufficient =
				win.transform.FindChild("Label_MoneyInsufficient").gameObject;

			TweenPosition useTweenView;
			//要素取得
			useTweenView = labelObjInsufficient.GetComponent<TweenPosition>();

			//表示させるためにゲームオブジェクトのTweenを再生して
			useTweenView.Play(!isValid);
			
			//色を変える
			// 色変更
			UIWidget[] widgets = labelObj.GetComponentsInChildren<UIWidget>();
			float brightness = isValid ? 1f : ColorChangerSettings.DEFAULT_DARKNESS_RATE;
			colorChanger.ChangeBrightness( widgets , brightness ,false);

			// This overrides the collider state from SetEnabledListWindow, so a matching row the
			// party cannot afford stays unclickable.
			win.GetComponent<BoxCollider>().enabled = isValid;
		}
	}

	/**
	 * リストのアクティビティセット
	 */
	private void SetListActivity(bool activity,int labelId)
	{
		// 描画されていないウィンドウは参照できない
		Debug.AssertMsg( IsCreateWindow , "window is not created!");
		UnityEngine.GameObject win = windowPrefabTag.prefabChildList[labelId].gameObject;
		win.SetActive(activity);
	}

	/**
	 * 開く処理
	 */
	public bool Open()
	{
		// Clearing the selection before opening keeps a press from the previous opening from being
		// read again.
		pressBtn = TreatPressBtn.None;
		return base.Open(0);
	}

	/**
	 * 閉じる処理
	 */
	public bool Close()
	{
		pressBtn = TreatPressBtn.None;
		return base.Close(0);
	}

	/**
	 * 現在のボタンの入力状態を返します
	 * TreatPressBtn.Noneなら未入力状態
	 */
	public TreatPressBtn PressBtn
	{
		get{
			return pressBtn;
		}
	}
	
}
