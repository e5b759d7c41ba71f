/// <summary>
/// Bits of the main loop's draw information (dq_main.GetMainDrawInfo): FC is the field control
/// (the party walks and the field runs while it is set).
/// </summary>
public enum DQ_MAINBIT
{
	FC = 4,
}
