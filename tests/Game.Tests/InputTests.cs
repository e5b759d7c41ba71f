/*
 * Builds buttons, a flick area and a tap catcher in the PriorityTest scene and checks how input
 * reaches them. Receiver is the target for each of them: it counts its calls by name and keeps the
 * last flick direction. UICamera.Click returns null when a press is delivered and a value when it
 * is refused. Each test runs one frame after building its objects, before it presses anything.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A button's target: counts the calls it gets.</summary>
	public class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Raised once for each delivered press.
		/// </summary>
		public int calls;
		/// <summary>
		/// Stays None until a flick is reported.
		/// </summary>
		public UIFlickDir flick = UIFlickDir.None;
		/// <summary>
		/// Private and parameterless: it is reached only by name through the invoke components.
		/// </summary>
		void Pressed() { calls++; }
		public void Flicked(UIFlickDir dir) { flick = dir; }
	}

	/// <summary>
	/// The helper Button builds its objects outside any scene file, so these tests depend only on
	/// the components under test.
	/// </summary>
	public class InputTests
	{
		/// <summary>
		/// Makes an object with a BoxCollider and a UIButtonInvoke that calls the given method on
		/// the target when clicked. It then returns the requested component, adding it to the same
		/// object if it is not already there, so a UIRepeatButton shares the invoke and the
		/// collider.
		/// </summary>
		static T Button<T>(Receiver target, string method) where T : Component
		{
			GameObject go = new GameObject("button", typeof(BoxCollider), typeof(UIButtonInvoke));
			UIButtonInvoke invoke = go.GetComponent<UIButtonInvoke>();
			invoke.trigger = AnimationOrTween.Trigger.OnClick;
			UIButtonInvoke.SetInvokeParameter(invoke, target, method);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		[Fact]
		public void ClickCallsTheNamedMethodAndABlockStopsItUntilReleased()
		{
			Play p = new Play("PriorityTest");
			Receiver r = new GameObject("target").AddComponent<Receiver>();
			UIButtonInvoke b = Button<UIButtonInvoke>(r, "Pressed");
			p.Session.RunFrames(1);

			Assert.Null(UICamera.Click(b.gameObject));
			Assert.Equal(1, r.calls);

			// Locking input by name turns the button's collider off, and the click is refused;
			// unlocking under the same name turns it back on.
			UICamera.LockInput("test");
			Assert.False(b.GetComponent<BoxCollider>().enabled);
			Assert.NotNull(UICamera.Click(b.gameObject));
			UICamera.UnlockInput("test");
			Assert.True(b.GetComponent<BoxCollider>().enabled);
			Assert.Null(UICamera.Click(b.gameObject));
			Assert.Equal(2, r.calls);
		}

		[Fact]
		public void RepeatButtonFiresWhileHeldAtShrinkingGaps()
		{
			Play p = new Play("PriorityTest");
			Receiver r = new GameObject("target").AddComponent<Receiver>();
			UIRepeatButton rep = Button<UIRepeatButton>(r, "Pressed");
			// Waits 0.2 s before the first repeat, and each later gap is half the one before it.
			rep.interval = 0.2f;
			rep.acceleration = 0.5f;
			p.Session.RunFrames(1);
			p.Run("hold button 30");
			// Gaps of 0.1, 0.05, 0.025 s ... after the first 0.2 s wait: more calls than a fixed 0.2 s gap gives.
			Assert.True(r.calls > 5, "calls: " + r.calls);
		}

		[Fact]
		public void FlickAreaReportsTheDragsDirection()
		{
			Play p = new Play("PriorityTest");
			GameObject area = new GameObject("area", typeof(BoxCollider));
			// The collider covers a 960 × 640 area, so every drag below starts inside it.
			area.GetComponent<BoxCollider>().size = new Vector3(960, 640, 1);
			Receiver r = area.AddComponent<Receiver>();
			FlickArea flick = area.AddComponent<FlickArea>();
			flick.SetOnFlickDelegate(r.Flicked);
			p.Session.RunFrames(1);
			// A drag of +300 in x and +10 in y is mostly horizontal and reports Right.
			p.Run("drag 300 300 600 310");
			Assert.Equal(UIFlickDir.Right, r.flick);
			// A drag of −20 in x and −300 in y is mostly vertical and reports Down.
			p.Run("drag 500 500 480 200");
			Assert.Equal(UIFlickDir.Down, r.flick);
		}

		[Fact]
		public void AnyTouchReportsATapOnlyForAnEnabledType()
		{
			Play p = new Play("PriorityTest");
			GameObject go = new GameObject("AnyTouch", typeof(BoxCollider));
			AnyTouchInput any = go.AddComponent<AnyTouchInput>();
			Receiver r = new GameObject("target").AddComponent<Receiver>();
			// The call target is set in the Navi slot only; that type still starts out disabled.
			any.touchParam[(int)AnyTouchInput.TouchType.Navi] = new AnyTouchInput.TouchParam { scriptWithMethodToInvoke = r, methodToInvoke = "Pressed" };
			p.Session.RunFrames(1);
			// While Navi is disabled, the tap is refused.
			Assert.NotNull(UICamera.Click(go));
			any.EnableAnyTouchInput(true, AnyTouchInput.TouchType.Navi);
			Assert.Null(UICamera.Click(go));
			// The call is counted only after one more frame has run.
			p.Session.RunFrames(1);
			Assert.Equal(1, r.calls);
		}
	}
}
