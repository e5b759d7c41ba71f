// Plain stand-in for the drawing of the battle's status effects (sleep particles over a character): it keeps one effect per battle character, its type and particles, and steps them; nothing is drawn.
using UnityEngine;

/// <summary>
/// The status effects shown over the battle characters: one EffectPartsData per scene id,
/// entered when the character joins the battle, set from its status bits and shown while its draw
/// flags are on.
/// </summary>
public class CDQStatusEffectManager
{
	class Entry
	{
		public bool entered;
		public bool drawFlag = true;
		public bool drawFlagScene;
		public EffectPartsData effect = new EffectPartsData();
	}

	Entry[] entries = new Entry[dqCScene.CHARA_NUM];
	Material material;
	bool pictureSet;

	public void Initialize()
	{
		for (int i = 0; i < entries.Length; i++) {
			entries[i] = new Entry();
		}
		pictureSet = false;
	}

	/// <summary>Makes room for a character's effect; 0 when entered, -1 for a scene id out of range.</summary>
	public int EnterEffectInfo(int scene_id)
	{
		if (scene_id < 0 || scene_id >= entries.Length) {
			return -1;
		}
		entries[scene_id].entered = true;
		entries[scene_id].effect.InitParam();
		return 0;
	}

	public void SetDrawFlag(int scene_id, bool on)
	{
		if (scene_id >= 0 && scene_id < entries.Length) {
			entries[scene_id].drawFlag = on;
		}
	}

	/// <summary>Whether the character is where the effect can be seen this frame.</summary>
	public void SetDrawFlagScene(int scene_id, bool on)
	{
		if (scene_id >= 0 && scene_id < entries.Length) {
			entries[scene_id].drawFlagScene = on;
		}
	}

	/// <summary>Sets the effect a character's status shows: sleep shows the sleep particles, other states none.</summary>
	public void SetStatusEffectScene(int scene_id, long state)
	{
		if (scene_id < 0 || scene_id >= entries.Length || !entries[scene_id].entered) {
			return;
		}
		Entry e = entries[scene_id];
		STATUS_EFF type = STATUS_EFF.NONE;
		if ((state & (long)STATE_E.STATE_SLEEP) != 0) {
			type = STATUS_EFF.SLEEP;
		} else if ((state & (long)STATE_E.STATE_PARALYSIS) != 0) {
			type = STATUS_EFF.PARALYZE;
		} else if ((state & (long)STATE_E.STATE_CONFUSE) != 0) {
			type = STATUS_EFF.CONFUSE;
		} else if ((state & ((long)STATE_E.STATE_POISON | (long)STATE_E.STATE_POISON_HIGH)) != 0) {
			type = STATUS_EFF.POISON;
		}
		if (type == e.effect.m_type) {
			return;
		}
		if (type == STATUS_EFF.NONE) {
			e.effect.Delete();
			return;
		}
		CCharacter2 chr = mloop.GetMainScene().GetCharacter(scene_id);
		Vector3 pos = chr != null ? chr.GetPosition() + new Vector3(0f, chr.GetHeight(), 0f) : Vector3.zero;
		e.effect.SetEffectInfo(material, null, type, pos);
	}

	public STATUS_EFF GetStatusEffect(int scene_id)
	{
		return entries[scene_id].effect.m_type;
	}

	/// <summary>Steps the effects of the characters in the battle.</summary>
	public void Step(dqCScene scene)
	{
		for (int i = 0; i < entries.Length; i++) {
			Entry e = entries[i];
			if (e.entered && e.effect.m_type != STATUS_EFF.NONE) {
				e.effect.Step();
			}
		}
	}

	/// <summary>Draws the effects whose characters can be seen.</summary>
	public void Draw(dqCScene scene, CCameraControl cam)
	{
		for (int i = 0; i < entries.Length; i++) {
			Entry e = entries[i];
			if (e.entered && e.drawFlag && e.drawFlagScene && e.effect.m_type != STATUS_EFF.NONE) {
				e.effect.Draw();
			}
		}
	}

	/// <summary>True once the effects' texture is there to be set (it is art: a blank one is made).</summary>
	public bool WaitPicture()
	{
		return true;
	}

	public void SetPicture()
	{
		material = new Material(Shader.Find("Unlit/Transparent"));
		material.mainTexture = mglib.mgGetTextureManager().GetTexture("ts_btstatus", 389);
		pictureSet = true;
	}

	public void Release()
	{
		for (int i = 0; i < entries.Length; i++) {
			if (entries[i] != null) {
				entries[i].effect.Delete();
				entries[i].entered = false;
			}
		}
		material = null;
		pictureSet = false;
	}
}
