/// <summary>
/// The kinds of play sequence; each indexes btl_playseqfunc's handler tables. BPS_NONE marks a
/// free slot.
/// </summary>
public enum BTL_PLAY_SEQ_ID
{
	/// <summary>A free slot.</summary>
	BPS_NONE = 0,
	/// <summary>Runs an action's motion script, code by code.</summary>
	BPS_CTRL,
	/// <summary>Ends the turn once the action's messages and numbers are shown.</summary>
	BPS_END,
	/// <summary>Ends the turn at once (the action is skipped).</summary>
	BPS_SKIP,
	/// <summary>A character's death: its motion, then it vanishes (a monster) or lies down.</summary>
	BPS_DEAD,
	/// <summary>A character's alpha fading from one value to another.</summary>
	BPS_CHARA_FADE_IN,
	/// <summary>A target's reaction motion; it ends when the motion has run.</summary>
	BPS_REACTION,
	BPS_MAX,
}
