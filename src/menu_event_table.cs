using System.Collections.Generic;

/// <summary>
/// The event-driven steps of the field menu: what the item commands' events (the ME_E values the
/// menu driver is given) run. When the menu is driven, the event running ends and the new
/// action's event, if it has one, begins with its fast call (its set-up); it then runs once a
/// frame until the menu is driven again (the event itself drives ME_UNUSED_1 when it is done).
/// </summary>
public static class menu_event_table
{
	public delegate int EventFunc(MEVENT_DRIVEN_ARG env, bool fast);

	static readonly Dictionary<ME_E, EventFunc> table = new Dictionary<ME_E, EventFunc> {
		// An item picked up to hand over flies up to the cursor.
		{ ME_E.ME_HUKURO_TO_BUSS,		fldcmd_item._EVM_FIELD_CMD_TRANSFER_ITEMHAND_ANIME },
		// The item finder's message, then the echo flute's after the menu.
		{ ME_E.ME_FLD_CMD_YAMABIKO_HUE,	fldcmd_item._EVM_FIELD_CMD_YAMABIKO_HUE },
		// A talk event of an item's use (3): the skill seed's points.
		{ ME_E.ME_TOSENSEN,				fldcmd_item._EVM_FIELD_CMD_SKILL_SEED },
		// The map event of an item's use (4): the world map.
		{ ME_E.ME_SENSEN_MAP,			fldcmd_item._EVM_FIELD_CMD_WORLD_MAP },
		// A talk event of an item's use (10): a forest memo is read.
		{ ME_E.ME_TOUKASAN,				fldcmd_item._EVM_FIELD_CMD_MORI_MEMO },
	};

	static EventFunc running;
	static MEVENT_DRIVEN_ARG runningArg;

	/// <summary>True while an event runs.</summary>
	public static bool IsRunning()
	{
		return running != null;
	}

	/// <summary>
	/// The menu was driven with act: the event running ends, and act's event begins (its fast
	/// call). True when act has an event.
	/// </summary>
	public static bool Begin(ME_E act)
	{
		running = null;
		runningArg = null;
		EventFunc func;
		if (!table.TryGetValue(act, out func)) {
			return false;
		}
		running = func;
		runningArg = new MEVENT_DRIVEN_ARG(dq_menu.GetMenuCtrlIF());
		UIDebug.Log("menu event: " + act);
		func(runningArg, true);
		return true;
	}

	/// <summary>One frame of the event running.</summary>
	public static void Step()
	{
		if (running == null) {
			return;
		}
		runningArg.frame++;
		running(runningArg, false);
	}
}
