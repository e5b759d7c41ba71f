using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Runs the game as the Player does and keeps what it printed.</summary>
	public class Play
	{
		public readonly StringWriter Log = new StringWriter();
		public readonly Session Session;
		public readonly string Data;

		public Play(string scene = "DebugMain", string data = null, int frames = 0)
		{
			Engine.ThrowExceptions = true;
			// A test-play battle's mode and the battle's back key are static: each run starts out of battle, as the program does.
			mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_NONE);
			BattleGUIMenu.Get().TermPhysicalButtonManager();
			while (!NoColliderInput.EnableInput) NoColliderInput.UnlockInput();
			Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N").Substring(0, 8));
			System.Console.SetOut(Log);
			Session = new Session(Log);
			Session.Start(scene, Data);
			if (frames > 0) Session.RunFrames(frames);
		}

		public Play Run(params string[] lines)
		{
			foreach (string l in lines) Assert.True(Session.Run(l), l);
			return this;
		}

		public string Text { get { return Log.ToString(); } }
		public string Screen() { return Session.Screen(); }
	}
}
