using System.Globalization;

/// <summary>
/// Reads the arguments of a script statement.
/// </summary>
public static class strinput
{
	public static string spiGetStackString(SPI_STACK st)
	{
		return st.Value;
	}

	public static int spiGetStackInt(SPI_STACK st)
	{
		int v;
		string s = st.Value;
		if (s.StartsWith("0x")) {
			return int.Parse(s.Substring(2), NumberStyles.HexNumber);
		}
		return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
	}
}
