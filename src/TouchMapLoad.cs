/*
 * Start builds a file URL for the map bundle and begins a WWW download, and Update then steps
 * through loadStep. In NONE, a key press starts an asynchronous load of the asset named Map, but
 * only once the download has finished without error and produced a bundle. WAIT polls that request
 * and instantiates the loaded GameObject. GOAL does nothing further.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchMapLoad : MonoBehaviour {
	
	public WWW				m_www				= null;
	public Object			m_assetBundleObjects    = null;
	private List<Object>	m_instantiatedObjects   = null;

    public enum LOAD_STEP {
        NONE,
        START,
        WAIT,
        GOAL
    }

    /// <summary>
    /// Moves from NONE to WAIT to GOAL and never goes back.
    /// </summary>
    private LOAD_STEP loadStep = LOAD_STEP.NONE;
	public string		m_assetBundleURL	= "";
    // アセットバンドルの生成
	public string bundleName= "A00_field.unity3d";
    /// <summary>
    /// Set only when leaving NONE; WAIT reads it every frame.
    /// </summary>
    private AssetBundleRequest assetRequest = null;

	// Use this for initialization
	public void Start ()
    {
        bundleName = "A00_field.unity3d";
        // Start overwrites any bundleName set in the Inspector before building the URL.
        m_assetBundleURL = "file://" + Application.dataPath + "/" + "StreamingAssetsStandalone" + "/" + "Map" + "/" + bundleName;
        Debug.Log("test " + m_assetBundleURL);

		m_instantiatedObjects = new List<Object>();
        // Begin a WWW download of the specified URL.
        m_www			= new WWW(m_assetBundleURL);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Has the WWW object finished its download?
        switch (loadStep)
        {
        case LOAD_STEP.NONE:
            // 入力待ち
			if(Input.anyKey && m_www.isDone && m_www.error == null && m_www.assetBundle != null)
            {
                // アセットバンドルを調べる
                if (m_www.assetBundle.Contains(bundleName) == true)
                {
                    // If the bundle contains an entry named after its own file, the step stays
                    // NONE and the next key press checks again.
                    Debug.Log("naindatte -> " + bundleName);
                    break;
                }

                Debug.Log("Bundle Name -> " + bundleName);
                // アセットバンドル処理開始
                assetRequest = m_www.assetBundle.LoadAsync("Map", typeof(GameObject));

                Debug.Log("Touch Success. AssetLoadStart " + assetRequest.progress);
                // アセットバンドルのロードを開始
                loadStep = LOAD_STEP.WAIT;
            }
            break;

        case LOAD_STEP.WAIT:
            // ロード完了待ち
            Debug.Log("Progress " + assetRequest.progress);
            // If the finished request holds no asset, the step stays WAIT and keeps logging
            // progress every frame.
            if(assetRequest.isDone)
            {
                if(assetRequest.asset != null)
                {
                    m_assetBundleObjects = assetRequest.asset;
                    //// アセットバンドルのインスタンス生成
                    GameObject gObj = (GameObject)GameObject.Instantiate(assetRequest.asset);

                    Debug.Log("AssetBundle Load Clear");
                    // 終了処理へ
                    loadStep = LOAD_STEP.GOAL;
                }
            }
            break;

        case LOAD_STEP.GOAL: // sleep
            // Stay in GOAL so the map is loaded and instantiated only once.
            break;
        }
    }
}
