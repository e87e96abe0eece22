using UnityEngine;

/// <summary>
/// ホーム画面のダイアログ。ボタンはGameManagerを呼んでダイアログを閉じる
/// </summary>
public class Dialog : MonoBehaviour {

	[SerializeField]
	GameObject levelUP;

	[SerializeField]
	GameObject dailyBonus;

	[SerializeField]
	GameObject review;

	[SerializeField]
	GameObject storyComplete;

	// デイリーボーナスで貰えたアイテム
	[SerializeField]
	UISprite bonusItem;

	public void ShowLevelUPDialog () {
		Show (levelUP);
	}

	public void DailyBonus (int item) {
		bonusItem.spriteName = "item_" + item;
		Show (dailyBonus);
	}

	public void ShowReviewDialog () {
		Show (review);
	}

	// エンディングの最後。ローディングを消す
	public void StoryComplete () {
		Show (storyComplete);
		GameManager.Instance.LoadingEnd ();
	}

	void Show (GameObject panel) {
		GameManager.Instance.DialogSE ();
		panel.SetActive (true);
	}

	// レベルアップダイアログのボタン
	public void NextChapter () {
		Close ();
		GameManager.Instance.NextChapter ();
	}

	// レビューダイアログのボタン
	public void Review () {
		Close ();
		GameManager.Instance.LevelUPReview ();
	}

	public void Close () {
		levelUP.SetActive (false);
		dailyBonus.SetActive (false);
		review.SetActive (false);
		storyComplete.SetActive (false);
	}
}
