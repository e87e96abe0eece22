using UnityEngine;

/// <summary>
/// ローディング画面。画面を覆い終わるとStartAnimeFinished、消え終わるとEndAnimeFinishedを呼ぶ
/// </summary>
public class Loading : MonoBehaviour {

	[SerializeField]
	GameObject cover;

	[SerializeField]
	float animeTime = 0.5f;

	bool auto;

	public void ShowLoading () {
		CancelInvoke ("Hidden");
		cover.SetActive (true);
		Invoke ("Covered", animeTime);
	}

	public void HideLoading () {
		CancelInvoke ("Hidden");
		Invoke ("Hidden", animeTime);
	}

	// 覆って、そのまま消える
	public void AutoLoading () {
		auto = true;
		ShowLoading ();
	}

	void Covered () {
		bool _hide = auto;
		auto = false;
		GameManager.Instance.StartAnimeFinished ();
		if (_hide) {
			HideLoading ();
		}
	}

	void Hidden () {
		cover.SetActive (false);
		GameManager.Instance.EndAnimeFinished ();
	}
}
