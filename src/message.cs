/// <summary>Text helpers of the message windows.</summary>
public static class message
{
	/// <summary>The kind of window a script message is shown in (scripts give it as a number).</summary>
	public enum WINDOW_KIND
	{
		NORMAL = 0,
	}

	/// <summary>Writes every tag in one form: full-width brackets ＜＞ become &lt;&gt;.</summary>
	public static string TagUnification(string str)
	{
		if (string.IsNullOrEmpty(str)) {
			return str;
		}
		return str.Replace('＜', '<').Replace('＞', '>');
	}

	/// <summary>Replaces the simple tags (accented letters and marks, such as &lt;'e&gt;) with their characters.</summary>
	public static string ReplaceSimpleTag(string str)
	{
		if (string.IsNullOrEmpty(str)) {
			return str;
		}
		return TextReplacer.ReplaceGaiji(str);
	}

	/// <summary>A number in half-width (1-byte) digits.</summary>
	public static void IntTo1ByteStr(int num, out string str)
	{
		str = num.ToString();
	}

	/// <summary>Writes the first letter of the text as a capital.</summary>
	public static void CapSyori(ref string str)
	{
		if (string.IsNullOrEmpty(str)) {
			return;
		}
		for (int i = 0; i < str.Length; i++) {
			if (char.IsLetter(str[i])) {
				str = str.Substring(0, i) + char.ToUpper(str[i]) + str.Substring(i + 1);
				return;
			}
		}
	}

	/// <summary>True when a count of num takes the singular: 1, and in French also 0.</summary>
	public static bool CheckSingVal(int num)
	{
		if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_FRA) {
			return num <= 1;
		}
		return num == 1;
	}
}
