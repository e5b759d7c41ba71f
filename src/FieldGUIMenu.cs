using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The field menu: the flows open in it, one over the other (the command window's flow first).
/// Each flow registers itself with the menu when it starts (SetStateFlow) and says what it does on
/// the back and close buttons and when the flow above it hands back. Back goes to the flow below
/// (or to the command window); close ends every flow and the menu. A flow that closes through
/// states of its own holds the menu (IsEndMenu false while it runs) and ends it itself.
/// </summary>
public class FieldGUIMenu : MonoBehaviour
{
	/// <summary>One flow open in the menu.</summary>
	class StateFlowEntry
	{
		public string name;
		public StateFlowBase flow;
		public BackMethod back;
		public CloseMethod close;
		public BringBackMethod bringBack;
	}

	/// <summary>False while a flow holds the menu: its close runs on and it ends the menu itself.</summary>
	public static bool IsEndMenu = true;

	static FieldGUIMenu instance;

	/// <summary>The command window the menu opens with.</summary>
	public FieldMenuCommand menuCommand;
	/// <summary>The field's button that opens the menu (hidden while the menu is open).</summary>
	public GameObject menuButton;

	List<StateFlowEntry> flowStack = new List<StateFlowEntry>();
	bool isOpen;

	/// <summary>True while the menu is open.</summary>
	public static bool IsOpen
	{
		get { return instance != null && instance.isOpen; }
	}

	public static FieldGUIMenu Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>The field's menu button.</summary>
	void PressMenu()
	{
		if (!isOpen) {
			OpenMenu();
		}
	}

	/// <summary>Opens the menu on its command window.</summary>
	public void OpenMenu()
	{
		flowStack.Clear();
		isOpen = true;
		IsEndMenu = true;
		if (menuButton != null) {
			menuButton.SetActive(false);
		}
		UIDebug.Log("FieldGUIMenu: open");
		if (menuCommand != null) {
			menuCommand.Open();
		}
	}

	/// <summary>A flow opens over the ones open.</summary>
	public void SetStateFlow(string name, StateFlowBase flow, BackMethod back, CloseMethod close, BringBackMethod bringBack)
	{
		StateFlowEntry entry = new StateFlowEntry();
		entry.name = name;
		entry.flow = flow;
		entry.back = back;
		entry.close = close;
		entry.bringBack = bringBack;
		flowStack.Add(entry);
		UIDebug.Log("FieldGUIMenu: open " + name + " (" + flowStack.Count + ")");
	}

	/// <summary>The name of the flow on top (empty with none).</summary>
	public string GetTopStateFlowName()
	{
		return (flowStack.Count > 0) ? flowStack[flowStack.Count - 1].name : string.Empty;
	}

	/// <summary>The flow on top has gone back: the one below takes over (the command window when none is).</summary>
	public void BackStateFlow()
	{
		if (flowStack.Count == 0) {
			return;
		}
		StateFlowEntry top = flowStack[flowStack.Count - 1];
		flowStack.RemoveAt(flowStack.Count - 1);
		top.flow.End();
		UIDebug.Log("FieldGUIMenu: back from " + top.name + " (" + flowStack.Count + ")");
		if (flowStack.Count > 0) {
			flowStack[flowStack.Count - 1].bringBack(0);
		}
		else if (menuCommand != null) {
			menuCommand.BringInBack();
		}
	}

	/// <summary>The back button: the flow on top goes back; with none the menu closes.</summary>
	public void CallBackButton()
	{
		if (flowStack.Count > 0) {
			flowStack[flowStack.Count - 1].back();
		}
		else {
			EventCloseDelegate();
		}
	}

	/// <summary>
	/// The close button: every open flow closes (the top first), then the menu, unless a flow
	/// holds it: that flow ends the menu once its own closing is done.
	/// </summary>
	public void CallCloseButton()
	{
		for (int i = flowStack.Count - 1; i >= 0; i--) {
			flowStack[i].close();
		}
		if (IsEndMenu) {
			EventCloseDelegate();
		}
	}

	/// <summary>The menu ends (every flow open ends) and the game goes on where it was.</summary>
	public void EventCloseDelegate()
	{
		for (int i = flowStack.Count - 1; i >= 0; i--) {
			flowStack[i].flow.End();
		}
		flowStack.Clear();
		if (menuCommand != null) {
			menuCommand.Close();
		}
		isOpen = false;
		IsEndMenu = true;
		if (menuButton != null) {
			menuButton.SetActive(true);
		}
		dq_menu.GetMenuDriver().Drive(ME_E.ME_STAY, true);
		UIDebug.Log("FieldGUIMenu: closed");
	}
}
