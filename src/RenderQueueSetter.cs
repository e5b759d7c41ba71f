using UnityEngine;

public class RenderQueueSetter : MonoBehaviour {
	[System.Serializable]
	public class OffsetList {
		public Material material;
		public int offset;
		public OffsetList(Material material, int offset) {
			this.material = material;
			this.offset = offset;
		}
	}

	public OffsetList[]	offsets;
	public bool 		to_disable_after_set;	// 設定終了後にゲームオブジェクト(とコンポーネント)を無効にする

	// Use this for initialization
	void Start () {
		if (offsets != null) {
			foreach (OffsetList o in offsets) {
				if (o.material) {
					// The offset is applied to the shader's default queue, so every Start
					// yields the same queue.
					o.material.renderQueue = o.material.shader.renderQueue + o.offset;
				}
			}
		}
		// Disabling the object does not undo the offsets already applied to the materials.
		if (to_disable_after_set) {
			gameObject.SetActive(false);
		}
	}
}
