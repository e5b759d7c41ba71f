/*
 * Drives eight speech-balloon slots, each owning four window variants (talk normal and active,
 * other normal and active) taken from BalloonManager in Start, and routes taps on them to per-slot
 * delegates. Callers reserve a free slot with GetBalloonIndex, choose its type with
 * SetDisplayType, show it with EnableDisplay, and keep its nearness ranks current with
 * UpdateNearNo; SettingWindow turns those ranks into collider depth and sprite depth. Once
 * UpdateNearNo has run, Update calls ProcNextWindowScale each frame to pick and scale-animate the
 * balloon that an any-area touch would press. A press records the slot, and unless it is
 * automatic, Update calls the slot's delegate after a short delay.
 */
using System;
using UnityEngine;



/**
 *  吹き出し制御クラス
 */
/// <summary>
/// 
///   外部からのコントロールを受け付けるクラス
///		・他のコンポーネントは独立しているので TalkBalloonControl から制御する
/// 
///		※以下の変数を「どのコンポーネントからでも外部から更新」をしてください。
///			タップ判定が行われて場所に応じて更新される値
///				this.playerNearNo = 8;
///				this.cameraNearNo = 8;
///				this.touchFlag = false;
/// 
/// </summary>
public class TalkBalloonControl : MonoBehaviour
{
    // ●パラメータ
    struct sSortInfo
    {
        /// <summary>
        /// Pairs a slot index with its player nearness rank, so GetNextIndex can sort by rank and
        /// still know which slot each entry belongs to.
        /// </summary>
        public int index;
        public int playerNearNo;
    }

    /// <summary>
    /// Per-slot state; targetObject is whichever of the four variant windows is currently in use
    /// for that slot.
    /// </summary>
    class Param
    {
        // オブジェクト
        public TalkBalloonWindow targetObjectTalkNormal;
        public TalkBalloonWindow targetObjectTalkActive;
        public TalkBalloonWindow targetObjectOther;
        public TalkBalloonWindow targetObjectOtherActive;

        // 吹き出しの表示状態
        public bool displayFlag;
        // 吹き出しの種類
        public BalloonType balloonType;
        public BalloonPtn balloonPtn;

        // 現在選択している吹き出しオブジェクト
        public TalkBalloonWindow targetObject;

        // ボタン処理デリゲート
        public BalloonPressDelegate pressDelegate;

        // 近い順のNO (0〜3) ※最も近いNO=0
        // 画面外・カメラによる視界外かつプレイヤー追尾の場合 (マップ建物以外)、NO = 8
        // 画面外かつプレイヤー追尾の場合 (マップ建物)、NO = 8
        public int playerNearNo;
        /// <summary>
        /// Used by SettingWindow as the collider Z and sprite depth input for every variant of the
        /// slot.
        /// </summary>
        public int cameraNearNo;
        /// <summary>
        /// Set when the slot is pressed, or by UpdateNearNo for rank 0 when isNearestTouched is on;
        /// GetNextIndex skips touched slots in its first pass.
        /// </summary>
        public bool touchFlag;
        /// <summary>
        /// When false, the slot is skipped by GetNextIndex and SettingWindowScale never animates
        /// it.
        /// </summary>
        public bool anyTouchReactionFlag;
    }

    /// <summary>
    /// Carries only the touched flag of one slot, for SaveSaveParam and RestoreSaveParam.
    /// </summary>
    public class SaveParam
    {
        public bool touchFlag;
    }


    private const float CALL_DELAY_TIME = 0.15f;

    /// <summary>
    /// These inspector windows are not shown per slot; GetBaseWindow passes them to
    /// SetUISpriteDepth as depth references.
    /// </summary>
    public TalkBalloonWindow targetObjectTalkNormal;
    public TalkBalloonWindow targetObjectTalkActive;
    public TalkBalloonWindow targetObjectOther;
    public TalkBalloonWindow targetObjectOtherActive;

