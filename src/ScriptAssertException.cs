/// <summary>
/// A script command's assert: the command's arguments or state are wrong. The script engine
/// stops the script that raised it and logs the message.
/// </summary>
public class ScriptAssertException : System.Exception
{
	public ScriptAssertException(string message) : base(message)
	{
	}
}
