using System.IO;
using Xunit;

namespace Game.Tests
{
	public class BattleDataTests
	{
		[Fact]
		public void Scratch()
		{
			Utility.SetRandomSeed(3);
			Play p = new Play("TestPlayBattle", frames: 200);
			var w = new System.Text.StringBuilder();
			CMonsterTech mt = mons_tech.MonsterTech;
			for (int id = 0; id < 10; id++) {
				MONSTER_TECH_DATA d = mt.GetData(id);
				if (d == null) continue;
				w.AppendLine($"tech {d.tech_id} {d.tech_name} / {d.team_caption} mem {d.member_num} act {d.action_id} imp {string.Join(",", d.important_member_id)} sup {d.support_member_num}@{d.support_member_offset} pn {string.Join(",", d.percent_normal)} pt {string.Join(",", d.percent_tournament)} cb {string.Join(",", d.combi_bonus)}");
			}
			for (int i = 0; i < 8; i++) w.Append(mt.GetSupportMemberID(i) + " ");
			w.AppendLine();
			foreach (int[] t in new int[][] { new[] { 503, 504, 501 }, new[] { 501, 502, 504 }, new[] { 501, 502 }, new[] { 502, 501 }, new[] { 503, 504 } }) {
				int[] cb = new int[mons_tech.TM_COMBIBONUS_COUNT];
				bool f = mt.GetCombiBonus(t, t.Length, cb);
				MONSTER_TECH_DATA tt = mt.GetTeamTech(t, t.Length);
				w.AppendLine($"{string.Join(",", t)}: tech {(tt == null ? "none" : tt.tech_id.ToString())} cap {mt.GetTeamCaption(t, t.Length)} cb {f} {string.Join(",", cb)} rounds {mt.GetRoundCount(t, t.Length)}");
			}
			for (int u = 100; u < 110; u++) { var mp = btl_act.bactGetMonsterParam(u); if (mp != null) w.AppendLine($"mon {u} exp {mp.exp} gold {mp.gold}"); }
			for (int u = 500; u < 510; u++) { var mp = btl_act.bactGetMonsterParam(u); if (mp != null) w.AppendLine($"mon {u} exp {mp.exp} gold {mp.gold}"); }
			File.WriteAllText("/tmp/vt/bd_scratch.txt", w.ToString());
		}
	}
}
