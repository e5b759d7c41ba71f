/*
 * Runs the battle list window that shows a tool, spell, ability or strategy list together with the
 * party picker and the monster-team picker. An Init*Select call records the battle command and
 * then activates and sets up the matching list with the shared child tags, result object and page
 * counter. GetCurrentList then sends later calls to that list. MoveWindow plays the slide tween,
 * whose finish callbacks show or hide the list and switch its colour tweens on or off. The list
 * and party-select components write the player's choices into the shared result, and the Get*
 * accessors read them back. PostCreate must run first, because it caches the child tags, the page
 * counter and the monster-team buttons.
 */
using UnityEngine;
using Jewel2d;

[ExecuteInEditMode]
public class ListAndCharaSelectWindow : GUIDelayWindow
{
	/// <summary>
	/// Each member set to 0 starts a new group of indexes into a different array of the child tag:
	/// labels index textList, tweens index tweenList, and so on. That is why several names share
	/// one number; for example TextNoItem is 2 and NoItemTween is 3.
	/// </summary>
	public enum Child02ItemListIndex
	{
		TextLabel,
		TextTitle,
		TextNoItem,
		MoveTween = 0,
		Title01Tween,
		NoneTween,
		NoItemTween,
		NextBackObj = 0,
	}
	public enum Child03DescIndex
	{
		TextLabel,
		MoveTween = 0,
	}
	
	public enum Child04UseButtonIndex
	{
		TextLabel,
		TextLabel2L,
		TextLabel2R,
		MoveTween = 0,
		Title01Tween,
		Button1Tween,
		Button2Tween,
		BtnInvoke = 0,
		Btn2LInvoke,
		Btn2RInvoke,
	}
	
	/// <summary>
	/// The labels run from 0 to 15 in textList, so MonsterTeamName1Label is 14 and
	/// MonsterTeamName2Label is 15. Each later group restarts at 0.
	/// </summary>
	public enum Child05CharSelIndex
	{
		WhoLabel,
		ActionNameLabel,
		Hp1Label,
		Hp2Label,
		Hp3Label,
		Hp4Label,
		Name1Label,
		Name2Label,
		Name3Label,
		Name4Label,
		Point1Label,
		Point2Label,
		Point3Label,
		Point4Label,
		MonsterTeamName1Label,
		MonsterTeamName2Label,
		SpriteItemIcon = 0,
		MoveTween = 0,
		CharacterPictTween,
		TeamPictTween,
		BtnTeam2Tween,
		BadStatus = 0,
		PosFace1 = 0,
		PosFace2,
		PosFace3,
		PosFace4,
		InvokeEight = 0,
		InvokeYangus,
		InvokeJessica,
		InvokeKukulu,
		InvokeTeam1,
		InvokeTeam2,
		BtnEight = 0,
		BtnJessica,
		BtnKukulu,
		BtnYangus,
	}
	
	public enum Child06Desc2Index
	{
		TextLabel,
		MoveTween = 0,
	}

	/// <summary>
	/// The first group indexes prefabChildList. AreaItem* indexes areaItemPanelList,
	/// ItemCircularList indexes circularList, and TweenSP* indexes tweenSpecialPlayList, where
	/// TweenSPMonsterTeamSelect2 is 3 and TweenSPMonsterTeamSelect1 is 4.
	/// </summary>
	public enum ListIndex
	{
		Child02ItemList,
		Child03Desc,
		Child04UseButton,
		Child05CharSel,
		Child06Desc2,
		AreaItem02ItemListP0 = 0,
		AreaItem02ItemListP1,
		AreaItem05CharPict,
		ItemCircularList = 0,
		TweenDelay = 0,
		TweenSPDescAndButton = 0,
		TweenSPNoItem,
		TweenSPPartySelect,
		TweenSPMonsterTeamSelect2,
		TweenSPMonsterTeamSelect1,
	}

