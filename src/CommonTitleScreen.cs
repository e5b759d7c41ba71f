/*
 * A title banner window that fills its title label and shows or hides banner parts. In PostCreate
 * it takes the label from the prefab tag's text list. It then plays entries of the tag's tween
 * list to show or hide the battle, field and common bars. Text can be set directly or by message
 * id through LabelMsgDic. MoveWindow only logs an error.
 */
using UnityEngine;

/// <summary>タイトル部共通規格バナー</summary>
[ExecuteInEditMode]
public class CommonTitleScreen : GUIDelayWindow,IUICommonSpecification01
{
    public UILabel titleLabel;
    private enum ListIndex
    {
        /// <summary>
        /// TitleLabel and NewBattleTween are both 0 because they index different lists, textList
        /// and tweenList.
        /// </summary>
        TitleLabel = 0,
        // 以下、フィールドバナー、戦闘中バナー、各々の TITLE_MODE に対応するインデックス
        NewBattleTween = 0,
        FieldCommandTween = 1,
    }

    protected override void PostCreate()
    {
        titleLabel = windowPrefabTag.textList[(int)ListIndex.TitleLabel];
    }

    //-------------------------
    //  本体invokeMethod用メソッド
    //  増えた時は継承先でまとめて来ると思う,命名規則が変わるかもしれない
    //-------------------------
    public override void MoveWindow(bool sw)
    {
        Debug.LogError("Do not use this method.");
    }
    public override void MoveWindowAndDisablePanel(bool sw)
    {
        // The finish handler is attached to tween 1 before EnableFieldCommandLabel plays that same
        // tween.
        SetPrefabTagTweenWhinished(1, this.gameObject, "TweenMoveBackFinished");
        EnableFieldCommandLabel(sw);
    }


    //-------------------------
    //    IUICommonSpecification01　より派生
    //-------------------------
    /// <summary>画面名を入力する</summary>
    /// <param name="mes">確認</param>
    public void SetScreenTitleText(string mes)
    {
        titleLabel.text = mes;
    }

    /// <summary>戦闘シーン名前入力画面用　出す出さない</summary>
    /// <param name="sw">出す出さない</param>
    public void EnableBattleCommandLabel(bool sw)
    {
        UIDebug.Log("EnableBattleCommandLabel():" + sw);
        windowPrefabTag.tweenList[(int)ListIndex.NewBattleTween].Play(sw);
    }
    /// <summary>フィールド思案　出す出さない</summary>
    /// <param name="sw">出す出さない</param>
    public void EnableFieldCommandLabel(bool sw)
    {
        windowPrefabTag.tweenList[(int)ListIndex.FieldCommandTween].Play(sw);
    }
    /// <summary>通常タイトルバー　表示する　表示しない</summary>
    public void EnableCommonTitleBar(bool sw)
    {
        // EnableCommonTitleBar and EnableFieldCommandLabel drive the same tween at index 1.
        windowPrefabTag.tweenList[(int)ListIndex.FieldCommandTween].Play(sw);
    }
    /// <summary>通常タイトルバーのラベルセットする</summary>
    public void SetCommonTitleBarText(string str)
    {
        titleLabel.text = str ;
    }
    /// <summary>通常タイトルバーのメッセージをID指定でセットする</summary>
    public void SetCommonTitleBarText(int msgId)
    {
        // Only this overload checks the label for null; the others need PostCreate to have run.
        if (titleLabel != null)
        {
            LabelMsgDic.SetText(titleLabel, msgId);
        }
    }

}
