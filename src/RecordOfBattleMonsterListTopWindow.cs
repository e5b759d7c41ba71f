/*
 * Controls the top screen of the monster record. It looks up its title and kill-count labels by
 * path, slides the top buttons with one of two special tweens, and records which button was
 * pressed. The tween is chosen by whether the subdue list uses the world map. As in the lineage
 * list, the PressBtn setter clears the shared state flow's button and reverts colliders for None
 * or Select, and turns off this window's colliders for any other value. InitGameObjectReference
 * must run before the label methods, which use the GameObjects it finds.
 */
using UnityEngine;

using nsRecordOfBattle;

public class RecordOfBattleMonsterListTopWindow : RecordOfBattleListWindowBase
{
    const string labelSetPath = "Clip/MonsterList_Top/Label_Set";
    const string titleLabelRelativePath = "00_Label_title";
    const string killKindsLabelRelativePath = "label_item00";
    const string killKindsNumLabelRelativePath = "Label_Num";

    private MonsterListPressBtnc pressBtn;

    private GameObject labelSet;
    private GameObject titleLabel;
    private GameObject killKindsLabel;
    private GameObject killKindsNumLabel;

    private enum SpecialTweenIndex
    {
        BTN_MOVE2 = 0,
        BTN_MOVE3 = 1,
    }

    public RecordOfBattleMonsterListTopWindow() {}

    public override void Init()
    {
        base.Init();

        InitGameObjectReference();

        this.PressBtn = MonsterListPressBtnc.None;
    }

    /// <summary>
    /// The lookups are ordered: the title and kill-kinds labels are searched under labelSet, and
    /// the number label under the kill-kinds label, so each parent must be found first.
    /// </summary>
    public void InitGameObjectReference()
    {
        Transform rootTrans = this.windowPrefabTag.gameObject.transform;

        RecordOfBattleUI.FindObject(ref this.labelSet, rootTrans, labelSetPath);
        RecordOfBattleUI.FindObject(ref this.titleLabel, this.labelSet.transform, titleLabelRelativePath);
        RecordOfBattleUI.FindObject(ref this.killKindsLabel, this.labelSet.transform, killKindsLabelRelativePath);
        RecordOfBattleUI.FindObject(ref this.killKindsNumLabel, this.killKindsLabel.transform, killKindsNumLabelRelativePath);
    }

    public override bool Open()
    {
        this.PressBtn = MonsterListPressBtnc.None;

        return base.Open();
    }

    public override bool Close()
    {
        this.PressBtn = MonsterListPressBtnc.None;

        return base.Close();
    }

    /// <summary>
    /// OpenTopBtn plays the chosen tween in reverse and CloseTopBtn plays it forward. BTN_MOVE3 is
    /// used when mUseWorldMap is set, BTN_MOVE2 otherwise. Both clear PressBtn afterwards.
    /// </summary>
    public void OpenTopBtn()
    {
        mons_dic.CSudueMonsterList spmc = mons_dic.SudueMonsterList;
        int index = spmc.mUseWorldMap ? (int)SpecialTweenIndex.BTN_MOVE3 : (int)SpecialTweenIndex.BTN_MOVE2;

        this.windowPrefabTag.tweenSpecialPlayList[index].PlayReverse();
        this.PressBtn = MonsterListPressBtnc.None;
    }

    public void CloseTopBtn()
    {
        mons_dic.CSudueMonsterList spmc = mons_dic.SudueMonsterList;
        int index = spmc.mUseWorldMap ? (int)SpecialTweenIndex.BTN_MOVE3 : (int)SpecialTweenIndex.BTN_MOVE2;

        this.windowPrefabTag.tweenSpecialPlayList[index].PlayForward();
        this.PressBtn = MonsterListPressBtnc.None;
    }

    public void PressAllMonsterBtn()
    {
        Debug.Log("press all monster");
        this.PressBtn = MonsterListPressBtnc.AllMonster;
    }

    public void PressHabitatBtn()
    {
        Debug.Log("press habitat");
        this.PressBtn = MonsterListPressBtnc.Habitat;
    }

    public void PressLineageBtn()
    {
        Debug.Log("press lineage");
        this.PressBtn = MonsterListPressBtnc.Lineage;
    }

    public MonsterListPressBtnc PressBtn
    {
        get { return pressBtn; }
        set
        {
            if (value == MonsterListPressBtnc.None ||
                value == MonsterListPressBtnc.Select)
            {
                StateFlowBaseTemplate<FieldRecordOfBattle,FieldRecordOfBattleStatus>.Get().PressBtn =
                    PressCommonButton.None;

                WindowUtility.RevertObjectCollider();
            }
            else
            {
                WindowUtility.EnableObjectCollider(this.gameObject, false);
            }

            pressBtn = value;
        }
    }

    /// <summary>
    /// Plays the kill label's position tween with enb and the completion star tween with the
    /// opposite value, so the star can show only while enb is false.
    /// </summary>
    public void TweenKillKindsLabel(bool enb)
    {
        TweenPosition tween = this.killKindsLabel.GetComponent<TweenPosition>();
        tween.Play(enb);

        TweenCompleteStar(!enb);
    }

    /// <summary>
    /// Stores num in tag slot 0, then applies common message 61731 to the same label.
    /// </summary>
    public void SetKillKindsNum(int num)
    {
        UILabel label = this.killKindsNumLabel.GetComponent<UILabel>();
        SetTagValue(label, 0, num, true);
        SetLabelText(label, 61731);
    }

    public void TweenHabitatBtn(bool enb)
    {
        this.windowPrefabTag.tweenList[2].Play(enb);
    }

    public void ActiveTitleLabel(bool active)
    {
        this.titleLabel.SetActive(active);
    }

    /// <summary>
    /// The star tween is played forward only when enb is set and scenario bit flag 841 is on;
    /// otherwise it is played with false.
    /// </summary>
    private void TweenCompleteStar(bool enb)
    {
        const int SysID = 841;

        bool isComplete = dq_main.SaveData.Scenario.GetBitFlag(SysID);

        this.windowPrefabTag.tweenList[5].Play(enb && isComplete);
    }

    /// <summary>
    /// As in the lineage list, references are cleared and the base disposal runs only when
    /// memory-leak measuring is on; the labels are released from child to parent.
    /// </summary>
    public override void Dispose()
    {
        if (UIDebug.IsMeasuresMemoryLeak == false)
        {
            return;
        }

        this.killKindsNumLabel = null;
        this.killKindsLabel = null;
        this.titleLabel = null;
        this.labelSet = null;
        
        base.Dispose();
    }
}