	public BattleToolList _toolList;
	public BattleMagicList _magicList;
	public BattleSkillList _skillList;
	public BattleStrategyList _strategyList;
	public BattleNullList _nullList;
	public BattleListButtons _buttons;
	public BattlePartySelect _partySelect;
	/// <summary>
	/// Filled from windowPrefabTag.prefabChildList in PostCreate and indexed with the first group
	/// of ListIndex.
	/// </summary>
	PrefabChildTag[] _childTags = new PrefabChildTag[0];
	/// <summary>
	/// One result object is shared with the party select and with every list through Init, and all
	/// the Get* accessors read from it.
	/// </summary>
	BattleListResult _result = new BattleListResult();
	PageCountManager _pageCountMngr = null;
	/// <summary>
	/// Set only by the Init*Select methods, and used by GetCurrentList to choose the list.
	/// </summary>
	BattleCommand _currentBattleCmd;
	
	/// <summary>
	/// These flags hold the last direction passed to the move methods, not whether the tween has
	/// finished.
	/// </summary>
	bool _isDispPartySelectWindow = false;
	bool _isDispMonsterTeamSelectWindow = false;
	
	UIAreaItemPanelRadioButton _areaItemPanelMonsterTeam;
	/// <summary>
	/// The buttons and colour changers are paired by team index 0 and 1.
	/// </summary>
	GameObject[] _aMonsterTeamButton = new GameObject[2];
	ColorChanger[] _aColorChangerMonsterTeam = new ColorChanger[2];
	
	/// <summary>
	/// Any command other than the four list commands gets _nullList.
	/// </summary>
	private BattleListBase GetCurrentList()
	{
		switch(_currentBattleCmd)
		{
		case BattleCommand.Tools:
			return _toolList;
		case BattleCommand.Spell:
			return _magicList;
		case BattleCommand.Ability:
			return _skillList;
		case BattleCommand.Strategy:
			return _strategyList;
		}
		
		return _nullList;
	}
	
	/// <summary>
	/// Child tags are cached before the party select and the buttons are initialised, because both
	/// receive them. All four lists start hidden until an Init*Select call activates one.
	/// </summary>
	protected override void PostCreate()
	{
		_childTags = windowPrefabTag.prefabChildList;
		PrefabChildTag childTag = _childTags[(int)ListIndex.Child02ItemList];
		_pageCountMngr = childTag.GetComponentInChildren<PageCountManager>();
		// The page counter sits under the item-list child and is passed to every list's Init.
		Debug.Assert(_pageCountMngr != null);
		
		// The party select receives the shared result here, before any list is initialised.
		this.SetChild05CharSelWindowParam();
		_buttons.Init(windowPrefabTag, _childTags);
		
		this.InitMonsterTeamButton();
		
		_toolList.LabelWindow = this;
		_magicList.LabelWindow = this;
		_skillList.LabelWindow = this;
		_strategyList.LabelWindow = this;
		
		_toolList.gameObject.SetActive(false);
		_magicList.gameObject.SetActive(false);
		_skillList.gameObject.SetActive(false);
		_strategyList.gameObject.SetActive(false);
		
		SetTweenInListWindowEnabled(false);
	}
	
	/// <summary>
	/// A finish handler for the chosen direction is attached to the item-list move tween before the
	/// tween plays. When the current list has no valid items, the no-item special tween plays
	/// instead of the detail area.
	/// </summary>
	public override void MoveWindow(bool forward)
	{
		BattleListBase currentList = GetCurrentList();
		
		PrefabChildTag childTag = _childTags[(int)ListIndex.Child02ItemList];
		int index = (int)Child02ItemListIndex.MoveTween;
		
		
		if(forward)
		{
			// The handlers are given by name as strings, so these names must match the private
			// methods below.
			GUIWindow.SetPrefabChildTagTweenWhinished(childTag, index, gameObject, "WhenListWindowMoveTrueFinished");
		}
		else
		{
			GUIWindow.SetPrefabChildTagTweenWhinished(childTag, index, gameObject, "WhenListWindowMoveFalseFinished");
		}
		childTag.tweenList[index].Play(forward);
		
		if(currentList.ValidAreaItemNum <= 0)
		{
			TweenPlayBase playBase = this.windowPrefabTag.tweenSpecialPlayList[(int)ListIndex.TweenSPNoItem];
			if(forward == true)
			{
				playBase.PlayForward();
			}
			else
			{
				playBase.PlayReverse();
			}
		}
		else
		{
			this.MoveWhatWindow(forward);
		}
	}
	