    /// <summary>
    /// The array length fixes the slot count that every loop in this class walks; Awake fills it
    /// with Param objects.
    /// </summary>
    private Param[] mParam = new Param[8];     // 声かけ吹き出しのパラメータ
    /// <summary>
    /// Rank of the most recently pressed slot; the second pass of GetNextIndex only accepts slots
    /// ranked farther than this.
    /// </summary>
    private int pressPlayerNearNo;
    /// <summary>
    /// True from a manual Press until Update fires the delegate; while set, further presses keep
    /// the recorded slot and any-touch is ignored.
    /// </summary>
    private bool isCallDelegate;
    private float callDelayTime;
    /// <summary>
    /// Set by UpdateNearNo and cleared after an any-touch press, so highlighting pauses until the
    /// caller reports ranks again.
    /// </summary>
    private  bool isUpdateNearNo;
    /// <summary>
    /// Slot currently highlighted for any-touch, or -1 when none is chosen.
    /// </summary>
    private int nextIndex;
    /// <summary>
    /// Set through Reset; makes UpdateNearNo mark the rank-0 slot as touched.
    /// </summary>
    private bool isNearestTouched;
    /// <summary>
    /// Mirrors LockBalloon/UnlockBalloon so that EnableDisplay can release the lock when the
    /// pressed slot is hidden.
    /// </summary>
    private bool isLocked;

    /// <summary>
    /// Slot recorded by the latest accepted Press; Update uses it to pick the delegate and
    /// GetPosition() to pick the window.
    /// </summary>
    public int pressIndex { get; private set; }      // 有効な吹き出しのインデックス番号


    public float vibrateTime = 0.1f;
    public float vibrateWidth = 8f;     // [pixel]
    public float vibrateSpeed = 720f;     // [degree/sec]



    //============================================================
    // Init call
    //============================================================
    void Awake()
    {
        // パラメータ
        for (int n = 0; n < this.mParam.Length; ++n ) { this.mParam[n] = new Param(); }
        this.isCallDelegate = false;
        this.isNearestTouched = false;
        this.isUpdateNearNo = false;
        // -1 means that no slot is highlighted yet, so the first ProcNextWindowScale call picks
        // one.
        this.nextIndex = -1;
    }

    void Start()
    {
        this.StopAction();

        // NGUIのシーンからBalloonManagerでInstantiateされるためStartで以下の設定を行う
        for (int n = 0; n < this.mParam.Length; ++n)
        {
            this.mParam[n].displayFlag = false;
            this.mParam[n].touchFlag = false;
            this.mParam[n].anyTouchReactionFlag = true;
            this.mParam[n].playerNearNo = 8;
            // For each slot n, BalloonManager's targetSet entry supplies the variants by position:
            // 1 is normal talk, 0 active talk, 2 other, 3 other active.
            this.mParam[n].targetObjectTalkNormal = BalloonManager.Get().targetSet[n].target[1].GetComponent<TalkBalloonWindow>();
            this.mParam[n].targetObjectTalkActive = BalloonManager.Get().targetSet[n].target[0].GetComponent<TalkBalloonWindow>();
            this.mParam[n].targetObjectOther = BalloonManager.Get().targetSet[n].target[2].GetComponent<TalkBalloonWindow>();
            this.mParam[n].targetObjectOtherActive = BalloonManager.Get().targetSet[n].target[3].GetComponent<TalkBalloonWindow>();
            // Each slot starts out on its normal talk window.
            this.mParam[n].targetObject = this.mParam[n].targetObjectTalkNormal;

            // ボタン押下動作の登録
            // 実行関数はこのコンポーネント内で実施
            string sInvoke = "Press" + n.ToString();
            // All four variants of slot n send the same message name, for example "Press2" for
            // slot 2, which reaches the Press2 wrapper below, so whichever variant is visible, the
            // same slot is pressed.
            this.mParam[n].targetObjectTalkNormal.invokeInf[0].invoke = sInvoke;
            this.mParam[n].targetObjectTalkActive.invokeInf[0].invoke = sInvoke;
            this.mParam[n].targetObjectOther.invokeInf[0].invoke = sInvoke;
            this.mParam[n].targetObjectOtherActive.invokeInf[0].invoke = sInvoke;
        }

    }

    //============================================================
    // Update call
    //============================================================
    void Update()
    {
        // Runs only after a manual Press; the delay accumulates from the game's own delta time.
        if( this.isCallDelegate )
        {
            this.callDelayTime += GameDeltaFrame.GetDeltaTime();
            // The delegate fires only once CALL_DELAY_TIME has built up, for example 0.15 s is
            // about 9 frames at 60 fps, so the click animation can play first. If the slot has
            // no delegate, the pending call is simply cleared.
            if( this.callDelayTime >= CALL_DELAY_TIME ) {
                this.isCallDelegate = false;
                // pressIndex is still the slot recorded by Press, because Press does not overwrite
                // it while a call is pending.
                if (this.mParam[this.pressIndex].pressDelegate != null) {
                    this.mParam[this.pressIndex].pressDelegate();
                }
            }
        }

        // Highlighting waits while a delegate call is pending, and until UpdateNearNo has run
        // since the last any-touch press.
        if (!this.isCallDelegate && this.isUpdateNearNo)
        {
            // ウィンドウ ON/OFF の処理
            this.ProcNextWindowScale();
        }
    }


