/*
 * For each of four party slots, this reads the character id from the party order and hides the
 * slot when the id is outside 0 to 3. Otherwise it fills the slot's label with either a fixed
 * message for characters at ENOUGH_STRONG_LV or above, or a message carrying the experience still
 * needed for the next level. SetFontColor separately tints each label by whether that character's
 * HP is above zero. Both write through windowPrefabTag.textList indexed by slot, and SetText only
 * writes while the window is both created and open.
 */
using nsChurch;
using MessageAttachTagData;

public class ChurchTopExpWindow : ChurchDelayWindow{

	/// <summary>
	/// Characters at or above this level get message 65012 instead of a remaining-experience
	/// figure.
	/// </summary>
	private const int ENOUGH_STRONG_LV = 98;
	private const int CHAR_ID_MIN = 0;
	private const int CHAR_ID_MAX = 3;
	// ウィンドウに表示する数
	private const int PARTY_NUM = 4;
	private enum eExpTextLabel
	{
		Label1,
		Label2,
		Label3,
		Label4,

		Num,
	};

	/**
	 * あとどれだけ経験値が必要かのメッセージをセットする
	 * あと, ENOUGH_STRONG_LV以上のキャラクタに対しては, 別のテキストをセットし直す
	 */
	public void SetTextMessage()
	{
		for(int i = 0; i < PARTY_NUM; i++){

			int charaId = dq_main.SaveData.UserData.GetPartyOrder(i);

			// 表示しないパーティ
			if ( !((CHAR_ID_MIN <= charaId) && (charaId<=CHAR_ID_MAX))){
				// 無効にして終了
				SetTextActivity(false, i);
			} else {

				// Both stay 0 when no parameter is found, so such a character falls to the else
				// branch and needs the experience for level 1.
				int level = 0;
				int exp = 0;
				DQ_PERSON_STATUS_PARAM sourceData
					= dq_main.SaveData.UserData.GetUnitParamCharaID(charaId);
				if( sourceData != null)
				{
					level = sourceData.GetLevel() ;
					exp = (int)sourceData.GetExp() ;
					Debug.AssertMsg((exp >= 0),("sign bit err!"));
				}

				if ( ENOUGH_STRONG_LV <= level)
				{
					// 強い人用ののメッセージ設定し直す
					SetText( 65012, i );
				}
				else
				{
					// 必要経験値を計算
					int nextExp = player_grow.GetNextExp(charaId, level + 1);
					// Example: exp 1000 with GetNextExp giving 1200 for level+1 yields 200, which
					// is shown under message 65010.
					int reqExp = nextExp - exp;
					if(reqExp <= 0){
						// 異常な値のため、ゲーム上絶対に得られない値を表示
						SetText(65011, i);
					} else {
						// The message has to be set first, because SetTagValue then writes reqExp
						// into tag 0 of that same label.
						SetText(65010, i);
						//表示
						SetTagValue( windowPrefabTag.textList[i] , 0 , reqExp , true );

					}
				}
			}
		}
	}

	/*
	 * フォントの色をセットする
	 */
	public void SetFontColor()
	{
		if ( ! IsCreateWindow ) {
			return;
		}

		Debug.AssertMsg((windowPrefabTag != null) , "no prefab tag!" );

		// とりあえずenableしてるキャラの数だけ実行する
		int i,num;
		// The count is capped at PARTY_NUM so the loop never indexes textList beyond the four
		// labels.
		num = user_param.CheckNowPartyExistNum() ;
		
		if( num > PARTY_NUM ){
			num = PARTY_NUM;
		}
		for (i = 0;i < num;i ++)
		{
			// 序列から、キャラを引く
			int charaId = dq_main.SaveData.UserData.GetPartyOrder(i);

			//そのキャラがdeadかどうか
			DQ_PERSON_STATUS_PARAM param = dq_main.SaveData.UserData.GetUnitParamCharaID(charaId);
			// A missing parameter leaves HP at 0, so that slot gets the dead colour.
			int hp = 0;
			if ( param != null) {
				hp = param.GetHp();
			}

			// HPに応じた色を取る
			UnityEngine.Color color = (hp > 0) ?
				NGUIGlobalSetting.COLOR_DEFAULT
				: NGUIGlobalSetting.COLOR_DEAD ;

			windowPrefabTag.textList[i].color = color;

		}

	}

	/**
	 * 対象のウィンドウを表示させる
	 * 0からのindex
	 */
	private void SetTextActivity(bool activity , int labelId)
	{
		if ( IsCreateWindow ) {
		
			// Slot indices are 0-based but the child names are 1-based, so slot 0 maps to
			// "win_12_1".
			labelId += 1 ;
	
			UnityEngine.GameObject gameObject ;
			// windowPrefabTagでfind by nameで取る場合
			// prefabがnoinstance化されているために
			// 子供を取得できないためにこういう形で処理を行っています
			gameObject = base.gameObject.transform.FindChild("Church_Top2(Clone)").gameObject;
			string path = "win_12_" + labelId.ToString();
			gameObject = gameObject.transform.FindChild( path ).gameObject;
			gameObject.SetActive( activity );
		}
	
	}
	

	/**
	 * ウィンドウの表示文字を設定する
	 * labelId に代入する値は、0から数える
	 */
	private void SetText( int msgId , int labelId)
	{
		if ( IsCreateWindow ) {
		
			Debug.AssertMsg((windowPrefabTag != null) , "no prefab tag!" );
	
			// Text is changed only while the window is open as well as created; otherwise the
			// label keeps its previous message.
			if (IsOpen) {
	
				string msg = MessageManager.GetCommonMsgBody(msgId, true);
				windowPrefabTag.textList[labelId].text = msg;
				windowPrefabTag.textList[labelId].messageId = msgId;
				
			}
		}
	}
}
