using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The world's map, character, scene-object and bundle classes: no shipped flow calls them, so
	/// these tests call them as the field would, on the running game, or start their test scenes.
	/// </summary>
	public class WorldTests
	{
		public WorldTests() { mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_NONE); }

		static SCN_LOADMAP_INFO2 Info(string fname)
		{
			SCN_LOADMAP_INFO2 info = new SCN_LOADMAP_INFO2();
			info.file_info.fname = fname;
			return info;
		}

		static Renderer Part(string name, Transform parent)
		{
			GameObject go = new GameObject(name, typeof(MeshRenderer));
			go.transform.parent = parent;
			return go.GetComponent<Renderer>();
		}

		[Fact]
		public void AreasAndMapsLoadTheirScenesShowThePiecesDrawnNearThePlayerAndGo()
		{
			Play p = new Play(frames: 30);
			UnityMapManager maps = UnityMain.instance.mapManager;
			UnityWorldArea area = (UnityWorldArea)maps.WorldAreaLoad(FIELD_AREA.L);
			UnityMap town = (UnityMap)maps.MapLoad(Info("town01"), false);
			Assert.Same(town, maps.MapLoad(Info("town01"), false));
			p.Run("frames 10");
			Assert.True(area.IsBuilt && town.IsBuilt);
			Assert.Equal("world01", area.name);
			Assert.Same(maps.mapRoot, town.transform.parent);
			// The scenes' roots have handed their objects over and gone.
			Assert.DoesNotContain(Engine.Roots(), g => g.name == "world01" || g.name == "town01");

			Renderer ground = Part("ground", town.transform.Find("scene"));
			town.InitWorld(new Vector3(20f, 0f, 40f));
			Assert.Equal(Conversion.DQ8ToUnityPos(new Vector3(20f, 0f, 40f)), town.transform.localPosition);
			CMapParts near = new CMapParts { name = "well" }, far = new CMapParts { name = "tower" };
			near.unityObject = Part("well", null).gameObject;
			far.unityObject = Part("tower", null).gameObject;
			town.AddAndAttachParts(near);
			town.AddAndAttachParts(far);
			near.SetPosition(40f, 0f, 0f);
			CMapParts[] list = { near, far };

			// Each frame the field draws the map with the parts near the player first.
			town.Draw(list, 1);
			p.Run("frames 1");
			Assert.True(ground.enabled && near.unityObject.GetComponent<Renderer>().enabled);
			Assert.False(far.unityObject.GetComponent<Renderer>().enabled);
			Assert.Equal(Conversion.DQ8ToUnityPos(new Vector3(40f, 0f, 0f)), near.unityObject.transform.localPosition);
			list[0] = far;
			list[1] = near;
			town.Draw(list, 1);
			p.Run("frames 1");
			Assert.True(far.unityObject.GetComponent<Renderer>().enabled);
			Assert.False(near.unityObject.GetComponent<Renderer>().enabled);
			p.Run("frames 1");
			Assert.False(ground.enabled);

			// An object stays switched on only in the frames the field asks for it.
			UnityMapManager.ActiveSwitcher sw = new UnityMapManager.ActiveSwitcher { game_object = ground.gameObject, active = true };
			maps.AddActiveSwitcher(sw);
			p.Run("frames 1");
			Assert.True(ground.gameObject.activeSelf);
			p.Run("frames 1");
			Assert.False(ground.gameObject.activeSelf);
			maps.RemoveActiveSwitcher(sw);

			maps.Delete(town);
			maps.WorldAreaDelete();
			// A map deleted while its scene comes in goes when the scene reports.
			UnityMap inn = (UnityMap)maps.MapLoad(Info("inn01"), false);
			for (int i = 0; i < 10 && inn.state != UnityMapLoadState.StartInstance; i++) p.Run("frames 1");
			maps.Delete(inn);
			Assert.True(inn != null);
			p.Run("frames 2");
			Assert.True(town == null && area == null && inn == null);
			Assert.Equal(0, maps.mapRoot.childCount);
		}

		[Fact]
		public void TheBattleShowsEachMonsterAsACloneOfItsModelAndRemovesThemAtItsEnd()
		{
			Play p = BattleTests.Battle(1);
			dqCScene scene = mloop.GetMainScene();
			UnityCharacter[] shown = Enumerable.Range(128, 32).Select(i => scene.GetCharacter(i)).Where(c => c != null).Select(c => c.unityCharacter).ToArray();
			Assert.Equal(2, shown.Length);
			foreach (UnityCharacter uc in shown) {
				Assert.True(uc.gameObject.activeSelf);
				Assert.NotNull(uc.transform.Find(uc.name + "(Clone)"));
				Assert.NotNull(uc.animation["wait"].clip);
				Assert.Equal(Conversion.DQ8ToUnityPos(uc.chara.GetPosition()), uc.transform.position);
			}
			// Besides them, one origin of the model, not shown.
			UnityCharacter[] all = main.instance.GetComponentsInChildren<UnityCharacter>(true);
			Assert.Single(all.Except(shown));
			Assert.False(all.Except(shown).First().gameObject.activeSelf);

			for (int r = 0; r < 10 && !p.Text.Contains("battle ends"); r++) BattleTests.Round(p, BattleTests.Attack);
			Assert.Empty(main.instance.GetComponentsInChildren<UnityCharacter>(true));
		}

		[Fact]
		public void TheFieldLoadsItsAreaAndMapDrawsThePartsNearItsCharacterAndUnloadsThemAtItsEnd()
		{
			Play p = new Play(frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_2", "frames 60", "click Row1", "frames 120");
			Assert.Contains("[field] world area world01 loaded", p.Text);
			UnityCharacter chara = main.instance.transform.Find("p000").GetComponent<UnityCharacter>();
			Assert.NotNull(chara.transform.Find("p000(Clone)/Head"));
			Renderer well = GameObject.Find("Map/map000/parts0/well").GetComponent<Renderer>();
			Renderer bridge = GameObject.Find("Map/map000/parts0/bridge").GetComponent<Renderer>();
			Assert.True(well.enabled && !bridge.enabled);
			// The map's objects: a billboard and an upright one turned to the camera (at 0 0 0), the
			// river's texture scrolling, the house's lamp hidden beyond 4 from the camera.
			string screen = p.Screen();
			Assert.Contains("map000/parts0/flag: mesh at -1 1 2 turned 336 333 0 [flag]", screen);
			Assert.Contains("map000/parts0/tree: mesh at 2 0 -1 turned 0 180 0 [tree]", screen);
			Assert.Matches(@"river: mesh at 1 0 3 \[water offset 0 -\d", screen);
			Assert.DoesNotContain("lamp", screen);

			// An event moves the control character 200 units away: the far part comes on, the others go off.
			p.Run("open field/FieldTask", "open field/ev011", "frames 2");
			Assert.True(bridge.enabled && !well.enabled);
			Assert.Equal(Conversion.DQ8ToUnityPos(new Vector3(0f, 0f, -200f)), chara.transform.position);

			p.Run("click MenuBtn", "frames 30", "click BtnSuspend", "frames 30", "click Yes", "frames 150", "click No", "frames 100", "click MessageWindow(Clone)/Frame", "frames 100");
			Assert.Contains("[field] end", p.Text);
			Assert.Equal(0, UnityMain.instance.mapManager.mapRoot.childCount);
			Assert.True(chara == null);
			Assert.Null(mloop.GetMainScene().GetCharacter(0));
		}

		[Fact]
		public void SceneObjectsFadeTurnQueueScrollAndFollowAsTheirCodeComputes()
		{
			Play p = new Play("SetCharacterAlpha", frames: 2).Run("touch 240 100");
			Assert.Contains("Body/Head: mesh at 0 0 0 [head alpha 0.25]", p.Screen());
			Assert.Contains("TweakAnimationSpeed: motions walk x1.5", new Play("TweakAnimationSpeed", frames: 2).Screen());

			new Play("SkyFade", frames: 10);
			Renderer sky0 = GameObject.Find("sky0").GetComponent<Renderer>(), sky1 = GameObject.Find("sky1").GetComponent<Renderer>();
			Assert.Equal(0.1f, sky0.material.color.a, 3);
			Assert.False(sky1.enabled);
			new Play("SkyFade", frames: 60).Run("touch 10 10", "frames 3");
			Assert.True(GameObject.Find("sky1").GetComponent<Renderer>().enabled);

			new Play("RotateObjects", frames: 30);
			Assert.Equal(90f, GameObject.Find("Wheel").transform.eulerAngles.y, 1);

			Assert.Contains("Cloud: mesh at 0 0 0 [cloud queue 3100]", new Play("RenderQueueChanger", frames: 1).Screen());
			Assert.Contains("Effect: mesh at 0 0 0 [effect queue 2010]", new Play("RenderQueueSetter", frames: 1).Screen());
			Assert.Null(GameObject.Find("Setter"));

			// The sea scrolls a tenth a frame into its icon's texture; a tap stops it.
			p = new Play("SeaTextureScroll", frames: 3).Run("touch 10 10", "frames 3");
			Assert.Contains("Sea: mesh at 0 0 0 [noIcon render texture of SeaTextureScroll at uv 0 0.3]", p.Screen());

			// The bird's shadow lies on the ground (y 0) and on the step (y 0.5) half a unit above each.
			Play bird = new Play("bird_shadow", frames: 2);
			Assert.Contains("bird/grid: mesh at 0 1.5 0, 4 vertices at y -1 to -0.5", bird.Screen());
			// With the ground narrowed to under the bird, the corners past it find none and stay where they were.
			GameObject.Find("ground").GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 10f);
			Assert.Contains("bird/grid: mesh at 0 1.5 0, 4 vertices at y -1 to -0.5", bird.Run("frames 3").Screen());

			new Play("CharacterShadow", frames: 2);
			Transform shadow = GameObject.Find("Shadow").transform;
			Assert.Equal(new Vector3(3f, 1.1f, 2f), shadow.position);
			Assert.Equal(5, shadow.GetComponent<MeshFilter>().mesh.vertexCount);
		}

		[Fact]
		public void BundlesASettingFileNamesArePreloadedAndTheDownloaderListsABundle()
		{
			Play p = new Play(frames: 30);
			string setting = Path.Combine(Application.dataPath, "Data", "setting", "preload.txt");
			AssetBundleAnalysisObject preload = new AssetBundleAnalysisObject(setting);
			Assert.True(preload.LoadAsync(false));
			Assert.True(preload.IsLoadBusy());
			p.Run("frames 5");
			Assert.False(preload.IsLoadBusy());
			Assert.True(App.assetManager.LoadDataAsync("NGUI/Title/Communication.unity3d").isLoaded);
			preload.ReleaseDeleteLock();

			string bad = Path.Combine(p.Data, "bad.txt");
			File.WriteAllText(bad, "<Other File>\r\nx\r\nNGUI/Title/TitleTop.unity3d\r\n");
			Assert.False(new AssetBundleAnalysisObject(bad).LoadAsync(false));
			// A file it names that cannot be read stops the Player's preload, which names it.
			File.WriteAllText(bad, "<Touch Setting File>\nx\nNGUI/Title/TitleTop.unity3d\nmessage/none.txt\n");
			p.Run("preload " + bad);
			Assert.Contains("Couldn't open file", p.Text);
			Assert.Contains("did not load message/none.txt", p.Text);

			p = new Play("AssetBundleDownloader", frames: 2).Run("click Download", "frames 2");
			Assert.Contains("gui label \"main asset type: UnityEngine.GameObject name: pinetree4\"", p.Screen());
			Assert.Contains("gui button \"type: UnityEngine.MeshRenderer name: trunk\"", p.Screen());
			p.Run("click Main Asset", "frames 1");
			Assert.NotNull(GameObject.Find("pinetree4(Clone)/trunk"));
			p.Run("click Clear Assets", "frames 1");
			Assert.Null(GameObject.Find("pinetree4(Clone)"));
		}
	}
}