    //============================================================
    // Page methods
    //============================================================

    //
    // @brief 吹き出しをリセットする
    //
    public void Reset( bool is_nearest_touched=false )
    {
        // Clears every slot's touched flag and stops the scale tween on the normal talk and normal
        // other windows; the active variants are left alone.
        for( int n = 0; n < this.mParam.Length; ++n ) {
            this.mParam[n].touchFlag = false;
            this.mParam[n].targetObjectTalkNormal.SetEnableTweenScale( false );
            this.mParam[n].targetObjectOther.SetEnableTweenScale( false );
        }

        this.isNearestTouched = is_nearest_touched;
        // Forces the next Update to pick a fresh highlight candidate.
        this.nextIndex = -1;
    }



    //
    // @brief 吹き出しインデックスを取得する
    // 各ゲームが使用している吹き出しからon/off状態を見て、使われていない吹き出しのインデックス番号を返す
    //
    public int GetBalloonIndex(int player_near_no = -1, int camera_near_no = -1)
    {
        // If every slot is displayed, useIndex stays -1 and -1 is returned.
        int useIndex = -1;
        // Takes the first slot in index order whose displayFlag is false; displayFlag is not set
        // here, so a second call before EnableDisplay(true) returns the same slot.
        for (int i = 0; i < this.mParam.Length; ++i)
        {
            if (this.mParam[i].displayFlag)
            {
                continue;
            }
            else
            {
                useIndex = i;
                break;
            }
        }

        if (useIndex == -1)
        {
            return useIndex;
        }

        // With the default arguments, both ranks are stored as -1.
        this.mParam[useIndex].playerNearNo = player_near_no;
        this.mParam[useIndex].cameraNearNo = camera_near_no;
        this.mParam[useIndex].touchFlag = false;

        // Applies collider depth and sprite depth from the ranks just stored.
        this.SettingWindow(useIndex);

        return useIndex;
    }



    //
    // @brief 吹き出しインデックスの近い順のNOを更新し、各画像に深度を設定する
    // 
    // @return 有効なインデックスならば、true
    //
    public bool UpdateNearNo(int index, int player_near_no, int camera_near_no)
    {
        bool bRet = false;

        // The flag is set even for an out-of-range index, so Update starts highlighting whenever
        // this is called.
        this.isUpdateNearNo = true;
        if (index < 0 || index >= this.mParam.Length)
        {
            return bRet;
        }

        // Depths are recomputed only when a rank actually changes, so repeated calls with the same
        // values do not touch the windows.
        if( mParam[index].playerNearNo != player_near_no
        ||  mParam[index].cameraNearNo != camera_near_no )
        {
            mParam[index].playerNearNo = player_near_no;
            mParam[index].cameraNearNo = camera_near_no;

            SettingWindow(index);
        }

        // プレイヤーに最も近い場合、表示条件を優先する (実行直後にアップデート関数で処理される)
        if( this.isNearestTouched && player_near_no == 0 ){
            mParam[index].touchFlag = true;
        }

        bRet = true;
        return bRet;
    }


    // @return None
    private void SettingWindow(int index)
    {
        // All four variants receive the depth, so the one shown later already matches whichever
        // variant is current.
        this.mParam[index].targetObjectTalkNormal.SetColliderPosZ(this.mParam[index].cameraNearNo);
        this.mParam[index].targetObjectTalkActive.SetColliderPosZ(this.mParam[index].cameraNearNo);
        this.mParam[index].targetObjectOther.SetColliderPosZ(this.mParam[index].cameraNearNo);
        this.mParam[index].targetObjectOtherActive.SetColliderPosZ(this.mParam[index].cameraNearNo);

        // Each variant's depth is set against the matching inspector base window from
        // GetBaseWindow.
        this.mParam[index].targetObjectTalkNormal.SetUISpriteDepth(this.mParam[index].cameraNearNo, this.GetBaseWindow(BalloonType.Talk, BalloonPtn.A));
        this.mParam[index].targetObjectTalkActive.SetUISpriteDepth(this.mParam[index].cameraNearNo, this.GetBaseWindow(BalloonType.Talk, BalloonPtn.B));
        this.mParam[index].targetObjectOther.SetUISpriteDepth(this.mParam[index].cameraNearNo, this.GetBaseWindow( BalloonType.Other, BalloonPtn.A ));
        this.mParam[index].targetObjectOtherActive.SetUISpriteDepth(this.mParam[index].cameraNearNo, this.GetBaseWindow(BalloonType.Other, BalloonPtn.B));
    }

