using UnityEngine;
using System.Collections.Generic;

public class AssetBundleDownloader : MonoBehaviour
{
	public WWW				m_www				= null;
	public AssetBundle		m_assetBundle		=	null;
	public Object[]			m_assetBundleObjects = null;
	private List<Object>	m_instantiatedObjects = null;
	
	public string		m_assetBundleURL	= "";

#region MonoBehaviour Derived Functionality
	void OnEnable ()
	{
		m_www				= null;
		// dataPath has no trailing slash, so the folder name is glued straight onto it.
		m_assetBundleURL	= "file://" + Application.dataPath + "_Testing/SceneryAssetBuilder/pinetree4.unity3d";
		m_assetBundle		= null;
		m_assetBundleObjects = null;
		m_instantiatedObjects = new List<Object>();
	}
	
	/// <summary>
	/// DestroyImmediate with true also allows destroying assets.
	/// </summary>
	private void ClearInstantiatedObjects()
	{
		// Destroy the instances of the assets in the scene.
		foreach(Object tInObj in m_instantiatedObjects)
			Object.DestroyImmediate(tInObj, true);
		
		// Clear the list to remove the destroyed references (in case we need to do it again).
		m_instantiatedObjects.Clear();
	}

	void OnGUI ()
	{
		GUI.Label(new Rect(0, 0, 150, 20), "Asset Download URL:");
		m_assetBundleURL	= GUI.TextArea(new Rect(155, 0, 600, 20), m_assetBundleURL);
		// The button is hidden while a download is running, so only one WWW runs at a time.
		if(m_www == null && GUI.Button(new Rect(0, 25, 100, 20), "Download"))
		{
			// Clear the instantiated assets.
			ClearInstantiatedObjects();
			
			// Begin a WWW download of the specified URL.
			m_www			= new WWW(m_assetBundleURL);
		}
		
		if(m_assetBundleObjects != null)
		{
			// Show all assets button.
			if(GUI.Button(new Rect(0, 50, 100, 20), "All Assets"))
			{
				// Clear the instantiated assets.
				ClearInstantiatedObjects();

				// Instantiate all downloaded assets.
				foreach(Object tObj in m_assetBundleObjects)
					m_instantiatedObjects.Insert(0, Object.Instantiate(tObj));
			}
			
			// The += inside the loop puts the first asset button at y=50 and each next one 25
			// lower.
			float fLabelY		= 25;
			
			// Show each individual asset in the bundle.
			foreach(Object tObj in m_assetBundleObjects)
			{
				if(GUI.Button(new Rect(155, fLabelY += 25, 400, 20), string.Format("type: {0} name: {1}", tObj.GetType(), tObj.name)))
				{
					// Clear the instantiated assets.
					ClearInstantiatedObjects();
					
					// Instantiate this asset.
					m_instantiatedObjects.Insert(0, Object.Instantiate(tObj));
				}
			}
		}
		
		// Is the asset bundle valid?
		if(null != m_assetBundle)
		{
			if(GUI.Button(new Rect(0, 75, 100, 20), "Main Asset"))
			{
				// Clear the instantiated assets.
				ClearInstantiatedObjects();
				
				// Instantiate this asset.
				m_instantiatedObjects.Insert(0, Object.Instantiate(m_assetBundle.mainAsset));
			}
			
			// mainAsset is read with no null check; a bundle without a main asset would throw
			// here.
			GUI.Label(new Rect(155, 25, 400, 20), string.Format("main asset type: {0} name: {1}", m_assetBundle.mainAsset.GetType(), m_assetBundle.mainAsset.name));
		}
		
		// Show Clear Assets button.
		if(GUI.Button(new Rect(0, 100, 100, 20), "Clear Assets"))
		{
			// Clear the instantiated assets.
			ClearInstantiatedObjects();
		}
	}

	void Update ()
	{
		// Has the WWW object finished its download?
		if(m_www != null && m_www.isDone == true)
		{
			// Cache the data.
			m_assetBundle		= m_www.assetBundle;
	
			// The download may have failed and left no valid bundle.
			if(m_assetBundle != null)
				m_assetBundleObjects = m_assetBundle.LoadAll();
			
			// We are done with the download so release the www object.
			m_www				= null;
		}
	}

#endregion
}
