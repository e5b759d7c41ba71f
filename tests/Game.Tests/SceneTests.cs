/*
 * Starts the engine's standalone test scenes by name and checks what each one shows, prints or
 * builds, without any game flow. Count counts root objects by name, and Field reads a component's
 * field through reflection, so private state can be asserted. Each Play replaces the scene run
 * before it, so asserts read only the scene just started. The three tests cover scenes that only
 * start, scenes that answer input, and scenes that render or create objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The engine-only test scenes, started by name as the Player does.</summary>
	public class SceneTests
	{
		/// <summary>
		/// Only root objects are counted, so clones parented under another object are not.
		/// </summary>
		static int Count(string name)
		{
			return Engine.Roots().Count(g => g.name == name);
		}

		/// <summary>
		/// Reads an instance field, public or not, by its name and casts it to T; a wrong name
		/// leaves GetField with null, and the call then throws.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		[Fact]
		public void ScenesWithNothingToDoOrADeviceCallStartAndReachIt()
		{
			// Each of these scenes has a root object of the scene's name that carries a component
			// of the same name.
			foreach (string name in new[] { "AddTestObject", "PriorityTest", "DebugDestroyTarget", "TestTouchPlaySound", "TestCommon" })
			{
				new Play(name, frames: 2);
				Assert.NotNull(GameObject.Find(name).GetComponent(name));
			}
			// SALT must print 20 numbers, each preceded by a space and followed by a comma, before
			// a closing " ]".
			Assert.Matches(@"SALT\[( \d+,){20} \]", new Play("SALTMake", frames: 1).Text);
			Assert.Contains("GenerateSpriteTest/New Game Object: sprite c01_navi0", new Play("GenerateSpriteTest", frames: 2).Screen());
			// The WWW scene builds its jar URL from Application.dataPath.
			Assert.Contains("jar:file://" + Application.dataPath + "!/assets/Data/event/text/vtalk_2.pac", new Play("WwwTest", frames: 2).Screen());
			Assert.Contains("Data is Null!!", new Play("ApkTest", frames: 2).Screen());
			// Mount finds no expansion file, so the screen and the log both report its absence.
			Play obb = new Play("TestObb", frames: 2).Run("click Mount");
			Assert.Contains("EXISTS = FALSE", obb.Screen());
			Assert.Contains("[obb] mount: no main expansion file", obb.Text);
		}

		[Fact]
		public void InputScenesAnswerTheirPressesTouchesAndTyping()
		{
			// One click turns the switch on and removes the off sprite.
			Play p = new Play("ChangeActiveState", frames: 2).Run("click ChangeActiveState");
			Assert.Contains("ChangeActiveState/On: sprite switch_on", p.Screen());
			Assert.DoesNotContain("switch_off", p.Screen());

			p = new Play("ButtonController", frames: 2).Run("click ButtonController");
			Assert.Contains("Label: label \"ON\"", p.Screen());
			// The press and release message label is checked as the scene writes it.
			Assert.Contains("Message: label \"ボタンが離されました\"", p.Screen());
			p.Run("click ButtonController");
			Assert.Contains("Label: label \"OFF\"", p.Screen());

			// A touch makes one cube; the drag that follows brings the total to 5.
			p = new Play("DummyMemGetter", frames: 2).Run("touch 100 100");
			Assert.Equal(1, Count("Cube(Clone)"));
			p.Run("drag 10 10 200 200");
			Assert.Equal(5, Count("Cube(Clone)"));

			// The typed code fills the result fields, but the commit waits for the newline typed
			// next.
			p = new Play("UIInputTester", frames: 2).Run("click 開く", "type C001HERB2024ABCD", "frames 1");
			Assert.Contains("Result03: label \"2024\"", p.Screen());
			Assert.DoesNotContain("Commit", p.Text);
			p.Run("type \\n", "frames 1");
			Assert.Contains("UIInputTester : Commit Code[ C001HERB2024ABCD ]", p.Text);

			// Changing scene starts SALT, whose output appears in the log.
			p = new Play("TestChangeScene", frames: 2).Run("click Button", "frames 2");
			Assert.Contains("SALT[", p.Text);

			// The device's native side calls PrintOK by name.
			p = new Play("CallMethodScript", frames: 1).Run("send CallMethodScript PrintOK");
			Assert.Contains("CallMethodScript: sprite Light", p.Screen());

			// A right click drops the map scene there is and loads scene B (a map) beside it.
			UnityMain.instance = null;
			p = new Play("DebugDirectChangeDebug", frames: 1).Run("rightclick");
			Assert.Equal(1, Count("B"));
			// Keeps the first B so that its destruction can be checked after the second right
			// click.
			GameObject first = GameObject.Find("B");
			p.Run("rightclick");
			// Unity's equality on a destroyed object compares as null, so this shows the first B
			// is gone while a new one stands.
			Assert.True(first == null);
			Assert.Equal(1, Count("B"));

			// A right click puts the replacement font in, the next takes it out.
			p = new Play("FontReplaceTest", frames: 1).Run("rightclick");
			Assert.Contains("label \"Font replacement\" in FontX32_KOR_Font", p.Screen());
			p.Run("rightclick");
			Assert.DoesNotContain(" in FontX32_KOR_Font", p.Screen());
		}

		[Fact]
		public void RenderScenesScrollCaptureDrawAndCopyOnTheStandIn()
		{
			new Play("SeaStressTest", frames: 3);
			Material sea = GameObject.Find("Sea").GetComponent<Renderer>().sharedMaterial;
			Assert.Equal("SeaTextureScroll (Instance)", sea.name);
			// After 3 frames, the scrolling material's y offset is 0.3.
			Assert.Equal(0.3f, sea.GetTextureOffset("_MainTex").y, 4);

			new Play("SeaStressTest1", frames: 2);
			Material[] mats = GameObject.Find("Sea").GetComponent<Renderer>().sharedMaterials;
			Assert.Equal("noIcon (Instance)", mats[0].name);
			Assert.IsType<RenderTexture>(mats[0].mainTexture);

			new Play("drawGlTest", frames: 1);
			Assert.Contains("quad", GL.Drawn);

			// No frames are run yet, so the cube's colour is checked before the capture.
			Play p = new Play("CapturedWidgetTest");
			Assert.Equal(new Color(0f, 1f, 0f, 1f), GameObject.Find("Cube").GetComponent<Renderer>().material.color);
			p.Run("frames 3");
			UITexture tex = GameObject.Find("CapturedTexture").GetComponent<UITexture>();
			Assert.True(tex.enabled);
			Assert.IsType<RenderTexture>(tex.material.mainTexture);
			// After 3 frames, the texture shows a RenderTexture and the scene's Main Camera no
			// longer exists.
			Assert.Null(GameObject.Find("Main Camera"));

			new Play("RequestObjectInstance", frames: 120);
			// After 120 frames, 200 cubes exist, and the last one created sits at 110, 310, 500.
			Assert.Equal(200, Count("Cube(Clone)"));
			Assert.Equal(new Vector3(110f, 310f, 500f), Engine.Roots().Last(g => g.name == "Cube(Clone)").transform.position);

			new Play("drawDamageMeshTest", frames: 2);
			// Its Update refills the mesh it made each frame; Delete lets it go.
			p = new Play("MeshSampleCreator", frames: 1).Run("click Create");
			MeshSampleCreator creator = GameObject.Find("MeshSampleCreator").GetComponent<MeshSampleCreator>();
			// The fifth vertex's x is checked to 3 places, and the mesh has 5 vertices.
			Assert.Equal(0.707f, Field<Vector3[]>(creator, "vertices")[4].x, 3);
			Assert.Equal(5, Field<Mesh>(creator, "sampleMesh").vertices.Length);
			p.Run("click Delete");
			// Delete leaves the creator's mesh field null.
			Assert.Null(Field<Mesh>(creator, "sampleMesh"));
		}
	}
}
