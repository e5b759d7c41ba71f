// Small replacement for the NGUI library: the localisation component; it keeps the list of
// language files and the name of the current language; no text is looked up.
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;

	/// <summary>The scene's localisation component; one is made when the scene has none.</summary>
	public static Localization instance
	{
		get
		{
			if (mInst == null) {
				mInst = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInst == null) {
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	/// <summary>One file per language, named after the language.</summary>
	public TextAsset[] languages = new TextAsset[0];

	string mLanguage = "";

	public string currentLanguage
	{
		get { return mLanguage; }
		set { mLanguage = value; }
	}

	void Awake()
	{
		if (mInst == null) {
			mInst = this;
		}
	}

	void OnDestroy()
	{
		if (mInst == this) {
			mInst = null;
		}
	}
}
