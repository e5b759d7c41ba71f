/*
 * Loads a fixed set of shared atlases, fonts and UI prefabs through NGUIResource once and keeps
 * them until this component is destroyed. Load is a coroutine: it requests each group, then yields
 * one frame at a time until every path in that group reports loaded, before it moves on. After the
 * groups it loads the external and icon fonts, fetches every asset and sets IsLoaded. Unload runs
 * from OnDestroy, releases the groups in reverse order and resets IsLoaded, so a later Load runs
 * the whole sequence again.
 */
using System.Collections;
using UnityEngine;


public class NGUIResidentResource : MonoBehaviour
{
	/// <summary>
	/// Shared atlases, requested and waited on before the fonts and prefabs.
	/// </summary>
	static readonly string[] ShareTextureList = new string[]
	{
		"NGUI/alphaAtlas",
		"NGUI/alpha02Atlas",
		"NGUI/normalAtlas"
	};
	
	static readonly string[] ShareFontList = new string[]
	{
		"NGUI/FontX32_JPN_Atlas"
	};

	/// <summary>
	/// Load reads the first entry back as the UIFont passed to TouchGUILocalization.ReplaceFont, so
	/// that entry must carry a UIFont component.
	/// </summary>
	static readonly string[] ShareUIFontList = new string[]
	{
		"NGUI/FontX32_JPN_Font"
	};
	
	static readonly string[] PrefabFileList =
	{
		"NGUI/Common/FieldCommand",
		"NGUI/Common/Money",
		"NGUI/Common/Top_Left_bag",
		"NGUI/Common/Title_screen",
		"NGUI/Field/Controller/Time",
		"NGUI/Field/Controller/Battery",
		"NGUI/Battle/BattleMonstrSelector",
		"NGUI/Battle/BattleTop_New",
		"NGUI/Battle/MosterNameWindow",
		"NGUI/Battle/Who",
		"NGUI/BattleCommon/CommandSelect_New",
		
		//地上
		"NGUI/Field/Inn/iInnUI",
		"NGUI/Renkin/AlchemyPotUI",
		"NGUI/BankCoin/iBankUI",
		"NGUI/BattleLoad_Reception/iBattleLoadNameRegiUI",
		"NGUI/BattleLoad_Reception/iBattleLoadReceptionUI",
		"NGUI/Church/ChurchUI",
		"NGUI/BankCoin/iCoinUI",
		"NGUI/Map/GUIMap",
		"NGUI/Field/RecordOfBattle/RecordOfBattleUI",
		"NGUI/Common/iSelect3overUI",
		"NGUI/Field/Shop/iShopUI",
		"NGUI/Field/Tutorial/TutorialLetice",
		"NGUI/EndingSave/EndingSaveUI",
		"NGUI/Field/Ending/StaffRollUI",
		"NGUI/Common/AnotherMessage",
		"NGUI/Texture/BackGround/outside_screen",
		"NGUI/Texture/BackGround/friend_screen",
		"NGUI/Common/CapturedBGNGUI",
		"NGUI/Common/Back_Btn",
		"NGUI/Common/BackClose_Btn",
		"NGUI/Common/Close_Btn",
		"NGUI/Common/Top_Left_parts",
		"NGUI/Common/Top_Left_parts_BadStatus",
		"NGUI/BattleCommon/ListAndCharaSelect2",
	};

	/// <summary>
	/// Fixed to false, so LoadType always resolves to AssetBundle and every path here goes through
	/// NGUIResourceManager.
	/// </summary>
	public static bool IsLoadByResource {
		get {
			return false;
		}
	}

	public static NGUIResource.LoadType LoadType {
		get {
			if (NGUIResidentResource.IsLoadByResource) {
				return NGUIResource.LoadType.Resource;
			}
			else {
				return NGUIResource.LoadType.AssetBundle;
			}
		}
	}
	
	/// <summary>
	/// Set true only at the end of a completed Load; a Load that has not finished leaves it false
	/// even though requests were already made.
	/// </summary>
	public static bool IsLoaded
	{
		get; private set;
	}

