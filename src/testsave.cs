/*
 * Manually tests StorageAccessor against save slot 2 with buttons that check existence, save and
 * load, each showing its outcome in a label that persists across frames.
 */
using UnityEngine;


public class testsave : MonoBehaviour
{
	private string mExistRes = string.Empty;
	private string mSaveRes = string.Empty;
	private string mLoadRes = string.Empty;

	void OnGUI ()
	{
		string slotFileName = StorageAccessor.getBinaryFilenameFromSlot (eSaveCommonProcess.Slot02);
		GUI.Label (new Rect (0, 0, Screen.width, 80), slotFileName);

		// 存在確認
		var y = 100f;
		if (GUI.Button (new Rect (10, y, 100, 40), "exist")) {
			mExistRes = "testing";
			if (StorageAccessor.exist (eSaveCommonProcess.Slot02)) {
				mExistRes = "success ";
			} else {
				mExistRes = "fairure";
			}	
		}
		GUI.Label (new Rect (10, y + 40, 200, 40), mExistRes);

		// セーブ
		y = 200f;
		if (GUI.Button (new Rect (10, y, 100, 40), "save")) {
			mSaveRes = "testing";
			CDqSaveData original = new CDqSaveData ();
			// A random marker from 1 to 9998 is saved, since the int overload of Random.Range
			// excludes its upper bound, so a later load can be matched against it.
			original.FileAttr = (ushort)Random.Range (1, 9999);
			
			if (StorageAccessor.save (eSaveCommonProcess.Slot02, original)) {
				mSaveRes = "success [" + original.FileAttr + "]";
			} else {
				mSaveRes = "fairure";
			}	
		}
		GUI.Label (new Rect (10, y + 40, 200, 40), mSaveRes);

		// ロード
		y = 300f;
		if (GUI.Button (new Rect (10, y, 100, 40), "load")) {
			mLoadRes = "testing";
			CDqSaveData original = new CDqSaveData ();

			// Loads into a fresh object; showing its FileAttr lets the result be compared with the
			// marker that was saved.
			if (StorageAccessor.load (eSaveCommonProcess.Slot02, original)) {
				mLoadRes = "success [" + original.FileAttr + "]";
			} else {
				mLoadRes = "fairure";
			}			
		}
		GUI.Label (new Rect (10, y + 40, 200, 40), mLoadRes);

	}
}
