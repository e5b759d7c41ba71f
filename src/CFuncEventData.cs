/// <summary>
/// The event of a function point: its event number (200 a door, 800 a chest, ...), its type bits
/// and the text that names what it runs.
/// </summary>
public class CFuncEventData
{
	public int no;
	public EventTypeFlag type;
	public string funceventstr = string.Empty;

	public CFuncEventData ShallowCopy()
	{
		return (CFuncEventData)MemberwiseClone();
	}
}
