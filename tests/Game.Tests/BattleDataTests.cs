/*
 * Checks the battle data tables, the party AI, the AI formula evaluator and monster team
 * techniques against a running battle. Each test first starts a battle through BattleTests.Battle,
 * or a Play built from a save, because the classes read here keep their state in the game's
 * statics (dq_battle, mons_tech, dq_main.SaveData). The helpers build what the AI reads: a queue
 * of the enabled characters behind an empty head node, and a CPlayerAI2 set up for one member's
 * tactic, on which CalcBestAct2 and CalcReserveAct are then called. The last test plays a whole
 * battle from the save that TeamSave writes.
 */
using Xunit;

namespace Game.Tests
{
	public class BattleDataTests
	{
		/// <summary>
		/// The tests use scene ids 0 to 3 for the four party members.
		/// </summary>
		static BTL_CHARA_INFO Chara(int scene_id) { return dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id); }

		/// <summary>The battle's characters as the player AI reads them, after a sentinel head.</summary>
		static ACTION_CHAR_LIST Queue()
		{
			// The head node holds no character, so readers start at head.nextQueue (the formula
			// test takes its first member that way); characters that are not enabled are left out.
			ACTION_CHAR_LIST head = new ACTION_CHAR_LIST(), last = head;
			foreach (BTL_CHARA_INFO c in dq_battle.btlChrMan.GetCharaInfoPtr())
				if (c.IsEnable()) { last.nextQueue = new ACTION_CHAR_LIST(); last = last.nextQueue; last.pCharInfo = c; }
			return head;
		}

		static CPlayerAI2 AI(BTL_CHARA_INFO c, PLAYER_AI_TYPE tactic)
		{
			// The tactic is written into the character itself, so it stays set for later AI calls
			// on that character within the same test.
			c.ai_params.playerAIType = tactic;
			user_param.DQ_AI_PARAM param = new user_param.DQ_AI_PARAM();
			user_param.GetPlayerAiActionParam(c.scene_id, param, -1, true);
			CPlayerAI2 ai = new CPlayerAI2();
			// Each call builds a fresh queue, so the AI sees HP and alive flags as they stand at
			// the moment of the call.
			ai.SetArgs(null, Queue(), param);
			return ai;
		}

		/// <summary>
		/// A choice is matched by its action and by target group and index within that group, not
		/// by the character object.
		/// </summary>
		static void AssertChoice(ACTION_LIST_E act_id, BTL_CHARA_INFO target, DQ_AI_THINK_PARAM act)
		{
			Assert.Equal(act_id, act.action_id);
			Assert.Equal(target.group_id, act.target_group_id);
			Assert.Equal(target.group_list_id, act.target_group_list_id);
		}

		[Fact]
		public void TheBattleDataIsReadAndAnswersItsQueries()
		{
			Play p = BattleTests.Battle(1);
			// The game loop reads it once a process: read again as the loop does.
			dq_battle_data.LoadEnemyDataFile(new FileBytePtr(new byte[0]));
			// These log lines come from the read made when the battle started; the queries that
			// follow show the tables still answer after the second read with an empty buffer.
			Assert.Contains("[battle] monster_model_info : ver monster_id 6", p.Text);
			Assert.Contains("[battle] action_def : ver action_def 18 : ", p.Text);
			Assert.Equal(ACTION_EFFECT_E.DAMAGE, dq_battle.monsterAI.getActionDataPtr(ACTION_LIST_E.ATTACK).effectType);
			Assert.Equal(3, btl_act.bactGetMonsterParam(101).gold);
			MONSTER_TECH_DATA crash = mons_tech.MonsterTech.GetData(2);
			Assert.Equal("Triple Crash", crash.tech_name);
			Assert.Equal("Moss and Company", crash.team_caption);
			// An id missing from the technique table gives null rather than an exception.
			Assert.Null(mons_tech.MonsterTech.GetData(9));
			Assert.Equal(503, mons_tech.MonsterTech.GetSupportMemberID(4));
		}

