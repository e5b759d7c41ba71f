/// <summary>
/// Reads a debug setting file of the data folder as a tag script.
/// </summary>
public static class DebugSetting
{
	public static bool Load(string fileName, SPI_TAG_PARAM[] tags)
	{
		FileBytePtr buff = new FileBytePtr();
		int size;
		if (!@file.LoadFile2(fileName, ref buff, out size)) {
			return false;
		}
		CScriptInterpreter interpreter = new CScriptInterpreter();
		interpreter.SetTag(tags);
		interpreter.SetScript(buff.bytes, size);
		interpreter.Run();
		return true;
	}
}
