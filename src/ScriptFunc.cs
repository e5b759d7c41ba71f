using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The script engine: it loads an event script (a text file of command lines, see LoadScript),
/// runs it through the command table of ScriptExtFunctionCode (RunScript, once a frame) and gives
/// the commands their arguments and results (GetStack*, SetStack). Also whether a party
/// conversation is running.
/// </summary>
public static class ScriptFunc
{
	/// <summary>Off until a party conversation turns it on.</summary>
	static bool partyTalkMode = false;

	public static bool IsPartyTalkMode()
	{
		return partyTalkMode;
	}

	// ---- Arguments and results of a command ----

	public static int GetStackInt(ScriptStack stack)
	{
		object v = stack.GetValue();
		if (v is int) {
			return (int)v;
		}
		if (v is float) {
			return (int)(float)v;
		}
		throw new ScriptAssertException("GetStackInt: not a number [" + v + "]");
	}

	public static float GetStackFloat(ScriptStack stack)
	{
		object v = stack.GetValue();
		if (v is float) {
			return (float)v;
		}
		if (v is int) {
			return (int)v;
		}
		throw new ScriptAssertException("GetStackFloat: not a number [" + v + "]");
	}

	/// <summary>Any value other than 0 is true.</summary>
	public static bool GetStackBool(ScriptStack stack)
	{
		return GetStackFloat(stack) != 0.0f;
	}

	/// <summary>A string argument (a number is given as its text).</summary>
	public static string GetStackString(ScriptStack stack)
	{
		object v = stack.GetValue();
		if (v is float) {
			return ((float)v).ToString(CultureInfo.InvariantCulture);
		}
		return v.ToString();
	}

	public static void SetStack(ScriptStack stack, int value)
	{
		stack.SetValue(value);
	}

	public static void SetStack(ScriptStack stack, float value)
	{
		stack.SetValue(value);
	}

	/// <summary>A bool result is stored as 1 or 0.</summary>
	public static void SetStack(ScriptStack stack, bool value)
	{
		stack.SetValue(value ? 1 : 0);
	}

	static CTreasureManager treasureManager = new CTreasureManager();

	/// <summary>The treasure boxes of the field (which are open).</summary>
	public static CTreasureManager GetTreasureManager()
	{
		return treasureManager;
	}

	// ---- The engine ----

	/// <summary>A script command: reads its argc arguments from stack, writes its results there; retry is kept across calls (non-zero: call it again next frame).</summary>
	public delegate bool SCRIPT_FUNC(ScriptStack stack, int argc, ref int retry, object obj);

	/// <summary>One line of a script: a command or builtin and its argument words.</summary>
	public class SCRIPT_LINE
	{
		public int line_no;
		public string name;
		public List<string> args = new List<string>();
	}

	/// <summary>A loaded script and how far it has run: its line, its variables, the retry of the command being run.</summary>
	public class SCRIPT
	{
		public string name;
		public List<SCRIPT_LINE> lines = new List<SCRIPT_LINE>();
		public Dictionary<string, int> labels = new Dictionary<string, int>();
		public Dictionary<string, object> vars = new Dictionary<string, object>();
		/// <summary>What each line logged last (a line run again in a loop logs only what changed).</summary>
		public Dictionary<int, string> logged = new Dictionary<int, string>();
		public int pc;
		public int retry;
		public int wait;
		public bool end;

		public object GetVar(string name)
		{
			object v;
			return vars.TryGetValue(name, out v) ? v : (object)0;
		}
	}

	/// <summary>
	/// Loads a script from the data folder (file.LoadFile2): one command a line, its name and then
	/// its arguments separated by spaces; "text" in double quotes (\" and \\ inside), numbers (a
	/// number with a '.' is a float), $name a variable (its value is passed and the command's
	/// result in that slot is stored back into it). '#' starts a comment. Builtins: ":label",
	/// "goto label", "if $v label" (jumps when $v is not 0), "ifnot $v label", "set $v value",
	/// "wait N" (N frames), "end", and the scene's setup (SetupScene). Null when there is no such
	/// file.
	/// </summary>
	public static SCRIPT LoadScript(string path)
	{
		FileBytePtr buff = new FileBytePtr();
		int size;
		if (!@file.LoadFile2(path, ref buff, out size)) {
			return null;
		}
		SCRIPT script = new SCRIPT();
		script.name = path;
		string text = Encoding.UTF8.GetString(buff.bytes, buff.pos, size);
		string[] lines = text.Split('\n');
		for (int i = 0; i < lines.Length; i++) {
			List<string> words = SplitWords(lines[i], path, i + 1);
			if (words.Count == 0) {
				continue;
			}
			if (words[0].StartsWith(":")) {
				script.labels[words[0].Substring(1)] = script.lines.Count;
				continue;
			}
			SCRIPT_LINE line = new SCRIPT_LINE();
			line.line_no = i + 1;
			line.name = words[0];
			line.args.AddRange(words.GetRange(1, words.Count - 1));
			script.lines.Add(line);
		}
		return script;
	}

