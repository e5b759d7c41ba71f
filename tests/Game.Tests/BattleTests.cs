/*
 * Drives the test-play battle scene through a Play session by issuing click, touch and frame
 * lines, then checks the session's printed log, the screen dump and the save data. Battle seeds
 * the random numbers so each run rolls the same dice, Wait and Round advance the fight between
 * command phases, and the command arrays hold the input for one member's turn. Several tests
 * change battle state directly between rounds, such as HP, power, agility or the event-battle
 * info. Attack, Battle and Round are public, so other test classes can fight the same battle.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests
	{
		/// <summary>
		/// Each UI path below names a scene object that the session's click lines find by its full
		/// hierarchy path.
		/// </summary>
		const string Top = "BattleGUIMain/BattleTop_New/Fight";
		const string Cmd = "BattleGUIMain/CommandSelect_New/";
		const string Win = "BattleGUIMain/ListAndCharaSelect/Window/ListAndCharaSelect2(Clone)/";
		/// <summary>
		/// One member's turn: choose Attack and then target the first monster selector, with two
		/// frames after each click so the menus can open.
		/// </summary>
		public static readonly string[] Attack = { "click " + Cmd + "Attack", "frames 2", "click BattleGUIMain/BattleMonstrSelector/Target0", "frames 2" };
		static readonly string[] Guard = { "click " + Cmd + "Guard", "frames 2" };

		/// <summary>The test-play battle mode from its start, its dice fixed by the seed.</summary>
		public static Play Battle(int seed)
		{
			Utility.SetRandomSeed(seed);
			return new Play("TestPlayBattle", frames: 200);
		}

		/// <summary>
		/// The outcome is read only from the log, so a battle counts as ended once the main loop
		/// has printed this line.
		/// </summary>
		static bool Ended(Play p) { return p.Text.Contains("[mloop] battle ends"); }

		/// <summary>Runs frames until the party chooses again or the battle is over.</summary>
		public static void Wait(Play p)
		{
			// Runs at most 400 steps of 5 frames, or 2000 frames. It stops early when the battle
			// ends or when progress is 21 and cmd_turn_end is false. If neither happens, it
			// returns silently.
			for (int i = 0; i < 400 && !Ended(p) && !(dq_battle.btlMainInfo.progress == 21 && !dq_battle.btlMainInfo.cmd_turn_end); i++)
				p.Run("frames 5");
		}

		/// <summary>One round: fight, each member asked gives the command lines, the round is shown.</summary>
		public static void Round(Play p, params string[] command)
		{
			Wait(p);
			// If the previous round ended the battle, no further input is sent.
			if (Ended(p)) return;
			p.Run("click " + Top, "frames 2");
			// Repeats the whole command sequence once for each member the command manager still
			// asks, up to four times. The loop stops as soon as GetNowMember returns null.
			for (int i = 0; i < 4 && battle_cmd.DQCmdBattleMan.GetNowMember() != null; i++) p.Run(command);
			p.Run("frames 30");
			Wait(p);
		}

		static int Sum(string text, string pattern)
		{
			// Adds up capture group 1 of every match. With no match the sum is 0, so a member
			// never hit keeps full HP.
			return Regex.Matches(text, pattern).Sum(m => int.Parse(m.Groups[1].Value));
		}

		[Fact]
		public void ABattleIsFoughtToAWinThatPaysOutAndGoesBackToTheLoop()
		{
			Play p = Battle(1);
			CUserData user = dq_main.SaveData.UserData;
			int money = user.Money;
			Assert.Matches(@"message: .* appears?!", p.Text);
			// Seed 1 is expected to end in a win within ten rounds of plain attacks.
			for (int r = 0; r < 10 && !Ended(p); r++) Round(p, Attack);

			Assert.Contains("[mloop] battle ends: WIN", p.Text);
			Assert.Matches(@"message: Aldo attacks!\n\[battle\] message: \w+ \w+ [A-C] takes \d+ damage!", p.Text);
			Assert.Matches(@"message: \w+ \w+ [A-C] is defeated!", p.Text);
			Match win = Regex.Match(p.Text, @"win: exp (\d+) \((\d+) each\), gold (\d+)");
			// Group 2 is the per-member experience and group 3 is the gold. The exp and gold
			// checks below read these two values.
			int share = int.Parse(win.Groups[2].Value), gold = int.Parse(win.Groups[3].Value);
			Assert.Contains("message: The party finds " + gold + " gold coins!", p.Text);
			Assert.Equal(money + gold, user.Money);
			for (int i = 0; i < 4; i++) {
				// The save keeps what the messages told: HP less the damage taken, the experience shared.
				string name = user.GetName(i);
				Assert.Equal(user.GetHpMax(i) - Sum(p.Text, "message: " + name + @" takes (\d+) damage!"), user.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW));
				Assert.Equal((uint)share, user.GetUnitParamCharaID(i).exp);
			}
			p.Run("frames 100");
			// After the payout the loop starts a fresh battle, which gives the second "battle
			// begins" line.
			Assert.Equal(2, Regex.Matches(p.Text, @"\[mloop\] battle begins").Count);

			// A run in an event battle is blocked and the battle goes on; from monsters with no agility it gets away.
			System.Action run = () => {
				// The same wait as Wait, but without the end check, so Run is always clicked in
				// the new battle.
				for (int i = 0; i < 400 && !(dq_battle.btlMainInfo.progress == 21 && !dq_battle.btlMainInfo.cmd_turn_end); i++) p.Run("frames 5");
				p.Run("frames 20", "click BattleGUIMain/BattleTop_New/Run", "frames 30");
			};
			// A non-null event-battle info marks the battle as an event one, and setting it back
			// to null removes that mark before the second attempt.
			dq_ctrl_ext.SetRunEventBtlInfo(new EV_BTL_INFO_SET());
			run();
			dq_ctrl_ext.SetRunEventBtlInfo(null);
			foreach (BTL_CHARA_INFO m in dq_battle.btlChrMan.GetCharaInfoPtr())
				if (m.IsEnable() && m.IsSide() == GROUP_ABSID.MONSTER) m.sts_param.agility[1] = 0;
			run();
			p.Run("frames 100");
			Assert.Matches(@"run: blocked(.*\n)*.*message: Aldo runs away!\n\[battle\] message: But the monsters block the way!\n\[battle\] message: \w+ \w+ [A-C] ", p.Text);
			Assert.Matches(@"run: got away(.*\n)*.*message: Aldo runs away!\n(.*\n){0,3}\[mloop\] battle ends: ESCAPE", p.Text);
		}

		[Fact]
		public void APartyThatFallsLosesWithoutSpoilsAndIsHealedForTheNextBattle()
		{
			Play p = Battle(2);
			CUserData user = dq_main.SaveData.UserData;
			int money = user.Money;
			// A guarding party of 600 HP each, until a Sticky Splash lands: each one lowers its target's defence by half of its base, and says so.
			for (int i = 0; i < 4; i++) dq_battle.btlChrMan.GetCharaInfoPtrScene(i).sts_param.hp[1] = 600;
			// Guards each round until any defence-falls message appears, up to ten rounds.
			for (int r = 0; r < 10 && !Regex.IsMatch(p.Text, @"message: \w+'s defence falls!"); r++) Round(p, Guard);
			int falls = 0;
			for (int i = 0; i < 4; i++) {
				int n = Regex.Matches(p.Text, "message: " + user.GetName(i) + "'s defence falls!").Count;
				BTL_STS_PARAM sts = dq_battle.btlChrMan.GetCharaInfoPtrScene(i).sts_param;
				// Each fall takes 50% of entry 0 with integer division. For example, a base of 15
				// with one fall gives 15*50/100 = 7, and two falls give 0.
				Assert.Equal(sts.defence[0] * (100 - 50 * n) / 100, sts.defence[1]);
				falls += n;
			}
			Assert.NotEqual(0, falls);
			// Then monsters of power 400: every hit on the guarding party is halved, at most half of a shell bash's 600.
			foreach (BTL_CHARA_INFO c in dq_battle.btlChrMan.GetCharaInfoPtr()) c.sts_param.power[1] = 400;
			for (int r = 0; r < 20 && !Ended(p); r++) Round(p, Guard);
			// Each party hit must fall between 1 and 300.
			Assert.All(Regex.Matches(p.Text, @"message: (?:Aldo|Brin|Cora|Dane) takes (\d+) damage!"), m => Assert.InRange(int.Parse(m.Groups[1].Value), 1, 300));

			Assert.Contains("[mloop] battle ends: LOSE", p.Text);
			Assert.Equal(4, Regex.Matches(p.Text, @"message: \w+ has fallen!").Count);
			Assert.DoesNotContain("win:", p.Text);
			Assert.Equal(money, user.Money);
			// After a loss the save holds every member at full HP.
			for (int i = 0; i < 4; i++) Assert.Equal(user.GetHpMax(i), user.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW));
		}

		[Fact]
		public void ListsGiveSpellsSkillsAndItemsWithTheirTargetsAndTheMessagesNameThem()
		{
			Play p = Battle(1);
			// The herb count is taken before the battle, and one herb should be used up by its
			// end.
			int herbs = dq_main.SaveData.UserData.CountNumItemNo(3, 10);
			Wait(p);
			// The back key while Brin chooses goes back to Aldo.
			p.Run("click " + Top, "frames 2", "click " + Cmd + "Guard", "frames 2", "back", "frames 2");
			Assert.Contains(@"Who/Name: label ""Aldo""", p.Screen());
			p.Run("click " + Cmd + "Spell", "frames 15");
			Assert.Contains(@"Row0/Name: label ""Heal""", p.Screen());
			// Each list row and target is touched twice, first to select it and then to confirm
			// it.
			p.Run("touch 230 520", "frames 3", "touch 230 520", "frames 10", "touch 380 100", "frames 3", "touch 380 100", "frames 15");
			Assert.Contains("command: 0 HOIMI -> 1", p.Text);

			p.Run("click " + Cmd + "Ability", "frames 15", "touch 230 470", "frames 3", "touch 230 470", "frames 15",
				"click BattleGUIMain/BattleMonstrSelector/Target0", "frames 3", "click " + Cmd + "Guard", "frames 3",
				"click " + Cmd + "Tools", "frames 15");
			Assert.Contains("command: 1 HEARTBREAK -> 128", p.Text);
			Assert.Contains(@"Counter/Label: label ""1/2""", p.Screen());
			// The item list has two pages, and the herb is on the second.
			p.Run("click " + Win + "ItemList/NextBack/Next", "frames 10");
			Assert.Contains(@"Counter/Label: label ""2/2""", p.Screen());
			p.Run("touch 230 520", "frames 3", "click " + Win + "UseButton/Button", "frames 10",
				"click " + Win + "CharSel/CharPict/Unit2", "click " + Win + "CharSel/CharPict/Unit2");
			Assert.Contains("command: 3 113 -> 2", p.Text);

			Wait(p);
			Assert.Contains("message: Aldo casts Heal!", p.Text);
			Assert.Contains("message: Brin uses Heart Strike!", p.Text);
			Assert.Contains("message: Dane uses Healing herb!", p.Text);
			// Only the herb used in battle leaves the bag.
			Assert.Equal(herbs - 1, dq_main.SaveData.UserData.CountNumItemNo(3, 10));
		}

		[Fact]
		public void TheStatusTestSceneQueuesItsQuadAndATouchStartsASleepEffect()
		{
			Play p = new Play("TestStrangeStatus", frames: 3);
			// Takes the scene's one TestStrangeStatus component so its effect arrays can be read.
			TestStrangeStatus scene = (TestStrangeStatus)Object.FindObjectOfType(typeof(TestStrangeStatus));
			Assert.Equal(1, gl.GetPrimCount());
			// The scene steps its sleep particles, and its quad is drawn with the scene's material.
			STATUS_EFFECT_PARAM first = scene.m_param[0];
			// The position is formatted with "0.##", so a y of 0.6 prints as "0.6".
			Assert.Equal("70 0.6", first.m_life_count + " " + first.m_pos.y.ToString("0.##"));
			Assert.Contains("drawn status", p.Screen());
			// Two touch-and-frame pairs fill the first two effect slots and leave slot 2 unused.
			p.Run("touch 480 320", "frames 1", "touch 480 320", "frames 1");
			Assert.Equal(STATUS_EFF.SLEEP, scene.effList[0].m_type);
			Assert.Equal(STATUS_EFF.SLEEP, scene.effList[1].m_type);
			Assert.Equal(STATUS_EFF.NONE, scene.effList[2].m_type);
			Assert.Equal(new Vector3(96, 64, 0), scene.effList[0].m_pos);
		}
	}
}
