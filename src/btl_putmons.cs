/// <summary>
/// The battle's monster placer.
/// </summary>
public static class btl_putmons
{
	public static CPutMonster btlPutMons = null;
}
