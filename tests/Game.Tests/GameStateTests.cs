/*
 * Checks that save data survives a round trip through its files. The tests cover a debug save
 * slot, a suspended game, the system save's sound volumes, the message tables, and a shop's text.
 * Each round trip writes through one Play, clears the in-memory copy, then starts a new Play on
 * the same data folder, so the asserted values can only have come from disk. Corrupt flips one
 * byte to show that a changed file is detected.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class GameStateTests
	{
		// The test-play battle scene leaves its mode set; these tests start from the title.
		public GameStateTests() { mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_NONE); }

		/// <summary>
		/// Inverts every bit of the byte ten from the end of the file, so the size stays the same
		/// and only the content differs; the file must be at least 10 bytes long.
		/// </summary>
		static void Corrupt(string file)
		{
			byte[] bytes = File.ReadAllBytes(file);
			bytes[bytes.Length - 10] ^= 0xff;
			File.WriteAllBytes(file, bytes);
		}

		[Fact]
		public void TestSceneWritesASlotReadsItBackAndFailsOnAChangedFile()
		{
			Play p = new Play("testsave", frames: 2);
			p.Run("click exist");
			// Before anything is saved, the exist check shows the failure label.
			Assert.Contains("gui label \"fairure\"", p.Screen());

			p.Run("click save", "click load");
			// Both the save and the load print "success [n]"; the two numbers must be equal, so
			// the load read back exactly what was saved.
			MatchCollection marks = Regex.Matches(p.Screen(), "success \\[(\\d+)\\]");
			Assert.Equal(2, marks.Count);
			Assert.Equal(marks[0].Groups[1].Value, marks[1].Groups[1].Value);

			Corrupt(Path.Combine(p.Data, "savedata1.bin"));
			p.Run("click load");
			// Once a byte has changed, the load reports a broken file and the failure label comes
			// back.
			Assert.Contains("file break!", p.Text);
			Assert.Contains("gui label \"fairure\"", p.Screen());
		}

		[Fact]
		public void ASuspendedGameIsResumedWithItsPartyGoldAndBag()
		{
			Play p = TitleTests.TopMenu().Run("click btn_02_2", "frames 10", "click Row1", "frames 60");
			CUserData user = dq_main.SaveData.UserData;
			user.Money = 777;
			// The expected count is taken before the 3 herbs are added, so it holds whatever the
			// bag had plus 3.
			int herbs = user.PartyItemData.CountNumItemNo(CPartyItemData.HUKURO_ID, 10) + 3;
			user.PartyItemData.GetItemHukuro(10, 3);
			p.Run("click MenuBtn", "frames 30", "click BtnSuspend", "frames 30", "click Yes", "frames 60");
			Assert.Contains("slot SuspendSlot (None) saved", p.Text);

			// Clearing the in-memory save means that the money, bag and HP asserted below must
			// come from the suspend file.
			dq_main.SaveData.Initialize();
			Play q = TitleTests.TopMenu(p.Data).Run("click btn_02_1", "frames 60");
			Assert.Contains("[mloop] title: LOAD SuspendSlot", q.Text);
			user = dq_main.SaveData.UserData;
			Assert.Equal(777, user.Money);
			Assert.Equal(herbs, user.PartyItemData.CountNumItemNo(CPartyItemData.HUKURO_ID, 10));
			Assert.Contains("Brin HP 30", q.Screen());
		}

		[Fact]
		public void VolumesAreReadBackOnTheNextStartAndABrokenSystemSaveGivesTheDefaults()
		{
			// Two BgmDown presses and one SeDown press, saved by leaving the options screen.
			Play p = TitleTests.TopMenu().Run("click btn_02_4", "frames 10", "click BgmDown", "click BgmDown", "click SeDown", "click btn_back", "frames 10");

			// Reset before the restart so that the volumes 8 and 9 can only come from the reloaded
			// system save.
			dq_main.SystemSaveData.Initialize();
			Play q = new Play(data: p.Data, frames: 30);
			Assert.Contains("[main] system save loaded", q.Text);
			Assert.Equal(8, dq_main.SystemSaveData.SoundOption.bgmVolume);
			Assert.Equal(9, dq_main.SystemSaveData.SoundOption.seVolume);
			Assert.Equal(0.9f, dq_sound.GetSEPortVolume(SND_PORT.SYSTEM), 3);

			// A changed system save is treated as empty: defaults are written, and the BGM volume
			// is back at VOLUME_MAX.
			Corrupt(Path.Combine(p.Data, "savedata.bin"));
			Play r = new Play(data: p.Data, frames: 30);
			Assert.Contains("the system save is empty: writing the defaults", r.Text);
			Assert.Equal(SvSoundOption.VOLUME_MAX, dq_main.SystemSaveData.SoundOption.bgmVolume);
		}

		[Fact]
		public void MessagesComeFromTheirTablesAndAnUnknownIdGivesNull()
		{
			// Starting a Play loads the message tables that the static lookups below read.
			new Play(frames: 30);
			Assert.Equal("Dead", MsgUtility.GetDeadString());
			Assert.Null(MessageManager.GetCommonMsgBody(1));
			Assert.Equal("Brin", mloop.GetSystemString(menu_mes.GetDQCharacterNameID(1)));
			// An id of −1 gives name id 0 rather than failing.
			Assert.Equal(0, menu_mes.GetDQCharacterNameID(-1));

			// The church table has to be loaded and buffered before GetMsg is called, and Exit
			// releases it; id 1 is not in it and gives null.
			TalkMsgManager.Init(TalkMsgManager.PlaceID.Church);
			TalkMsgManager.SetMsgBuff();
			Assert.Equal("Save your journey here and take a break?", TalkMsgManager.GetMsg(500));
			Assert.Null(TalkMsgManager.GetMsg(1));
			TalkMsgManager.Exit();
		}

		[Fact]
		public void TheShopTellsTheItemsNamePriceAndWhoHasItEquipped()
		{
			// The shop UI is opened by its path on top of the field, and each message frame is
			// read before the next button is pressed.
			Play p = TitleTests.TopMenu().Run("click btn_02_2", "frames 10", "click Row1", "frames 60",
				"open NGUI/Field/Shop/iShopUI", "frames 60", "click BuyBtn", "frames 30", "click Frame", "frames 10",
				"click UseButton/BuyBtn", "frames 20");
			Assert.Contains("The Copper sword? That's 100 gold.", p.Screen());
			p.Run("click Frame", "frames 20", "click Yes", "frames 30", "click Frame", "frames 30");
			Assert.Contains("A short blade of copper. Attack +12.\\nTotal: 100 G\\nAldo already has one equipped.", p.Screen());
		}
	}
}
