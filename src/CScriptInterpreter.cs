using System.Collections.Generic;
using System.Text;

/// <summary>
/// Runs a tag script: one statement a line, the tag then its arguments separated by spaces or
/// commas, text in double quotes, "//" to the end of the line a comment. Each statement calls the
/// handler of its tag; a tag without a handler is skipped.
/// </summary>
public class CScriptInterpreter
{
	SPI_TAG_PARAM[] tags = new SPI_TAG_PARAM[0];
	string script = string.Empty;

	public void SetTag(SPI_TAG_PARAM[] tagTable)
	{
		tags = tagTable;
	}

	public void SetScript(byte[] data, int size)
	{
		script = Encoding.UTF8.GetString(data, 0, size);
	}

	/// <summary>The script from a pointer into a buffer (a file read into memory).</summary>
	public void SetScript(BytePtr data, int size)
	{
		script = Encoding.UTF8.GetString(data.bytes, data.pos, size);
	}

	public void Run()
	{
		foreach (string line in script.Split('\n')) {
			List<string> words = Split(line);
			if (words.Count == 0) {
				continue;
			}
			foreach (SPI_TAG_PARAM tag in tags) {
				if (tag.tag == words[0]) {
					string[] args = words.GetRange(1, words.Count - 1).ToArray();
					tag.func(new SPI_STACK(args, 0), args.Length);
					break;
				}
			}
		}
	}

	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = new StringBuilder();
		bool quoted = false, hasWord = false;
		for (int i = 0; i < line.Length; i++) {
			char c = line[i];
			if (quoted) {
				if (c == '"') {
					quoted = false;
				} else {
					word.Append(c);
				}
				continue;
			}
			if (c == '/' && i + 1 < line.Length && line[i + 1] == '/') {
				break;
			}
			if (c == '"') {
				quoted = true;
				hasWord = true;
			} else if (c == ' ' || c == '\t' || c == ',' || c == '\r' || c == ';') {
				if (hasWord) {
					words.Add(word.ToString());
					word.Length = 0;
					hasWord = false;
				}
			} else {
				word.Append(c);
				hasWord = true;
			}
		}
		if (hasWord) {
			words.Add(word.ToString());
		}
		return words;
	}
}
