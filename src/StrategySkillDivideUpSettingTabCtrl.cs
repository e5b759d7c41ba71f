/*
 * Runs the five-tab selector of the setting window. SetPrefabChildTag binds once to five position
 * objects, five button invokes and eight prefab-child tags, with entries 3 to 7 holding each skill
 * tab's labels and tween. A tab button or the inherited next/previous change leads to
 * OnChangeSelectIndex, which shows only the chosen tab's position object, turns off its collider
 * and plays its labels' tween backwards, while the other tabs are re-enabled. Next and previous
 * are ignored while NoColliderInput is locked.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StrategySkillDivideUpSettingTabCtrl : TabControl
{
	private const int TAB_NUM = 5;
	private const int SkillTabNum = 5;
	/// <summary>
	/// Names share values because each group indexes a different tag list.
	/// </summary>
	private enum TagIndex
	{
		Position_Tab01 = 0,
		Position_Tab02 = 1,
		Position_Tab03 = 2,
		Position_Tab04 = 3,
		Position_Tab05 = 4,
		
		Tween_Tab01 = 0,
		Tween_Tab02 = 1,
		Tween_Tab03 = 2,
		Tween_Tab04 = 3,
		Tween_Tab05 = 4,
		
		Invoke_DeActive01 = 0,
		Invoke_DeActive02 = 1,
		Invoke_DeActive03 = 2,
		Invoke_DeActive04 = 3,
		Invoke_DeActive05 = 4,
		
		Invoke_Num = 5,
		
		OtherGameObject_Tab = 0,
		OtherTabButon1 = 1,
		OtherTabButon2 = 2,
		OtherTabButon3 = 3,
		OtherTabButon4 = 4,
		OtherTabButon5 = 5,
		
		PrefabChild_None0 = 0,
		PrefabChild_None1 = 1,
		PrefabChild_None2 = 2,
		PrefabChild_Skill01 = 3,
		PrefabChild_Skill02 = 4,
		PrefabChild_Skill03 = 5,
		PrefabChild_Skill04 = 6,
		PrefabChild_Skill05 = 7,
		
		PrefabChild_Num = 8
	}
	
	public int GetPlayerIndex()
	{
		return _playerIndex;
	}
	
	private int _playerIndex;

	GameObject[] _tabPosObjs = new GameObject[TAB_NUM];
	
	private enum TabSkillTagIndex
	{
		Text_SkillName,
		Text_Value,
	};

	PrefabChildTag[] _tabsetPrefabChildTag = new PrefabChildTag[(int) TagIndex.PrefabChild_Num];
	public override void Init()
	{
		base.Init();
		TabNum = TAB_NUM;
	}
	
	public void ChangeTargetPlayer ( int playerIndex )
	{
		_playerIndex = playerIndex;
	}
	
	public void SetSkillNameText( int tabIndex, string text )
	{
		// Skill tab i sits at prefab child 3 + i, so tab 0 maps to index 3, PrefabChild_Skill01.
		int index = 3 + tabIndex;
		_tabsetPrefabChildTag[ index ].textList[(int)TabSkillTagIndex.Text_SkillName].text = text;
	}
	
	public void SetSkillKindPointText( int tabIndex, string text )
	{
		int index = 3 + tabIndex;
		_tabsetPrefabChildTag[ index ].textList[(int)TabSkillTagIndex.Text_Value].text = text;
	}
	
	public override void SetPrefabChildTag(PrefabChildTag tag)
    {
		// Binds only once; later calls return as soon as Tag is set.
		if ( Tag != null ) return;
		
		base.SetPrefabChildTag(tag);

		for (int index = 0; index < _tabPosObjs.Length; index++){			
			_tabPosObjs[index] = tag.positionList[(int)TagIndex.Position_Tab01 + index].gameObject;
		}

		// InvokeList
		string[] invokeMethodNameList = new string[] { 
			"PressDeActive01",
			"PressDeActive02",
			"PressDeActive03",
			"PressDeActive04",
			"PressDeActive05"
		};		
		for (int index = 0; index < (int)TagIndex.Invoke_Num; index++){
			// Button i calls PressDeActive0(i+1) by name, so those private methods must keep their
			// names.
			UIButtonInvoke.SetInvokeParameter(
				tag.setInvokeList[(int)TagIndex.Invoke_DeActive01 + index], 
				this, 
				invokeMethodNameList[index], 0f);
		}

		// PrefabChildList
		for ( int i = 0; i < (int)TagIndex.PrefabChild_Num; ++i )
		{
			_tabsetPrefabChildTag[i] = tag.prefabChildList[i];
		}

	}
	
	public override void ChangePrebTag( bool loop )
	{
		// Ignored while NoColliderInput is locked, for example during the flow's confirmation.
		if( ! NoColliderInput.EnableInput) return;

		base.ChangePrebTag( loop );
	}
	
	public override void ChangeNextTag( bool loop )
	{
		if( ! NoColliderInput.EnableInput) return;
		
		base.ChangeNextTag( loop );
	}
	
	protected override void OnChangeSelectIndex()
	{
		// The chosen tab gets its position object shown, its collider off and its labels played
		// backwards; every other tab gets its collider on and its labels jumped forward.
		SetActiveTabObjPosition(SelectIndex);
		SetTabButtonEnable(SelectIndex, false);
		SetActiveTabTextPosition(SelectIndex, false);

		for( int i = 0; i < TAB_NUM; i++)
		{
			if( i == SelectIndex ){
				continue;
			}
			else{
				SetTabButtonEnable(i, true);
				SetActiveTabTextPosition(i, true);
			}
		}

		CallChangeSelectTabDelegate();
		SetCurrentPageToPageCountManager();
	}

	private void PressDeActive01()
	{
		PressDeActiveCommon(0);
	}
	
	private void PressDeActive02()
	{
		PressDeActiveCommon(1);
	}
	
	private void PressDeActive03()
	{
		PressDeActiveCommon(2);
	}
	
	private void PressDeActive04()
	{
		PressDeActiveCommon(3);
	}
	
	private void PressDeActive05()
	{
		PressDeActiveCommon(4);
	}
	
	private void PressDeActiveCommon(int tabIndex)
	{
		SelectIndex = tabIndex;
	}

	private void SetActiveTabObjPosition(int tabIndex)
	{
		// -1 means no selection, so nothing changes.
		if(tabIndex == -1) return;
		
		for (int i = 0; i < _tabPosObjs.Length; i ++)
		{
			_tabPosObjs[i].SetActive(i == tabIndex);
		}
	}
	
	private void SetTabButtonEnable(int tabIndex, bool sw)
	{
		if(tabIndex == -1) return;
		if(Tag == null) return;

		// Entry 0 of otherGameObjectList is the tab object, so tab buttons start at 1.
		GameObject obj = Tag.otherGameObjectList[tabIndex + 1];
		GUIUtility.SetEnableCollider(obj, sw);
	}
	
	private void SetActiveTabTextPosition(int tabIndex, bool sw)
	{
		if(tabIndex == -1) return;
		if(Tag == null) return;

		//==名前、値
		UITweener tweenTab = _tabsetPrefabChildTag[tabIndex + (int) TagIndex.PrefabChild_Skill01].tweenList[0];
		if(tweenTab != null)
		{
			((TweenPosition)tweenTab).blockInputOnPlay = TweenPosition.BlockInputOnPlay.None;
			if(sw) tweenTab.PlayImmediate(true);
			else tweenTab.Play(false);
		}
		//<<名前、値

	}
}
