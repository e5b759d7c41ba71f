/// <summary>
/// Named scenario bits. NextGameOver marks an auto save made just before a forced defeat, whose
/// state is kept in the backup slot.
/// </summary>
public enum eScenarioBitFlag
{
	NextGameOver	= 1023,
}
