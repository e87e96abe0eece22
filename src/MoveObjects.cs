using UnityEngine;
using System.Linq;

/// <summary>
/// コースを並べてプレイヤーの方へ流す。床、アイテム、敵、ゴール、落下判定、フィーバー区間
/// </summary>
public class MoveObjects : MonoBehaviour {

	[SerializeField]
	float speed = 400f;

	[SerializeField]
	FloorEdit[] floors;

	[SerializeField]
	ItemArray itemArray;

	[SerializeField]
	EnemyArray enemyArray;

	// EXP, Money, Fever の元になるオブジェクト
	[SerializeField]
	GameObject[] itemObjs;

	[SerializeField]
	GameObject standEnemy;

	[SerializeField]
	GameObject flyEnemy;

	[SerializeField]
	Transform items;

	[SerializeField]
	Transform enemies;

	[SerializeField]
	Transform feverItems;

	[SerializeField]
	GameObject goal;

	[SerializeField]
	GameObject fallZone;

	[SerializeField]
	GameObject feverZone;

	[SerializeField]
	GameObject effect;

	[SerializeField]
	float floorY = -200f;

	[SerializeField]
	float holeWidth = 200f;

	[SerializeField]
	float flyY = 200f;

	[SerializeField]
	float floorWidth = 100f;

	// フィーバー区間をプレイヤーのどれだけ先に置くか、その長さ
	[SerializeField]
	float feverAhead = 600f;

	[SerializeField]
	float feverLength = 1500f;

	bool moving;

	// 今回のプレイのコースを並べ直す。前回取ったアイテムや敵も元に戻る
	public void GameStart () {
		transform.localPositionX (0);
		Clear (items);
		Clear (enemies);
		FeverModeEnd ();
		float _x = 0;
		for (int _i = 0; _i < floors.Length; _i ++) {
			bool _long = Random.Range (0, 2) == 1;
			int _size = _long ? 8 : 5;
			floors [_i].ReSet (_size, _x, floorY);
			Place (_long ? itemArray.getLongArray () : itemArray.getShortArray (), _x, itemObjs [_i % itemObjs.Length], items);
			foreach (float _ex in _long ? enemyArray.getMiddleArray () : enemyArray.getShortArray ()) {
				Create (standEnemy, _x + _ex, floorY, enemies);
			}
			if (_long) {
				foreach (float _ex in enemyArray.getLongArray ()) {
					Create (flyEnemy, _x + _ex, floorY + flyY, enemies);
				}
			}
			_x += _size * floorWidth;
			if (_i < floors.Length - 1) {
				// 穴の上
				Place (itemArray.getHoleArray (), _x, itemObjs [0], items);
				_x += holeWidth;
			}
		}
		goal.transform.localPositionXY (_x, floorY);
		fallZone.transform.localPositionXY (_x / 2, floorY - 400f);
	}

	void Place (Vector2[] points, float x, GameObject obj, Transform parent) {
		foreach (Vector2 _p in points) {
			Create (obj, x + _p.x, floorY + _p.y, parent);
		}
	}

	void Create (GameObject obj, float x, float y, Transform parent) {
		GameObject _obj = Instantiate (obj) as GameObject;
		_obj.name = obj.name + parent.Cast<Transform> ().Count (_t => _t.name.StartsWith (obj.name));
		_obj.transform.parent = parent;
		_obj.transform.localPositionXY (x, y);
		_obj.SetActive (true);
	}

	void Clear (Transform parent) {
		foreach (Transform _child in parent) {
			Destroy (_child.gameObject);
		}
	}

	public void MoveStart () {
		moving = true;
	}

	public void MoveStop () {
		moving = false;
	}

	void Update () {
		if (moving) {
			transform.localPositionX (transform.localPosition.x - speed * Time.deltaTime);
		}
	}

	// 敵を踏んだ時のエフェクト
	public void CreateEffect (Vector2 vec) {
		effect.transform.positionXY (vec);
		effect.SetActive (true);
	}

	// プレイヤーの先にフィーバー区間を置く。最後のFeverゾーンで終わる
	public void FeverModeStart () {
		float _x = -transform.localPosition.x + feverAhead;
		Place (itemArray.getSpArray (), _x, itemObjs [1], feverItems);
		feverZone.transform.localPositionXY (_x + feverLength, floorY);
		feverZone.SetActive (true);
	}

	public void FeverModeEnd () {
		Clear (feverItems);
		feverZone.SetActive (false);
	}
}