		[Fact]
		public void AMemberGivenATacticActsThroughThePartyAIFromTheNextRound()
		{
			Play p = BattleTests.Battle(1);
			BattleTests.Wait(p);
			p.Run("click BattleGUIMain/BattleTop_New/Fight", "frames 2", "click BattleGUIMain/CommandSelect_New/Strategy", "frames 15",
				"touch 230 520", "frames 3", "touch 230 520", "frames 15");
			Assert.Contains("tactic of Aldo is ATTACK", p.Text);
			// The tactic takes effect from the next round: this round is finished with Guard, and
			// in the next one the command menu starts at scene 1 because the first member no
			// longer takes commands.
			BattleTests.Round(p, "click BattleGUIMain/CommandSelect_New/Guard", "frames 2");
			p.Run("click BattleGUIMain/BattleTop_New/Fight", "frames 2");
			Assert.Equal(1, battle_cmd.DQCmdBattleMan.GetNowMember().scene_id);
			BattleTests.Round(p, "click BattleGUIMain/CommandSelect_New/Guard", "frames 2");
			// The pattern ties the AI's decision (actor 0, tactic ATTACK, a target in group 2) to
			// the action later carried out by actor 0, with any lines in between.
			Assert.Matches(@"player AI: 0 \(ATTACK\) ATTACK -> 2-\d[^\n]*\n(.*\n)*\[battle\] action \d+: 0 ATTACK OK", p.Text);
			Assert.Contains("message: Aldo attacks!", p.Text);
		}

		[Fact]
		public void ThePartyAIKillsWhatItCanHealsTheHurtRevivesTheFallenAndGuardsOnlyWhenNearlyDown()
		{
			BattleTests.Battle(1);
			BTL_CHARA_INFO aldo = Chara(0), brin = Chara(1), cora = Chara(2), dane = Chara(3), weak = Chara(129);
			// At 1 HP the monster is a kill the ATTACK tactic must pick.
			weak.sts_param.hp[1] = 1;
			AssertChoice(ACTION_LIST_E.ATTACK, weak, AI(aldo, PLAYER_AI_TYPE.ATTACK).CalcBestAct2(aldo));
			brin.sts_param.hp[1] = 5;
			DQ_AI_THINK_PARAM herb = AI(aldo, PLAYER_AI_TYPE.LIFE).CalcBestAct2(aldo);
			// Under LIFE the hurt member gets action 113 using item 10, the herb.
			AssertChoice((ACTION_LIST_E)113, brin, herb);
			Assert.Equal(10, herb.use_item_id);
			cora.sts_param.hp[1] = 0;
			cora.alive = false;
			// With a member dead, the balanced tactic revives it rather than attacking.
			AssertChoice(ACTION_LIST_E.ZAORAL, cora, AI(dane, PLAYER_AI_TYPE.BALANCE).CalcBestAct2(dane));
			// Without the MP to revive, the herb goes to the member below half HP, not to the fallen one.
			dane.sts_param.mp[1] = 0;
			brin.sts_param.hp[1] = brin.GetHpMax() / 2 - 1;
			AssertChoice((ACTION_LIST_E)113, brin, AI(dane, PLAYER_AI_TYPE.BALANCE).CalcBestAct2(dane));
			// Set alive again so the guard trials below run on a living member.
			cora.alive = true;

			// Cora has no heal: under LIFE she may guard (one time in ten) below a tenth of her HP, never above.
			int[] guards = new int[3];
			// At one guard in ten, 300 trials expect about 30; the range 15 to 50 allows for
			// chance, while the ATTACK tactic and the 5 HP case must never guard.
			for (int n = 0; n < 300; n++) {
				cora.sts_param.hp[1] = 1;
				guards[0] += AI(cora, PLAYER_AI_TYPE.LIFE).CalcReserveAct(cora).action_id == ACTION_LIST_E.GUARD ? 1 : 0;
				guards[1] += AI(cora, PLAYER_AI_TYPE.ATTACK).CalcReserveAct(cora).action_id == ACTION_LIST_E.GUARD ? 1 : 0;
				cora.sts_param.hp[1] = 5;
				guards[2] += AI(cora, PLAYER_AI_TYPE.LIFE).CalcReserveAct(cora).action_id == ACTION_LIST_E.GUARD ? 1 : 0;
			}
			Assert.InRange(guards[0], 15, 50);
			Assert.Equal(new[] { 0, 0 }, new[] { guards[1], guards[2] });
		}

