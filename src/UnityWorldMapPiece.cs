/*
 * Adapts the map-piece base to the world area, creating materials lazily on first draw.
 */
using UnityEngine;


public class UnityWorldMapPiece : UnityMapPieceBase {
	public UnityWorldMapPiece() : base() {
	}
	
	public void Init(Transform t) {
		base.InitObject(t);
	}

	// 更新
	public void Draw() {
		if(!hasMaterialList) {
			CreateMaterialList();
		}

		draw = true;
		globalColor.a = 1.0f;
	}
}