	/// <summary>
	/// Release of the resident assets happens here, so they live as long as this component.
	/// </summary>
	void OnDestroy()
	{
		Unload();
	}

	
	public static IEnumerator Load()
	{
		// A Load made while already loaded ends at once without adding references.
		if (NGUIResidentResource.IsLoaded == false) {
			StartTimeMeasure();
			
			//Texture.
			LoadShareTextures();
			// yield return 0 waits one frame between checks; the loop has no timeout.
			while (IsLoadingShareTextures()) {
				yield return 0;
			}
			
			//Font.
			LoadShareFonts();
			while (IsLoadingShareFonts()) {
				yield return 0;
			}
			
			//Prefab.
			LoadPrefabs();
			while (IsLoadingPrefabs()) {
				yield return 0;
			}
			
			//外部fontの読み込み待ち.
			TouchGUILocalization.LoadAsyncFont();
			while (TouchGUILocalization.IsFontLoadEnd() == false) {
				yield return 0;
			}
			
			//fontの差し替え.
			GameObject origFontResource = NGUIResource.Instance.GetPrefabResource( ShareUIFontList[0] );
			UIFont origFont = origFontResource.GetComponent<UIFont>();
			TouchGUILocalization.ReplaceFont(origFont);
			
			//アイコンフォント.
			IconFontManager.Load();
			while(IconFontManager.IsLoadEnd() == false) {
				yield return 0;
			}
			
			//バンドル中のメモリリスク回避のためここですべてのアセットを取得.
			GetAllAssets();
			
			EndTimeMeasure("Resident Prefab Load: ");
			IsLoaded = true;
		}
	}


	static void Unload()
	{
		UIDebug.Log("NGUIResidentResource.Unload()");
		
		// Destroying the component before a Load completes releases nothing here.
		if (NGUIResidentResource.IsLoaded) {
			UnloadPrefabs();
			UnloadShareFonts();
			UnloadShareTextures();
			TouchGUILocalization.UnloadFont();
			IconFontManager.Unload();

			IsLoaded = false;
		}
	}
	
	
	static void LoadShareTextures()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in ShareTextureList) {
			resource.Load(NGUIResidentResource.LoadType, file);
		}
	}
	
	static void LoadShareFonts()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in ShareFontList) {
			resource.Load(NGUIResidentResource.LoadType, file);
		}
		
		foreach (string file in ShareUIFontList) {
			resource.Load(NGUIResidentResource.LoadType, file);
		}
	}
	
	static void LoadPrefabs()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in PrefabFileList) {
			resource.Load(NGUIResidentResource.LoadType, file);
		}
	}
	
	
	/// <summary>
	/// True while any listed path is not yet loaded; a path NGUIResource does not track also counts
	/// as not loaded.
	/// </summary>
	static bool IsLoadingShareTextures()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in ShareTextureList) {
			if (resource.IsLoaded(file) == false) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Fonts and UI fonts are waited on together, matching LoadShareFonts, which requests both
	/// lists.
	/// </summary>
	static bool IsLoadingShareFonts()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in ShareFontList) {
			if (resource.IsLoaded(file) == false) {
				return true;
			}
		}
		foreach (string file in ShareUIFontList) {
			if (resource.IsLoaded(file) == false) {
				return true;
			}
		}
		
		return false;
	}
	
	static bool IsLoadingPrefabs()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in PrefabFileList) {
			if (resource.IsLoaded(file) == false) {
				return true;
			}
		}
		
		return false;
	}
	
	static void UnloadShareTextures()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in ShareTextureList) {
			resource.Unload(file);
		}
	}
	
	static void UnloadShareFonts()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in ShareFontList) {
			resource.Unload(file);
		}
		foreach (string file in ShareUIFontList) {
			resource.Unload(file);
		}
	}
	
	static void UnloadPrefabs()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string file in PrefabFileList) {
			resource.Unload(file);
		}
	}
	
	
	/// <summary>
	/// Calls GetPrefabResource for every list in load order and discards the results; each call
	/// makes the manager pull the main object out of its bundle and store it.
	/// </summary>
	static void GetAllAssets()
	{
		NGUIResource resource = NGUIResource.Instance;
		
		foreach (string path in ShareTextureList) {
			resource.GetPrefabResource(path);
		}
		foreach (string path in ShareFontList) {
			resource.GetPrefabResource(path);
		}
		foreach (string path in ShareUIFontList) {
			resource.GetPrefabResource(path);
		}
		foreach (string path in PrefabFileList) {
			resource.GetPrefabResource(path);
		}
	}
	
	/// <summary>
	/// Timer slot 0 is also used by NGUIResourceManager.Unload when UI_LOAD_LOG_OUT is on.
	/// </summary>
	static void StartTimeMeasure() {
		if (DebugDefs.UI_PUT_RESIDENT_LOADTIME) {
			UIDebug.StartTimeMeasure(0);
		}
	}
	
	static void EndTimeMeasure(string message) {
		if (DebugDefs.UI_PUT_RESIDENT_LOADTIME) {
			UIDebug.EndTimeMeasure(message, 0);
		}
	}
}
