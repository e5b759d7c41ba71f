using UnityEngine;

/// <summary>
/// Places the monsters on the battlefield facing the party: each group in its own row (the first
/// nearest), the members of a group side by side, each set apart by its width.
/// </summary>
public class CPutMonster
{
	const float FRONT_DIST = 180f;
	const float ROW_GAP = 80f;
	const float MIN_GAP = 40f;

	int tileNo;

	public void Init()
	{
		tileNo = 0;
	}

	/// <summary>The field tile the battle was met on.</summary>
	public void SetTileNo(int tile_no)
	{
		tileNo = tile_no;
	}

	public void Put(dqCScene scene)
	{
		CBattleCharaMan man = dq_battle.btlChrMan;
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[CBattleCharaMan.CHARA_INFO_MAX];
		for (int g = 0; g < 4; g++) {
			int num = man.ChooseGroup((GROUP_ID)(2 + g), list, list.Length, true, true, false, -1, false);
			float width = 0f;
			for (int i = 0; i < num; i++) {
				width += Mathf.Max(MIN_GAP, btl_ext_func.GetBtlChrWidth(scene, list[i].scene_id));
			}
			float x = -width * 0.5f;
			for (int i = 0; i < num; i++) {
				float w = Mathf.Max(MIN_GAP, btl_ext_func.GetBtlChrWidth(scene, list[i].scene_id));
				CCharacter2 chr = scene.GetCharacter(list[i].scene_id);
				if (chr != null) {
					Vector3 pos = btl_ext_func.BattleToField(new Vector3(x + w * 0.5f, 0f, FRONT_DIST + g * ROW_GAP));
					chr.SetPosition(pos);
					chr.SetRotation(0f, mg_calc.mgAngleLimit(dq_battle.btlMainInfo.field_angle + Mathf.PI), 0f);
					btl_ext_func.SetBasePos(list[i].scene_id, pos);
				}
				x += w;
			}
		}
	}
}
