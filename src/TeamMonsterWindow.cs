using UnityEngine;

/// <summary>
/// The monster team menu's stock list (view BattleCommon/TeamMonster, or TeamMonster_china): a
/// button per stock monster in the order TeamInfomation sorts them, with its face, name and the
/// value it is sorted by, and a check mark on the members of the team being organized. The sort
/// window picks the order. A pressed monster is handed to the owner's delegate.
/// </summary>
public class TeamMonsterWindow : GUIDelayWindow
{
	/// <summary>The parts of the view; each list of the tag counts from 0.</summary>
	private enum ListIndex
	{
		// textList
		ListName = 0,
		SortName,
		NoMonster,
		// otherGameObjectList
		SortWindow = 0,
		// setInvokeList
		SortButton = 0,
	}

	/// <summary>Parts of a monster button's tag.</summary>
	private enum ButtonIndex
	{
		// textList
		Name = 0,
		Value,
		// spriteList
		Face = 0,
		Check,
	}

	private const int MSG_LIST_STOCK = 64030;
	private const int MSG_LIST_ALL = 64031;
	private const int MSG_NO_MONSTER = 64032;
	private const int MSG_TEAM_MARK = 64033;
	/// <summary>A sort's name is this plus the sort category (64151 to 64159).</summary>
	private const int MSG_SORT_NAME_BASE = 64000;
	/// <summary>The value shown for a sort by a number: HP, MP, attack, defence, agility.</summary>
	private const int MSG_SORT_VALUE_BASE = 64160;

	public delegate void StockMonsterListDelegate(int monsterId, int index);

	private StockMonsterListDelegate _stockMonsterListMethod;

	private TeamInfomation _teamInfo;

	private TeamInfomation.SortCategory _sortCategory = TeamInfomation.SortCategory.Default;

	/// <summary>The monster of each button (0 for an unused button).</summary>
	private int[] _buttonMonsterId = new int[0];

	private bool[] _isChecked = new bool[0];

	private Transform _originalParent;

	public bool _isShowSortWindow;

	/// <summary>True on the organize screen (the team's members are checked), false on the farewell one.</summary>
	public bool isOrganizeWindow;

	/// <summary>The team being organized.</summary>
	public int teamId;

	/// <summary>Its colliders are off while the sort window is open (null: none).</summary>
	public GameObject hideColliderObject;

	public bool IsMove { get; private set; }

	/// <summary>True when the list holds no monster.</summary>
	public bool IsNoExistMonster
	{
		get
		{
			foreach (int id in _buttonMonsterId) {
				if (id > 0) {
					return false;
				}
			}
			return true;
		}
	}

	public override void Dispose()
	{
		base.Dispose();
		_stockMonsterListMethod = null;
		_teamInfo = null;
	}

	public void SetTeamInfomation(TeamInfomation teamInfo)
	{
		_teamInfo = teamInfo;
	}

	public void SetStockMonsterListDelegate(StockMonsterListDelegate method)
	{
		_stockMonsterListMethod = method;
	}

