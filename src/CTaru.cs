/// <summary>A barrel (or pot) the player can lift and throw, and whether the player holds it.</summary>
public class CTaru : CppClass
{
	public enum BRL
	{
		BRL_NULL = 0,
		BRL_HOLD,
	}

	public BRL status = BRL.BRL_NULL;

	public BRL GetStatus()
	{
		return status;
	}
}
