using UnityEngine;

/// <summary>
/// キャラクター表示の親クラス
/// </summary>
public class Character : MonoBehaviour {

	// 走るアニメーション。レベルアップ演出中は止める
	[SerializeField]
	protected UISpriteAnimation chara;

	public void ChangCharacter (int number) {
		chara.namePrefix = string.Format ("run{0:d2}_", number);
	}
}
