/*
 * Turns touches over a list of radio buttons into selection, double-tap decisions and horizontal
 * slide page moves. Each frame, Update runs a small step machine (WAIT, then SEARCH or SEARCH2TAP,
 * then DECIDE or ACTIVE, then back to WAIT) and may pass through several steps in one frame; it
 * reads touch state from the virtual CheckTouch and IsTouchNow and the position from nowTouchPos.
 * SetTouchButton is the common path for a selection: it records nowTouchButton and its index,
 * calls SetButtonActive, fires the configured SendMessage target or the button's UIButtonInvoke,
 * and moves hormingObject. Visual changes go through virtual hooks that only log here. A change of
 * selectBtnIndex raises UpdateListItem for one frame.
 */
using UnityEngine;

public class UIAreaItemPanelRadioButtonBase  : MonoBehaviour
{
	public enum CHECK_SELECT_TYPE
	{
		PRESSING,   //押したときに即決定
		RELEASED,   //離したときに決定(押した時の位置から移動しても良い)
	}

	protected CHECK_SELECT_TYPE checkSelectType;
	public CHECK_SELECT_TYPE CheckSelectType
	{
		get { return checkSelectType; }
		set { checkSelectType = value; }
	}

	/// <summary>
	/// Returned by the searches when no button matches. ALL_SELECT_INDEX (0) is used as the index
	/// while all-select is on, so it shares its value with the first list entry.
	/// </summary>
	public const int SELECT_INDEX_INVALID = -1;
	private const   int ALL_SELECT_INDEX = 0;

	/// <summary>
	/// With TWICE, a release on a button only selects it, and a later tap that begins and ends on
	/// the selected button goes through SEARCH2TAP and fires the twice-tap action. With any other
	/// value, a release on a button leads to ACTIVE on the next Update.
	/// </summary>
	public AreaItemTAPACTIVE tapDecideAction = AreaItemTAPACTIVE.TWICE;
	public GameInputEvent inputEvent;

	public Vector2 touchAreaSize= new Vector2(0, 0);
	public Vector3 touchAreaOffset = new Vector3(0, 0, 0);
	public UIRadioButton[] listItems = new UIRadioButton[0];			//リストにあるボタンタグ
	public int[] listItemsOpt = new int[0];
	/// <summary>
	/// Built in Start with one entry per listItems entry, at the same index.
	/// </summary>
	private UIButtonInvoke[] listItemsInvoke = new UIButtonInvoke[0];	//リストにあるボタンの実行対象
	public int[] listItemsIndex = new int[0];

	/// <summary>
	/// The four script and method-name pairs are called through SendMessage. The active pair runs
	/// when a button becomes selected with invoke on, the select pair runs in DECIDE, the twice-tap
	/// pair runs on a double tap or in ACTIVE, and the release pair runs when a release hits no
	/// button.
	/// </summary>
	public MonoBehaviour activeScriptWithMethodToInvoke;		//ユーザ指定のスクリプトメソッド
	public MonoBehaviour selectScriptWithMethodToInvoke;		//ユーザ指定のスクリプトメソッド
	public MonoBehaviour twiceTapScriptWithMethodToInvoke;
	public MonoBehaviour releaseScriptWithMethodToInvoke;
	public string activeMethodToInvoke = string.Empty;	//ユーザ指定のスクリプト上のメソッド（引数なし)
	public string selectMethodToInvoke = string.Empty;	//ユーザ指定のスクリプト上のメソッド（引数なし)
	public string twiceTapMethodToInvoke = string.Empty;	//ユーザ指定のスクリプト上のメソッド（引数なし)
	public string releaseMethodToInvoke = string.Empty;
	/// <summary>
	/// Played by SetTouchButton only when soundFg is set, which only the touch-driven
	/// SearchTouchObject passes. DUMMY means silent.
	/// </summary>
	public SystemSeCall.SystemSeId soundToPlay = SystemSeCall.SystemSeId.SY_CURSOR;	//触ったときに再生したい音
	/// <summary>
	/// Fallback sound, used only when the current button's own soundOnTwiceTap is DUMMY.
	/// </summary>
	public SystemSeCall.SystemSeId soundOnTwiceTap = SystemSeCall.SystemSeId.SY_OK;	//ダブルタップした時に再生したい音
	private enum ACTION_STEP
	{
		WAIT,
		SEARCH,
		SEARCH2TAP,
		DECIDE,
		ACTIVE,
		NUM,
	}
	private ACTION_STEP step = ACTION_STEP.WAIT;

	public bool ClearInfoOnDisable = true;                  //setActive(false)のときタッチ情報をクリアするかどうか
	/// <summary>
	/// Nothing in this class assigns it after initialisation. The hit tests in SEARCH and
	/// SEARCH2TAP and SlideCheck all read it as the current touch position.
	/// </summary>
	protected Vector2 nowTouchPos = new Vector2(640, 960);	//現在のタッチ情報

