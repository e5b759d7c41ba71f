/// <summary>Which side an action aims at (ACTION_DATA.direction); SIDE and ALLY are the actor's own side.</summary>
public enum TARGET_DIR
{
	NONE	= 0,
	ENEMY	= 1,
	SIDE	= 2,
	ALLY	= SIDE,
	ME		= 3,
	BOTH	= 4,
}
