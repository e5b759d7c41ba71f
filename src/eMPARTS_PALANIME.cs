/// <summary>
/// The palette animations of the old menu's drawn parts (CMenuPartsGroupManager.SetPalletAnime):
/// none, or a blink whose alpha runs on a sine from 0 to 100 percent (the folder cursor).
/// </summary>
public enum eMPARTS_PALANIME
{
	PALANIME_NONE = 0,
	PALANIME_BLINK_ALPSIN_0_100,
}
