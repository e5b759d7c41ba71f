/// <summary>How a radio list decides: on the first tap, or on a second tap of the selected button.</summary>
public enum AreaItemTAPACTIVE
{
	ONCE,
	TWICE,
}
