// Plain stand-in for the drawing of the tension aura (the glow of a character whose tension is raised): it keeps which characters glow and at what level; nothing is drawn.
/// <summary>
/// The aura shown around battle characters whose tension is raised: each step it follows their
/// tension level.
/// </summary>
public class CDQShtAuraEffectManager
{
	int[] level = new int[dqCScene.CHARA_NUM];

	public void Initialize()
	{
		System.Array.Clear(level, 0, level.Length);
	}

	/// <summary>Takes every battle character's tension level.</summary>
	public void Step(dqCScene scene)
	{
		BTL_CHARA_INFO[] infs = dq_battle.btlChrMan.GetCharaInfoPtr();
		for (int i = 0; i < infs.Length; i++) {
			BTL_CHARA_INFO inf = infs[i];
			if (inf.IsEnable() && inf.scene_id >= 0) {
				level[inf.scene_id] = inf.IsAlive() ? inf.GetTensionLevel() : 0;
			}
		}
	}

	public int GetAuraLevel(int scene_id)
	{
		return level[scene_id];
	}

	public void Draw(dqCScene scene, CCameraControl cam)
	{
	}

	public void Release()
	{
		System.Array.Clear(level, 0, level.Length);
	}
}
