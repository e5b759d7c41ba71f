/// <summary>
/// What an event-driven menu step (an _EVM_ handler of the item commands) is called with: the
/// frame it runs in since its event began, and the key that was active.
/// </summary>
public class MEVENT_DRIVEN_ARG
{
	public int frame;
	public string keyName;
	public CMenuPartsCtrlIF pCtrlIF;

	public MEVENT_DRIVEN_ARG(CMenuPartsCtrlIF ctrlIF)
	{
		pCtrlIF = ctrlIF;
		keyName = ctrlIF.GetActiveKeyName();
	}
}
