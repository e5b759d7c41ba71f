/// <summary>
/// The battle's conditions that outlast a round or a battle: whether this is a battle-load fight
/// (and whose team), the party's status put aside between the stages of a boss fight, and the
/// cheese used this round.
/// </summary>
public static class dq_battle_cond
{
	public class CBtlConditionMan
	{
		/// <summary>A party member's status put aside: HP, MP, status bits and tension.</summary>
		class PUSHED
		{
			public int unit_id;
			public int hp;
			public short mp;
			public long state;
			public int tame_level;
		}

		bool inBattleLoad;
		bool myParty;
		int battleLoadTeamID = -1;
		PUSHED[] pushed;
		int cheeseUsed;

		/// <summary>A battle begins: takes whether it is a battle-load fight from the event that started it.</summary>
		public void InitializeForBeginBattle()
		{
			inBattleLoad = false;
			myParty = false;
			battleLoadTeamID = -1;
			if (dq_ctrl_ext.IsRunEventBattle()) {
				EV_BTL_INFO_SET info = dq_ctrl_ext.GetRunEventBtlInfo();
				if (info.btl_type == EVBTL.EVBTL_BTLLOAD_ENEMY || info.btl_type == EVBTL.EVBTL_BTLLOAD_MYTEAM) {
					inBattleLoad = true;
					myParty = info.btl_type == EVBTL.EVBTL_BTLLOAD_MYTEAM;
					battleLoadTeamID = info.val[0];
				}
			}
			cheeseUsed = 0;
		}

		public void InitializeForBeginRound()
		{
			cheeseUsed = 0;
		}

		public bool IsInBattleLoad()
		{
			return inBattleLoad;
		}

		/// <summary>True when the party's own monster team fights the battle-load fight.</summary>
		public bool BattleLoadInMyParty()
		{
			return inBattleLoad && myParty;
		}

		public int GetBattleLoadTeamID()
		{
			return battleLoadTeamID;
		}

		/// <summary>Puts the party's status aside (a boss fight goes on in its next stage).</summary>
		public void PushPlayerSideStatus()
		{
			pushed = new PUSHED[4];
			for (int i = 0; i < 4; i++) {
				BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
				if (inf == null) {
					continue;
				}
				PUSHED p = new PUSHED();
				p.unit_id = inf.unit_id;
				p.hp = inf.sts_param.hp[1];
				p.mp = inf.sts_param.mp[1];
				p.state = inf.GetState();
				p.tame_level = inf.sts_param.tame_level;
				pushed[i] = p;
			}
		}

		public bool IsPushedPlayerSideStatus()
		{
			return pushed != null;
		}

		/// <summary>Gives the party the status put aside (the tension only when reset_tame_level is false) and forgets it.</summary>
		public void PopPlayerSideStatus(bool reset_tame_level)
		{
			if (pushed == null) {
				return;
			}
			for (int i = 0; i < pushed.Length; i++) {
				PUSHED p = pushed[i];
				BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
				if (p == null || inf == null || inf.unit_id != p.unit_id) {
					continue;
				}
				inf.sts_param.hp[1] = p.hp;
				inf.sts_param.mp[1] = p.mp;
				inf.SetState(p.state);
				inf.alive = p.hp > 0;
				inf.sts_param.tame_level = reset_tame_level ? 0 : p.tame_level;
			}
			pushed = null;
		}

		/// <summary>A cheese was fed this round.</summary>
		public void UseCheese()
		{
			cheeseUsed++;
		}

		/// <summary>The cheese fed this round is used up (the round's actions are decided).</summary>
		public void ApplyConsumeCheese()
		{
			cheeseUsed = 0;
		}
	}

	public static CBtlConditionMan btlConditionMan = new CBtlConditionMan();
}
