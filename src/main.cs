using System.Collections;
using UnityEngine;

/// <summary>
/// The root of the main scene: it creates the application's systems in order, then runs the
/// game loop once a frame. Init comes after main, exit before it.
/// </summary>
public class main : MonoBehaviour
{
	public static main instance;

	/// <summary>The navigation ring that AreaCircle places under characters.</summary>
	public GameObject ringPrefab;

	SdSoundSystem soundSystem;
	AppLateEvent lateEvent;
	bool isBooted;

	void Awake()
	{
		instance = this;
	}

	IEnumerator Start()
	{
		// The game starts with no event, no message and no file read under way.
		dq_main.Init();
		@file.ClearReadBG();
		MessageWindowUtility.Init();
		MessageWindowManager.Init();

		Debug.Log("[main] file system and asset manager");
		mgfs.InitFileSystem();
		App.assetManager = new AssetManager();

		Debug.Log("[main] system objects");
		GameObject systemData = Resources.Load("AppSystemData", typeof(GameObject)) as GameObject;
		AppSystemData appSystemData = systemData.GetComponent<AppSystemData>();
		foreach (GameObject prefab in appSystemData.systemPrefabs) {
			GameObject go = Instantiate(prefab) as GameObject;
			go.name = prefab.name;
			go.transform.parent = transform;
		}
		ringPrefab = systemData.transform.Find("Ring").gameObject;

		Debug.Log("[main] camera rig");
		App.cameraManager = GetComponentInChildren<AppCameraManager>();
		App.cameraManager.SystemInit();
		while (!App.cameraManager.IsStartEnd()) {
			yield return null;
		}

		Debug.Log("[main] sound");
		GUISound.Setup();
		Application.targetFrameRate = 30;
		soundSystem = GetComponentInChildren<SdSoundSystem>();
		soundSystem.Initialize();

		Debug.Log("[main] save files");
		// Made here on a first start only: a file missing later is found and made again by the title.
		if (!SaveDataAccessor.ForSystem.exist()) {
			Debug.Log("[main] creating the save files");
			if (!SaveDataAccessor.create()) {
				Debug.LogError("[main] the save files could not be created");
			}
		}
		if (dq_main.SystemSaveData.Load()) {
			Debug.Log("[main] system save loaded");
		} else {
			Debug.Log("[main] the system save is empty: writing the defaults");
			dq_main.SystemSaveData.Initialize();
			dq_main.SystemSaveData.Save();
		}
		dq_sound.Init(soundSystem);

		TouchGUILocalization.ChangeLanguage(lang_func.GetLanguageCode());
		Debug.Log("[main] interface language " + Localization.instance.currentLanguage);

		Debug.Log("[main] resident interface");
		LoadingSlime.IsLoadOK = true;
		yield return StartCoroutine(NGUIResidentResource.Load());

		Debug.Log("[main] UnityMain");
		App.unityMain = new UnityMain();
		App.unityMain.Init();

		Debug.Log("[main] game loop");
		mloop.Init();
		lateEvent = GetComponentInChildren<AppLateEvent>(true);
		lateEvent.enabled = true;
		isBooted = true;
		Debug.Log("[main] started");
	}

	void Update()
	{
		if (App.assetManager != null) {
			App.assetManager.Update();
		}
		ResourceUnloader.UpdateTimer();
		ResourceUnloader.Exec();
		if (!isBooted) {
			return;
		}
		App.unityMain.LoadUpdate();
		mloop.Step();
		App.unityMain.PostUpdate();
	}

	void LateUpdate()
	{
		if (isBooted) {
			App.unityMain.mapManager.OnLateUpdate();
		}
	}

	void OnApplicationQuit()
	{
		if (!isBooted) {
			return;
		}
		Debug.Log("[main] exit");
		IEnumerator exit = App.unityMain.Exit();
		while (exit.MoveNext()) {
		}
	}
}