    // パターンごとの画像セットの登録
    private TalkBalloonWindow GetBaseWindow(BalloonType type, BalloonPtn ptn)
    {
        TalkBalloonWindow baseObject = null;
        // Any combination other than Talk or Other with pattern A or B leaves the result null.
        switch (type)
        {
            case BalloonType.Talk:
                if(ptn == BalloonPtn.A){
                    baseObject = this.targetObjectTalkNormal;
                }
                else if (ptn == BalloonPtn.B){
                    baseObject = this.targetObjectTalkActive;
                }
                break;
            case BalloonType.Other:
                if (ptn == BalloonPtn.A){
                    baseObject = this.targetObjectOther;
                }
                else if (ptn == BalloonPtn.B){
                    baseObject = this.targetObjectOtherActive;
                }
                break;
        }

        return (baseObject);
    }

    // ウィンドウのデフォルト・アクティブの切り替え
    private void ProcNextWindowScale()
    {
        // With no slot chosen, one is picked; if the chosen slot has left the screen, its tween is
        // stopped and another is picked.
        if (this.nextIndex == -1)
        {
            // nextIndexの再設定
            this.nextIndex = this.GetNextIndex();
        }
        else
        {
            // NGUIスクリーン外に出た場合はリセット
            if (BalloonManager.Get().IsBalloonInScreenAnyTouch(this.nextIndex) == false)
            {
                this.SettingWindowScale(this.nextIndex, false);
                this.nextIndex = this.GetNextIndex();
            }
        }

        // The tween is started only when it is not already running, so calling this every frame
        // does not restart it.
        if (this.nextIndex != -1)
        {
            // アクティブでないなら実行する
            if (this.mParam[this.nextIndex].targetObject.IsEnableTweenScale() == false)
            {
                this.SettingWindowScale(this.nextIndex, true);
            }
        }
    }

    private int GetNextIndex()
    {
        int nextIndex = -1;
        // Returns -1 at once when BalloonManager reports no balloon on screen.
        if (BalloonManager.Get().GetBalloonInScreenNum() >= 1)
        {
            sSortInfo[] sortInfo = new sSortInfo[this.mParam.Length];
            for (int n = 0; n < this.mParam.Length; ++n)
            {
                sortInfo[n].index = n;
                sortInfo[n].playerNearNo = this.mParam[n].playerNearNo;
            }

            // sortInfoの配列を近い順でソートする。
            Array.Sort(sortInfo, (a, b) =>
            {
                if (a.playerNearNo > b.playerNearNo) { return 1; }
                else if (a.playerNearNo < b.playerNearNo) { return -1; }
                else { return 0; }
            });

            int index = 0;
            // Makes Length * 3 + 1 = 25 steps over the sorted entries, wrapping at 8: steps 0-7
            // skip touched slots, steps 8-15 accept only slots farther than the last pressed one,
            // and steps 16-24 accept any slot that is displayed, eligible and on screen.
            for (int num = 0; num <= this.mParam.Length * 3; ++index, ++num)
            {
                if (index >= sortInfo.Length) { index = 0; }    // 制御が最終インデックスの後はリセット

                // 画面内ではない場合
                if (this.mParam[sortInfo[index].index].displayFlag == false) { continue; }
                // 範囲選択できない
                if (this.mParam[sortInfo[index].index].anyTouchReactionFlag == false)  { continue; }

                bool bInScreen = BalloonManager.Get().IsBalloonInScreenAnyTouch(sortInfo[index].index);
                // 画面内ではない（画面外・オブジェクト陰に見えない）場合
                if (bInScreen == false) { continue; }

                // (1) 前提として、一度もタップされていない(=touchFlag==false)に実行される
                // (2) 1周目は先にタップされた風船を表示させるため、bTouchがtrueの場合は次の表示をしない
                if( this.mParam[ sortInfo[index].index ].touchFlag == true &&  num < this.mParam.Length ) { continue; } 

                // (3) 1周目が終わった後は、近い順で表示させる(一度もタップされていない風船かどうかの条件はない)
                if (num >= this.mParam.Length && num < this.mParam.Length * 2)
                {
                    // Example: the slots at ranks 0, 1 and 2 are all touched and the last press
                    // was at rank 1; the first pass finds nothing, and this pass skips ranks 0 and
                    // 1 and returns the rank-2 slot.
                    if (sortInfo[index].playerNearNo <= this.pressPlayerNearNo) { continue; }
                }


                // 表示させる風船のインデックスを返す
                nextIndex = sortInfo[index].index;
                break;
            }
        }
        return nextIndex;
    }