	/// <summary>The words of a line: quoted strings keep their quotes (so they stay strings), a '#' outside quotes ends the line.</summary>
	static List<string> SplitWords(string line, string path, int line_no)
	{
		List<string> words = new List<string>();
		int i = 0;
		while (i < line.Length) {
			char c = line[i];
			if (char.IsWhiteSpace(c)) {
				i++;
				continue;
			}
			if (c == '#') {
				break;
			}
			StringBuilder sb = new StringBuilder();
			if (c == '"') {
				sb.Append('"');
				i++;
				while (i < line.Length && line[i] != '"') {
					if (line[i] == '\\' && i + 1 < line.Length) {
						i++;
					}
					sb.Append(line[i]);
					i++;
				}
				if (i >= line.Length) {
					Debug.LogWarning("[script] " + path + ":" + line_no + " unclosed string");
				}
				i++;
			} else {
				while (i < line.Length && !char.IsWhiteSpace(line[i])) {
					sb.Append(line[i]);
					i++;
				}
			}
			words.Add(sb.ToString());
		}
		return words;
	}

	/// <summary>The value of an argument word: a quoted string, a variable's value, an int or a float.</summary>
	static object GetArgValue(SCRIPT script, string word)
	{
		if (word.StartsWith("\"")) {
			return word.Substring(1);
		}
		if (word.StartsWith("$")) {
			return script.GetVar(word.Substring(1));
		}
		int i;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) {
			return i;
		}
		float f;
		if (float.TryParse(word.TrimEnd('f'), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
			return f;
		}
		throw new ScriptAssertException("bad argument [" + word + "]");
	}

	static float ArgFloat(SCRIPT script, SCRIPT_LINE line, int i)
	{
		object v = GetArgValue(script, line.args[i]);
		return (v is int) ? (int)v : (float)v;
	}

	/// <summary>
	/// The builtins that set the event's scene up, as the field's map and village loading (which
	/// this port lacks) would: "chara ID X Y Z [ROTY]" puts character ID there (made when the slot
	/// is empty), "control ID" makes it the player's, "villager UNIQUE ID [RADIUS]" makes it the
	/// villager of a unique id (talk radius in 20-unit blocks), "funcpoint NAME NO X Y Z" puts a
	/// function point (a map event of event number NO) there.
	/// </summary>
	static void SetupScene(SCRIPT script, SCRIPT_LINE line, dqCScene scene)
	{
		switch (line.name) {
		case "chara":
			{
				int id = (int)ArgFloat(script, line, 0);
				CCharacter2 chara = scene.GetCharacter(id);
				if (chara == null) {
					chara = new CCharacter2();
					scene.SetCharacter(id, chara);
				}
				chara.SetPosition(new Vector3(ArgFloat(script, line, 1), ArgFloat(script, line, 2), ArgFloat(script, line, 3)));
				if (line.args.Count > 4) {
					chara.SetRotation(0f, ArgFloat(script, line, 4), 0f);
				}
				break;
			}
		case "control":
			scene.SetControlCharaID((int)ArgFloat(script, line, 0));
			break;
		case "villager":
			{
				CVillage_load_stateinfo info = new CVillage_load_stateinfo();
				if (line.args.Count > 2) {
					info.autotalk_r = ArgFloat(script, line, 2);
				}
				scene.VillagerMan.Entry((int)ArgFloat(script, line, 0), (int)ArgFloat(script, line, 1), info);
				break;
			}
		case "funcpoint":
			{
				CFuncPoint fp = new CFuncPoint();
				fp.name = line.args[0].TrimStart('"');
				fp.event_data.no = (int)ArgFloat(script, line, 1);
				fp.position = new Vector3(ArgFloat(script, line, 2), ArgFloat(script, line, 3), ArgFloat(script, line, 4));
				scene.AddFuncPoint(fp);
				break;
			}
		}
	}

