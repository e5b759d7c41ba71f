/*
 * Plays the boot, title and top menu through Play, which runs the game for a number of frames,
 * replays commands such as click, back and frames, and exposes a screen dump and log text to
 * check. The tests share the game's static state, so the constructor puts the test-play mode back
 * before each one. TopMenu gives later steps a common starting point on the top menu.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class TitleTests
	{
		// The test-play battle scene leaves its mode set; these tests start from the title.
		public TitleTests() { mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_NONE); }

		/// <summary>Boots and taps the title, up to its top menu.</summary>
		internal static Play TopMenu(string data = null)
		{
			// The 320 frames cover the logos (90 then 230 in the first test) until TaptoStart is
			// showing; the 30 after the tap let the menu settle.
			return new Play(data: data, frames: 320).Run("click TaptoStart", "frames 30");
		}

		[Fact]
		public void LogosGiveWayToTheTopMenuWhoseButtonsReachTheirScreens()
		{
			Play p = new Play(frames: 90);
			Assert.Contains("sprite _logo_company1", p.Screen());
			p.Run("frames 230");
			Assert.Contains("TaptoStart: sprite _title_tap_start [button]", p.Screen());
			p.Run("click TaptoStart", "frames 30");
			string top = p.Screen();
			Assert.Contains("Communication", top);
			// No suspended game: Resume takes no press.
			Assert.Contains("btn_02_1: sprite _btn_02\n", top);

			// Each submenu is opened and then left, and the [button] tag seen afterwards shows the
			// top menu takes presses again.
			p.Run("click btn_02_5", "frames 20");
			Assert.Contains("Back Up to the Cloud", p.Screen());
			p.Run("click btn_back", "frames 30");
			Assert.DoesNotContain("Back Up to the Cloud", p.Screen());
			Assert.Contains("btn_02_5: sprite _btn_02 [button]", p.Screen());

			p.Run("click btn_02_6", "frames 20");
			Assert.Contains("under their own licences", p.Screen());
			p.Run("click Frame", "frames 20");
			Assert.Contains("btn_02_6: sprite _btn_02 [button]", p.Screen());
		}

		[Fact]
		public void TheBackKeyOnTheTopMenuEndsTheGameThroughItsExit()
		{
			Play p = TopMenu().Run("back", "frames 30");
			Assert.Contains("[mloop] title: QUIT", p.Text);
			// The game's exit runs: the main object's and the sound's OnApplicationQuit, then the scene goes.
			Assert.Contains("[main] exit", p.Text);
			Assert.Contains("NGUIResidentResource.Unload()", p.Text);
			Assert.True(p.Session.Quit);
		}

		[Fact]
		public void ABrokenLogIsReportedAndCannotBeChosenWhileAnEmptyOneStartsANewGame()
		{
			Play first = new Play(frames: 30);
			string file = Path.Combine(first.Data, "savedata0.bin");
			byte[] bytes = File.ReadAllBytes(file);
			// Flipping every bit of one byte near the end corrupts the first log without changing
			// its length, so the next boot has to detect the damage.
			bytes[bytes.Length - 10] ^= 0xff;
			File.WriteAllBytes(file, bytes);

			// Reusing first's data directory makes this boot read the corrupted file.
			Play p = new Play(data: first.Data, frames: 100);
			Assert.Contains("Adventure Log 1 is damaged and cannot be read.", p.Screen());
			p.Run("click Frame", "frames 320", "click TaptoStart", "frames 30", "click btn_02_2", "frames 10");
			string logs = p.Screen();
			Assert.Contains("Row1/Info: label \"Damaged\"", logs);
			Assert.Contains("Row2/Info: label \"Empty\"", logs);

			// The damaged row takes the click but starts nothing, so no title log line appears
			// until the empty row creates a game in slot 2.
			p.Run("click Row1", "frames 10");
			Assert.DoesNotContain("[mloop] title", p.Text);
			p.Run("click Row2", "frames 60");
			Assert.Contains("[mloop] title: CREATE Slot02", p.Text);
			Assert.Contains("Aldo HP 24", p.Screen());
		}

		[Fact]
		public void TheTeamScreenBringsInItsTitleAndBackgroundAndBackTakesThemOut()
		{
			// The field menu is opened first so the team screen's banner and background can be
			// seen to be absent, then appear, then go.
			Play p = TopMenu().Run("click btn_02_2", "frames 10", "click Row1", "frames 60", "click MenuBtn", "frames 30");
			Assert.DoesNotContain("FieldBanner", p.Screen());
			Assert.DoesNotContain("BackGround", p.Screen());

			p.Run("click BtnTeam", "frames 40");
			Assert.Contains("FieldBanner/Bar: sprite _title_bar\n  FieldMenuUI/TitleBar/Title_screen(Clone)/FieldBanner/Label: label \"Monster Team\"", p.Screen());
			Assert.Contains("FieldMenuUI/Team/BackGround/UISprite: sprite _team_bg", p.Screen());

			p.Run("click btn_back", "frames 40");
			Assert.DoesNotContain("FieldBanner", p.Screen());
			Assert.DoesNotContain("BackGround", p.Screen());
		}
	}
}
