/// <summary>
/// Named bits of the save's own bit flags (CDqSaveData.GetBitFlag). Bits 100 to 199 hold the
/// special items, so the named ones follow them. RYUUGA: the dragon's bane is done (the time-travel
/// staff then fails, and the world map no longer closes the menu on the ship). ANKOKU_TAIJYUHA:
/// the dark weight wave is sealed (the dark staff then fails).
/// </summary>
public static class SaveBitType
{
	public const int RYUUGA = 200;
	public const int ANKOKU_TAIJYUHA = 201;
}
