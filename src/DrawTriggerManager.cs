using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The redraws of the field's interface: the parts that show something (the party's status, the
/// gold) register what redraws them, and a change calls the redraws of its kind.
/// </summary>
public class DrawTriggerManager : MonoBehaviour
{
	public delegate void DrawEvent(int param1, int param2);

	static DrawTriggerManager instance;

	Dictionary<DrawTrg.Type, List<DrawEvent>> events = new Dictionary<DrawTrg.Type, List<DrawEvent>>();

	public static DrawTriggerManager Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void AddEvent(DrawTrg.Type type, DrawEvent ev)
	{
		List<DrawEvent> list;
		if (!events.TryGetValue(type, out list)) {
			list = new List<DrawEvent>();
			events[type] = list;
		}
		list.Add(ev);
	}

	public void RemoveEvent(DrawTrg.Type type, DrawEvent ev)
	{
		List<DrawEvent> list;
		if (events.TryGetValue(type, out list)) {
			list.Remove(ev);
		}
	}

	/// <summary>Calls the redraws of a kind now.</summary>
	public void CallEventImmediate(DrawTrg.Type type, int param1, int param2)
	{
		List<DrawEvent> list;
		if (!events.TryGetValue(type, out list)) {
			return;
		}
		foreach (DrawEvent ev in list.ToArray()) {
			ev(param1, param2);
		}
	}
}
