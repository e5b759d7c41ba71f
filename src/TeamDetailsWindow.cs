using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The monster team menu's team window (view BattleCommon/TeamDetails). Its detail screen shows a
/// team as TeamInfomation gives it: name, caption, rank, team technique, rounds and battles, and
/// each member's strength with the team's combination bonus. Its organize screen edits the team:
/// a monster chosen in the stock list (the monster window, placed under this window) joins or
/// leaves it, a member's slot takes it out; every change is written to the save at once.
/// </summary>
public class TeamDetailsWindow : GUIDelayWindow
{
	/// <summary>The parts of the view; each list of the tag counts from 0.</summary>
	private enum ListIndex
	{
		// prefabChildList
		Detail = 0,
		Organize = 1,
		// positionList
		MonsterHolder = 0,
		// spriteList
		BG = 0,
	}

	/// <summary>Labels of the detail screen (its tag's textList).</summary>
	private enum DetailText
	{
		TeamName = 0,
		Caption,
		Rank,
		Tech,
		Turn,
		BattleCall,
	}

	/// <summary>Buttons of the detail screen (its tag's setInvokeList).</summary>
	private enum DetailButton
	{
		EditStart = 0,
		PrevTeam,
		NextTeam,
	}

	/// <summary>Labels of a member (the member's tag); the face is its spriteList[0].</summary>
	private enum MemberText
	{
		Name = 0,
		HpMp,
		Power,
	}

	/// <summary>Labels of the organize screen (its tag's textList).</summary>
	private enum OrganizeText
	{
		TeamName = 0,
		Count,
	}

	private const int MSG_TECH = 64021;
	private const int MSG_RANK = 64022;
	private const int MSG_TURN = 64023;
	private const int MSG_BATTLE_CALL = 64024;
	private const int MSG_HPMP = 64025;
	private const int MSG_POWER = 64026;
	private const int MSG_MEMBER_COUNT = 64027;

	public delegate void TeamEditStartButtonDelegate();
	public delegate void TeamEditEndButtonDelegate();
	public delegate void TeamMemberButtonDelegate(int monsterId);

	private TeamEditStartButtonDelegate _teamEditStartMethod;
	private TeamEditEndButtonDelegate _teamEditEndMethod;
	private TeamMemberButtonDelegate _teamMemberMethod;

	private TeamInfomation _teamInfo;

	/// <summary>The members of the team being organized, in slot order.</summary>
	private List<int> _memberList = new List<int>();

	private bool _isEnablePageChange;

	/// <summary>The team shown (TeamInfomation.FirstTeamId or SecondTeamId).</summary>
	public int teamId;

	public bool IsMove { get; private set; }

	/// <summary>How many members the team being organized has.</summary>
	public int SelectMemberNum
	{
		get { return _memberList.Count; }
	}

	public override void Dispose()
	{
		base.Dispose();
		_teamEditStartMethod = null;
		_teamEditEndMethod = null;
		_teamMemberMethod = null;
		_teamInfo = null;
	}

	public void SetTeamInfomation(TeamInfomation teamInfo)
	{
		_teamInfo = teamInfo;
	}

	public void SetTeamEditStartButtonDelegate(TeamEditStartButtonDelegate method)
	{
		_teamEditStartMethod = method;
	}

	public void SetTeamEditEndButtonDelegate(TeamEditEndButtonDelegate method)
	{
		_teamEditEndMethod = method;
	}

	public void SetTeamMemberButtonDelegate(TeamMemberButtonDelegate method)
	{
		_teamMemberMethod = method;
	}

	/// <summary>
	/// First team shown, both screens hidden; the buttons call this window by name. The team's
	/// profiles read the monster tables, which are read here (once).
	/// </summary>
	public void BeginSetting()
	{
		mloop.LoadBattleDataForField();
		teamId = TeamInfomation.FirstTeamId;
		PrefabChildTag detail = GetScreen(ListIndex.Detail);
		UIButtonInvoke.SetInvokeParameter(detail.setInvokeList[(int)DetailButton.EditStart], this, "PressTeamEditStart");
		UIButtonInvoke.SetInvokeParameter(detail.setInvokeList[(int)DetailButton.PrevTeam], this, "PressChangeTeam");
		UIButtonInvoke.SetInvokeParameter(detail.setInvokeList[(int)DetailButton.NextTeam], this, "PressChangeTeam");
		detail.gameObject.SetActive(false);
		GetScreen(ListIndex.Organize).gameObject.SetActive(false);
	}