	/// <summary>The buttons send their presses to this window; the sort window starts closed.</summary>
	public void BeginSetting()
	{
		int num = windowPrefabTag.prefabChildList.Length;
		_buttonMonsterId = new int[num];
		_isChecked = new bool[num];
		foreach (PrefabChildTag button in windowPrefabTag.prefabChildList) {
			button.GetComponent<UIButtonMessage>().target = gameObject;
		}
		foreach (UIButtonMessage sortButton in GetSortWindow().GetComponentsInChildren<UIButtonMessage>(true)) {
			sortButton.target = gameObject;
		}
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.SortButton], this, "PressSortButton");
		_isShowSortWindow = false;
		GetSortWindow().SetActive(false);
		windowInstance.SetActive(false);
	}

	/// <summary>
	/// Slides the list in or out. Its place may be the organize screen's, which that screen hides
	/// when it closes; the list slid in on its own (farewell) shows its place again.
	/// </summary>
	public override void MoveWindow(bool sw)
	{
		IsMove = true;
		if (sw) {
			transform.parent.gameObject.SetActive(true);
			windowInstance.SetActive(true);
		}
		else if (_isShowSortWindow) {
			ShowSortWindow(false);
		}
		MoveWindowAndFinished(sw, gameObject, "MoveFinishCallback");
	}

	/// <summary>Its place hidden during a slide (the organize screen closing): the slide ends there.</summary>
	private void OnDisable()
	{
		IsMove = false;
	}

	/// <summary>The end of a slide; a slide out hides the view.</summary>
	private void MoveFinishCallback(UITweener tween)
	{
		IsMove = false;
		if (tween.direction == AnimationOrTween.Direction.Reverse) {
			windowInstance.SetActive(false);
		}
	}

	/// <summary>Places the window under another window's transform (the organize screen's place for it).</summary>
	public void SetTransFormParent(Transform parent)
	{
		if (_originalParent == null) {
			_originalParent = transform.parent;
		}
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
	}

	public void RevertTransFormParent()
	{
		if (_originalParent != null) {
			transform.parent = _originalParent;
			_originalParent = null;
		}
	}

	public void SetListNameIsStock()
	{
		SetLabelText(windowPrefabTag.textList[(int)ListIndex.ListName], MSG_LIST_STOCK);
	}

	public void SetListNameIsAllMonster()
	{
		SetLabelText(windowPrefabTag.textList[(int)ListIndex.ListName], MSG_LIST_ALL);
	}

	/// <summary>
	/// Fills the buttons from the stock, in the order chosen, and shows the list. isResetSort goes back to the default
	/// order. isRefresh only brings the list up to date after a change; otherwise the list is shown
	/// anew (the sort window closed). isReload reads the stock from the save again. On the
	/// organize screen the members of the other team are left out (a monster is in one team at
	/// most).
	/// </summary>
	public void UpdateStockMonsterList(bool isResetSort, bool isRefresh, bool isReload)
	{
		if (isReload) {
			_teamInfo.LoadStockMonsterList();
		}
		if (isOrganizeWindow) {
			int otherTeam = (teamId == TeamInfomation.FirstTeamId) ? TeamInfomation.SecondTeamId : TeamInfomation.FirstTeamId;
			_teamInfo.NoTreatStockMonster(otherTeam);
		}
		if (isResetSort) {
			_sortCategory = TeamInfomation.SortCategory.Default;
		}
		if (!isRefresh && _isShowSortWindow) {
			ShowSortWindow(false);
		}
		_teamInfo.SortStockMonsterList(_sortCategory);
		SetButtons();
		windowInstance.SetActive(true);
	}

	/// <summary>
	/// Shows or hides the check mark of a monster's button. isPressed: the change was made by a
	/// press on this list, which sounds the decision (a monster checked) or the cursor (unchecked).
	/// </summary>
	public void SetCheckMark(int monsterId, bool sw, bool isPressed)
	{
		for (int i = 0; i < _buttonMonsterId.Length; i++) {
			if (_buttonMonsterId[i] != monsterId) {
				continue;
			}
			_isChecked[i] = sw;
			windowPrefabTag.prefabChildList[i].spriteList[(int)ButtonIndex.Check].enabled = sw;
		}
		if (isPressed) {
			SystemSeCall.Play(sw ? SystemSeCall.SystemSeId.SY_OK : SystemSeCall.SystemSeId.SY_CURSOR);
		}
	}

	/// <summary>
	/// Makes the monster buttons usable or not; with keepChecked a checked button stays usable (so
	/// a member can still leave the team).
	/// </summary>
	public void SetEnableMonsterButton(bool enable, bool keepChecked)
	{
		for (int i = 0; i < _buttonMonsterId.Length; i++) {
			if (_buttonMonsterId[i] <= 0) {
				continue;
			}
			GameObject button = windowPrefabTag.prefabChildList[i].gameObject;
			bool sw = enable || (keepChecked && _isChecked[i]);
			if (button.GetComponent<Collider>().enabled != sw) {
				EnableObject(button, sw);
			}
		}
	}

	/// <summary>Switches whether any monster button takes a press.</summary>
	public void SetCanSelectButtonAll(bool sw)
	{
		for (int i = 0; i < _buttonMonsterId.Length; i++) {
			if (_buttonMonsterId[i] > 0) {
				EnableObjectCollider(windowPrefabTag.prefabChildList[i].gameObject, sw);
			}
		}
	}

	/// <summary>Opens or closes the sort window; while it is open the other window's buttons are off.</summary>
	public void ShowSortWindow(bool sw)
	{
		_isShowSortWindow = sw;
		GetSortWindow().SetActive(sw);
		if (hideColliderObject != null) {
			EnableObjectCollider(hideColliderObject, !sw);
			// The list may sit inside that window (the organize screen): its own buttons stay on.
			EnableObjectCollider(windowInstance, true);
		}
	}

	private GameObject GetSortWindow()
	{
		return windowPrefabTag.otherGameObjectList[(int)ListIndex.SortWindow];
	}

	private void PressSortButton()
	{
		ShowSortWindow(!_isShowSortWindow);
	}

	/// <summary>A sort button: its name gives the sort category ("Sort151" for 151).</summary>
	private void PressSortCategory(GameObject button)
	{
		_sortCategory = (TeamInfomation.SortCategory)int.Parse(button.name.Substring("Sort".Length));
		_teamInfo.SortStockMonsterList(_sortCategory);
		SetButtons();
		ShowSortWindow(false);
	}

	/// <summary>A monster button: its monster and place in the list go to the owner.</summary>
	private void PressMonsterButton(GameObject button)
	{
		for (int i = 0; i < windowPrefabTag.prefabChildList.Length; i++) {
			if (windowPrefabTag.prefabChildList[i].gameObject == button && _buttonMonsterId[i] > 0) {
				_stockMonsterListMethod(_buttonMonsterId[i], i);
				return;
			}
		}
	}

	/// <summary>One button per monster of the list, in its order; the rest are hidden.</summary>
	private void SetButtons()
	{
		SetLabelText(windowPrefabTag.textList[(int)ListIndex.SortName], MSG_SORT_NAME_BASE + (int)_sortCategory);
		int shown = 0;
		for (int i = 0; i < windowPrefabTag.prefabChildList.Length; i++) {
			PrefabChildTag button = windowPrefabTag.prefabChildList[i];
			StockMonsterProfile profile = _teamInfo.GetStockMonsterProfile(i);
			if (profile == null) {
				_buttonMonsterId[i] = 0;
				_isChecked[i] = false;
				button.gameObject.SetActive(false);
				continue;
			}
			button.gameObject.SetActive(true);
			_buttonMonsterId[i] = profile.monsterId;
			_isChecked[i] = isOrganizeWindow && profile.teamId == teamId;
			SetLabelText(button.textList[(int)ButtonIndex.Name], profile.name);
			SetValueLabel(button.textList[(int)ButtonIndex.Value], profile);
			button.spriteList[(int)ButtonIndex.Face].spriteName = TeamInfomation.GetMonsterIconNameFromMonsterId(profile.monsterId);
			button.spriteList[(int)ButtonIndex.Check].enabled = _isChecked[i];
			EnableObject(button.gameObject, true);
			shown++;
		}
		windowPrefabTag.textList[(int)ListIndex.NoMonster].gameObject.SetActive(shown == 0);
		SetLabelText(windowPrefabTag.textList[(int)ListIndex.NoMonster], MSG_NO_MONSTER);
	}

	/// <summary>What a monster's button shows beside its name: the value of the sort chosen.</summary>
	private void SetValueLabel(UILabel label, StockMonsterProfile profile)
	{
		int value;
		switch (_sortCategory) {
		case TeamInfomation.SortCategory.Hp:		value = profile.hp; break;
		case TeamInfomation.SortCategory.Mp:		value = profile.mp; break;
		case TeamInfomation.SortCategory.Attack:	value = profile.attack; break;
		case TeamInfomation.SortCategory.Defence:	value = profile.defence; break;
		case TeamInfomation.SortCategory.Speed:		value = profile.speed; break;
		case TeamInfomation.SortCategory.Group:
			SetLabelText(label, profile.groupName);
			return;
		case TeamInfomation.SortCategory.Default:
			if (profile.isBelongTeam) {
				SetTagValue(label, 0, profile.teamId + 1, false);
				SetLabelText(label, MSG_TEAM_MARK);
			}
			else {
				SetLabelText(label, string.Empty);
			}
			return;
		default:
			SetLabelText(label, profile.popularName);
			return;
		}
		SetTagValue(label, 0, value, false);
		SetLabelText(label, MSG_SORT_VALUE_BASE + (_sortCategory - TeamInfomation.SortCategory.Hp));
	}
}
