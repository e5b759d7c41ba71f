/*
 * Drives the field menu through scripted clicks, touches, drags and frame waits on a Play session,
 * and checks both the printed screen tree and the save data behind it. Menu starts a new
 * adventure, lets a test change the loaded save before the menu opens, and then opens it. Each
 * test chains its further Run steps on that same Play. Screen text is matched by widget path and
 * label, while User reads the live save, so the asserts see what the menu wrote.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class FieldMenuTests
	{
		/// <summary>A new adventure in log 1, the save made ready by the game's own classes, the menu open.</summary>
		public static Play Menu(Action<CDqSaveData> prepare = null)
		{
			// The touch lock is static: a test that ended with a screen dimmed (a suspend question
			// open) leaves it held for the next.
			while (!NoColliderInput.EnableInput) NoColliderInput.UnlockInput();
			// The 400 frames let the title finish before the first click, and each click is
			// followed by frames so the next screen exists before it is pressed.
			Play p = new Play(frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_2", "frames 60", "click Row1", "frames 120");
			// The prepare step runs after the field has loaded and before the menu opens, so the
			// menu is built from the changed save.
			if (prepare != null) prepare(dq_main.SaveData);
			return p.Run("click MenuBtn", "frames 30");
		}

		/// <summary>
		/// Read through dq_main.SaveData on each access, so it follows whatever save is loaded at
		/// the time of the assert.
		/// </summary>
		static CUserData User { get { return dq_main.SaveData.UserData; } }

		[Fact]
		public void CommandsOpenTheirFlowsBackReturnsAndCloseEndsTheMenu()
		{
			// The status page opens on the first member, whose name label is checked.
			Play p = Menu().Run("click BtnStatus", "frames 30");
			Assert.Contains("Profile/Name: label \"Aldo\"", p.Screen());
			p.Run("click btn_back", "frames 30", "click BtnSpells", "frames 30");
			// The log line shows that the back button returned the menu to its top before Spells
			// was opened.
			Assert.Contains("FieldGUIMenu: back from FieldStrength (0)", p.Text);
			Assert.Contains("Line0/Name: label \"Heal\"", p.Screen());
			p.Run("click btn_close", "frames 30");
			// Close must both clear the open flag and remove the spell window, leaving only the
			// field's menu button.
			Assert.False(FieldGUIMenu.IsOpen);
			Assert.DoesNotContain("MagicTop(Clone)", p.Screen());
			Assert.Contains("FieldMenuUI/MenuBtn: sprite _btn [button]", p.Screen());
		}

		[Fact]
		public void StatusShowsAMemberPageByPageAndThePartyPage()
		{
			// A flick from x 700 to 300 turns the status page forward from 1 to 2 of 4.
			Play p = Menu().Run("click BtnStatus", "frames 30", "drag 700 300 300 300", "frames 20");
			Assert.Contains("PageNum: label \"2/4\"", p.Screen());
			Assert.Contains("Page1/FieldSpells/Spell0: label \"Heal\"", p.Screen());
			// Touching a member row switches the status page to that member; Brin's maximum HP of
			// 30 is checked.
			p.Run("touch 190 600", "frames 20");
			Assert.Contains("Profile/Name: label \"Brin\"", p.Screen());
			Assert.Contains("Stats/MaxHP: label \"30\"", p.Screen());
			p.Run("click BtnAll", "frames 30");
			Assert.Contains("Member2/MP: label \"MP 12/12\"", p.Screen());
		}

		[Fact]
		public void SkillPointsSpreadRaiseTheLevelShowWhatItTeachesAndCancelKeepsThem()
		{
			// The prepared save gives member 0 exactly 20 points to spread.
			Play p = Menu(s => s.UserData.SetRemainSkillPoint(0, 20)).Run("click BtnSkills", "frames 30", "click BtnDivide", "frames 10");
			for (int i = 0; i < 3; i++) p.Run("click BtnPlus");
			// Three presses and then back must leave all 20 points unspent, both in the save and
			// on the label.
			p.Run("click btn_back", "frames 10");
			Assert.Equal(20, User.GetRemainSkillPoint(0));
			Assert.Contains("Remain: label \"Points left: 20\"", p.Screen());

			p.Run("click BtnDivide", "frames 10");
			for (int i = 0; i < 10; i++) p.Run("click BtnPlus");
			// Ten presses and a confirmed decide move points out of the pool: 20 − 10 leaves 10,
			// and skill kind 0 now holds 10.
			p.Run("click BtnDecide", "frames 10", "click Yes", "frames 10");
			Assert.Equal(10, User.GetRemainSkillPoint(0));
			Assert.Equal(10, SkillUtility.GetSkillKindCurrentPoint(0, 0));
			Assert.Contains("Aldo's Sword arts is now level 2!\\nAldo learns Hard Cut!", p.Screen());
			// Reading the level-up message leads to the question of whether to spread more, and No
			// closes the whole menu.
			p.Run("click MessageWindow(Clone)/Frame", "frames 10");
			Assert.Contains("Spread more skill points?", p.Screen());
			p.Run("click No", "frames 10");
			Assert.False(FieldGUIMenu.IsOpen);
		}

		[Fact]
		public void EquipmentChangesTheSaveAndAPieceTheMemberCannotWearTakesNoTouch()
		{
			// Items 3 and 2 are put in the bag so that the equip list has rows to touch.
			Play p = Menu(s => { s.UserData.PartyItemData.GetItem(0, 3, 1); s.UserData.PartyItemData.GetItem(0, 2, 1); });
			p.Run("click BtnEquipment", "frames 30", "click BtnEquip", "frames 30", "touch 330 420", "frames 3");
			Assert.Contains("Pieces/Line1/Icon: sprite _iconSword\n  FieldMenuUI/Equip/List/EquipList(Clone)/Pieces/Line1/Name: label \"Stone club\"", p.Screen());
			// The touch on Line1 (Stone club) leaves the preview at 22 > 22, so that row is not
			// taken as the selection.
			Assert.Contains("Attack: label \"Attack 22 > 22\"", p.Screen());
			p.Run("touch 330 370", "frames 3");
			// The row above gives a real preview of 22 > 17, and equipping it stores item 2 in
			// member 0's slot 0.
			Assert.Contains("Attack: label \"Attack 22 > 17\"", p.Screen());
			p.Run("click EquipList(Clone)/BtnEquip", "frames 30");
			Assert.Equal(2, User.GetNowEquipNo(0, 0));
			Assert.Contains("Worn/Weapon: label \"Oak staff\"", p.Screen());
		}

		[Fact]
		public void HealingSpellPaysMpAndHealsAndTeleportListsThePlacesVisited()
		{
			// Member 1 loses 20 HP, and two place flags are set so that the teleport list has
			// entries.
			Play p = Menu(s => { s.UserData.AddHp(1, -20); s.SetRulaFlag(0, true); s.SetRulaFlag(3, true); });
			// The second touch at 780 450 confirms the target that the first one picked.
			p.Run("click BtnSpells", "frames 30", "touch 330 500", "frames 5", "click BtnUse", "frames 10", "touch 780 450", "frames 5", "touch 780 450", "frames 10");
			Assert.Equal(3, User.GetMp(0, GETUSER_PARAM.GETUSER_PARAM_NOW));
			// With Brin's maximum at 30, losing 20 leaves at most 10, so any value above 10 shows
			// the heal landed.
			Assert.True(User.GetHp(1, GETUSER_PARAM.GETUSER_PARAM_NOW) > 10);
			Assert.Contains("Aldo casts Heal!\\nBrin recovers", p.Screen());
			// After the heal message is read, the row at 470 is the teleport spell, whose list
			// shows only the two places whose flags were set, on a single page.
			p.Run("click MessageWindow(Clone)/Frame", "frames 10", "touch 330 470", "frames 5", "click BtnUse", "frames 30");
			string screen = p.Screen();
			Assert.Contains("Places/Line0/Name: label \"Hillside Village\"", screen);
			Assert.Contains("Places/Line1/Name: label \"Stone Keep Castle\"", screen);
			Assert.Contains("RulaList(Clone)/Page: label \"1/1\"", screen);
		}

		[Fact]
		public void SuspendWritesItsFileReturnsToTheTitleAndTheNextStartResumes()
		{
			// Yes starts the suspend, No answers the follow-up question, and reading the last
			// message returns to the title after 400 frames.
			Play p = Menu().Run("click BtnSuspend", "frames 30", "click Yes", "frames 150", "click No", "frames 100", "click MessageWindow(Clone)/Frame", "frames 400");
			// The suspend file is written into this Play's data folder, which the next Play
			// reuses.
			Assert.True(File.Exists(Path.Combine(p.Data, "savedata3.bin")));
			Assert.Contains("TaptoStart", p.Screen());
			// A new Play on the same folder and the title's btn_02_1 resume from the suspend slot,
			// as its log line shows.
			Play next = new Play(data: p.Data, frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_1", "frames 120");
			Assert.Contains("[mloop] title: LOAD SuspendSlot", next.Text);
			// The suspend's dimming went with the field: the status pages take a flick again.
			next.Run("click MenuBtn", "frames 30", "click BtnStatus", "frames 30", "drag 700 300 300 300", "frames 20");
			Assert.Contains("PageNum: label \"2/4\"", next.Screen());
		}

		[Fact]
		public void ALongListPagesAndKeepsTheCursorOfItsPage()
		{
			// Eight items in this order make the equip list longer than one page.
			Play p = Menu(s => { foreach (short n in new short[] { 2, 3, 1, 2, 3, 1, 2, 3 }) s.UserData.PartyItemData.GetItem(0, n, 1); });
			p.Run("click BtnEquipment", "frames 30", "click BtnEquip", "frames 30", "touch 330 420", "frames 3", "click EquipList(Clone)/BtnNext", "frames 3");
			Assert.Contains("EquipList(Clone)/Page: label \"2/2\"", p.Screen());
			// On page 2 no row carries the cursor mark, because the cursor belongs to page 1.
			Assert.DoesNotContain("Pieces/Line1/Check", p.Screen());
			p.Run("click EquipList(Clone)/BtnBack", "frames 3");
			// Going back shows the mark on Line1 again, along with the preview that the touch had
			// selected.
			Assert.Contains("Pieces/Line1/Check: sprite _cursor", p.Screen());
			Assert.Contains("Attack: label \"Attack 22 > 17\"", p.Screen());
		}
	}
}
