/// <summary>
/// A cursor over a statement's arguments; ++ moves it to the next one.
/// </summary>
public class SPI_STACK
{
	readonly string[] args;
	readonly int index;

	public SPI_STACK(string[] args, int index)
	{
		this.args = args;
		this.index = index;
	}

	/// <summary>The argument at the cursor (empty past the end).</summary>
	public string Value
	{
		get { return index < args.Length ? args[index] : string.Empty; }
	}

	public static SPI_STACK operator ++(SPI_STACK st)
	{
		return new SPI_STACK(st.args, st.index + 1);
	}
}
