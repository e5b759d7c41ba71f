/*
 * Starts the game through Play sessions and checks save-file creation and reuse, resource
 * reference counting, and the loading icon and save reminder shown on black screens. Sessions can
 * share one data folder, so a later run sees the files an earlier run wrote.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartCreatesTheSaveFilesAndTheNextReusesThem()
		{
			Play first = new Play(frames: 30);
			Assert.Contains("[main] creating the save files", first.Text);
			Assert.Contains("[main] started", first.Text);
			Assert.True(File.Exists(Path.Combine(first.Data, "savedata.bin")));
			// Besides savedata.bin, six numbered files from 0 to 5 are created.
			for (int i = 0; i < 6; i++) Assert.True(File.Exists(Path.Combine(first.Data, "savedata" + i + ".bin")));

			// Reusing first.Data makes this run find the files the first run wrote.
			Play second = new Play(data: first.Data, frames: 30);
			Assert.DoesNotContain("creating the save files", second.Text);
			Assert.Contains("[main] system save loaded", second.Text);
			Assert.Contains("[main] started", second.Text);

			// A log file lost later is the title's to find: it says so and makes the files again.
			File.Delete(Path.Combine(first.Data, "savedata4.bin"));
			// With one file gone, the title reports it, and confirming the message rewrites the
			// file.
			Play third = new Play(data: first.Data, frames: 100);
			Assert.Contains("The save files could not be found.", third.Screen());
			third.Run("click Frame", "frames 5");
			Assert.True(File.Exists(Path.Combine(first.Data, "savedata4.bin")));
		}

		[Fact]
		public void ResidentViewsAreCountedAndReleased()
		{
			Play p = new Play(frames: 30);
			Assert.True(NGUIResidentResource.IsLoaded);
			NGUIResource res = NGUIResource.Instance;
			Assert.True(res.IsLoaded("NGUI/Common/Money"));
			// The view starts loaded as a resident. A Load followed by an Unload leaves it loaded,
			// and only the extra Unload releases the file.
			res.Load("NGUI/Common/Money");
			res.Unload("NGUI/Common/Money");
			Assert.True(res.IsLoaded("NGUI/Common/Money"));
			res.Unload("NGUI/Common/Money");
			Assert.False(res.IsExistFile("NGUI/Common/Money"));

			// Quitting destroys the scene, and with it the resident views are released.
			p.Run("quit");
			Assert.Contains("NGUIResidentResource.Unload()", p.Text);
			Assert.False(NGUIResidentResource.IsLoaded);
			Assert.False(res.IsExistFile("NGUI/Common/Title_screen"));
		}
	
		[Fact]
		public void LoadingIconShowsOnABlackScreenAndTheReminderAfterItsTimeWithoutSaving()
		{
			Play p = new Play(frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_2", "frames 60", "click Row1", "frames 120");
			float wait = UrgeSaving.BEGIN_DISP_ELAPSE_TIME;
			// Shortens the no-save time to 10 seconds so the reminder appears within the frames
			// run below. The finally block restores the static value for other tests.
			UrgeSaving.BEGIN_DISP_ELAPSE_TIME = 10f;
			try
			{
				// Suspend, then leave for the title: the screen fades to black.
				p.Run("click MenuBtn", "frames 30", "click BtnSuspend", "frames 30", "click Yes", "frames 120", "click No", "frames 60",
					"click MessageWindow/MessageWindow(Clone)/Frame", "frames 3");
				Assert.Contains("drawn loading_slime", p.Screen());
				Assert.DoesNotContain("RecommendSave", p.Screen());
				p.Run("frames 5");
				Assert.DoesNotContain("loading_slime", p.Screen());

				// Ten seconds of play with no save: the next black screen carries the reminder.
				p.Run("frames 400", "click TaptoStart", "frames 60", "click btn_02_2", "frames 60", "click Row1", "frames 400");
				// Forces a black screen so the reminder, now past its time, is drawn on the next
				// frame.
				mloop.GetMainScene().FadeOut(0, 0f, 0f, 0f);
				p.Run("frames 1");
				Assert.Contains("drawn RecommendSave_eng", p.Screen());
			}
			finally
			{
				UrgeSaving.BEGIN_DISP_ELAPSE_TIME = wait;
			}
		}
}
}
