using UnityEngine;

/// <summary>
/// 数字の表示
/// </summary>
public class Number : MonoBehaviour {

	[SerializeField]
	UILabel label;

	public void setCount (int count) {
		label.text = count.ToString ();
	}
}
