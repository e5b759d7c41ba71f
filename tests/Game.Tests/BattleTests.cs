using System.IO;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class BattleTests
	{
		readonly ITestOutputHelper o;
		public BattleTests(ITestOutputHelper o) { this.o = o; }

		static string Seqs()
		{
			var f = typeof(CBtlPlaySeq).GetField("seq_obj_list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			var te = typeof(CBtlPlaySeq).GetField("turn_exit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			string r = "te=" + te.GetValue(btl_playseq.btlPlaySeq) + " end_flg=" + btl_playseq.btlPlaySeq.end_flg + " ";
			foreach (BTL_PLAY_SEQ q in (BTL_PLAY_SEQ[])f.GetValue(btl_playseq.btlPlaySeq)) if (q.seq_id != BTL_PLAY_SEQ_ID.BPS_NONE) r += q.seq_id + ":" + q.act_scene_id + ":" + q.code_step + "/" + q.bic_com.code_num + ":" + (q.chara == null ? "nochara" : q.chara.CheckMotionEnd().ToString()) + " ";
			return r;
		}

		[Fact]
		public void Scratch()
		{
			Utility.SetRandomSeed(5);
			Play p = new Play("TestPlayBattle");
			for (int f = 0; f < 200; f++) { p.Run("frames 1"); var sc = mloop.GetMainScene(); File.AppendAllText("/tmp/vt/scratch.txt", f + " " + (sc == null ? "noscene" : (sc.GetCharacter(128) != null) + " " + sc.IsActive(SCNID.CHARA, 128) + " prog " + dq_battle.btlMainInfo?.progress) + "\n"); }
			p.Run("click BattleGUIMain/BattleTop_New/Fight", "frames 5");
			for (int i = 0; i < 4; i++) p.Run("click BattleGUIMain/CommandSelect_New/Attack", "frames 5", "click BattleGUIMain/BattleMonstrSelector/Target0", "frames 5");
			for (int f = 0; f < 30; f++) { p.Run("frames 1"); File.AppendAllText("/tmp/vt/scratch.txt", "after " + f + " " + mloop.GetMainScene().IsActive(SCNID.CHARA, 128) + " prog " + dq_battle.btlMainInfo.progress + " alive " + dq_battle.btlChrMan.GetCharaInfoPtrScene(128).IsAlive() + " enable " + dq_battle.btlChrMan.GetCharaInfoPtrScene(128).IsEnable()+ "\n"); }
			for (int k = 0; k < 1; k++) {
				p.Run("frames 20");
				File.AppendAllText("/tmp/vt/scratch.txt", "progress " + dq_battle.btlMainInfo.progress + " ezfin " + btl_motion.EzMosCheckActFinish() + " mesend " + dq_battle.BtlMess.CheckEnd((int)(dq_battle.btlMainInfo.vis_com_obj?.unique_id ?? 0)) + " vis " + dq_battle.btlMainInfo.vis_com_obj?.unique_id + " found " + (btl_motinfo.btlMotInfoMan.SearchActID(dq_battle.btlMainInfo.vis_com_obj.unit_id >= 1000 ? btl_ext_func.CheckPCUnitID(dq_battle.btlMainInfo.vis_com_obj.unit_id - 1000) : dq_battle.btlMainInfo.vis_com_obj.unit_id, dq_battle.btlMainInfo.vis_com_obj.action_tagid) != null) + " exit " + btl_playseq.btlPlaySeq.IsExitTurn() + " hp " + dq_btleffect.DQHitPointScoreCheckEnd() + " act128 " + mloop.GetMainScene().IsActive(SCNID.CHARA, 128) + " ctrl1 " + dq_battle.btlMainInfo.CheckSceneCtrlFlag(1) + " seqs " + Seqs() + "\n");
			}
			File.WriteAllText("/tmp/vt/scratch_log.txt", p.Text);
		}
	}
}