	/// <summary>
	/// Left empty; completion is handled by the named callbacks.
	/// </summary>
	public override void TweenFinished()
	{
	}
	
	/// <summary>
	/// The list is activated only after the slide-in finishes.
	/// </summary>
	private void WhenListWindowMoveTrueFinished()
	{
		GetCurrentList().gameObject.SetActive(true);
		this.SetTweenInListWindowEnabled(true);
	}
	
	private void WhenListWindowMoveFalseFinished()
	{
		BattleListBase currentList = GetCurrentList();
		currentList.gameObject.SetActive(false);
		this.SetTweenInListWindowEnabled(false);
	}
	
	public void ShowDescriptionWindow(bool forward)
	{
		BattleListBase currentList = GetCurrentList();
		currentList.ShowDescriptionWindow(forward);
	}
	
	/// <summary>
	/// ShowWhat(true) is called only when moving forward with at least one valid item; every other
	/// case calls ShowWhat(false).
	/// </summary>
	private void MoveWhatWindow(bool forward)
	{
		BattleListBase currentList = GetCurrentList();
		if(forward)
		{
			if(currentList.ValidAreaItemNum>=1)
			{
				currentList.ShowWhat(true);
			}
			else
			{
				currentList.ShowWhat(false);
			}
		}
		else
		{
			currentList.ShowWhat(false);
		}
	}
	
	public void MovePartySelecterWindow(bool forward)
	{
		_isDispPartySelectWindow = forward;
		_partySelect.MoveWindow(forward);
	}
	public bool IsDispPartySelectWindow()
	{
		return _isDispPartySelectWindow;
	}
	
	/// <summary>
	/// For each of the two teams, the button is enabled only if the team can be called,
	/// CheckCalledTeam is false and battle loading is not in progress. Disabled buttons are
	/// darkened. The two-team tween plays when exactly two teams are enabled now; otherwise the
	/// one-team tween plays.
	/// </summary>
	public void MoveMonsterTeamSelecterWindow(bool forward)
	{
		CMonsterTeamData MonsterTeamData = dq_main.SaveData.MonsterTeam;
		for(int i=0; i<2; i++)
		{
			bool bat = MonsterTeamData.EnableCallTeam(i) &&
				!battle_cmd.DQCmdBattleMan.CheckCalledTeam(i) &&
					!dq_battle_cond.btlConditionMan.IsInBattleLoad();
			
			this.SetEnableMonsterTeamButton(i, bat);
		}
		int spindex = (int)ListIndex.TweenSPMonsterTeamSelect1;
		if(user_monsteam.get_now_enable_teamnum() == 2)
		{
			spindex = (int)ListIndex.TweenSPMonsterTeamSelect2;
		}
		TweenPlayBase playBase = this.windowPrefabTag.tweenSpecialPlayList[(int)spindex];
		if(forward == true)
		{
			playBase.PlayForward();
		}
		else
		{
			playBase.PlayReverse();
		}
		// The flag is set whichever tween was played.
		_isDispMonsterTeamSelectWindow = forward;
	}
	
	/// <summary>
	/// Clears the radio state of every team button, so no team stays selected.
	/// </summary>
	public void ResetMonsterTeamSelect()
	{
		for(int i=0; i<_areaItemPanelMonsterTeam.listItems.Length; i++)
		{
			_areaItemPanelMonsterTeam.listItems[i].Value = false;
		}
	}
	
	public bool IsDispMonsterTeamSelectWindow()
	{
		return _isDispMonsterTeamSelectWindow;
	}
	
