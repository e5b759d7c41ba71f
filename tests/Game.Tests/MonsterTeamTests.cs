/*
 * Tests the monster team, records and alchemy screens of the field menu on a save that Stock
 * prepares. Stock adds four monsters to stock, clears the team, and fills the battle counters, the
 * defeated list, an area code and the bag. Team reads the save's three team slots back for the
 * asserts. Each test opens the field menu through FieldMenuTests.Menu with Stock as its prepare
 * step.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test starts a new Play through FieldMenuTests.Menu, so none of them relies on another's
	/// save.
	/// </summary>
	public class MonsterTeamTests
	{
		/// <summary>Four stock monsters (the rank that allows six), none in the team, records and a bag made by the game's classes.</summary>
		static void Stock(CDqSaveData s)
		{
			s.Scenario.SetBitFlag(175, true);
			// Stock ids 501 to 504, in this order, become the list rows Monster01 to Monster04.
			foreach (int id in new[] { 501, 502, 503, 504 }) s.MonsterTeam.AddStock(id);
			s.MonsterTeam.InitTeamMate(0);
			// These counters feed the record screen; 12 is the battle count checked there.
			s.BattleData.encount_num = 12;
			s.BattleData.kill_num = 9;
			// Each pair is a unique id and a kill count, for monsters 101 and 102.
			foreach (int[] k in new[] { new[] { 101, 5 }, new[] { 102, 3 } }) s.BattleData.subdue_monster.monster.Add(new SUBDUE_MONSTER_DATA { unique_id = k[0], kill = k[1] });
			s.EncountAreaCode(20, true);
			s.UserData.PartyItemData.GetItemHukuro(13, 1);
			s.UserData.SetBitGotItem(12, 1);
		}

		/// <summary>
		/// Fills a three-slot array for team 0, where an empty slot reads as 0.
		/// </summary>
		static int[] Team()
		{
			int[] ids = new int[3];
			dq_main.SaveData.MonsterTeam.GetPartyInfo(0, ids);
			return ids;
		}

		[Fact]
		public void ATeamOfThreeLessOneIsKeptWithItsTechniqueAndTheListSortsItFirst()
		{
			// Edit opens with all four stock monsters listed, the fourth named Flick.
			Play p = FieldMenuTests.Menu(Stock).Run("click BtnTeam", "frames 40", "click Button01", "frames 30", "click btn_edit", "frames 30");
			Assert.Contains("Monster04/Name: label \"Flick\"", p.Screen());
			p.Run("click Monster01", "frames 5", "click Monster02", "frames 5", "click Monster04", "frames 5");
			// Three picks fill the team to its limit of 3/3.
			Assert.Contains("Count: label \"Members  3/3\"", p.Screen());
			// The sort window inside the details window takes presses while the details' own are off.
			p.Run("click Slot3", "frames 5", "click btn_sort", "click btn_done", "click Sort154", "frames 5");
			Assert.Contains("click btn_done: refused", p.Text);
			Assert.Contains("Monster01/Name: label \"Mossy\"", p.Screen());
			p.Run("click btn_done", "frames 30");
			// After Done, the team holds 501 and 502 with its third slot empty.
			Assert.Equal(new[] { 501, 502, 0 }, Team());
			// The expected technique name comes from the same lookup for the two team ids, with
			// the count 2.
			MONSTER_TECH_DATA tech = mons_tech.MonsterTech.GetTeamTech(new[] { 501, 502 }, 2);
			Assert.Contains("Tech: label \"Technique  " + tech.tech_name + "\"", p.Screen());
			Assert.Contains("Member2/Name: label \"Clank\"", p.Screen());

			p.Run("click btn_back", "frames 30", "click Button02", "frames 30", "click MessageWindow(Clone)/Frame", "frames 5");
			// Reopening the list puts the team members first.
			Assert.Contains("Monster02/Name: label \"Clank\"", p.Screen());
			Assert.Contains("Monster03/Name: label \"Mossy\"", p.Screen());
		}

		[Fact]
		public void PartingAsksByNameAndCloseInsideTheTeamTakesItsWindowsAway()
		{
			Play p = FieldMenuTests.Menu(Stock).Run("click BtnTeam", "frames 40", "click Button02", "frames 30", "click MessageWindow(Clone)/Frame", "frames 5", "click Monster04", "frames 5");
			// The parting question names the monster that was touched.
			Assert.Contains("Frame/Label: label \"Part with Flick?\"", p.Screen());
			p.Run("click Yes", "frames 10");
			// Yes removes 504 from stock.
			Assert.False(dq_main.SaveData.MonsterTeam.CheckStock(504));

			p.Run("click btn_close", "frames 40");
			Assert.False(FieldGUIMenu.IsOpen);
			// Closing from inside the team screen removes both of its windows, as well as the
			// menu.
			Assert.DoesNotContain("TeamOrganizeTop(Clone)", p.Screen());
			Assert.DoesNotContain("TeamMonster(Clone)", p.Screen());
		}

		[Fact]
		public void RecordsShowTheSaveCountersItemsAndDefeatedMonsters()
		{
			Play p = FieldMenuTests.Menu(Stock).Run("click BtnRecord", "frames 60");
			// The battle count of 12 is the encount_num set in Stock.
			Assert.Contains("Label03: label \"Battles  12\"", p.Screen());
			// These flags are set after the records screen has opened, so they count only when the
			// item list is built.
			foreach (short i in new short[] { 5, 6, 8, 9, 13 }) dq_main.SaveData.UserData.SetBitGotItem(i, 1);
			// Thirteen items, two pages: the sort shows. The touched Leather hat is row 6 by number and by name, and carries the one mark.
			p.Run("click btn_02_1", "frames 40", "touch 580 294", "frames 10");
			// Collects every row name that has a Check child; exactly one, Line6, must be marked.
			Assert.Equal(new[] { "Line6" }, Regex.Matches(p.Screen(), @"(Line\d+)/Check").Select(m => m.Groups[1].Value));
			p.Run("click btn_11b", "frames 40");
			Assert.Contains("Line0/Name: label \"Antidote leaf\"", p.Screen());
			// After the sort, the first row changes but the mark stays on Line6.
			Assert.Equal(new[] { "Line6" }, Regex.Matches(p.Screen(), @"(Line\d+)/Check").Select(m => m.Groups[1].Value));
			p.Run("click btn_Important", "frames 20");
			Assert.Contains("Line0/Name: label \"Old key\"", p.Screen());
			p.Run("click btn_back", "frames 40", "click btn_02_2", "frames 40", "click btn_all", "frames 40");
			Assert.Contains("Label00: label \"No.101  Puddle Jelly\"", p.Screen());
			// Holding RotR for 5 frames turns the monster model, and the drag turns the page to 2
			// of 2.
			p.Run("hold RotR 5", "drag 700 300 300 300", "frames 30");
			Assert.Contains("monster model 101: angle -4, motion 0", p.Text);
			Assert.Contains("PageCounter/Label: label \"2/2\"", p.Screen());
			p.Run("click btn_back", "frames 40", "click btn_habitat", "frames 40");
			Assert.Contains("Line0/Name: label \"Tin Hollow\"", p.Screen());
		}

		[Fact]
		public void AlchemyPotLeadsToItsListsAndLeavesWhereTheEntranceSays()
		{
			Play p = FieldMenuTests.Menu(Stock).Run("click BtnAlchemy", "frames 60", "click btn_free", "frames 40");
			Assert.Contains("Line3/Name: label \"Gold nugget\"", p.Screen());
			p.Run("click btn_back", "frames 40", "click btn_recipe", "frames 40");
			Assert.Contains("Recipe0: label \"Plain clothes + Leather hat = Leather armour\"", p.Screen());
			// Two backs leave the pot by its entrance, which leads to the top menu, so the menu
			// stays open.
			p.Run("click btn_back", "frames 40", "click btn_back", "frames 40");
			Assert.Contains("AlchemyPotUI: exit to FieldTopMenu", p.Text);
			Assert.True(FieldGUIMenu.IsOpen);
			// Closing inside the pot instead exits to the field and closes the menu.
			p.Run("click BtnAlchemy", "frames 60", "click btn_close", "frames 60");
			Assert.Contains("AlchemyPotUI: exit to Field", p.Text);
			Assert.False(FieldGUIMenu.IsOpen);
		}
	}
}
