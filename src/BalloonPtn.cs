/// <summary>The pattern a balloon shows: A the normal one, B the active one (the thing is in reach).</summary>
public enum BalloonPtn
{
	A,
	B,
}