		static VARIANT_DATA Op(AI_DATA_OPERATOR op) { return new VARIANT_DATA((int)op, VARIANT_DATA.TYPE.OPERATOR); }
		static VARIANT_DATA Fn(int id) { return new VARIANT_DATA(id, VARIANT_DATA.TYPE.FUNCTION); }
		static VARIANT_DATA V(int v) { return new VARIANT_DATA(v); }

		[Fact]
		public void FormulasGiveTheirValuesFromOperatorsInfoParamsStatesAndResults()
		{
			BattleTests.Battle(1);
			ACTION_CHAR_LIST head = Queue(), aldo = head.nextQueue, monster = dq_player_ai.SearchEnemyCharacter(head);
			System.Func<brsCAction, VARIANT_DATA[], VARIANT_DATA> calc = (r, t) => new CCalcStack().Calc(t, t.Length, head, aldo, monster, r);

			// Formulas are postfix: 3 4 ADD leaves 7, then 2 MUL leaves 14.
			Assert.Equal(14, calc(null, new[] { V(3), V(4), Op(AI_DATA_OPERATOR.ADD), V(2), Op(AI_DATA_OPERATOR.MUL) }).as_int);
			VARIANT_DATA div = calc(null, new[] { V(7), V(2), Op(AI_DATA_OPERATOR.DIV) });
			Assert.Equal(VARIANT_DATA.TYPE.INT, div.GetType());
			// Two ints divide as ints, 7 / 2 giving 3; with a float operand the result is 3.5.
			Assert.Equal(3, div.as_int);
			Assert.Equal(3.5f, calc(null, new[] { V(7), new VARIANT_DATA(2f), Op(AI_DATA_OPERATOR.DIV) }).as_float);
			Assert.Equal(-0.5f, calc(null, new[] { V(50), Op(AI_DATA_OPERATOR.PERCENT) }).as_float);
			// Division by zero gives an error value rather than throwing.
			Assert.True(calc(null, new[] { V(1), V(0), Op(AI_DATA_OPERATOR.DIV) }).isError());

			// Info 12: the members standing; state 132: the fool-change bit; param 201: the target's HP; 301: its strong poison; 309: its attack boost.
			Assert.Equal(4, calc(null, new[] { Fn(12) }).as_int);
			Assert.Equal(2f, calc(null, new[] { Fn(132) }).as_float);
			Assert.Equal(monster.pCharInfo.GetHp(), calc(null, new[] { Fn(201) }).as_int);
			Assert.Equal(0, calc(null, new[] { Fn(309) }).as_int);
			// Setting state bit 2097152 (bit 21) turns function 301's result from 0 to 1.
			monster.pCharInfo.SetState(2097152L);
			Assert.Equal(1, calc(null, new[] { Fn(301) }).as_int);

			// A loop over the party: are half of them (50 %) below 20 HP?
			VARIANT_DATA[] half = { new VARIANT_DATA((int)AI_DATA_SENTENCE.PARTY, VARIANT_DATA.TYPE.SENTENCE), V(50), Op(AI_DATA_OPERATOR.PERCENT),
				Fn(201), V(20), Op(AI_DATA_OPERATOR.LESS), new VARIANT_DATA(0, VARIANT_DATA.TYPE.SENTENCE) };
			Assert.Equal(0, calc(null, half).as_int);
			Chara(3).sts_param.hp[1] = 10;
			// The same formula goes from 0 to 1 once scene 3 is lowered to 10 HP, so the loop
			// reads the members' HP at the time of each call.
			Assert.Equal(1, calc(null, half).as_int);

			// Results 502 and 504 read the forecast: its damage, whether it kills.
			BTL_CHARA_INFO actor = aldo.pCharInfo;
			actor.ai_params.action_id = ACTION_LIST_E.ATTACK;
			actor.ai_params.target_group_id = monster.pCharInfo.group_id;
			actor.ai_params.target_group_list_id = monster.pCharInfo.group_list_id;
			CBtlActionAnalyze ana = new CBtlActionAnalyze();
			ana.SetRand(new bcalcRandAvg(0));
			ana.SetBattleCharaMan(dq_battle.btlChrMan);
			ana.SetActionParamMan(dq_battle.monsterAI);
			BTL_ORDER_INFO order = new BTL_ORDER_INFO();
			brsCActionResult result = new brsCActionResult();
			// The analyzer is driven in this order: start the AI, start the order from the action
			// table, take the actor's order from its ai_params, then analyze into result; the
			// forecast is the first action of that result.
			ana.StartAI();
			ana.StartOrder(dq_battle.monsterAI);
			ana.GetOrderAI(order, actor);
			ana.ActionAnalyze(result, order, new ActionEtcResult());
			result.GetStart();
			brsCAction hit = result.Get();
			Assert.True(hit.GetDamageResult().GetResultValue() > 0);
			Assert.Equal(hit.GetDamageResult().GetResultValue(), calc(hit, new[] { Fn(502) }).as_int);
			// The monster survives the forecast hit, so 504 reads 0.
			Assert.Equal(0, calc(hit, new[] { Fn(504) }).as_int);
		}