    /// <summary>
    /// Does nothing for slots that are excluded from any-touch or set to pattern B.
    /// </summary>
    private void SettingWindowScale(int index, bool enable)
    {
        // バルーンがアクティブでない
        if (this.mParam[index].anyTouchReactionFlag == false ||
            this.mParam[index].balloonPtn == BalloonPtn.B
        )
        {
            return;
        }

        this.mParam[index].targetObject.SetEnableTweenScale(enable);
    }

    public bool IsDisplay(int index)
    {
        return mParam[index].displayFlag;
    }


    //
    // @brief 声かけ吹き出しON/OFFの状態を返す
    //
    // @return bool	表示状態 ： true On ／ false Off
    //
    public bool IsActive()
    {
        // Looks at GameObject activation, not displayFlag; EnableDisplay activates the object even
        // when hiding, so a hidden slot can still count here.
        bool bRet = false;
        for (int n = 0; n < this.mParam.Length; ++n)
        {
            if ((this.mParam[n].targetObject != null) &&
                this.mParam[n].targetObject.gameObject.activeInHierarchy)
            {
                bRet = true;
                break;
            }
        }

        return bRet;
    }

    //
    // @brief 声かけ吹き出しの範囲選択への利用状態を返す
    //
    public bool IsAnyTouchOk(int index)
    {
        return mParam[index].anyTouchReactionFlag;
    }



    //
    // @brief 声かけ吹き出しのデリゲートを登録する
    // 
    //	dFunc	:	ボタンを押したときの処理を記述したデリゲート
    //
    public void SetPressDelegate(BalloonPressDelegate dFunc, int index)
    {
        // Replaces any earlier delegate; a null delegate is allowed, and Update then just clears
        // the pending call.
        this.mParam[index].pressDelegate = dFunc;
    }

    // 吹き出しは NGUI でのボタンのButtonMessageコンポーネントで接続する
    //                  Send Message         Receiver        Message Name          Require Receiver
    //	Click			二回ボタンを押す	BalloonP	    Press0                false
    //							            ↓
    //                       Balloon.cs
    //							            ↓
    //                       TalkBalloonControl   Press
    //
    private void Press() { }
    public void Press(int index, bool fromAuto=false)
    {
        UIDebug.Log("Press() index=" + index);

        // While a call is pending, a second press leaves pressIndex and the touched flags as they
        // are, but still disables that slot's tween and collider and locks input below.
        if (this.isCallDelegate == false)
        {
            this.pressIndex = index;
            this.pressPlayerNearNo = this.mParam[index].playerNearNo;
            this.mParam[index].touchFlag = true;

            // 自動タッチ実行の時は外部からボタン操作を即適用するためcall系は機能しない
            if (fromAuto == false)
            {
                // Automatic presses never arm the timer, so Update never calls the delegate for
                // them.
                this.isCallDelegate = true;
                this.callDelayTime = 0.0f;
            }
        }

        // NGUIのコンポーネントを更新
        this.mParam[index].targetObject.SetEnableTweenScale(false);
        // Turning off the collider keeps the same balloon from being pressed twice.
        this.mParam[index].targetObject.EnableCollider(false);

        // GUIのタッチ処理がされないようにする
        FieldGUIManager.GUIBalloon.LockBalloon();
    }
    /// <summary>
    /// Each wrapper maps a message name sent by a window to a fixed slot index.
    /// </summary>
    private void Press0() { this.Press(0, false); }
    private void Press1() { this.Press(1, false); }
    private void Press2() { this.Press(2, false); }
    private void Press3() { this.Press(3, false); }
    private void Press4() { this.Press(4, false); }
    private void Press5() { this.Press(5, false); }
    private void Press6() { this.Press(6, false); }
    private void Press7() { this.Press(7, false); }
    private void Press8() { this.Press(8, false); }
    private void Press9() { this.Press(9, false); }
    private void Press10() { this.Press(10, false); }
    private void Press11() { this.Press(11, false); }
    private void Press12() { this.Press(12, false); }
    private void Press13() { this.Press(13, false); }
    private void Press14() { this.Press(14, false); }
    private void Press15() { this.Press(15, false); }