	/// <summary>The window's background follows this transform (the background sprite).</summary>
	public Transform GetBGSyncTransform()
	{
		return windowPrefabTag.spriteList[(int)ListIndex.BG].transform;
	}

	public UIAtlas GetBGAtlas()
	{
		return windowPrefabTag.spriteList[(int)ListIndex.BG].atlas;
	}

	/// <summary>Where the monster window sits on the organize screen.</summary>
	public Transform GetTeamMonsterTransForm()
	{
		return windowPrefabTag.positionList[(int)ListIndex.MonsterHolder];
	}

	/// <summary>Team paging (the previous and next team buttons) is offered only when it is allowed.</summary>
	public void SetEnablePageChange(bool sw)
	{
		_isEnablePageChange = sw;
		PrefabChildTag detail = GetScreen(ListIndex.Detail);
		detail.setInvokeList[(int)DetailButton.PrevTeam].gameObject.SetActive(sw);
		detail.setInvokeList[(int)DetailButton.NextTeam].gameObject.SetActive(sw);
	}

	public void ShowDetailScreen()
	{
		MoveWindow(true);
		SetDetailLabel();
		GetScreen(ListIndex.Detail).gameObject.SetActive(true);
	}

	public void HideDetailScreen()
	{
		GetScreen(ListIndex.Detail).gameObject.SetActive(false);
	}

	/// <summary>
	/// The members of the team shown become the team being organized; the screen shows with the
	/// monster window in its place.
	/// </summary>
	public void ShowOrganizeScreen()
	{
		MonsterTeamProfile profile = _teamInfo.GetMonsterTeamProfile(teamId);
		_memberList.Clear();
		foreach (int id in new int[] { profile.firstMonsterId, profile.secondMonsterId, profile.thirdMonsterId }) {
			if (id > 0) {
				_memberList.Add(id);
			}
		}
		MoveWindow(true);
		SetOrganizeLabel();
		GetScreen(ListIndex.Organize).gameObject.SetActive(true);
		GetTeamMonsterTransForm().gameObject.SetActive(true);
	}

	/// <summary>Hides the organize screen with the monster window in its place.</summary>
	public void HideOrganizeScreen()
	{
		GetScreen(ListIndex.Organize).gameObject.SetActive(false);
		GetTeamMonsterTransForm().gameObject.SetActive(false);
	}

	/// <summary>Hides both screens and slides the window out.</summary>
	public void HideShowingAll()
	{
		HideDetailScreen();
		HideOrganizeScreen();
		MoveWindow(false);
	}

	public override void MoveWindow(bool sw)
	{
		IsMove = true;
		MoveWindowAndFinished(sw, gameObject, "MoveFinishCallback");
	}

	private void MoveFinishCallback()
	{
		IsMove = false;
	}

	/// <summary>
	/// A monster of the stock list was chosen on the organize screen: a member leaves the team,
	/// another monster joins it while it has fewer than three. True when the monster is now in
	/// the team.
	/// </summary>
	public bool PressStockMonsterList(int monsterId)
	{
		bool result = false;
		if (_memberList.Contains(monsterId)) {
			_memberList.Remove(monsterId);
		}
		else if (_memberList.Count < user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM) {
			_memberList.Add(monsterId);
			result = true;
		}
		_teamInfo.CreateMonsterTeam(teamId, _memberList);
		SetOrganizeLabel();
		return result;
	}

	private void PressTeamEditStart()
	{
		_teamEditStartMethod();
	}

	private void PressTeamEditEnd()
	{
		_teamEditEndMethod();
	}

	/// <summary>Shows the other team (there are two at most).</summary>
	private void PressChangeTeam()
	{
		if (!_isEnablePageChange) {
			return;
		}
		teamId = (teamId == TeamInfomation.FirstTeamId) ? TeamInfomation.SecondTeamId : TeamInfomation.FirstTeamId;
		SetDetailLabel();
	}

	private void PressMemberSlot1()
	{
		PressMemberSlot(0);
	}

	private void PressMemberSlot2()
	{
		PressMemberSlot(1);
	}

	private void PressMemberSlot3()
	{
		PressMemberSlot(2);
	}

	/// <summary>The member in that slot leaves the team (an empty slot does nothing).</summary>
	private void PressMemberSlot(int slot)
	{
		if (_memberList.Count <= slot) {
			return;
		}
		int monsterId = _memberList[slot];
		_memberList.RemoveAt(slot);
		_teamInfo.CreateMonsterTeam(teamId, _memberList);
		SetOrganizeLabel();
		_teamMemberMethod(monsterId);
	}

