/// <summary>
/// A tag name of the script interpreter and the handler it calls.
/// </summary>
public class SPI_TAG_PARAM
{
	public string tag;
	public SPI_FUNC func;

	public SPI_TAG_PARAM(string tag, SPI_FUNC func)
	{
		this.tag = tag;
		this.func = func;
	}
}