		[Fact]
		public void TeamsFindTheirTechniqueCaptionAndBonusesAndTryItAtTheTableRates()
		{
			BattleTests.Battle(1);
			CMonsterTech tech = mons_tech.MonsterTech;
			int[] team = { 503, 504, 501 }, bonus = new int[mons_tech.TM_COMBIBONUS_COUNT];
			Assert.Equal(2, tech.GetTeamTech(team, 3).tech_id);
			Assert.Equal("Moss and Company", tech.GetTeamCaption(team, 3));
			Assert.Equal("The Clattering Pair", tech.GetTeamCaption(new[] { 502, 501 }, 2));
			// A single member forms no team technique.
			Assert.Null(tech.GetTeamTech(new[] { 503 }, 1));
			// The best of Triple Crash's and Flare Dance's bonuses.
			Assert.True(tech.GetCombiBonus(team, 3, bonus));
			int hp = 50, mp = 10, power = 40, defence = 20, agility = 30, rounds = 2;
			tech.AddCombiBonus(bonus, ref hp, ref mp, ref power, ref defence, ref agility, ref rounds);
			// Traced: MP 10 becomes 40 (+30), power 40 becomes 80 (x2), agility 30 becomes 60
			// (+30) and rounds 2 becomes 3; HP and defence stay as they were.
			Assert.Equal(new[] { 50, 40, 80, 20, 60, 3 }, new[] { hp, mp, power, defence, agility, rounds });
			Assert.Equal(4, tech.GetRoundCount(team, 3));

			CBattleCharaMan man = dq_battle.btlChrMan;
			BTL_CHARA_INFO moss = man.MakeCharaInfoForMonster(503, (GROUP_ID)4, 0), ember = man.MakeCharaInfoForMonster(504, (GROUP_ID)4, 1);
			BTL_CHARA_INFO tin = man.MakeCharaInfoForMonster(501, (GROUP_ID)5, 0), tin2 = man.MakeCharaInfoForMonster(502, (GROUP_ID)5, 1);
			// The fixed seed makes the 1010 trials repeat; with index 0 leading the technique
			// starts in about 32% to 40% of them, with index 2 leading in about 13% to 19%.
			Utility.SetRandomSeed(7);
			int[] hits = new int[3];
			for (int n = 0; n < 1010; n++) {
				hits[0] += tech.DecideTeamTechAction(new[] { moss, ember, tin }, 3, 0) != null ? 1 : 0;
				hits[1] += tech.DecideTeamTechAction(new[] { moss, ember, tin }, 3, 2) != null ? 1 : 0;
				// The first listed must take part: Twin Tumble needs 501 and 502, not 504 first.
				hits[2] += tech.DecideTeamTechAction(new[] { ember, tin, tin2 }, 3, 0) != null ? 1 : 0;
			}
			Assert.InRange(hits[0], 320, 400);
			Assert.InRange(hits[1], 130, 190);
			Assert.Equal(0, hits[2]);

			BTL_CHARA_INFO[] list = { tin, ember, tin2 };
			MONSTER_TECH_DATA used = null;
			for (int n = 0; n < 100 && used == null; n++) used = tech.DecideTeamTechAction(list, 3, 0);
			Assert.Equal(1, used.tech_id);
			// DecideTeamTechAction rearranges the array it is given: the technique's members move
			// to the front and the unused slot becomes null.
			Assert.Equal(new[] { tin, tin2, null }, list);
			// Twin Tumble is not for a confused member.
			tin.SetState((long)STATE_E.STATE_CONFUSE);
			for (int n = 0; n < 100; n++) Assert.Null(tech.DecideTeamTechAction(new[] { tin, tin2 }, 2, 0));
		}