	/// <summary>
	/// Each team name is put into tag slot 0 or 1 of its label, and then the label text is set from
	/// a message number. The panel and the buttons are found by scene object name, so those objects
	/// must exist when PostCreate runs, otherwise Find returns null.
	/// </summary>
	private void InitMonsterTeamButton()
	{
		PrefabChildTag pct = this.windowPrefabTag.prefabChildList[(int)ListIndex.Child05CharSel];
		UILabel label01 = pct.textList[(int)Child05CharSelIndex.MonsterTeamName1Label];
		UILabel label02 = pct.textList[(int)Child05CharSelIndex.MonsterTeamName2Label];
		
		CMonsterTeamData MonsterTeamData = dq_main.SaveData.MonsterTeam;
		this.SetTagString(label01, 0, MonsterTeamData.GetTeamNamePtr(0));
		this.SetTagString(label02, 1, MonsterTeamData.GetTeamNamePtr(1));
		this.SetLabelText(label01, 62111);
		this.SetLabelText(label02, 62113);
		
		GameObject objP = GameObject.Find("TeamPict");
		_areaItemPanelMonsterTeam = objP.GetComponent<UIAreaItemPanelRadioButton>();
		// A single tap selects a team, and a touch outside the area deactivates it again. A second
		// tap calls WhenClickTeamButton on the skill menu state object.
		_areaItemPanelMonsterTeam.tapDecideAction = AreaItemTAPACTIVE.ONCE;
		_areaItemPanelMonsterTeam.onOutAreaTouchDeactiveOnOnceMode = true;
		_areaItemPanelMonsterTeam.twiceTapScriptWithMethodToInvoke
			= StateFlowBaseTemplate<BattleCommandMenuSkill, BattleCommandMenuSkillStatus>.Get();
		_areaItemPanelMonsterTeam.twiceTapMethodToInvoke = "WhenClickTeamButton";
		_aMonsterTeamButton[0] = GameObject.Find("btnTeam01");
		_aMonsterTeamButton[1] = GameObject.Find("btnTeam02");
		
		_aColorChangerMonsterTeam[0] = new ColorChanger();
		_aColorChangerMonsterTeam[1] = new ColorChanger();
	}
	
	public int GetMonsterTeamButtonIndex()
	{
		return this._areaItemPanelMonsterTeam.selectBtnIndex;
	}
	
	/// <summary>
	/// Enabling restores the saved colours. Disabling darkens every widget under the button by the
	/// default rate. In both cases the flag is then passed to the panel item.
	/// </summary>
	private void SetEnableMonsterTeamButton(int index, bool bEnable)
	{
		if(bEnable)
		{
			this._aColorChangerMonsterTeam[index].Revert();
		}
		else
		{
			UIWidget[] widgets = this._aMonsterTeamButton[index].GetComponentsInChildren<UIWidget>();
			this._aColorChangerMonsterTeam[index].ChangeBrightness(widgets, ColorChangerSettings.DEFAULT_DARKNESS_RATE);
		}
		
		this._areaItemPanelMonsterTeam.DisableListbaseItem(index, bEnable);
	}
	
	void SetChild05CharSelWindowParam()
	{
		this._partySelect.listAndChara = this;
		_partySelect.Init(windowPrefabTag, _childTags, _result);
	}
	
