using UnityEngine;
using System.IO;

public class TestObb : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	//オブジェクトGUI表示
	void OnGUI()
	{
		string path = Application.dataPath;
		GUI.Label (new Rect (10, 20, Screen.width - 10, 20), path);
		
		// File.Exists is run on the data path; on Android this path points to the APK.
		bool exist = File.Exists(path);
		GUI.Label (new Rect (10, 40, Screen.width - 10, 20), "EXISTS = " + (exist ? "TRUE" : "FALSE"));
		
		if (GUI.Button (new Rect (10, 60, 100, 100), "Mount"))
		{
			GooglePlayDownloader.MountObb(); 
		}
	}
}