    // 　NGUIのTouchコンポーネントの　NotificationMethod ->　Direct Callを使用、
    private void PressFromAnyTouch()
    {
        UIDebug.Log("Balloon:PressFromAnyTouch()");

        // Acts only when a slot is highlighted and no delegate call is pending.
        if( this.nextIndex != -1 && this.isCallDelegate == false )
        {

            // Rechecked here because the balloon may have left the screen since the last Update.
            if( BalloonManager.Get().IsBalloonInScreenAnyTouch(this.nextIndex) ) {
                this.mParam[this.nextIndex].targetObject.PlayClickAnimation();
                GUISound.PlaySystemSe(SystemSeCall.SystemSeId.SY_OK);
                // Uses fromAuto = false, so the delegate runs after CALL_DELAY_TIME like a direct
                // tap.
                this.Press(this.nextIndex);

                // Stops highlighting until the caller reports ranks again through UpdateNearNo.
                this.isUpdateNearNo = false;
                this.nextIndex = -1;
            }
        }
    }


    //
    // @brief このオブジェクトのポジションを設定する
    // 
    public void SetPosition(Vector3 touch_gui_pos, int index)
    {
        // Only x and y are replaced, and only on the current variant; ChangeTalkObject later
        // carries this local position over when the variant switches.
        Vector3 vPos = this.mParam[index].targetObject.transform.position;
        vPos.x = touch_gui_pos.x;
        vPos.y = touch_gui_pos.y;

        this.mParam[index].targetObject.transform.position = vPos;
    }


    // このオブジェクトのポジションを取得する
    public Vector3 GetPosition()
    {
        // Returns the position of the slot recorded by the last accepted press.
        return (this.GetPosition(this.pressIndex));
    }

    public Vector3 GetPosition(int index)
    {
        return (this.mParam[index].targetObject.transform.position);
    }

    //
    // @brief 声かけ吹き出しのタイプを設定する
    // 
    // is_any_touch_reaction	:	声かけ吹き出しの透明描画タッチ範囲のタッチを有効にする場合はtrue  A<->B変更を行わない場合はfalse
    //
    public void SetDisplayType(BalloonType type, int index, bool is_any_touch_reaction = true)
    {
        // The previous variant is hidden before the switch; unlike ChangeTalkObject, no position
        // is carried over to the new one.
        this.mParam[index].targetObject.gameObject.SetActive(false);

        this.mParam[index].targetObject = null;

        switch (type)
        {
            case BalloonType.Talk:
                // Only Talk and Other have a variant here; the pattern is reset to A, and the new
                // object is activated directly, without any fade.
                this.mParam[index].targetObject = this.mParam[index].targetObjectTalkNormal;
                break;

            case BalloonType.Other:
                this.mParam[index].targetObject = this.mParam[index].targetObjectOther;
                break;
        }

        this.mParam[index].targetObject.gameObject.SetActive(true);

        //NGUIのコンポーネントを更新
        this.mParam[index].balloonType = type;
        this.mParam[index].balloonPtn = BalloonPtn.A;
        this.mParam[index].anyTouchReactionFlag = is_any_touch_reaction;
    }


