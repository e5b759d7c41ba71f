using System;
using System.IO;
using Player;
using Xunit;

namespace Game.Tests
{
	public class CommunicationTests
	{
		const string Common = "Communication(Clone)/Common/";
		/// <summary>
		/// The index of each name here is the file id written into the backup.
		/// </summary>
		static readonly string[] Files = { "savedata.bin", "savedata0.bin", "savedata1.bin", "savedata2.bin", "savedata3.bin", "savedata4.bin", "savedata5.bin" };

		/// <summary>
		/// Each test starts outside test-play mode.
		/// </summary>
		public CommunicationTests() { mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_NONE); }

		static string Temp(string name)
		{
			// A random suffix keeps each test's folder apart from the others.
			return Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		}

		/// <summary>The title's communication screen (the cloud menu), on a drive of its own.</summary>
		static Play CloudMenu()
		{
			GoogleDrive.Folder = Temp("drive");
			return TitleTests.TopMenu().Run("click btn_02_5", "frames 40");
		}

		/// <summary>Backs up or restores (Save or Load), answers Yes and gives the result's message, closing it.</summary>
		static string Cloud(Play p, string button)
		{
			p.Run("click " + Common + "Top/Cloud/" + button, "frames 30", "click " + Common + "YesNo/Yes", "frames 40");
			// The message is read before OK closes it.
			string msg = Session.FindObject(Common + "Message").GetComponent<UILabel>().text;
			p.Run("click " + Common + "OK/Button", "frames 40");
			return msg;
		}

		/// <summary>An adventure of its own in each of the first two slots.</summary>
		static void Adventures()
		{
			dq_main.SaveData.Initialize();
			Assert.True(dq_main.SaveData.Save(eSaveCommonProcess.Slot01, null));
			Assert.True(dq_main.SaveData.Save(eSaveCommonProcess.Slot02, null));
		}

		static int Bag(int item)
		{
			USER_ITEM_DATA d = Array.Find(dq_main.SaveData.UserData.PartyItemData.hukuro, h => h.item_no == item);
			return d == null ? 0 : d.num;
		}

		static string Backup()
		{
			// Searches subfolders too; with no backup the [0] throws.
			return Directory.GetFiles(GoogleDrive.Folder, "backup.bin", SearchOption.AllDirectories)[0];
		}

		[Fact]
		public void TheSaveFilesGoToTheDriveAsOneBackupAndComeBack()
		{
			Play p = CloudMenu();
			Adventures();
			Assert.Equal("Your save data was backed up to the cloud.", Cloud(p, "Save"));

			// version (1.0.0 packed), file count, then id, length and bytes of each file.
			byte[] b = File.ReadAllBytes(Backup());
			// Layout: a 4-byte version and a 4-byte file count, then per file a 4-byte id, a
			// 4-byte length and the bytes. BitConverter reads them in the machine's byte order.
			Assert.Equal(1000000, BitConverter.ToInt32(b, 0));
			Assert.Equal(7, BitConverter.ToInt32(b, 4));
			byte[][] saved = new byte[7][];
			int at = 8;
			for (int i = 0; i < 7; i++)
			{
				saved[i] = File.ReadAllBytes(Path.Combine(p.Data, Files[i]));
				Assert.Equal(i, BitConverter.ToInt32(b, at));
				Assert.Equal(saved[i].Length, BitConverter.ToInt32(b, at + 4));
				Assert.Equal(saved[i], b.AsSpan(at + 8, saved[i].Length).ToArray());
				at += 8 + saved[i].Length;
			}
			// Nothing follows the last file.
			Assert.Equal(b.Length, at);

			// One file is removed and one cut short, so the restore must rewrite every file
			// exactly.
			File.Delete(Path.Combine(p.Data, Files[2]));
			File.WriteAllBytes(Path.Combine(p.Data, Files[1]), new byte[] { 1, 2, 3 });
			Assert.Equal("Your save data was restored from the cloud.", Cloud(p, "Load"));
			for (int i = 0; i < 7; i++) Assert.Equal(saved[i], File.ReadAllBytes(Path.Combine(p.Data, Files[i])));
			Assert.True(dq_main.SaveData.Load(eSaveCommonProcess.Slot01));
			Assert.True(dq_main.SaveData.Load(eSaveCommonProcess.Slot02));
		}

