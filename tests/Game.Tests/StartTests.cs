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
			for (int i = 0; i < 6; i++) Assert.True(File.Exists(Path.Combine(first.Data, "savedata" + i + ".bin")));

			Play second = new Play(data: first.Data, frames: 30);
			Assert.DoesNotContain("creating the save files", second.Text);
			Assert.Contains("[main] system save loaded", second.Text);
			Assert.Contains("[main] started", second.Text);
		}

		[Fact]
		public void ResidentViewsAreCountedAndReleased()
		{
			new Play(frames: 30);
			Assert.True(NGUIResidentResource.IsLoaded);
			NGUIResource res = NGUIResource.Instance;
			Assert.True(res.IsLoaded("NGUI/Common/Money"));
			res.Load("NGUI/Common/Money");
			res.Unload("NGUI/Common/Money");
			Assert.True(res.IsLoaded("NGUI/Common/Money"));
			res.Unload("NGUI/Common/Money");
			Assert.False(res.IsExistFile("NGUI/Common/Money"));
		}
	}
}
