/// <summary>
/// A cursor on the values of the script command being run: its arguments, in order, and the slots
/// its results are written to. A command reads an argument and moves on with stack++, and writes
/// a result at the cursor with ScriptFunc.SetStack(stack++, value).
/// </summary>
public struct ScriptStack
{
	object[] values;
	int pos;

	public ScriptStack(object[] values, int pos)
	{
		this.values = values;
		this.pos = pos;
	}

	public static ScriptStack operator ++(ScriptStack stack)
	{
		return new ScriptStack(stack.values, stack.pos + 1);
	}

	/// <summary>The type of the value at the cursor (TYPE_NONE past the last argument).</summary>
	public SCRIPT_DATA_TYPE GetStackType()
	{
		if (values == null || pos < 0 || pos >= values.Length) {
			return SCRIPT_DATA_TYPE.TYPE_NONE;
		}
		object v = values[pos];
		if (v is int) {
			return SCRIPT_DATA_TYPE.TYPE_INT;
		}
		if (v is float) {
			return SCRIPT_DATA_TYPE.TYPE_FLOAT;
		}
		if (v is string) {
			return SCRIPT_DATA_TYPE.TYPE_STR;
		}
		return SCRIPT_DATA_TYPE.TYPE_NONE;
	}

	/// <summary>The value at the cursor; reading past the arguments is a script error.</summary>
	public object GetValue()
	{
		if (values == null || pos < 0 || pos >= values.Length) {
			throw new ScriptAssertException("ScriptStack: no argument " + (pos + 1));
		}
		return values[pos];
	}

	/// <summary>Writes a result at the cursor; the slot must be one of the command's arguments.</summary>
	public void SetValue(object value)
	{
		if (values == null || pos < 0 || pos >= values.Length) {
			throw new ScriptAssertException("ScriptStack: no result slot " + (pos + 1));
		}
		values[pos] = value;
	}
}
