/*
 * Holds assets set in the inspector for the application core: a test texture plus system and debug
 * prefab arrays.
 */
using UnityEngine;

//--------------------------------------------------------------
/*!
	@brief アプリケーションシステムの中枢部となるクラス

*/
//--------------------------------------------------------------
public class AppSystemData : MonoBehaviour
{
	public  Texture			testTexture;
	public	GameObject[]	systemPrefabs;
	public	GameObject[]	debugPrefabs;
}
