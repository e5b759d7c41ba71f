using UnityEngine;

/// <summary>
/// The field's frame task (the part of the field's loop this port has): once a frame it runs the
/// event boot (event scripts and villager talks) on the active scene and, while no event runs and
/// the field's balloons are there, the navigation of the control character. bootScript is an
/// event script booted at its start (-1: none). The field has one task: a later one only boots
/// its script into it and goes away.
/// </summary>
public class FieldTask : MonoBehaviour
{
	public int bootScript = -1;

	static FieldTask instance;

	void Start()
	{
		if (instance != null) {
			if (bootScript >= 0) {
				dq_main.EvBoot.SetBootTask(1, bootScript);
			}
			Destroy(gameObject);
			return;
		}
		instance = this;
		cNaviWin.Init();
		if (bootScript >= 0) {
			dq_main.EvBoot.SetBootTask(1, bootScript);
		}
	}

	void Update()
	{
		if (instance != this) {
			return;
		}
		dqCScene scene = dq_main.GetActiveScene();
		if (scene == null) {
			return;
		}
		dq_main.EvBoot.Step(scene);
		if (!dq_main.EvBoot.IsEventRunning() && FieldGUIManager.GUIBalloon != null) {
			dq_ctrl.NaviStep(scene);
		}
	}

	void OnDestroy()
	{
		if (instance == this) {
			cNaviWin.Destroy();
			instance = null;
		}
	}
}