		/// <summary>The first adventure log with team 0 of stock monsters 503, 504 and 501 (Triple Crash), made by the game's classes.</summary>
		static string TeamSave()
		{
			// A short boot brings the game up so its save classes can be used; the bytes returned
			// are the Play's data after Save has written slot 1.
			Play boot = new Play(frames: 30);
			CDqSaveData s = dq_main.SaveData;
			s.Initialize();
			s.Scenario.SetBitFlag(175, true);
			foreach (int id in new[] { 501, 502, 503, 504 }) s.MonsterTeam.AddStock(id);
			s.MonsterTeam.InitTeamMate(0);
			foreach (int id in new[] { 503, 504, 501 }) s.MonsterTeam.AddTeamMate(0, id);
			s.MonsterTeam.SetTeamName(0, "Rockers");
			Assert.True(s.Save(eSaveCommonProcess.Slot01, null));
			return boot.Data;
		}

		[Fact]
		public void ACalledTeamFightsItsRoundsInThePartysPlaceWithItsTechniqueThenLeaves()
		{
			// The seed is set before the Play starts so the battle's random draws, and with them
			// the log lines matched below, come out the same on every run.
			Utility.SetRandomSeed(1);
			Play p = new Play("TestPlayBattle", data: TeamSave(), frames: 200);
			// The monsters hold out, so the team fights all its rounds.
			foreach (BTL_CHARA_INFO m in dq_battle.btlChrMan.GetCharaInfoPtr())
				if (m.IsEnable() && m.IsSide() == GROUP_ABSID.MONSTER) m.sts_param.hp[0] = m.sts_param.hp[1] = 999;
			BattleTests.Wait(p);
			p.Run("click BattleGUIMain/BattleTop_New/Fight", "frames 2", "click BattleGUIMain/CommandSelect_New/Ability", "frames 15",
				"touch 230 470", "frames 3", "touch 230 470", "frames 15", "touch 860 360", "frames 3", "touch 860 360", "frames 10");
			for (int i = 0; i < 3; i++) p.Run("click BattleGUIMain/CommandSelect_New/Guard", "frames 2");
			// At most 100 waits of 30 frames, so a team that never leaves fails the assertions
			// instead of hanging the test.
			for (int i = 0; i < 100 && !p.Text.Contains("team leaves"); i++) p.Run("frames 30");

			Assert.Contains("message: Aldo calls the monster team!", p.Text);
			// Its members carry Triple Crash's and Flare Dance's bonuses: MP +30, power x2, agility +30.
			Assert.Contains("monster team 0: 160 503 HP 80 MP 30/30 power 48 agility 34", p.Text);
			Assert.Matches(@"team technique 2 Triple Crash: 602 by 160\n(.*\n)*.*message: Rockers crash in from three sides!", p.Text);
			// Four rounds (its round count) without the party, then the party takes the battle back.
			Assert.DoesNotMatch(@"round 1:(.*\n)*\[battle\] action \d+: [0-3] (.*\n)*round 5:", p.Text);
			Assert.Contains("team leaves\n[battle] round 5: choose commands", p.Text);
			BattleTests.Wait(p);
			p.Run("click BattleGUIMain/BattleTop_New/Fight", "frames 2");
			// Once the team has left, the party takes commands again starting from scene 0.
			Assert.Equal(0, battle_cmd.DQCmdBattleMan.GetNowMember().scene_id);
			CMonsterTeamData team = dq_main.SaveData.MonsterTeam;
			Assert.True(team.GetTeamMateInfo(501).IsDead());
			Assert.Equal(255, team.GetTeamMateInfo(503).mp);
			Assert.InRange(team.GetTeamMateInfo(504).mp, 1, 254);
		}
	}
}