	private UIRadioButton nowTouchButtonChangeImage;
	/// <summary>
	/// The setter caches the button's UIButtonInvoke only when the value is non-null and
	/// playInvokeOnPress is true. Assigning null keeps the previously cached invoke target, which
	/// CallActiveListItem still uses.
	/// </summary>
	public UIRadioButton nowTouchButton
	{
		get { return nowTouchButtonChangeImage; }
		private set {
			nowTouchButtonChangeImage = value;
			if( nowTouchButtonChangeImage != null && playInvokeOnPress ) {
				nowTouchButtonInvoke = nowTouchButtonChangeImage.gameObject.GetComponent<UIButtonInvoke>();
			}
		}
	}
	/// <summary>
	/// When false, Update returns after the UpdateListItem pulse and before reading any input.
	/// </summary>
	private bool listSelectEnabled = true;				//リスト決定を有効にするかどうか
	private UIButtonInvoke nowTouchButtonInvoke;				//現在タッチ中のボタンの実行対象

	public UIRadioButton activeFirstButton;         //一番初めにアクティブにしておくボタン
	public bool activeFirstMethodCall = true;       //初めにアクティブにしたボタンで、メソッドを呼ぶかどうか
	/// <summary>
	/// Consumed once by OnEnable, and only when activeFirstButton is null. It is then applied
	/// silently and cleared.
	/// </summary>
	public UIRadioButton onEnableSetTouchButton { get; set;}

	/// <summary>
	/// Moved by MatchHormingObject to the touch point or to the selected button. hormingDirX and
	/// hormingDirY choose which axes follow; z is never changed.
	/// </summary>
	public GameObject hormingObject;
	/// <summary>
	/// Used only in the non-TWICE release path when IsTouchNow still reports a touch. If true, it
	/// clears the selection and calls the release method.
	/// </summary>
	public bool onOutAreaTouchDeactiveOnOnceMode = true;
	public bool hormingDirX = true;
	public bool hormingDirY = true;
	/// <summary>
	/// Writing this field directly skips the selectBtnIndex setter, so no UpdateListItem pulse
	/// happens and the old index is not recorded.
	/// </summary>
	public int selectButtonIndex = SELECT_INDEX_INVALID;
	private int oldSelectButtonIndex = SELECT_INDEX_INVALID;
	public bool playInvokeOnPress = true;

	/// <summary>
	/// Set to false in Start. While false, SetTouchButtonAll returns at once. While true,
	/// SetTouchButton deactivates every list button except the newly touched one.
	/// </summary>
	protected bool multiSelectFlag;

	public bool UpdateListItem
	{
		get { return updateListItem; }
		private set { updateListItem = value; }
	}
	private bool readyUpateListItem = false;
	private bool updateListItem = false;

	/// <summary>
	/// The setter copies the current index into oldSelectBtnIndex even when the value is unchanged.
	/// Only a real change arms readyUpateListItem; for example, going from 2 to 2 leaves the pulse
	/// off.
	/// </summary>
	public int selectBtnIndex
	{
		get
		{
			return selectButtonIndex;
		}
		set
		{
			if( selectButtonIndex != value )
			{
				readyUpateListItem = true;
			}
			oldSelectBtnIndex = selectButtonIndex;
			selectButtonIndex = value;
		}
	}

	public int oldSelectBtnIndex
	{
		get { return oldSelectButtonIndex; }
		private set { oldSelectButtonIndex = value; }
	}

	//リスト選択を有効/無効にする
	public void ListSelectEnable( bool enable )
	{
		// Resetting to WAIT on a real change stops a gesture that was half done when input was
		// switched off from completing after it is switched back on.
		if (listSelectEnabled != enable)
		{
			listSelectEnabled = enable;
			step = ACTION_STEP.WAIT;
		}
	}

	//リスト内のアイテムの表示情報やメソッドを停止させる
	public virtual void EnableListItems(bool sw)
	{
		for (int i = 0; i < listItems.Length; i++)
		{
			if (listItems[i] != null)
			{
				listItems[i].gameObject.SetActive(sw);
			}
		}
	}

	//スクリプト外からのアイテム選択処理
	//enableInvoke : ボタンのイベントを呼ぶか呼ばないか
	public void ItemActivate(UIRadioButton btnObj, bool enableInvoke)
	{
		// In ONCE mode, btnObj becomes the selection with horming but no sound. Otherwise, only
		// its look is set active and nowTouchButton is cleared, so the next touch goes through
		// SEARCH rather than SEARCH2TAP.
		if (tapDecideAction == AreaItemTAPACTIVE.ONCE)
		{
			SetTouchButton(btnObj, enableInvoke, true, false);
		}
		else
		{   //タップ情報は残しておき、radioButtonの位置もそのままにする
			if (nowTouchButton != null)
			{
				SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
				nowTouchButton = null;
			}
			SetButtonActive(btnObj, true);
		}
		step = ACTION_STEP.WAIT;
	}

	//スクリプト外から強制的にアクティブ中のボタンを変えたいときのために
	public void SelectNextButton()
	{
		if (nowTouchButton == null) { return; }
		if (allSelectFlag) { return; }
		oldSelectBtnIndex = selectBtnIndex;
		// The index is looked up again from nowTouchButton, since the button can be set without
		// the index being updated.
		selectBtnIndex = SearchButtonIndexInList(nowTouchButton);
		if (selectBtnIndex == SELECT_INDEX_INVALID) { return; }	//リストの中に当該ボタンがない場合はなにもしない
		int moveIndex = selectBtnIndex + 1;
		// Wraps around: with 4 items and index 3, moveIndex 4 becomes 0. If the target entry is
		// null, SetTouchButton returns and the selection stays where it is.
		if (moveIndex >= listItems.Length) { moveIndex = 0; }
		SetTouchButton(GetRadioButtonInList(moveIndex), true, true, false);
	}

