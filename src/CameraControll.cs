using UnityEngine;

/// <summary>
/// ゲーム開始からプレイヤーの高さを追いかけるカメラ
/// </summary>
public class CameraControll : MonoBehaviour {

	[SerializeField]
	Transform target;

	bool moveOk;

	public void MoveOk () {
		moveOk = true;
	}

	void Update () {
		if (moveOk) {
			transform.localPositionY (target.localPosition.y);
		}
	}
}
