using UnityEngine;

/// <summary>
/// 背景のスクロール
/// </summary>
public class BgMove : MonoBehaviour {

	[SerializeField]
	float speed = 100f;

	// この幅を過ぎたら戻して繰り返す
	[SerializeField]
	float loopWidth = 1136f;

	bool moving;

	public void MoveStart () {
		moving = true;
	}

	public void MoveStop () {
		moving = false;
	}

	void Update () {
		if (!moving) {
			return;
		}
		float _x = transform.localPosition.x - speed * Time.deltaTime;
		transform.localPositionX ((_x <= -loopWidth) ? _x + loopWidth : _x);
	}
}