	//スクリプト外から強制的にアクティブ中のボタンを変えたいときのために
	public void SelectBackButton()
	{
		if (nowTouchButton == null) { return; }
		if (allSelectFlag) { return; }
		oldSelectBtnIndex = selectBtnIndex;
		selectBtnIndex = SearchButtonIndexInList(nowTouchButton);
		if (selectBtnIndex == SELECT_INDEX_INVALID) { return; }	//リストの中に当該ボタンがない場合はなにもしない
		int moveIndex = selectBtnIndex - 1;
		// Wraps backward: index 0 becomes Length - 1.
		if (moveIndex < 0) { moveIndex = listItems.Length - 1; }
		SetTouchButton(GetRadioButtonInList(moveIndex), true, true, false);
	}

	//リスト内に指定したボタンがいくつ目にあるか検索してみる
	private int SearchButtonIndexInList(UIRadioButton radioBtn)
	{
		// Returns the first matching position and skips null entries.
		for (int i = 0; i < listItems.Length; ++i)
		{
			UIRadioButton listBtn = listItems[i];
			if (listBtn == null) { continue; }
			if (listBtn == radioBtn)
			{
				return i;
			}
		}
		return SELECT_INDEX_INVALID;
	}

	//リスト内のラジオボタンを取得
	private UIRadioButton GetRadioButtonInList(int index)
	{
		// The index must be non-negative; an index at or beyond Length returns null.
		if (index >= listItems.Length) { return null; }
		return listItems[index];
	}

	//指定した部品を有効にしたり無効にしたりする
	public void ListItemEnable(int index, bool f)
	{
		UIRadioButton radio = GetRadioButtonInList(index);
		if (radio && radio.collider)
		{
			// CheckTouchButton rejects disabled colliders, so this takes the button out of hit
			// testing without hiding it.
			radio.collider.enabled = f;
		}
	}

	//選択状況だけクリアしてみる
	public void ResetNowTouchButtonFromOutside(bool infoClearFlag = true)
	{
		// With false, only the double-tap flag is cleared; the selection and the step stay as they
		// are.
		if (infoClearFlag)
		{
			if (nowTouchButton != null)
			{
				SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
				nowTouchButton = null;
			}
			step = ACTION_STEP.WAIT;
			oldSelectBtnIndex = selectBtnIndex;
			selectBtnIndex = SELECT_INDEX_INVALID;
		}
		alreadyTwiceTap = false;	//ダブルタップ情報をクリアしてみる
	}

	//選択状況を指定したボタンに変える.
	//参照型のためListItems参照してその値入れても反映されない.
	public void SetNowTouchButtonFromOutside(int listItemindex)
	{
		UIDebug.Log("SetNowTouchButtonFromOutside" + listItemindex);

		if (nowTouchButton != null)
		{
			SetButtonActive(nowTouchButton, false);
		}
		// The index is not range-checked here. The button becomes the selection without any
		// invoke, sound or horming.
		nowTouchButton = listItems[listItemindex];
		SetButtonActive(nowTouchButton, true);
		step = ACTION_STEP.WAIT;
		oldSelectBtnIndex = selectBtnIndex;
		selectBtnIndex = SearchButtonIndexInList(nowTouchButton);
	}