	private PrefabChildTag GetScreen(ListIndex index)
	{
		return windowPrefabTag.prefabChildList[(int)index];
	}

	/// <summary>The detail screen of the team shown, from its profile and its members' profiles.</summary>
	private void SetDetailLabel()
	{
		PrefabChildTag detail = GetScreen(ListIndex.Detail);
		MonsterTeamProfile profile = _teamInfo.GetMonsterTeamProfile(teamId);
		SetLabelText(detail.textList[(int)DetailText.TeamName], profile.teamName ?? string.Empty);
		SetLabelText(detail.textList[(int)DetailText.Caption], profile.teamTitle);
		SetTagString(detail.textList[(int)DetailText.Rank], 0, profile.battleLoadRank, false);
		SetLabelText(detail.textList[(int)DetailText.Rank], MSG_RANK);
		SetTagString(detail.textList[(int)DetailText.Tech], 0, profile.specialWeapon, false);
		SetLabelText(detail.textList[(int)DetailText.Tech], MSG_TECH);
		SetTagValue(detail.textList[(int)DetailText.Turn], 0, profile.numOfBattleTurn, false);
		SetLabelText(detail.textList[(int)DetailText.Turn], MSG_TURN);
		SetTagValue(detail.textList[(int)DetailText.BattleCall], 0, profile.numOfBattleCall, false);
		SetLabelText(detail.textList[(int)DetailText.BattleCall], MSG_BATTLE_CALL);

		int[] members = new int[] { profile.firstMonsterId, profile.secondMonsterId, profile.thirdMonsterId };
		for (int i = 0; i < members.Length; i++) {
			SetMemberLabel(detail.prefabChildList[i], members[i]);
		}
	}

	/// <summary>A member's name, face and strength (with the team's bonus); 0 leaves the place empty.</summary>
	private void SetMemberLabel(PrefabChildTag member, int monsterId)
	{
		if (monsterId <= 0) {
			SetLabelText(member.textList[(int)MemberText.Name], string.Empty);
			SetLabelText(member.textList[(int)MemberText.HpMp], string.Empty);
			SetLabelText(member.textList[(int)MemberText.Power], string.Empty);
			member.spriteList[0].spriteName = string.Empty;
			return;
		}
		StockMonsterProfile profile = _teamInfo.GetMonsterProfile(monsterId, true);
		SetLabelText(member.textList[(int)MemberText.Name], profile.name);
		SetTagValue(member.textList[(int)MemberText.HpMp], 0, profile.hp, false);
		SetTagValue(member.textList[(int)MemberText.HpMp], 1, profile.mp, false);
		SetLabelText(member.textList[(int)MemberText.HpMp], MSG_HPMP);
		SetTagValue(member.textList[(int)MemberText.Power], 0, profile.attack, false);
		SetTagValue(member.textList[(int)MemberText.Power], 1, profile.defence, false);
		SetTagValue(member.textList[(int)MemberText.Power], 2, profile.speed, false);
		SetLabelText(member.textList[(int)MemberText.Power], MSG_POWER);
		member.spriteList[0].spriteName = TeamInfomation.GetMonsterIconNameFromMonsterId(monsterId);
	}

	/// <summary>The organize screen: the team's name, its member count and the members' slots.</summary>
	private void SetOrganizeLabel()
	{
		PrefabChildTag organize = GetScreen(ListIndex.Organize);
		MonsterTeamProfile profile = _teamInfo.GetMonsterTeamProfile(teamId);
		SetLabelText(organize.textList[(int)OrganizeText.TeamName], profile.teamName ?? string.Empty);
		SetTagValue(organize.textList[(int)OrganizeText.Count], 0, _memberList.Count, false);
		SetLabelText(organize.textList[(int)OrganizeText.Count], MSG_MEMBER_COUNT);
		for (int i = 0; i < organize.prefabChildList.Length; i++) {
			PrefabChildTag slot = organize.prefabChildList[i];
			if (i < _memberList.Count) {
				SetLabelText(slot.textList[0], _teamInfo.GetStockMonsterName(_memberList[i]));
				slot.spriteList[0].spriteName = TeamInfomation.GetMonsterIconNameFromMonsterId(_memberList[i]);
			}
			else {
				SetLabelText(slot.textList[0], string.Empty);
				slot.spriteList[0].spriteName = string.Empty;
			}
		}
	}
}