		[Fact]
		public void AMissingOrDamagedFileGivesItsMessageAndChangesNothing()
		{
			Play p = CloudMenu();
			// With no backup on the drive, a restore fails.
			Assert.Equal("The save data could not be restored from the cloud.", Cloud(p, "Load"));

			string slot = Path.Combine(p.Data, Files[3]);
			byte[] good = File.ReadAllBytes(slot);
			byte[] bad = (byte[])good.Clone();
			// One flipped byte near the end is enough to fail the check, and nothing is uploaded.
			bad[bad.Length - 10] ^= 0xff;
			File.WriteAllBytes(slot, bad);
			Assert.Equal("Some save data on this device is missing or damaged, so it cannot be backed up.", Cloud(p, "Save"));
			Assert.Empty(Directory.GetFiles(GoogleDrive.Folder, "*", SearchOption.AllDirectories));

			File.WriteAllBytes(slot, good);
			Cloud(p, "Save");
			byte[] b = File.ReadAllBytes(Backup());
			// Skips the 8-byte header and the first file's id and length, landing 100 bytes into
			// its data.
			b[8 + 8 + 100] ^= 0xff;
			File.WriteAllBytes(Backup(), b);
			File.WriteAllBytes(slot, bad);
			Assert.Equal("The backup in the cloud is damaged and cannot be restored.", Cloud(p, "Load"));
			// A failed restore leaves the device's files as they were.
			Assert.Equal(bad, File.ReadAllBytes(slot));

			b[8 + 8 + 100] ^= 0xff;
			// With the data repaired, only the version, now above 1000000, stops the restore.
			BitConverter.GetBytes(1001000).CopyTo(b, 0);
			File.WriteAllBytes(Backup(), b);
			Assert.Equal("The backup is from a newer version of the game and cannot be restored.", Cloud(p, "Load"));
			Assert.Equal(bad, File.ReadAllBytes(slot));
		}

		static string Campaign(Play p, string id)
		{
			foreach (string s in UnityEngine.GUI.Shown)
				if (s.StartsWith("button \"Campaign " + id)) return s.Substring(8, s.Length - 9);
			return null;
		}

		static string Shown(string prefix)
		{
			foreach (string s in UnityEngine.GUI.Shown)
				if (s.StartsWith(prefix)) return s.Substring(prefix.Length).TrimEnd('"');
			return null;
		}

		/// <summary>Lists the campaigns and checks the code in the field against campaign C001 (CampaignTest's own flow).</summary>
		static void Auth(Play p, string handOut)
		{
			p.Run("click Get Campaign Info", "frames 4");
			// A hand-out campaign first puts its code into the field.
			if (handOut != null) p.Run("click " + Campaign(p, handOut), "frames 4");
			p.Run("click " + Campaign(p, "C001"), "click StartAuthCode", "frames 4");
		}

		[Fact]
		public void ACodeAHandOutCampaignGivesIsCheckedOnceAndItsRewardGoesIntoTheSave()
		{
			// Records go to a file of this test's own.
			CampaignService.RecordFile = Path.Combine(Temp("campaign"), "records.txt");
			Play boot = new Play(frames: 30);
			Adventures();
			Play p = new Play("CampaignTest", data: boot.Data, frames: 2);
			p.Run("click Get Campaign Info", "frames 4");
			Assert.NotNull(Campaign(p, "C001"));
			Assert.NotNull(Campaign(p, "M001"));
			Assert.Null(Campaign(p, "W001"));
			// Listing the campaigns gives the device a user id.
			Assert.False(string.IsNullOrEmpty(dq_main.SystemSaveData.UserID));

			Auth(p, "D001");
			string code = Shown("field \"");
			Assert.StartsWith("C001GIFT", code);
			// The reward as it comes with the code: one of item 13.
			Assert.Equal("{\"item\":\"13\",\"num\":\"1\"}", Shown("box \"item : "));
			Assert.Contains("Error : CAMPAIGN_ERROR_NONE", p.Screen());

			// The accepted code is in the system save; its reward goes into the slot chosen, which
			// marks it used there.
			p.Run("click Save Slot 0", "frames 4");
			Assert.Contains("State : STATE_FINISH_SAVE", p.Screen());
			CCampaignItem item = new CCampaignItem();
			item.LoadSaveData();
			// IsUsedCode checks the system save; IsUsedCodeSave checks a single slot.
			Assert.True(item.IsUsedCode(code));
			Assert.True(item.IsUsedCodeSave(0, code));
			Assert.False(item.IsUsedCodeSave(1, code));
			Assert.True(dq_main.SaveData.Load(eSaveCommonProcess.Slot01));
			Assert.Equal(1, Bag(13));
			Assert.True(dq_main.SaveData.UserData.GetBitGotItem(13));

			Auth(p, null);
			Assert.Contains("Error : CAMPAIGN_ERROR_AUTH_USED", p.Screen());
			// A code that C001 does not know.
			p.Run("type C001NOPE0000ABCD");
			Auth(p, null);
			Assert.Contains("Error : CAMPAIGN_ERROR_AUTH_UNEXIST", p.Screen());
			// A members-only campaign hands nothing out: its error text is checked as the code.
			Auth(p, "M001");
			Assert.Equal("Dist code error", Shown("field \""));
			Assert.Contains("Error : CAMPAIGN_ERROR_AUTH_UNEXIST", p.Screen());

			// A second run, in a new process on the same device, keeps the user and both codes.
			string user = dq_main.SystemSaveData.UserID;
			// The system save is cleared in memory, so the user id must come back from the device.
			dq_main.SystemSaveData.Initialize();
			p = new Play("CampaignTest", data: boot.Data, frames: 2).Run("type C001HERB2024ABCD");
			Auth(p, null);
			Assert.Equal(user, dq_main.SystemSaveData.UserID);
			p.Run("click Save Slot 1", "frames 4");
			item.LoadSaveData();
			Assert.True(item.IsUsedCodeSave(0, code));
			Assert.False(item.IsUsedCodeSave(0, "C001HERB2024ABCD"));
			Assert.True(item.IsUsedCodeSave(1, "C001HERB2024ABCD"));
		}

