/// <summary>
/// The type of a value on the script stack (ScriptStack.GetStackType). TYPE_NONE is a slot past
/// the command's arguments.
/// </summary>
public enum SCRIPT_DATA_TYPE
{
	TYPE_NONE,
	TYPE_INT,
	TYPE_FLOAT,
	TYPE_STR,
}
