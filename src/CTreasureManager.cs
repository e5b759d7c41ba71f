using System.Collections.Generic;

/// <summary>The treasure boxes of the field, by the map part each one is.</summary>
public class CTreasureManager
{
	Dictionary<int, CTreasure> treasures = new Dictionary<int, CTreasure>();

	/// <summary>The treasure box that is map part parts_id (made closed when it is new).</summary>
	public CTreasure AddTreasure(int parts_id)
	{
		CTreasure t;
		if (!treasures.TryGetValue(parts_id, out t)) {
			t = new CTreasure();
			t.parts_id = parts_id;
			treasures[parts_id] = t;
		}
		return t;
	}

	/// <summary>The treasure box that is map part parts_id; null when that part is none.</summary>
	public CTreasure GetTreasure(int parts_id)
	{
		CTreasure t;
		return treasures.TryGetValue(parts_id, out t) ? t : null;
	}
}