	static string ValueText(object v)
	{
		if (v is string) {
			return "\"" + v + "\"";
		}
		if (v is float) {
			return ((float)v).ToString(CultureInfo.InvariantCulture);
		}
		return v.ToString();
	}

	static bool IsTrue(object v)
	{
		if (v is int) {
			return (int)v != 0;
		}
		if (v is float) {
			return (float)v != 0.0f;
		}
		return !string.IsNullOrEmpty(v as string);
	}

	/// <summary>
	/// Runs the script a frame: its lines in order until a command asks to be called again (retry
	/// not 0: it is called again next frame with the same arguments and that retry), a wait, a
	/// jump back to an earlier line (the loop goes on next frame) or the end. A command's assert
	/// stops the script. False once the script has ended.
	/// </summary>
	public static bool RunScript(SCRIPT script, ScriptExtFunctionCode code, object obj)
	{
		if (script.end) {
			return false;
		}
		if (script.wait > 0) {
			script.wait--;
			return true;
		}
		while (script.pc < script.lines.Count) {
			SCRIPT_LINE line = script.lines[script.pc];
			string where = "[script] " + script.name + ":" + line.line_no + " ";
			try {
				switch (line.name) {
				case "end":
					Debug.Log(where + "end");
					script.end = true;
					return false;
				case "wait":
					script.pc++;
					script.wait = (int)ArgFloat(script, line, 0) - 1;
					return true;
				case "set":
					script.vars[line.args[0].Substring(1)] = GetArgValue(script, line.args[1]);
					script.pc++;
					continue;
				case "chara":
				case "villager":
				case "funcpoint":
				case "control":
					SetupScene(script, line, code.Data.mEventScene);
					Debug.Log(where + line.name + " " + string.Join(" ", line.args.ConvertAll(w => ValueText(GetArgValue(script, w)))));
					script.pc++;
					continue;
				case "goto":
				case "if":
				case "ifnot":
					{
						bool jump = true;
						string label = line.args[line.args.Count - 1];
						if (line.name != "goto") {
							jump = IsTrue(GetArgValue(script, line.args[0])) == (line.name == "if");
						}
						if (!jump) {
							script.pc++;
							continue;
						}
						int to;
						if (!script.labels.TryGetValue(label, out to)) {
							throw new ScriptAssertException("no label [" + label + "]");
						}
						bool back = to <= script.pc;
						script.pc = to;
						if (back) {
							return true;
						}
						continue;
					}
				}
				SCRIPT_FUNC func = code.GetFunc(line.name);
				if (func == null) {
					throw new ScriptAssertException("no command [" + line.name + "]");
				}
				object[] values = new object[line.args.Count];
				for (int i = 0; i < values.Length; i++) {
					values[i] = GetArgValue(script, line.args[i]);
				}
				StringBuilder call = new StringBuilder(where + line.name);
				foreach (object v in values) {
					call.Append(' ').Append(ValueText(v));
				}
				string last;
				bool repeat = script.logged.TryGetValue(script.pc, out last) && last.StartsWith(call.ToString());
				if (script.retry == 0 && !repeat) {
					Debug.Log(call.ToString());
				}
				int retry = script.retry;
				bool ok = func(new ScriptStack(values, 0), values.Length, ref retry, obj);
				StringBuilder res = new StringBuilder();
				for (int i = 0; i < values.Length; i++) {
					if (line.args[i].StartsWith("$")) {
						script.vars[line.args[i].Substring(1)] = values[i];
						res.Append(' ').Append(line.args[i]).Append('=').Append(ValueText(values[i]));
					}
				}
				if (!ok) {
					throw new ScriptAssertException(line.name + " failed");
				}
				if (retry != 0) {
					script.retry = retry;
					return true;
				}
				if (res.Length > 0 && !(repeat && last == call.ToString() + res)) {
					Debug.Log(where + line.name + " ->" + res);
				}
				script.logged[script.pc] = call.ToString() + res;
				script.retry = 0;
				script.pc++;
			} catch (ScriptAssertException e) {
				Debug.LogError(where + e.Message);
				script.end = true;
				return false;
			}
		}
		Debug.Log("[script] " + script.name + " end");
		script.end = true;
		return false;
	}
}
