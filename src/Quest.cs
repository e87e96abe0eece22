using UnityEngine;

/// <summary>
/// クエスト画面。達成した段階を表示し、ボタンで次の段階へ
/// </summary>
public class Quest : MonoBehaviour {

	// クエストごとの達成表示
	[SerializeField]
	UILabel[] clears;

	public void QuestClear (int number) {
		clears [number].text = string.Format ("{0}/{1}", GameManager.Instance.getQuestAchive (number) + 1, GameManager.Instance.questCount [number].Length);
		clears [number].gameObject.SetActive (true);
	}

	// 達成表示のボタン
	public void Next (int number) {
		if (!clears [number].gameObject.activeSelf) {
			return;
		}
		clears [number].gameObject.SetActive (false);
		GameManager.Instance.nextQuest (number);
	}
}
