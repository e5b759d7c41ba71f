/// <summary>What the party takes at the inn: a night's stay or a rest.</summary>
public enum eInnMode
{
	Stay,
	Rest,
}
