/// <summary>The operators of the player-AI formulas, in the order of CCalcStack's operator table.</summary>
public enum AI_DATA_OPERATOR
{
	DUMMY	= 0,
	ADD		= 1,
	SUB		= 2,
	MUL		= 3,
	DIV		= 4,
	AND		= 5,
	OR		= 6,
	XOR		= 7,
	LESSEQ	= 8,
	LESS	= 9,
	MOREEQ	= 10,
	MORE	= 11,
	EQ		= 12,
	NOT		= 13,
	PERCENT	= 14,
}
