/// <summary>The kind of a field balloon: a villager to talk to, or another thing (door, chest, ...).</summary>
public enum BalloonType
{
	Talk,
	Other,
}