		[Fact]
		public void ARewardOfSeveralItemsAndACodeOfACampaignAlreadyJoined()
		{
			new Play(frames: 30);
			Adventures();
			CCampaignItem item = new CCampaignItem();
			item.LoadSaveData();
			// Holding one code of C001 makes any other C001 code count as joined. The held code
			// itself and other campaigns do not count.
			item.SaveGetCode("C001HERB2024ABCD", "{\"item\":\"10\",\"num\":\"3\"}");
			Assert.True(item.IsUsedCodeCampaign("C001RING7KQ3WXYZ"));
			Assert.False(item.IsUsedCodeCampaign("C001HERB2024ABCD"));
			Assert.False(item.IsUsedCodeCampaign("W001SNOW1234ABCD"));

			int herbs = Bag(11);
			// Item and count lists pair up in order: item 8 x 1, item 11 x 5.
			Assert.True(item.AddItemAndSave("{\"item\":\"8,11\",\"num\":\"1,5\"}", eSaveCommonProcess.Slot02, "C001RING7KQ3WXYZ"));
			dq_main.SaveData.Load(eSaveCommonProcess.Slot02);
			Assert.Equal(herbs + 5, Bag(11));
			Assert.Equal(1, Bag(8));
			// A code the system save does not hold gives its items but marks nothing used.
			Assert.DoesNotContain(1, dq_main.SaveData.UsedPresentCode.Code);
			int[] ids, nums;
			// Lists of different lengths are refused with FormatException.
			Assert.Throws<FormatException>(() => item.GetItemByJson("{\"item\":\"8,11\",\"num\":\"1\"}", out ids, out nums));
		}

		[Fact]
		public void TheCloudAndDownloadTestScenesStartByName()
		{
			Play boot = new Play(frames: 30);
			GoogleDrive.Folder = Temp("drive");
			Play cloud = new Play("TestCloud", data: boot.Data, frames: 2);
			cloud.Run("click CLOUD", "click SIGN IN", "frames 3", "click CLOUD SAVE", "frames 5");
			Assert.Contains("gui label \"Success\"", cloud.Screen());
			Assert.Single(Directory.GetFiles(GoogleDrive.Folder, "backup.bin", SearchOption.AllDirectories));
			cloud.Run("click CLOUD LOAD", "frames 5");
			Assert.Contains("gui label \"Success\"", cloud.Screen());
			cloud.Run("click SIGN OUT", "frames 3");
			Assert.Contains("gui button \"SIGN IN\"", cloud.Screen());

			// With expansion files in the store the test fetches and mounts them, then starts the game.
			GooglePlayDownloader.StoreFolder = Temp("obbstore");
			Directory.CreateDirectory(GooglePlayDownloader.StoreFolder);
			// A 3,000,000-byte main expansion file for the download test to fetch.
			File.WriteAllBytes(Path.Combine(GooglePlayDownloader.StoreFolder, "main.1.com.example.game.obb"), new byte[3000000]);
			Play obb = new Play("TestGPDownload", frames: 2);
			Assert.Contains("gui label \"Main = ... NOT AVAILABLE\"", obb.Screen());
			obb.Run("click Fetch OBBs", "frames 60");
			Assert.Contains("[obb] mounted", obb.Text);
			Assert.Contains("[main] started", obb.Text);
			// A new, empty store; the scene still starts the game.
			GooglePlayDownloader.StoreFolder = Temp("obbstore");
			Assert.Contains("[main] started", new Play("TestGPDownload", frames: 30).Text);
		}
	}
}
