/*
 * Two-button top window for team organising. A caller sets the top and bottom delegates, and
 * BeginSetting wires the buttons by method name to PressTopButton and PressBottomButton, which
 * call them. Labels show either two fixed text IDs through SetTopLabel or the names of team
 * profiles 0 and 1 through SetTeamSelectLabel, which needs SetTeamInfomation first. IsMove stays
 * true from MoveWindow until the slide's callback clears it, and Dispose drops the delegates and
 * team info.
 */
using UnityEngine;

using QuavoTec.Device;

public class TeamOrganize_TopWindow : GUIDelayWindow
{
    private enum ListIndex{
        Label01,
        Label02,
        /// <summary>
        /// Buttons reuse the label indices 0 and 1, but they index setInvokeList instead of
        /// textList.
        /// </summary>
        Button01 = Label01,
        Button02,
    }
    public delegate void TopButtonDelegate();
    public delegate void BottomButtonDelegate();

    private TopButtonDelegate _topButtonMethod;
    private BottomButtonDelegate _bottomButtonMethod;

    private TeamInfomation _teamInfo;

    public TeamOrganize_TopWindow()
    {
        
    }

    public override void Dispose()
    {
        base.Dispose();
        _topButtonMethod = null;
        _bottomButtonMethod = null;

        _teamInfo = null;
    }


    public bool IsMove { get; private set; }
    public override void MoveWindow(bool sw)
    {
        IsMove = true;

        // The callback is found by the name "MoveFinishCallback", so renaming that method leaves
        // IsMove stuck at true.
        MoveWindowAndFinished(sw, gameObject, "MoveFinishCallback");
    }
    private void MoveFinishCallback()
    {
        IsMove = false;
    }

    public void SetTopButtonDelegate(TopButtonDelegate method)
    {
        _topButtonMethod = method;
    }
    public void SetBottomButtonDelegate(BottomButtonDelegate method)
    {
        _bottomButtonMethod = method;
    }

    public void SetTeamInfomation(TeamInfomation teamInfo)
    {
        _teamInfo = teamInfo;
    }

    public void BeginSetting()
    {
        // Both delegates need to be set before a button is pressed, since the handlers call them
        // directly.
        UIButtonInvoke.SetInvokeParameter(GetButton(ListIndex.Label01), this, "PressTopButton");
        UIButtonInvoke.SetInvokeParameter(GetButton(ListIndex.Label02), this, "PressBottomButton");
    }
    private void PressTopButton()
    {
        _topButtonMethod();
    }
    private void PressBottomButton()
    {
        _bottomButtonMethod();
    }


    private UIButtonInvoke GetButton(ListIndex index)
    {
        UIButtonInvoke btn = windowPrefabTag.setInvokeList[(int)index];
        // Logs a warning and still returns null, so callers get null for a missing entry.
        if (btn == null)
        {
            UIDebug.LogWarning("TeamOrganize_TopWindow : ButtonInvoke is null");
        }

        return btn;
    }


    public void SetTeamSelectLabel()
    {
        // Profile 0 feeds the top label and profile 1 the bottom, through tags 0 and 1.
        SetTagString(GetLabel(ListIndex.Label01), 0, _teamInfo.GetMonsterTeamProfile(0).teamName);
        SetTagString(GetLabel(ListIndex.Label02), 1, _teamInfo.GetMonsterTeamProfile(1).teamName);

        SetLabelText(GetLabel(ListIndex.Label01), 64010);
        SetLabelText(GetLabel(ListIndex.Label02), 64011);
    }
    public void SetTopLabel()
    {
        SetLabelText(GetLabel(ListIndex.Label01), 64000);
        SetLabelText(GetLabel(ListIndex.Label02), 64001);
    }

    private UILabel GetLabel(ListIndex index)
    {
        UILabel label = windowPrefabTag.textList[(int)index];
        if (label == null)
        {
            UIDebug.LogWarning("TeamOrganize_TopWindow : Label is null");
        }
        return label;        
    }
}
