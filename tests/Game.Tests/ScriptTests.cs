/*
 * Runs event scripts, field balloons, the ending movie, language setup and text helpers, and
 * checks the log, the screen and static state. Field starts the game, opens the field task and an
 * event, and runs frames. Each message is advanced with the Frame click until the event prints its
 * end line. The helpers test at the end calls static routines with fixed inputs and checks the
 * computed numbers.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ScriptTests
	{
		/// <summary>
		/// Clicking the message window's frame advances to the next message, or closes the last
		/// one.
		/// </summary>
		const string Frame = "click MessageWindow/MessageWindow(Clone)/Frame";

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with the test-play mode
		/// reset.
		/// </summary>
		public ScriptTests() { mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_NONE); }

		static Play Field(string ev, int frames)
		{
			// The 60 frames let the start finish before the field task and the event are opened.
			return new Play(frames: 60).Run("open field/FieldTask", "open field/" + ev, "frames " + frames);
		}

		[Fact]
		public void AnEventScriptRunsItsCommandsAndEndsWhenItsMessageIsRead()
		{
			Play p = Field("ev001", 40);
			// The log shows each script command as file:line, followed by the values it set.
			Assert.Contains("ev001.txt:13 _GET_CAMERA_POS -> $cx=0 $cy=60 $cz=-120", p.Text);
			Assert.Contains("ev001.txt:16 _CHECK_RUN_MOTION -> $run=1", p.Text);
			Assert.Contains("MainCamera: camera at 0 3 6 turned 18 180 0", p.Screen());	// down at its look point 0 0.5 -1.5
			Assert.Contains("label \"Welcome to the lake village.", p.Screen());
			p.Run(Frame, "frames 40");
			Assert.Contains("label \"The ferry leaves in 120 minutes.\"", p.Screen());
			// The event is still running after its first message.
			Assert.DoesNotContain("[event] end", p.Text);
			p.Run(Frame, "frames 5");
			// Closing the last message sets $closed, and the event then ends.
			Assert.Contains("_CHECK_MES -> $closed=1", p.Text);
			Assert.Contains("[event] end event/script/ev001.txt", p.Text);
		}

		[Fact]
		public void BalloonsTalkToAVillagerRunADoorsEventLiftABarrelAndCloseWhenThePlayerWalksAway()
		{
			Play p = TownTests.Adventure().Run("open field/FieldTask", "open field/ev010", "frames 10");
			string s = p.Screen();
			Assert.Contains("Set0/TalkNormal: sprite balloon_talk [button]", s);
			Assert.Contains("Set0/TalkNormal/Label: label \"Talk\"", s);
			Assert.Contains("Set1/Other: sprite balloon_other [button]", s);
			Assert.Contains("Set1/Other/Label: label \"Check\"", s);
			Assert.Contains("Set2/Other: sprite balloon_other [button]", s);

			p.Run("click FieldTask/Balloon/Set0/TalkNormal", "frames 15");
			// The talk balloon runs navigation 1 for the NPC before its script's messages.
			Assert.Contains("[field] navigation 1: NPC chara 64", p.Text);
			Assert.Contains("label \"Good day, traveller.\"", p.Screen());
			p.Run(Frame, "frames 30");
			Assert.Contains("label \"The ferry crosses the lake at dawn.\"", p.Screen());
			p.Run(Frame, "frames 40");
			Assert.Contains("[event] end event/script/vill001.txt", p.Text);
			Assert.Contains("Set0/TalkNormal: sprite balloon_talk [button]", p.Screen());

			// The door's balloon runs the door's event (its event number's script).
			p.Run("click FieldTask/Balloon/Set1/Other", "frames 15");
			Assert.Contains("label \"The inn's door is locked for the night.\"", p.Screen());
			p.Run(Frame, "frames 40");
			Assert.Contains("[event] end event/script/ev200.txt", p.Text);

			// The barrel's balloon lifts it: the throw prompt; a tap anywhere throws it.
			p.Run("click FieldTask/Balloon/Set2/Other", "frames 20");
			// The barrel is held and the throw prompt is shown, while its balloon is gone.
			Assert.Equal(CTaru.BRL.BRL_HOLD, dq_ctrl.pGetActiveTaru().GetStatus());
			Assert.Contains("Window/Label: label \"Tap to throw it.\"", p.Screen());
			Assert.DoesNotContain("p_taru01", p.Screen());
			p.Run("click FieldTask/AnyTouch", "frames 3");
			Assert.Contains("[field] p_taru01 thrown", p.Text);
			Assert.Null(dq_ctrl.pGetActiveTaru());
			// After the throw, no barrel is active, the navigation count is 0, the prompt is gone
			// and the tap collider is off again.
			Assert.Equal(0, cNaviWin.navi_use);
			Assert.DoesNotContain("Tap to throw it.", p.Screen());
			Assert.False(GameObject.Find("FieldTask/AnyTouch").GetComponent<BoxCollider>().enabled);

			// Opening ev011 leaves no balloons on screen.
			p.Run("open field/ev011", "frames 15");
			Assert.DoesNotContain("balloon", p.Screen());
		}

		[Fact]
		public void TheEndingMovieShowsItsCaptionsThenItsStaffRoll()
		{
			Play p = Field("ev002", 40);
			// The movie loads with 300 frames and no sound, and shows its first caption.
			Assert.Contains("[movie] ending.mp4 loaded: 300 frames, no sound", p.Text);
			Assert.Contains("label \"And so the long journey came to its end.\"", p.Screen());
			p.Run("frames 160");
			Assert.Contains("label \"Thank you for playing.\"", p.Screen());
			// After 160 more frames, the staff roll's first page prints 9 lines.
			Assert.Contains("[staffroll] 1: 9 lines", p.Text);
			Assert.Contains("StaffRollUI/Row1: label \"Producer\"", p.Screen());
			p.Run("frames 120");
			Assert.Contains("[movie] ending.mp4 finished", p.Text);
			// After 120 more frames, the movie finishes and the staff roll is removed.
			Assert.DoesNotContain("StaffRollUI", p.Screen());
		}

		[Fact]
		public void TheStartSetsTheInterfaceLanguageFromTheDevice()
		{
			Play p = new Play(frames: 30);
			// English on the device gives USA for the interface and for the language code.
			Assert.Contains("[main] interface language USA", p.Text);
			Assert.Equal("USA", Localization.instance.currentLanguage);
			Assert.Equal((int)eDQ_LANG_CODE.LANG_USA, TouchGUILocalizeParams.languageCode);
			// Accent tags are written out in every language but Japanese.
			Assert.Equal("Ça va? Über “ok”", TextReplacer.ReplaceGaiji("<,C>a va<?> <:U>ber <66>ok<99>"));
			// The system language is static, so finally sets English back and later tests see it.
			try
			{
				Application.systemLanguage = SystemLanguage.Japanese;
				Assert.Equal("<,C>a va", TextReplacer.ReplaceGaiji("<,C>a va"));
			}
			finally
			{
				Application.systemLanguage = SystemLanguage.English;
			}
		}

		[Fact]
		public void TextLayoutColourAndMirrorHelpersComputeTheirResults()
		{
			new Play("PriorityTest");
			float[] pos = new float[3];
			// Three positions right-aligned to 500 across a span of 100 step by 50: 400, 450, 500.
			Typography.CalcTypographicAlignment(ref pos, 100f, Typography.Alignment.Right, 500f);
			Assert.Equal(new[] { 400f, 450f, 500f }, pos);
			// From 5 the positions step by 10 + 2 = 12, giving 5, 17, 29; the returned 34 equals
			// three widths of 10 plus two gaps of 2.
			Assert.Equal(34f, Typography.CalcPlacementCoordinate(ref pos, 3, 10f, 2f, 5f));
			Assert.Equal(new[] { 5f, 17f, 29f }, pos);

			float h, s, v, r, g, b;
			// RGB (1, 0.5, 0) is hue 30 with full saturation, and converting back gives the same
			// green of 0.5; (1, 0, 0.5) is hue 330.
			ColorConvert.RgbToHsv(out h, out s, out v, 1f, 0.5f, 0f);
			Assert.Equal(30f, h, 3);
			Assert.Equal(1f, s, 3);
			ColorConvert.HsvToRgb(out r, out g, out b, h, s, v);
			Assert.Equal(0.5f, g, 3);
			ColorConvert.RgbToHsv(out h, out s, out v, 1f, 0f, 0.5f);
			Assert.Equal(330f, h, 3);

			GameObject go = new GameObject("label", typeof(UILabel));
			UILabel label = go.GetComponent<UILabel>();
			// The label's line width of 10 and its scale of 2 × 3 decide the cut to "abcd" and the
			// position 6, 6.
			label.font = new GameObject("font").AddComponent<UIFont>();
			label.lineWidth = 10;
			go.transform.localScale = new Vector3(2f, 3f, 1f);
			Assert.Equal("abcd", TextUtility.GetStringFitsInLineWidth(label, "abcdefgh"));
			Assert.Equal(new Vector2(6f, 6f), TextUtility.GetRelativeDispPos(label, "abcdefghijk"));

			Rect rect = new Rect(100f, 0f, 50f, 10f);
			// The rect is mirrored across the screen: x becomes Screen.width − (100 + 50).
			TouchGUICommon.TouchGUIMirror(ref rect);
			Assert.Equal(Screen.width - 150f, rect.x);
			TouchGUICommon.TransformMirror(go.transform);
			// After both mirror calls, the x scale of 2 becomes −2.
			TouchGUICommon.ScaleMirror(go.transform);
			Assert.Equal(-2f, go.transform.localScale.x);
		}

		[Fact]
		public void TheKeyboardTesterShowsTheTypingThenTheResultOnDone()
		{
			Play p = new Play("MobileKeyboardTester", frames: 2);
			p.Run("click 開く", "frames 2", "type hello");
			Assert.Contains("Typing: label \"Test Keyboardhello\"", p.Screen());
			// The result stays empty until the typing is finished with a newline.
			Assert.Contains("Result: label \"\"", p.Screen());
			p.Run("type !\\n", "frames 1");
			Assert.Contains("Result: label \"Test Keyboardhello!\"", p.Screen());
			Assert.Contains("MobileKeyboard : Done", p.Text);
			// Done hides the keyboard.
			Assert.False(TouchScreenKeyboard.visible);
		}
	}
}
