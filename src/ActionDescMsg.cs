/*
 * Loads a localized file of @-indexed text entries and returns the text of one entry by action id.
 * Load must run before GetString. Load drops the file's first line and parses the rest with the
 * analyzer. GetString scans the parsed elements in order and joins the lines of the first element
 * with a matching index, with no separator. It returns an empty string when no element matches.
 */
using System;
using UnityEngine;

public class ActionDescMsg
{
	private readonly static string FILE_PATH = "bin_ext/actioninfo.txt";

	private TextDataAnalyzer.AtMarkIndexFormat _analyzer;

	public ActionDescMsg()
	{
		_analyzer = new TextDataAnalyzer.AtMarkIndexFormat();
	}

	public void Load()
	{
		bool bRes;
		FileBytePtr fileptr = (FileBytePtr)BytePtr.Null;
		int tmp_size;
		bRes = lang_func.LoadFile2_Lang(FILE_PATH, ref fileptr, out tmp_size);    // ロカール対象ファイル名はもとのままいれて、なかで判断して読む
		Debug.Assert(bRes);

		string buf = fileptr.byteptr.GetFileString(tmp_size);
		// If the buffer has no newline, IndexOf returns -1 and the +1 makes it 0, so the whole
		// buffer is kept.
		buf = buf.Substring(buf.IndexOf('\n') + 1);
		bRes = _analyzer.Exec(buf);
		Debug.Assert(bRes);
	}
	
	public string GetString(ACTION_LIST_E actionId)
	{
		int id = (int)actionId;
		int num = _analyzer.GetElementNum();
		for (int i = 0; i < num; i++)
		{
			TextDataAnalyzer.AtMarkIndexFormat.Element element = _analyzer.GetElement(i);
			if (element.index == id)
			{
				string str = string.Empty;
				foreach (string line in element.lines)
				{
					str += line;
				}
				return str;
			}
		}
		return string.Empty;
	}
}
