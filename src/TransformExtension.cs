using UnityEngine;

/// <summary>
/// Transformの座標を一部だけ書き換える拡張メソッド
/// </summary>
public static class TransformExtension {

	public static void positionXYZ (this Transform t, float x, float y, float z) {
		t.position = new Vector3 (x, y, z);
	}

	public static void positionXY (this Transform t, Vector2 v) {
		t.position = new Vector3 (v.x, v.y, t.position.z);
	}

	public static void localPositionXY (this Transform t, float x, float y) {
		t.localPosition = new Vector3 (x, y, t.localPosition.z);
	}

	public static void localPositionX (this Transform t, float x) {
		t.localPosition = new Vector3 (x, t.localPosition.y, t.localPosition.z);
	}

	public static void localPositionY (this Transform t, float y) {
		t.localPosition = new Vector3 (t.localPosition.x, y, t.localPosition.z);
	}

	public static void setScaleXY (this Transform t, float scale) {
		t.localScale = new Vector3 (scale, scale, t.localScale.z);
	}

	// 左を向くときはY軸で180度回す
	public static void turnRotateY (this Transform t, bool left) {
		t.rotation = Quaternion.Euler (0, left ? 180 : 0, 0);
	}
}