    //
    // @brief 声かけ吹き出しの表示状態を変更する
    // 
    // on：true	表示 ／ false 非表示
    //
    public void EnableDisplay(bool on, int index, bool isQuick = false)
    {
        // Returns early when the state does not change, so repeated calls do not restart fades.
        if (this.mParam[index].displayFlag == on) { return; }

        // UNABLEになっていて止まるのを防止
        if( on == false && this.pressIndex == index && this.isLocked ) {
            // Hiding the slot that holds the input lock releases the lock here, because that
            // slot's delegate flow would otherwise leave input blocked.
            FieldGUIManager.GUIBalloon.UnlockBalloon();
        }

        this.mParam[index].displayFlag = on;
        // The object is activated in both cases; the hide itself is left to the fade calls below.
        this.mParam[index].targetObject.gameObject.SetActive(true);

        //NGUIのコンポーネントを更新
        if (this.mParam[index].displayFlag)
        {
            switch (this.mParam[index].balloonType)
            {
                case BalloonType.Talk:
                    // Passing the active talk window lets SetControlStateInChildren choose the
                    // active fade or the normal fade, depending on which variant is current.
                    this.SetControlStateInChildren(this.mParam[index].targetObject, this.mParam[index].targetObjectTalkActive, true, false, isQuick);
                    break;

                case BalloonType.Other:
                    this.SetControlStateInChildrenOther(this.mParam[index].targetObject, this.mParam[index].targetObjectOtherActive, true, false);
                    break;
            }
        }
        else
        {
            switch (this.mParam[index].balloonType)
            {
                case BalloonType.Talk:
                    this.SetControlStateInChildren(this.mParam[index].targetObject, this.mParam[index].targetObjectTalkActive, false, false, isQuick);
                    break;

                case BalloonType.Other:
                    this.SetControlStateInChildrenOther(this.mParam[index].targetObject, this.mParam[index].targetObjectOtherActive, false, false);
                    break;
            }
        }

        // ON/OFFの状態でタッチ判定を実施する
        //   ※二重押し防止にもなる
        this.mParam[index].targetObject.EnableCollider(this.mParam[index].displayFlag);

        if (false == on)
        {
            // Hiding the highlighted slot stops its tween and clears nextIndex, so Update picks
            // another slot.
            if (index == this.nextIndex)
            {
                UIDebug.Log("nextIndex=" + this.nextIndex);
                this.SettingWindowScale(this.nextIndex, false);
                this.nextIndex = -1;
            }
        }
    }


    // @brief 声かけ吹き出しをアクティブ表示に切り替える
    public void StartAction()
    {
        // Only Talk slots switch to their active variant; Other slots keep their current window.
        for (int n = 0; n < this.mParam.Length; ++n)
        {
            if (this.mParam[n].balloonType != BalloonType.Talk) { continue; }

            this.ChangeTalkObject(this.mParam[n].targetObjectTalkActive,n);
        }
    }

    // @brief 声かけ吹き出しを通常表示に戻す
    public void StopAction()
    {
        // Only Talk slots return to their normal variant.
        for (int n = 0; n < this.mParam.Length; ++n)
        {
            if (this.mParam[n].balloonType != BalloonType.Talk) { continue; }

            this.ChangeTalkObject(this.mParam[n].targetObjectTalkNormal, n);
        }
    }

    // @brief 声かけ吹き出しのパターンの更新
    // ptn: 0: 通常 1: アクティブ
    public bool ChangeBalloonPtn(BalloonPtn ptn, int index)
    {
        // Returns true only when the window actually switched; balloonPtn is stored even when
        // nothing changed.
        bool isSet = false;
        switch (this.mParam[index].balloonType)
        {
            case BalloonType.Talk:
                if (ptn == BalloonPtn.A)
                {
                    isSet = this.ChangeTalkObject(this.mParam[index].targetObjectTalkNormal,index);
                }
                else if (ptn == BalloonPtn.B)
                {
                    isSet = this.ChangeTalkObject(this.mParam[index].targetObjectTalkActive, index);
                }
                break;
            case BalloonType.Other:
                if (ptn == BalloonPtn.A)
                {
                    isSet = this.ChangeTalkObject(this.mParam[index].targetObjectOther, index);
                }
                else if (ptn == BalloonPtn.B)
                {
                    isSet = this.ChangeTalkObject(this.mParam[index].targetObjectOtherActive, index);
                }
                break;
        }

        this.mParam[index].balloonPtn = ptn;
        return (isSet);
    }


    // @brief 声かけ吹き出しオブジェクトの更新
    private bool ChangeTalkObject(TalkBalloonWindow setObject, int index)
    {
        bool isChange;

        // The new variant takes the old one's local position, so this copy must happen before the
        // old object is deactivated.
        if (this.mParam[index].targetObject != setObject)
        {
            setObject.gameObject.transform.localPosition = this.mParam[index].targetObject.gameObject.transform.localPosition;

            setObject.gameObject.SetActive(true);

            switch (this.mParam[index].balloonType)
            {
                case BalloonType.Talk:
                    // suppressTransitions is true here, so only an active variant is shown at
                    // once, and a normal variant relies on the activation above.
                    this.SetControlStateInChildren(setObject, this.mParam[index].targetObjectTalkActive, true, true);
                    break;

                case BalloonType.Other:
                    this.SetControlStateInChildrenOther(setObject, this.mParam[index].targetObjectOtherActive, true, true);
                    break;
            }

            // The collider is enabled whether or not the slot is currently displayed.
            setObject.EnableCollider(true);

            this.mParam[index].targetObject.gameObject.SetActive(false);

            this.mParam[index].targetObject = setObject;
            isChange = true;
        }
        else
        {
            isChange = false;
        }
        return (isChange);
    }


