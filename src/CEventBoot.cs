using UnityEngine;

/// <summary>
/// The boot of events (dq_main.EvBoot): a script command or the field boots an event script by
/// number, or a villager's talk, and Step, once a frame, starts the booted event on the scene and
/// runs it (its script commands and its message windows) until its script ends. Event script n
/// is the file event/script/evNNN.txt of the data folder, the talk of villager n (its unique id)
/// event/script/villNNN.txt (ScriptFunc.LoadScript gives their form).
/// </summary>
public class CEventBoot
{
	public const string SCRIPT_PATH = "event/script/ev{0:D3}.txt";
	/// <summary>The talk script of the villager of a unique id.</summary>
	public const string TALK_SCRIPT_PATH = "event/script/vill{0:D3}.txt";

	int bootType;
	int bootScript = -1;
	CVillEvent bootTalk;
	object eventObj;
	ScriptFunc.SCRIPT script;
	ScriptExtFunctionCode code;

	/// <summary>Boots event script scriptno at the next Step (type 1: an event script).</summary>
	public void SetBootTask(int type, int scriptno)
	{
		bootType = type;
		bootScript = scriptno;
	}

	/// <summary>Boots a villager's talk (its talk script, run with the villager's event as the commands' object) at the next Step.</summary>
	public void SetTalkTask(CVillEvent ev)
	{
		bootTalk = ev;
	}

	/// <summary>True while an event runs.</summary>
	public bool IsEventRunning()
	{
		return script != null;
	}

	/// <summary>Starts the booted event (when none runs) and runs the event a frame.</summary>
	public void Step(dqCScene scene)
	{
		if (script == null) {
			if (bootScript < 0 && bootTalk == null) {
				// The windows of an event that ended stay until they are tapped shut.
				if (code != null) {
					code.StepMessage();
				}
				return;
			}
			string path;
			if (bootTalk != null) {
				path = string.Format(TALK_SCRIPT_PATH, bootTalk.unique_id);
				eventObj = bootTalk;
				bootTalk = null;
			} else {
				path = string.Format(SCRIPT_PATH, bootScript);
				eventObj = null;
				bootScript = -1;
			}
			script = ScriptFunc.LoadScript(path);
			if (script == null) {
				Debug.LogError("[event] no event script " + path);
				return;
			}
			code = new ScriptExtFunctionCode(scene);
			Debug.Log("[event] boot " + path + " (type " + bootType + ")");
		}
		bool running = ScriptFunc.RunScript(script, code, eventObj);
		code.StepMessage();
		if (!running) {
			Debug.Log("[event] end " + script.name);
			script = null;
		}
	}
}
