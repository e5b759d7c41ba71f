/*
 * Applies each listed queue to its material at Start; in the editor it can sort the list by queue
 * and material name.
 */
using UnityEngine;

[AddComponentMenu("touch/Common/RenderQueueChanger")]
[ExecuteInEditMode]
public class RenderQueueChanger : MonoBehaviour {
	[System.Serializable]
	public class Setting : System.IComparable{
		public Material	material;
		public int		queue;
		
		/// <summary>
		/// Null materials sort after all others, then the lower queue comes first, then the name
		/// decides; queues 3000 "B", 2000 "A" and a null entry end up A, B, null.
		/// </summary>
		public int CompareTo(object obj) {
			if (material == null) {
				return (((Setting)obj).material == null) ? 0 : 1;
			} else {
				if (((Setting)obj).material == null) {
					return -1;
				} else {
					if (queue < ((Setting)obj).queue) {
						return -1;
					} else if (queue > ((Setting)obj).queue) {
						return 1;
					} else {
						return System.String.Compare(material.name, ((Setting)obj).material.name);
					}
				}
			}
		}
	}

	public Setting[] queueSettings;	// 設定本体
	public bool settingsSortButton;	// 設定をミスったとき用に、インスペクタ上に並びソートのボタンを実装(誤動作防止のためにデフォルトOFF)
	
	// Use this for initialization
	void Start () {
		foreach (Setting s in queueSettings) {
			if (s.material != null) {
				s.material.renderQueue = s.queue;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Sorts once outside Play mode, then clears the flag so the inspector toggle acts as a
		// button.
		if ((!Application.isPlaying) && (queueSettings != null) && settingsSortButton) {
			System.Array.Sort(queueSettings);
			settingsSortButton = false;
		}
	}
}