	/// <summary>
	/// The four party slots are checked in display order. A slot's icon is disabled when that
	/// member's current HP is 0 or less, unless the action's effect is FUKKATSU. So a member at 0
	/// HP can be chosen only for a FUKKATSU action.
	/// </summary>
	public void SetCharSelWindowIconEnabled( ACTION_LIST_E actionId )
	{
		ACTION_DATA actData = btl_act.bactGetActionData( actionId );
		CUserData userData = dq_main.SaveData.UserData;
		
		for ( int i = 0; i < 4; i++ )
		{
			if (userData.GetHp(GUIUtility.GetUnitIDByOrder(i), GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0 && actData.effectType != ACTION_EFFECT_E.FUKKATSU)
			{
				_partySelect.SetCharSelWindowIconEnabled(i, false);
			}
			else
			{
				_partySelect.SetCharSelWindowIconEnabled(i, true);
			}
		}
	}
	
	/// <summary>
	/// Returns true only when the action's target range is ONE.
	/// </summary>
	public static bool IsTargetRangeOne(ACTION_LIST_E actionID)
	{
		bool ret = false;
		
		ACTION_DATA act_data = btl_act.bactGetActionData(actionID);
		if (act_data.range == TARGET_RANGE.ONE)
		{
			ret = true;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Switches the colour tweens of the item-list radio buttons, skipping those without a target,
	/// and every TweenColor under the use-button child. It is called with false on creation and
	/// after slide-out, and with true on init and after slide-in.
	/// </summary>
	private void SetTweenInListWindowEnabled( bool enable )
	{
		PrefabChildTag pct = this.windowPrefabTag.prefabChildList[(int)ListIndex.Child02ItemList];
		UIRadioButton[] objArray = pct.GetComponentsInChildren<UIRadioButton>();
		foreach(UIRadioButton obj in objArray)
		{
			if(obj.targetTweenColor != null)
			{
				obj.targetTweenColor.SetEnable( enable );
			}
		}
		
		pct = this.windowPrefabTag.prefabChildList[(int)ListIndex.Child04UseButton];
		TweenColor[] colorArray = pct.GetComponentsInChildren<TweenColor>();
		foreach(TweenColor obj in colorArray)
		{
			obj.SetEnable( enable );
		}
	}
	
	/// <summary>
	/// The command is set first so that GetCurrentList resolves to this list, and the list is
	/// activated before its Init runs. The other Init*Select methods follow the same order.
	/// </summary>
	public void InitCharacterToolSelect(int order)
	{
		_currentBattleCmd = BattleCommand.Tools;
		
		_toolList.gameObject.SetActive(true);
		_toolList.Init(order, windowPrefabTag, _childTags, _result, _pageCountMngr);
		_toolList.InitListItemArea(_partySelect);
		_toolList.InitDescriptionArea();
		_toolList.InitButtons(_buttons);
		_toolList.LabelWindow = this;
		
		SetTweenInListWindowEnabled(true);
	}
	
	public void InitCharacterMagicSelect(int order)
	{
		_currentBattleCmd = BattleCommand.Spell;
		
		_magicList.gameObject.SetActive(true);
		_magicList.Init(order, windowPrefabTag, _childTags, _result, _pageCountMngr);
		_magicList.InitListItemArea(_partySelect);
		_magicList.InitDescriptionArea();
		_magicList.InitButtons(_buttons);
		_magicList.LabelWindow = this;
		
		SetTweenInListWindowEnabled(true);
	}
	
	public void InitCharacterSkillSelect(int order)
	{
		_currentBattleCmd = BattleCommand.Ability;
		
		_skillList.gameObject.SetActive(true);
		_skillList.Init(order, windowPrefabTag, _childTags, _result, _pageCountMngr);
		_skillList.InitListItemArea(_partySelect);
		_skillList.InitDescriptionArea();
		_skillList.InitButtons(_buttons);
		_skillList.LabelWindow = this;
		
		SetTweenInListWindowEnabled(true);
	}
	
	/// <summary>
	/// The strategy list is given the current tactics instead of the party select.
	/// </summary>
	public void InitStrategySelect(int order, BattleTactics nowTactics)
	{
		_currentBattleCmd = BattleCommand.Strategy;
		
		_strategyList.gameObject.SetActive(true);
		_strategyList.Init(order, windowPrefabTag, _childTags, _result, _pageCountMngr);
		_strategyList.InitListItemArea(nowTactics);
		_strategyList.InitDescriptionArea();
		_strategyList.InitButtons(_buttons);
		_strategyList.LabelWindow = this;
		
		SetTweenInListWindowEnabled(true);
	}
	
	public void SetDecidePartyMemberMethod( DecideTargetPartyCharacter d )
	{
		_partySelect.SetDecidePartyMemberMethod( d );
	}

	public BattleTactics GetUseTactics()
	{
		return _result.UseStrategyId;
	}
	
	public ACTION_LIST_E GetUseMagic()
	{
		return _result.UseMagicId;
	}
	
	public ACTION_LIST_E GetUseSkill()
	{
		return _result.UseSkillId;
	}
	
	public short GetUseTool()
	{
		return _result.UseItemId;
	}
	
	/// <summary>
	/// Returns the chosen target's group and its index within that group, as stored in the result.
	/// </summary>
	public void GetUseTargetPlayer( out GROUP_ID groupId, out short groupListId )
	{
		groupId     = _result.TargetGroupId;
		groupListId = _result.TargetGroupListId;
	}

	public int GetUseItemListIndex(int order)
	{
		return _result.GetUseItemListIndex(order);
	}
	
	/// <summary>
	/// Clears the decided flag and the twitch info of the tool, magic and skill lists; the strategy
	/// list is not included.
	/// </summary>
	public void ResetResult()
	{
		_result.IsDecide = false;
		this._toolList.TwichInfoClear();
		this._magicList.TwichInfoClear();
		this._skillList.TwichInfoClear();
	}
	
	/// <summary>
	/// These wrappers pass calls to the base window's label helpers. The lists hold this window as
	/// LabelWindow and use these wrappers to fill their labels.
	/// </summary>
	public void SetLabelTextListAndChara(UILabel label, int msgNo)
	{
		this.SetLabelText(label, msgNo);
	}
	
	public void SetTagStringListAndChara(UILabel label, int no, string str, bool reCreate = false)
	{
		this.SetTagString(label, no, str, reCreate);
	}
	
	public void SetTagValueListAndChara(UILabel label, int no, int val, bool reCreate = false)
	{
		this.SetTagValue(label, no, val, reCreate);
	}
	
	public void SetTagItemListAndChara(UILabel label, int no, int itemNo, bool reCreate = false)
	{
		this.SetTagItem(label, no, itemNo, reCreate);
	}
	
	/// <summary>
	/// Switches the colliders of every invoke button under the use-button child on or off.
	/// </summary>
	public void SetUseButtonCollider(bool bEnable)
	{
		PrefabChildTag pct = this._childTags[(int)ListIndex.Child04UseButton];
		UIButtonInvoke[] buttons = pct.setInvokeList;
		foreach(UIButtonInvoke button in buttons)
		{
			button.collider.enabled = bEnable;
		}
	}
	/// <summary>
	/// Physical panel i of the circular list is paired with page i of the current list. Only slots
	/// whose item_no is above 0 are switched, so empty slots keep their state. A null slot or a
	/// null page is skipped.
	/// </summary>
	public void SetItemListCollider(bool bEnable)
	{
		UIAreaItemPanelRadioButton[] areaItemPanelList = this.windowPrefabTag.areaItemPanelList;
		int circulateItemCount = this.windowPrefabTag.circularList[(int)ListIndex.ItemCircularList].totalPysicalPanelCount;
		BattleListBase currentList = this.GetCurrentList();
		for(int i=0; i<circulateItemCount; ++i)
		{
			UIRadioButton[] listItems = areaItemPanelList[(int)ListIndex.AreaItem02ItemListP0 + i].listItems;
			ListPageOne listPageOne = currentList.GetListPageOne(i);
			for(int j=0; j<listItems.Length; ++j)
			{
				if(listItems[j] != null && listPageOne != null)
				{
					ListDataOne item = listPageOne.GetData(j);
					if(item.item_no > 0)
					{
						areaItemPanelList[i].ListItemEnable(j, bEnable);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// References are cleared only while the memory-leak measuring flag is set. The base Dispose
	/// always runs.
	/// </summary>
	public override void Dispose()
	{
		if(UIDebug.IsMeasuresMemoryLeak)
		{
			this._childTags = null;
			this._toolList = null;
			this._magicList = null;
			this._skillList = null;
			this._strategyList = null;
			this._nullList = null;
			this._buttons = null;
			this._partySelect = null;
			
			this._result = null;
			this._pageCountMngr = null;
			this._areaItemPanelMonsterTeam = null;
			this._aMonsterTeamButton = null;
			this._aColorChangerMonsterTeam = null;
		}
		base.Dispose();
	}
}