    // @brief ON/OFF切り替え時の吹き出し内のオブジェクトの制御を行う
    // @param balloonObj		表示非表示を変更する吹き出しオブジェクト
    // @param objActive			アクティブ状態の吹き出し
    // @return None
    private void SetControlStateInChildren(TalkBalloonWindow balloonObj, TalkBalloonWindow objActive, bool display, bool suppressTransitions, bool isQuick=false)
    {
        // With suppressTransitions false, showing and hiding use the active fade for the active
        // variant and the normal fade otherwise; with it true, only showing the active variant
        // does anything.
        if (suppressTransitions == false)
        {
            if (display == true)
            {
                if (balloonObj == objActive)
                {
                    balloonObj.SetFadeDisplayActive(true);
                }
                else
                {
                    // isQuick reaches only the normal fade; the active fade takes no speed flag.
                    balloonObj.SetFadeDisplay(true, isQuick);
                }
            }
            else
            {
                if (balloonObj == objActive)
                {
                    balloonObj.SetFadeDisplayActive(false);
                }
                else
                {
                    balloonObj.SetFadeDisplay(false, isQuick);
                }
            }
        }
        else
        {	//trueなら無条件で可動のある吹き出しは演出なしで表示させる
            if (display == true)
            {
                if (balloonObj == objActive)
                {
                    balloonObj.SetFadeDisplayActive(true);
                }
            }
        }
    }

    // @brief ON/OFF切り替え時の吹き出し内のオブジェクトの制御を行う
    private void SetControlStateInChildrenOther(TalkBalloonWindow balloonObj, TalkBalloonWindow objActive, bool display, bool suppressTransitions)
    {
        // Follows the same four cases as SetControlStateInChildren, but uses the other-active
        // fade, and the normal fade is never quick.
        if (suppressTransitions == false)
        {
            if (display == true)
            {
                if (balloonObj == objActive)
                {
                    balloonObj.SetFadeDisplayOtherActive(true);
                }
                else
                {
                    balloonObj.SetFadeDisplay(true, false);
                }
            }
            else
            {
                if (balloonObj == objActive)
                {
                    balloonObj.SetFadeDisplayOtherActive(false);
                }
                else
                {
                    balloonObj.SetFadeDisplay(false, false);
                }
            }
        }
        else
        {
            if (display == true)
            {
                if (balloonObj == objActive)
                {
                    balloonObj.SetFadeDisplayOtherActive(true);
                }
            }
        }
    }


    /// <summary>
    /// タッチ状態を保存する
    /// </summary>
    public void SaveSaveParam(ref SaveParam[] buf)
    {
        if (buf != null)
        {
            // Copies the first min(buf.Length, 8) flags, so a buffer of 5 stores slots 0-4; each
            // element must already be a non-null SaveParam.
            for (int n = 0; n < buf.Length && n < this.mParam.Length; ++n)
            {
                buf[n].touchFlag = this.mParam[n].touchFlag;
            }
        }
    }
    /// <summary>
    /// 保存したタッチ状態を復元する
    /// </summary>
    public void RestoreSaveParam(ref SaveParam[] buf)
    {
        if (buf != null)
        {
            // Restores only the touched flags; highlight and delegate state are not part of the
            // saved data.
            for (int n = 0; n < buf.Length && n < this.mParam.Length; ++n)
            {
                this.mParam[n].touchFlag = buf[n].touchFlag;
            }
        }
    }

    public void ResetForPartyTalk()
    {
        // Same as Reset(false), so isNearestTouched is also cleared.
        this.Reset(false);
    }

    public void LockBalloon()
    {
        // Blocks UICamera input under the TouchBalloon category and records the lock, so that
        // EnableDisplay can release it.
        UICamera.SystemLockInput(UICamera.SystemBlock.TouchBalloon);
        this.isLocked = true;

        Debug.Log("LockBalloon");
    }

    public void UnlockBalloon()
    {
        UICamera.SystemUnlockInput(UICamera.SystemBlock.TouchBalloon);
        this.isLocked = false;

        Debug.Log("UnlockBalloon");
    }

}    // class TalkBalloonControl