	//ダブルタップチェック框をクリアする
	public void ResetAlreadyTwiceTaped()
	{
		alreadyTwiceTap = false;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//スライド移行チェック
	//////////////////////////////////////////////////////////////////////////////////////////
	public bool enableSlidePanel = true;
	public MonoBehaviour slideScriptWithMethod;		//ユーザ指定のスクリプトメソッド
	public string		 slideMethodToInvoke = string.Empty;	//ユーザ指定のスクリプト上のメソッド（引数なし)
	public CommonItemWindowsInfo slideCommonWindowManager;

	/// <summary>
	/// In SEARCH, slideTimer adds up time while the touch is held. A release before this limit,
	/// with at least 64 units of horizontal travel, counts as a slide. No target search happens
	/// while the timer is under the limit.
	/// </summary>
	public const float SLIDE_ENABLE_TIME = 0.2f;
	private float slideTimer = 0;
	private Vector3 slideStartPos;

	//スライド移行しているかチェック
	private bool SlideCheck()
	{
		if (!enableSlidePanel) { return false; }
		if (slideCommonWindowManager == null) { return false; }
		// Example: start x 100, release x 180, timer 0.15 gives a diff of 80, which is at least
		// 64, so the result is true. Because the release x is greater than the start x, Update
		// then calls MoveForward.
		if (slideTimer >= SLIDE_ENABLE_TIME) { return false; }
		//スライドチェック
		float diff = Mathf.Abs(nowTouchPos.x - slideStartPos.x);
		if (diff < 64) { return false; }
		return true;
	}

	//ボタン全無効
	public void DisableAll()
	{
		for (int i = 0; i < listItems.Length; i++)
		{
			if (GetControlIsEnabled(listItems[i]))
			{
				SetControlIsEnabled(listItems[i], false);
			}
		}
	}

	//指定したボタン以外を無効にする
	public void Enable(int index)
	{
		// A target that is already enabled is neither recoloured nor selected. Every other button
		// is disabled if needed and tinted with disableColor on each call. With the base
		// GetControlIsEnabled always returning false, the target is always re-enabled and
		// selected.
		for (int i = 0; i < listItems.Length; i++)
		{
			if (i == index)
			{
				if (GetControlIsEnabled(listItems[i]) == false)
				{
					SetControlIsEnabled(listItems[i], true);
					SetColor(listItems[i], Color.white);
					SetNowTouchButtonFromOutside(index);
				}
			}
			else
			{
				if (GetControlIsEnabled(listItems[i]) == true)
				{
					SetControlIsEnabled(listItems[i], false);
				}
				SetColor(listItems[i], disableColor);
			}
		}
	}

	//指定したボタンの色を選択時の色にする
	public void SetTrueColor(int index)
	{
		// Only rewrites the tween's endpoints from the button's trueColor; the tween is not played
		// here.
		UIRadioButton button = listItems[index];
		if (button != null)
		{
			TweenColor tweenColor = button.targetTweenColor;
			if (tweenColor != null)
			{
				tweenColor.from = button.trueColor.from;
				tweenColor.to = button.trueColor.to;
			}
		}
	}

	//指定したボタンの色を元に戻す
	public void SetFalseColor(int index)
	{
		UIRadioButton button = listItems[index];
		if (button != null)
		{
			TweenColor tweenColor = button.targetTweenColor;
			if (tweenColor != null)
			{
				tweenColor.from = button.falseColor.from;
				tweenColor.to = button.falseColor.to;
			}
		}
	}

	//全てのボタンの色を元に戻す
	public void SetAllFalseColor()
	{
		for (int i = 0; i < listItems.Length; i++)
		{
			SetFalseColor(i);
		}
	}
	private static readonly Color disableColor = new Color(0.627451f, 0.627451f, 0.627451f, 1f);
	const float darkColF = 0.627451f;


	//////////////////////////////////////////////////////////////////////////////////////////
	//説明文移動関係
	//////////////////////////////////////////////////////////////////////////////////////////
	public DescriptionTag descriptionTag;

	//ボタン初期化
	private void StartInitializeButton()
	{
		// Every listItems entry must be non-null here, since GetComponent is called on each one.
		multiSelectFlag = false;
		//リスト内collider情報の生成
		if (listItems.Length > 0)
		{
			listItemsInvoke = new UIButtonInvoke[listItems.Length];
			for (int i = 0; i < listItems.Length; i++)
			{
				listItemsInvoke[i] = listItems[i].gameObject.GetComponent<UIButtonInvoke>();
			}
		}
	}

	//リスト内状態オプションの生成
	public void CreateListItemsOpt()
	{
		// Allocates fresh zeroed arrays matching the current listItems length and discards any
		// earlier contents.
		listItemsOpt = new int[listItems.Length];
		listItemsIndex = new int[listItems.Length];
	}

	//説明文移動情報が有効かどうか
	public bool IsEnableMoveDescriptionWindow()
	{
		bool ret = false;
		if (descriptionTag != null && descriptionTag.tweenList.Length > 0 && descriptionTag.tweenList[0] != null)
		{
			ret = true;
		}
		return ret;
	}

	//説明文のウインドウを横に移動させてみる
	public void MoveDescriptionWindow(bool sw)
	{
		// Assumes IsEnableMoveDescriptionWindow returned true; SetTouchButton checks it before
		// calling.
		descriptionTag.tweenList[0].Play(sw);
	}


	//////////////////////////////////////////////////////////////////////////////////////////
	//派生クラス使用関数
	//////////////////////////////////////////////////////////////////////////////////////////

	//指定したボタンの有効無効を設定
	protected virtual void SetButtonActive(UIRadioButton target, bool sw)
	{
		// The four hooks below only log in this class, and GetControlIsEnabled returns false, so
		// DisableAll changes nothing unless a derived class overrides them.
		UIDebug.Log("SetButtonActive");
	}

	//指定したボタンが有効状態かどうか取得
	protected virtual bool GetControlIsEnabled(UIRadioButton target)
	{
		UIDebug.Log("GetControlIsEnabled");
		return false;
	}

	//指定したボタンの有効無効を設定する
	protected virtual void SetControlIsEnabled(UIRadioButton target, bool sw)
	{
		UIDebug.Log("SetControlIsEnabled");
	}

	//指定したボタンの色を変更する
	protected virtual void SetColor(UIRadioButton target, Color c)
	{
		UIDebug.Log("SetColor");
	}


	/*---------------------------------------------
		Unity関数
	 ---------------------------------------------*/
	void OnEnable()
	{
		// Clears any gesture in progress. activeFirstButton takes precedence; otherwise the old
		// selection is dropped and any pending onEnableSetTouchButton is applied without invoke,
		// horming or sound.
		step = ACTION_STEP.WAIT;
		alreadyTwiceTap = false;
		allSelectFlag = false;
		//有効友ボタンの設定
		if (activeFirstButton != null)
		{
			SettingActiveFirstButton();
		}
		else
		{//ボタン操作できるときはもとに戻す
			//初期選択状態に戻しておく
			if (nowTouchButton != null)
			{
				SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
				nowTouchButton = null;
				
			}
			//イベントからの設定をしておく
			if (onEnableSetTouchButton != null)
			{
				SetTouchButton(onEnableSetTouchButton, false,false, false);
				onEnableSetTouchButton = null;
			}

		}

	}

	//無効になったとき
	void OnDisable()
	{
		// With ClearInfoOnDisable, every child radio button is deactivated first. Then
		// activeFirstButton is reapplied, so it is already in place when the object is enabled
		// again.
		alreadyTwiceTap = false;
		if (ClearInfoOnDisable)
		{	//タッチ情報を無条件にクリアする
			ClearTouchInfo();
		}
		//有効化したいボタンの設定
		if (activeFirstButton != null)
		{
			//ラジオボタンの設定/ラジオボタンは初期位置からは動かさない
			if (tapDecideAction == AreaItemTAPACTIVE.ONCE)
			{
				SetTouchButton(activeFirstButton, activeFirstMethodCall, true, false);
			}
			else
			{   //タップ情報は残しておき、radioButtonの位置もそのままにする
				SetButtonActive(activeFirstButton, true);
				if (nowTouchButton != null)
				{
					SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
					nowTouchButton = null;
				}
			}
		}
		step = ACTION_STEP.WAIT;
	}

	//エディタ上での当たり判定可視化
	void OnDrawGizmosSelected()
	{
		// Draws the box given by touchAreaSize around the object position shifted by
		// touchAreaOffset.
		Vector3 setPos = new Vector3(transform.position.x + touchAreaOffset.x, transform.position.y + touchAreaOffset.y, transform.position.z + touchAreaOffset.z);
		Gizmos.color = new Color(0.75f, 0.75f, 1, 1);
		Gizmos.DrawWireCube(setPos, new Vector3(touchAreaSize.x, touchAreaSize.y, 0));
	}

	void Start()
	{
		allSelectFlag = false;
		// Start runs after the first OnEnable, so the invoke cache is built only once the first
		// activation has passed.
		StartInitializeButton();
	}

	void Update()
	{
		// A pending change becomes a one-Update pulse. If a pulse is already up, the new one waits
		// one more Update.
		if (UpdateListItem)
		{
			UpdateListItem = false;
		}
		else if (readyUpateListItem)
		{
			readyUpateListItem = false;
			UpdateListItem = true;
		}
		if (!listSelectEnabled)
		{
			return;
		}
		//------------------------------------

		if (inputEvent == null)
		{
			// Fetched lazily and kept once found.
			inputEvent = GameInputManager.GetEvent();
		}

		//同じフレーム内で次のステップへ続けて進む場合がある
		bool nextStep = true;
		// A transition that sets nextStep runs the next state in the same frame. For example, a
		// touch seen in WAIT is hit-tested in SEARCH straight away, unless the slide window is
		// still open.
		while (nextStep)
		{
			nextStep = false;
			switch (step)
			{
				case ACTION_STEP.WAIT:
					if (CheckTouch())
					{
						slideStartPos = nowTouchPos;
						slideTimer = 0;
						// With TWICE and an existing selection, a new touch is first checked as a
						// possible second tap on that same button.
						if (tapDecideAction == AreaItemTAPACTIVE.TWICE && nowTouchButton != null)
						{
							step = ACTION_STEP.SEARCH2TAP;
						}
						else
						{
							step = ACTION_STEP.SEARCH;
						}
						nextStep = true;
					}
					break;

				case ACTION_STEP.SEARCH:
					if (CheckTouch())
					{   //移動中.
						slideTimer += Time.deltaTime;
						if (enableSlidePanel && slideCommonWindowManager != null && slideTimer < SLIDE_ENABLE_TIME)
						{
							//スライドする時間中はターゲットを探さない
						}
						else
						{   //移動しながら探す
							SearchTouchObject(nowTouchPos, false);
							MatchHormingObject(nowTouchPos);
						}
					}
					else
					{   //離した瞬間
						// This runs on the frame CheckTouch stops reporting a touch.
						if (SlideCheck())
						{
							if (slideScriptWithMethod != null)
							{
								SePlayer.Play(SePlayer.SeId.SYS_J_004);
								slideScriptWithMethod.SendMessage(slideMethodToInvoke);
							}
							if (slideCommonWindowManager != null)
							{
								if (nowTouchPos.x < slideStartPos.x)
								{
									slideCommonWindowManager.MoveBack();
								}
								else
								{
									slideCommonWindowManager.MoveForward();
								}
								// Setting the timer to the limit makes later touches search at
								// once and keeps the next release from counting as a slide; step
								// stays SEARCH.
								slideTimer = SLIDE_ENABLE_TIME;
							}
						}
						else
						{   //ダブルタップ型
							if (tapDecideAction == AreaItemTAPACTIVE.TWICE)
							{
								//ダブルタップ操作待ちへ
								if (SearchTouchObject(nowTouchPos, true) != SELECT_INDEX_INVALID)
								{   //何かを触ったとき,
									HormingNowTouchButton();
									step = ACTION_STEP.DECIDE;
									nextStep = true;
									// break only leaves the switch; nextStep makes the loop run
									// DECIDE in this same frame.
									break;
								}
								else
								{   //何も触っていない,選択タップを解除
									if (releaseScriptWithMethodToInvoke != null)
									{
										releaseScriptWithMethodToInvoke.SendMessage(releaseMethodToInvoke);
									}
									step = ACTION_STEP.WAIT;
								}
							}
							else if (IsTouchNow() == false)
							{
								////ドラッグしていない
								//終了
								if (SearchTouchObject(nowTouchPos, true) != SELECT_INDEX_INVALID)
								{   //ヒットしたときは確定判定へ.
									step = ACTION_STEP.ACTIVE;
									OnOnceTapTriggerActive();
								}
								else
								{   //ヒットしなかったときは,なにもしない.
									if (nowTouchButton != null)
									{
										SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
										nowTouchButton = null;
									}
									oldSelectBtnIndex = selectBtnIndex;
									selectBtnIndex = SELECT_INDEX_INVALID;
									if (releaseScriptWithMethodToInvoke != null)
									{
										releaseScriptWithMethodToInvoke.SendMessage(releaseMethodToInvoke);
									}
									step = ACTION_STEP.WAIT;
								}
							}
							else
							{
								if (onOutAreaTouchDeactiveOnOnceMode)
								{
									if (nowTouchButton != null)
									{
										SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
										nowTouchButton = null;
									}
									oldSelectBtnIndex = selectBtnIndex;
									selectBtnIndex = SELECT_INDEX_INVALID;
									if (releaseScriptWithMethodToInvoke != null)
									{
										releaseScriptWithMethodToInvoke.SendMessage(releaseMethodToInvoke);
									}
								}
								step = ACTION_STEP.WAIT;
							}
							// Every non-slide release except a TWICE hit ends here and snaps
							// hormingObject back onto the selected button, or onto the centre of
							// all buttons in all-select.
							HormingNowTouchButton();
						}
					}
					break;

				case ACTION_STEP.SEARCH2TAP:
					if (CheckTouch())
					{   
						// A touch that leaves the selected button is not a second tap, so control
						// falls to SEARCH in this frame and runs normal searching.
						if (Check2TapTouchObject(nowTouchButton, nowTouchPos, true) == false)
						{
							alreadyTwiceTap = false;
							//離して２タップしたわけではない
							//通常操作へ
							step = ACTION_STEP.SEARCH;
							nextStep = true;
						}
					}
					else
					{   //離した瞬間
						if (IsTouchNow())
						{
							//現在進行形.
							step = ACTION_STEP.WAIT;
						}
						else
						{
							if (Check2TapTouchObject(nowTouchButton, nowTouchPos, true) == true)
							{	//２タップしたうえで一点をタップしている
								// alreadyTwiceTap is set only when a twice-tap target exists. So
								// with a target, repeated second taps fire once until the flag is
								// cleared; without one, each second tap fires again.
								if (!alreadyTwiceTap)
								{
									OnTwiceTapTriggerActive();
									SetTwiceTapObject(true);
									if (twiceTapScriptWithMethodToInvoke != null)
									{
										alreadyTwiceTap = true;
									}
								}
								step = ACTION_STEP.WAIT;
							}
							else
							{
								//ここに来る時は、SearchTouchObjectでなにかに触っている
								//ちゃんとhormingObjectを修正しないと判定がおかしくなる
								alreadyTwiceTap = false;
								if (SearchTouchObject(nowTouchPos, true) != SELECT_INDEX_INVALID)
								{   //両方のボタンに反応しているのでダブルタップ型などの判定に移る
									step = ACTION_STEP.DECIDE;
								}
								else
								{   //何も反応しなかった.２タップチェック,また、何にも触っていないので通常操作に戻りたい.
									//ここに来るときは、Out領域に触っているので通常操作に戻りたい.
									//なので、ResetNowTouchButtonFromOutside処理は呼ばない.
									step = ACTION_STEP.WAIT;
								}
								HormingNowTouchButton();
							}
						}
					}
					break;

				case ACTION_STEP.DECIDE:
					// Reached after a release lands on a button in TWICE mode; it sends
					// selectMethodToInvoke and returns to idle.
					if (selectScriptWithMethodToInvoke != null)
					{
						selectScriptWithMethodToInvoke.SendMessage(selectMethodToInvoke);
					}
					step = ACTION_STEP.WAIT;
					break;

				case ACTION_STEP.ACTIVE:
					// Reached one Update after a ONCE-mode hit; it plays the twice-tap sound and
					// sends the twice-tap message.
					SetTwiceTapObject(true);
					step = ACTION_STEP.WAIT;
					break;
			}
		}
	}



	/*---------------------------------------------
		自作関数
	 ---------------------------------------------*/
	/// <summary>
	/// 有効かどうか
	/// </summary>
	/// <returns></returns>
	protected virtual bool IsEnableBlockInput()
	{
		// True only while no gesture is in progress.
		bool ret = false;
		if (step == ACTION_STEP.WAIT)
		{
			ret = true;
		}
		return ret;
	}

	//ダブルタップのときの音反応を実行
	private void SetTwiceTapObject(bool soundFg)
	{
		if (soundFg)
		{
			// The button's own sound takes precedence over the panel's soundOnTwiceTap. The
			// message is sent whether or not a sound plays.
			if (nowTouchButton != null && nowTouchButton.soundOnTwiceTap != SystemSeCall.SystemSeId.DUMMY)
			{
				SystemSeCall.Play(nowTouchButton.soundOnTwiceTap);
			}
			else if (soundOnTwiceTap != SystemSeCall.SystemSeId.DUMMY)
			{
				SystemSeCall.Play(soundOnTwiceTap);
			}
		}

		if (twiceTapScriptWithMethodToInvoke != null)
		{
			twiceTapScriptWithMethodToInvoke.SendMessage(twiceTapMethodToInvoke);
		}
	}

	//ホーミングオブジェクトを現在タッチ中のラジオボタンの位置に合わせる
	private void HormingNowTouchButton()
	{
		if (nowTouchButton != null)
		{
			Vector2 pos = new Vector2(nowTouchButton.transform.position.x, nowTouchButton.transform.position.y);
			if (allSelectFlag)
			{
				// In all-select, the follow position is the average position of the buttons
				// instead of the single button.
				pos = Vector2.zero;
				GetAllButtonPos(ref pos);
			}
			MatchHormingObject(pos);
		}
	}

	/// <summary>
	/// Both return false in this class, so Update stays in WAIT until a derived class reports
	/// touches.
	/// </summary>
	protected virtual bool CheckTouch()
	{ return false; }
	protected virtual bool IsTouchNow()
	{
		return false;
	}


	//タッチ位置を判別して反応しているかどうかをチェックする
	private int SearchTouchObject(Vector2 pos, bool hormingFg)
	{
		int ret = SELECT_INDEX_INVALID;
		int arrayIndex = -1;

		// All-select skips hit testing and reports index 0 for any position.
		if (allSelectFlag)
		{
			ret = ALL_SELECT_INDEX;
			return ret;
		}

		// Buttons are tested in list order and the first hit wins. Entries must be non-null, since
		// CheckTouchButton reads their collider. Re-touching the current button neither re-invokes
		// nor plays a sound.
		foreach (UIRadioButton btn in listItems)
		{	// 一個ずつ分析してみる.
			arrayIndex++;
			if (CheckTouchButton(btn, pos) == true)
			{
				if (nowTouchButton != btn)
				{
					SetTouchButton(btn, true, hormingFg, true);
				}
				ret = arrayIndex;
				break;
			}
		}
		return ret;
	}

	//ラジオボタンをひとつ選択した時の処理
	private void SetTouchButton(UIRadioButton btnObj, bool enableInvoke, bool hormingFg, bool soundFg)
	{
		// A null button leaves all state unchanged.
		if (btnObj == null) { return; }
		nowTouchButton = btnObj;
		SetButtonActive(nowTouchButton, true);
		oldSelectBtnIndex = selectBtnIndex;
		selectBtnIndex = SearchButtonIndexInList(nowTouchButton);
		if (multiSelectFlag)
		{//多重選択可能な場合
			for (int i = 0; i < listItems.Length; i++)
			{
				if (listItems[i] == nowTouchButton) { continue; }
				SetButtonActive(listItems[i], false);
			}
		}

		if (enableInvoke)
		{
			if (activeScriptWithMethodToInvoke != null)
			{
				activeScriptWithMethodToInvoke.SendMessage(activeMethodToInvoke);
			}
			else
			{
				// With no activeScriptWithMethodToInvoke, the touched button's own UIButtonInvoke
				// is played instead.
				CallActiveListItem();
			}
			if (IsEnableMoveDescriptionWindow())
			{
				MoveDescriptionWindow(true);
			}
			if (soundFg && soundToPlay != SystemSeCall.SystemSeId.DUMMY)
			{
				SystemSeCall.Play(soundToPlay);
			}
		}

		if (hormingFg)
		{
			Vector2 pos = new Vector2(nowTouchButton.transform.position.x, nowTouchButton.transform.position.y);
			MatchHormingObject(pos);
		}
	}

	public void SetActiveAll() {
		SetTouchButtonAll(true, true, false);
	}
	private void SetTouchButtonAll(bool enableInvoke, bool hormingFg, bool soundFg)
	{
		if (!multiSelectFlag)
		{
			return;
		}
		// listItems must have at least one entry. The first entry becomes nowTouchButton, so the
		// SEARCH2TAP path works while every button is shown active.
		nowTouchButton = listItems[0];
		//全参加ボタンのみ選択状態にしてみる
		SetButtonActive(nowTouchButton, true);
		oldSelectBtnIndex = selectBtnIndex;
		selectBtnIndex = ALL_SELECT_INDEX;
		allSelectFlag = true;
		for (int i = 0; i < listItems.Length; i++)
		{
			if (listItems[i] == null)
			{
				continue;
			}
			SetButtonActive(listItems[i], true);
		}

		if (enableInvoke)
		{
			if (activeScriptWithMethodToInvoke != null)
			{
				activeScriptWithMethodToInvoke.SendMessage(activeMethodToInvoke);
			}
			else
			{
				CallActiveListItem();
			}
			if (soundFg && soundToPlay != SystemSeCall.SystemSeId.DUMMY)
			{
				SystemSeCall.Play(soundToPlay);
			}
		}

		if (hormingFg)
		{
			Vector2 pos = new Vector2(0, 0);
			GetAllButtonPos(ref pos);
			MatchHormingObject(pos);
		}
	}
	/// <summary>
	/// Adds into pos, so callers pass zero. Null entries add nothing but still count in the
	/// divisor. Example: buttons at x 0, 100 and 200 sum to 300, and 300 / 3 = 100.
	/// </summary>
	private void GetAllButtonPos(ref Vector2 pos)
	{
		//-----------------------------
		// 全ボタンの中央位置を計算するために、全ボタンの座標を足し合わせておく
		if (listItems.Length > 0)
		{
			for (int i = 0; i < listItems.Length; i++)
			{
				if (listItems[i] == null)
				{
					continue;
				}
				pos = pos + (new Vector2(listItems[i].transform.position.x, listItems[i].transform.position.y));
			}
			pos = pos / listItems.Length;
		}
		//-----------------------------
	}

	protected bool allSelectFlag;
	public bool enableAllSelect
	{
		get { return allSelectFlag; }
	}

	//ホーミング対象にタッチ位置の場所をセットしてみるMatchHormingPos相当
	public void MatchHormingObject(Vector2 targetPos)
	{
		if (hormingObject == null) { return; }
		Vector3 pos = hormingObject.transform.position;
		if (hormingDirX)
		{
			pos.x = targetPos.x;
		}
		if (hormingDirY)
		{
			pos.y = targetPos.y;
		}
		hormingObject.transform.position = pos;
	}

	//ダブルタッチ判定
	private bool alreadyTwiceTap;
	private bool Check2TapTouchObject(UIRadioButton touchedBtn, Vector2 pos, bool hormingFg) {
		bool ret = false;
		// In all-select, any touch counts as a tap on the selection.
		if (allSelectFlag)
		{
			ret = true;
		}
		else if (CheckTouchButton(touchedBtn, pos) == true)
		{	//キャッシュ対象探索と、現在位置を比較
			ret = true;
		}
		return ret;
	}

	//外部からの、状態クリアを使いやすくする.
	public void ClearTouchInfo()
	{
		nowTouchButton = null;
		allSelectFlag = false;
		// Walks only the direct children of this object, not listItems. selectBtnIndex is left
		// unchanged.
		foreach (Transform childTr in this.gameObject.transform)
		{
			UIRadioButton radio = childTr.gameObject.GetComponent<UIRadioButton>();
			if (radio == null) { continue; }
			SetButtonActive(radio, false);
		}
	}

	//再OnEnable用ボタンの設定
	public void SetTouchButtonOnEnable(UIRadioButton btnObj) {
		onEnableSetTouchButton = btnObj;
	}

	private void DecideItem()
	{
	}

	//ボタンのhit判定チェック
	private bool CheckTouchButton(UIRadioButton btn, Vector2 pos)
	{
		// Only enabled BoxColliders can be hit; any other collider type never matches.
		if (btn.collider.enabled == false || (btn.collider is BoxCollider) == false) {
			return false;
		}

		//ひとまず当たり判定を取る
		BoxCollider boxCol = (BoxCollider)btn.collider;

		Vector3 chkSize = boxCol.size;
		Vector3 chkPos = new Vector3(btn.gameObject.transform.position.x + boxCol.center.x,
			btn.gameObject.transform.position.y + boxCol.center.y,	//0に見えてるけど上下反転しているのに注意.
			btn.gameObject.transform.position.z + boxCol.center.z);

		// The collider's box in world units is built around its offset centre, one unit wider than
		// its size. TouchInputEventBase then converts it into the coordinate space of nowTouchPos
		// before the Contains test.
		Rect tmpTouchBtnArea = new Rect(chkPos.x - chkSize.x / 2, chkPos.y - chkSize.y / 2, chkSize.x + 1, chkSize.y);
		//NGUIでは座標系が異なるので変換する.
		TouchInputEventBase.AdjustPos(ref tmpTouchBtnArea, true);
		TouchInputEventBase.ConvertAxisGUIToUnity(ref tmpTouchBtnArea, tmpTouchBtnArea);
		TouchInputEventBase.ConvertBaseToRealRect(ref tmpTouchBtnArea, tmpTouchBtnArea);

		return tmpTouchBtnArea.Contains(pos);		//contains : 含む
	}

	//選択したボタンのPTを使用する
	private void CallActiveListItem()
	{
		// Plays the invoke target cached by the nowTouchButton setter, if there is one.
		if (nowTouchButtonInvoke != null)
		{
			nowTouchButtonInvoke.PlayInvoke();
		}
	}

	//初期化ボタンがある場合は初期化ボタンを設定する
	public virtual void SettingActiveFirstButton()
	{
		// Runs the same steps as the activeFirstButton block in OnDisable.
		if (activeFirstButton != null)
		{
			//ラジオボタンの設定/ラジオボタンは初期位置からは動かさない
			if (tapDecideAction == AreaItemTAPACTIVE.ONCE)
			{
				SetTouchButton(activeFirstButton, activeFirstMethodCall, true, false);
			}
			else
			{   //タップ情報は残しておき、radioButtonの位置もそのままにする
				SetButtonActive(activeFirstButton, true);
				if (nowTouchButton != null)
				{
					SetButtonActive(nowTouchButton, false);	//ラジオボタンを初期状態に戻す
					nowTouchButton = null;
				}
			}
		}
	}

	/// <summary>
	/// 指定したボタンを選択状態にする
	/// </summary>
	/// <param name="index"></param>
	public void SetSelectButton(int index, bool active = true, AreaItemTAPACTIVE tapActive = AreaItemTAPACTIVE.TWICE)
	{
		// Also overwrites tapDecideAction and, through the setter, can raise the UpdateListItem
		// pulse. No invoke, sound or horming runs. With active false, the button looks active, but
		// the next touch goes through SEARCH.
		SetButtonActive(listItems[index], true);
		if (active)
		{
			nowTouchButton = listItems[index];
		}
		else
		{
			nowTouchButton = null;
		}
		tapDecideAction = tapActive;
		selectBtnIndex = index;
		alreadyTwiceTap = false;
	}

	/// <summary>
	/// Called when a ONCE-mode release lands on a button. OnTwiceTapTriggerActive is called just
	/// before the twice-tap sound and message.
	/// </summary>
	protected virtual void OnOnceTapTriggerActive()
	{
	}
	protected virtual void OnTwiceTapTriggerActive()
	{
	}
}
