/*
 * Fills a save-slot window. Columns 0-2 come from stored saves and column 3 from the current game,
 * each showing name, play time, place and party face icons found by child path under
 * WritingOfAdventure(Clone). The same label logic can write into message tags instead. Save
 * buttons set pressBtn, which Open and Close reset to None and which gives the slot number for a
 * column that shows current data. Open and Close use a delayed special tween instead of the base
 * tweens.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
public class ChurchPrayWindow : ChurchDelayWindow
{
	/* ---定数宣言------------------------------------- */
	private const int PARTY_NUM = 4;	// キャラクタの数
	public	const int PRAY_SPECIAL_OPEN_CLOSE = 3;
	
	/* ---フィールド宣言------------------------------------- */
	private string[]	faceIconName	= {"Eight", "Yangus", "Jessica", "Kukulu"};
	/// <summary>
	/// Last save button pressed; Open and Close reset it to None.
	/// </summary>
	public nsChurch.PrayPressBtn pressBtn;
	
	// コンストラクタ
	public ChurchPrayWindow()
	{
	}
	
	public void SetWritingOfAdventure()
	{
		// Columns 0-2 show stored saves and column 3 the data about to be saved.
		for( var i=0; i<3; i++ ){
			SetSaveDataToColumn( i, false, false );	// セーブしようとしていないので、欄毎のモードで表示
		}
		SetSaveDataToColumn( 3, true, false );				// セーブするので、メッセージ用でSetText
	}
	
	/// セーブデータを表示
	public bool SetSaveDataToColumn( int saveId, bool isSave=false, bool outToMsgWindow=false )
	{
		CDqSaveData saveData = new CDqSaveData();
		
		// ロードの場合、指定欄をロード
		nsChurch.LoadMissType loadMissType = nsChurch.LoadMissType.None;
		// Saving copies the current save data and stamps the current map. Loading reads slot
		// saveId and marks the column as empty (NoUse) if the load fails.
		if( isSave ){
			dq_main.SaveData.CopyTo( saveData );
			saveData.SaveMapNo = dq_mapjump.GetNowMapNo();	// 現在のマップを取得
		}else{
			var ret = saveData.Load( (eSaveCommonProcess)saveId );				/// セーブデータ表示
			if( !ret ){
				loadMissType = nsChurch.LoadMissType.NoUse;	// [空き]
			}
		}
		
		if( IsCreateWindow )
		{
			// Prefab columns are 1-based: saveId 0 gives list01_pos/save_data01, and saveId 3
			// gives list04_pos/save_data04.
			int col = saveId+1;
			string labelRoot_path = string.Format( "list{0:D2}_pos", col );
			string labelSet_path = string.Format( "save_data{0:D2}", col);
			
			GameObject labelSet		= gameObject;
			labelSet		= labelSet.transform.FindChild("WritingOfAdventure(Clone)").gameObject;
			labelSet		= labelSet.transform.FindChild(labelRoot_path).gameObject;
			labelSet		= labelSet.transform.FindChild(labelSet_path).gameObject;
			var button		= labelSet.transform.FindChild("btn_02").gameObject;
			
			// The labels sit under the btn_02 child; face icons are shown only for a column whose
			// load succeeded.
			SetSaveDataLabel( button, saveData, saveId, isSave, outToMsgWindow, loadMissType );
			
			if( loadMissType == nsChurch.LoadMissType.None ){
				var faceIcon		= labelSet.transform.FindChild("FaceIcon").gameObject;
				SetFaceIcon( faceIcon, saveData );		// 顔アイコン表示
			}
		}
		
		// Always returns true, even when the load failed or the window is not created.
		return true;
	}
	
	/// 顔アイコンを表示
	private void SetFaceIcon( GameObject faceIcon, CDqSaveData svd )
	{
		CUserData userData = svd.UserData;
		var counter				= 0;
		var svDataIndex			= 0;
		int charaIndex;
		int[] jobIndex			= { 1, 4, 2, 3 };
		
		// The party count from the save is capped at PARTY_NUM (4).
		var faceIconNum = user_param.CheckPartyExistNumOnSaveData( svd );
		
		// 1-4人までのセーブデータを表示
		if( faceIconNum > PARTY_NUM ){
			faceIconNum = PARTY_NUM;
		}
		
		// 全員を表示前にNoneへ
		var disableTruPos = new Vector3( 700, 0, 0 );
		var tag = faceIcon.GetComponent(typeof(PrefabChildTag)) as PrefabChildTag;
		// Every icon is first moved to x = 700 and every level label is blanked, so members not
		// placed below stay out of view.
		for( var i=0; i<tag.otherGameObjectList.Length; i++ ){					// 顔アイコン非表示
			tag.otherGameObjectList[i].transform.localPosition = disableTruPos;
		}
		for( var i=0; i<tag.textList.Length; i++ ){									// Lvラベル非表示
			if(tag.textList[i] != null){
				tag.textList[i].text = string.Empty;
			}
		}

		for( var saveIndex=0; saveIndex<faceIconNum; saveIndex++ )
		{
			// Slot saveIndex goes to position "{n:D2}_pos" with n = saveIndex + 1 (counter stays
			// 0), so the first member goes to 01_pos.
			charaIndex = userData.GetPartyOrder( saveIndex );
			svDataIndex = saveIndex + counter;
			svDataIndex ++;
			string facePos_path			= string.Format( "{0:D2}_pos", svDataIndex );

			var tru		= faceIcon.transform.FindChild( facePos_path ).gameObject;
			// The icon and its "Label_" + name + "_point" level label are chosen by character
			// number through faceIconName, so the level comes from that character.
			var icon	= faceIcon.transform.FindChild( faceIconName[charaIndex] ).gameObject;
			// Lv表示ラベル取得
			var label	= icon.transform.FindChild( "Label_" + faceIconName[charaIndex] + "_point").gameObject;
			// Lv取得
			int charaLv = userData.GetLevel( charaIndex );
			
			// Lvセット
			SetTagValue( label.GetComponent("UILabel") as UILabel, jobIndex[charaIndex], charaLv );
			
			// 顔アイコンセット
			icon.transform.localPosition = tru.transform.localPosition;
			
			// When scenario bit 2 is clear and bit 21 is set, the loop stops after the first
			// member, so only one icon is shown.
			var masterAttestationFlag = svd.Scenario.GetBitFlag(2);
			var destroyGardFlag = svd.Scenario.GetBitFlag(21);
			if(!masterAttestationFlag && destroyGardFlag)
			{
				break;
			}
		}
	}
	
	// ラベルに書き出し
	private void SetSaveDataLabel( GameObject labelSet, CDqSaveData svd, int saveId, bool isSave, bool outToMsgWindow, nsChurch.LoadMissType loadMissType )
	{
		// 名称加工
		string sName;
		sName = svd.UserData.PlayerName;
		// A file attribute of 1 adds a star to the name.
		if(svd.FileAttr == 1){					// ファイル属性が1ならば名前欄に★を付ける
			sName += "★";
		}
		
		// 時間
		ulong playSec = svd.PlayTimeSec;
		// When the column shows data being saved, saveId is replaced by the pressed button's value
		// and the current session's play time is added. A star is also added from scenario bit 601
		// if the attribute did not already add one.
		if( isSave ){
			saveId = (int)pressBtn;
			
			playSec += mloop.GetPlayTimeSec();
			
			// 属性が1以外でフラグが立っていれば★を付ける
			if( svd.FileAttr != 1 && svd.Scenario.GetBitFlag( 601 ) ){
				sName += "★";
			}
		}
		string  sTime = MsgUtility.GetHourMinString( playSec );		// "00:00"を返す
		
		// マップ名
		string sPlace = FieldSaveInfo.GetSaveMapName( svd.SaveMapNo );
		
		// メッセージウィンドウに表示するのか、
		if( outToMsgWindow ){
			// Message mode puts the 1-based slot number in tag value 0 and the name and time in
			// tag strings 0 and 1; the place is not used. For a failed load both strings are
			// blanked, and the empty or broken text goes to string 0 or 1.
			if( loadMissType == nsChurch.LoadMissType.None ){
				MessageWindowUtility.SetTagValue( 0, saveId+1 );	// メッセージのタグ埋込み : 番号
				
				MessageWindowUtility.SetTagString( 0, sName );	// メッセージのタグ埋込み : 名前
				MessageWindowUtility.SetTagString( 1, sTime );	// メッセージのタグ埋込み : 時間
			}else{
				MessageWindowUtility.SetTagString( 0, string.Empty );	// メッセージのタグ埋込み : 名前
				MessageWindowUtility.SetTagString( 1, string.Empty );		// メッセージのタグ埋込み : 時間
				
				// [空き]
				if( loadMissType == nsChurch.LoadMissType.NoUse ){
					MessageWindowUtility.SetTagValue(0, saveId+1);
					MessageWindowUtility.SetTagString(0, MessageManager.GetCommonMsgBody(65050, true));	// 「{0}」
				}
				// [壊れています]
				else if( loadMissType == nsChurch.LoadMissType.Break ){
					MessageWindowUtility.SetTagValue(0, saveId+1);
					MessageWindowUtility.SetTagString(1, MessageManager.GetCommonMsgBody(65051, true));	// 「{1}」
				}
			}
		// ラベルに表示するのか
		}
		else
		{
			var labelName			= labelSet.transform.FindChild("Label_1Name").gameObject;
			var labelTime			= labelSet.transform.FindChild("Label_2Time").gameObject;
			var labelPlace			= labelSet.transform.FindChild("Label_3Place").gameObject;

			// ロードの場合、空きか、壊れているか
			if( loadMissType == nsChurch.LoadMissType.None ){
				// Label mode writes the number and name into the name label and the time and place
				// into their own labels. A failed load blanks all three and puts the empty or
				// broken text into the name label.
				SetTagValue( labelName.GetComponent("UILabel") as UILabel, 0, saveId+1 );
				SetTagString(labelName.GetComponent("UILabel") as UILabel, 0, sName);
				SetTagString(labelTime.GetComponent("UILabel") as UILabel, 1, sTime);
				SetTagString(labelPlace.GetComponent("UILabel") as UILabel, 2, sPlace);
			}else{
				( labelName.GetComponent("UILabel") as UILabel ).text = String.Empty;
				( labelTime.GetComponent("UILabel") as UILabel ).text = String.Empty;
				( labelPlace.GetComponent("UILabel") as UILabel ).text = String.Empty;
				
				// [空き]
				if( loadMissType == nsChurch.LoadMissType.NoUse ){
					SetTagValue( labelName.GetComponent("UILabel") as UILabel, 0, saveId+1 );
					SetTagString(labelName.GetComponent("UILabel") as UILabel, 0, MessageManager.GetCommonMsgBody(65050, true));
				}
				// [壊れています]
				else if( loadMissType == nsChurch.LoadMissType.Break ){
					SetTagValue( labelName.GetComponent("UILabel") as UILabel, 0, saveId+1 );
					SetTagString(labelName.GetComponent("UILabel") as UILabel, 0, MessageManager.GetCommonMsgBody(65051, true));
				}
			}
		}
	}
	private void SetText(string msg, int label_id)
	{
		// Writes only when the window is created; label_id indexes windowPrefabTag.textList.
		if( IsCreateWindow ){
			Debug.AssertMsg( windowPrefabTag != null, "no prefab tag!" );
			windowPrefabTag.textList[label_id].text = msg;
		}
	}
	
	// セーブ一のボタンが押されたら
	public void PressSave1Btn()
	{
		// Button handlers only record which slot was pressed; GetPressBtn returns it.
		pressBtn = nsChurch.PrayPressBtn.Save1;
	}
	
	// セーブ二のボタンが押されたら
	public void PressSave2Btn()
	{
		pressBtn = nsChurch.PrayPressBtn.Save2;
	}
	
	// セーブ三のボタンが押されたら
	public void PressSave3Btn()
	{
		pressBtn = nsChurch.PrayPressBtn.Save3;
	}
	
	// 開始
	public override bool Open( int move_no = 0 )
	{
		// pressBtn is reset even if the window is already open, so a press from before is not
		// reported after reopening.
		pressBtn = nsChurch.PrayPressBtn.None;
		
		if( !openFlg ){
			moveFlg = true;
			// Uses the delayed special tween at move_no instead of the base tweenList; its finish
			// callback clears moveFlg.
			var doDialog = windowPrefabTag.tweenSpecialPlayList[move_no] as TweenDelayPlay;
			doDialog.PlayForward(TweenDelayPlay.DelayIndex.Max, gameObject, "MoveFinishCallback");
			openFlg = true;
			return true;
		}

		return false;
	}
	
	// 終了
	public override bool Close( int move_no = 0 )
	{
		pressBtn = nsChurch.PrayPressBtn.None;

		if( openFlg ){
			moveFlg = true;
			var play = windowPrefabTag.tweenSpecialPlayList[move_no] as TweenDelayPlay;
			play.PlayReverse(TweenDelayPlay.DelayIndex.Max, gameObject, "MoveFinishCallback");
			openFlg = false;
			return true;
		}

		return false;
	}
	
	// アニメーション終了時
	private void MoveFinishCallback()
	{
		moveFlg = false;
	}
	
	public nsChurch.PrayPressBtn GetPressBtn()
	{
		nsChurch.PrayPressBtn result = pressBtn;
		return result;
	}
	
	protected override void PreCreate()
	{
		base.PreCreate();
		IgnoreRootTrs = false;
	}
	
	// ボタンの無効化
	public void SetSaveButtonEnabled( bool enabled )
	{
		GameObject labelSet		= gameObject;
		labelSet		= labelSet.transform.FindChild("WritingOfAdventure(Clone)").gameObject;

		// Only the colliders of columns 1-3 (stored saves) are toggled; column 4 is left as it is.
		for( int index=1; index<=3; index++ )
		{
			string labelRoot_path		= string.Format( "list{0:D2}_pos", index );
			string labelSet_path		= string.Format( "save_data{0:D2}", index);
			string button_path			= "btn_02";
			
			var collider		= labelSet.transform.FindChild(labelRoot_path).gameObject;
			collider			= collider.transform.FindChild(labelSet_path).gameObject;
			collider			= collider.transform.FindChild(button_path).gameObject;

			collider.GetComponent<BoxCollider>().enabled = enabled;
		}
	}
}
