using UnityEngine;
using System;

/// <summary>
/// Home画面。ハートと敵のタイマー、歩き回る敵、経験値と所持金の表示
/// </summary>
public class HomePart : MonoBehaviour {

	// ハートの数(最大5)、次のハートまでの秒数、次の敵までの秒数
	public int lifeCount;
	public int lifeTime;
	public int enemyTime;

	[SerializeField]
	EnemyPool pool;

	[SerializeField]
	GameObject mainUI;

	[SerializeField]
	GameObject levelUP;

	[SerializeField]
	GameObject[] feverItems;

	[SerializeField]
	UILabel life;

	[SerializeField]
	UILabel lifeTimer;

	[SerializeField]
	UILabel expLabel;

	[SerializeField]
	UILabel coinLabel;

	float second;

	// セーブを読んだか。読む前はGameManagerがタイマーを保存しない
	public bool loaded { get; private set; }

	void Awake () {
		loaded = true;
		lifeCount = PlayerPrefs.GetInt ("PrefsLifeCount", 5);
		lifeTime = PlayerPrefs.GetInt ("PrefsLifeTime", GameManager.Instance.getLifeNeedTime ());
		enemyTime = PlayerPrefs.GetInt ("PrefsEnemyTime", GameManager.Instance.getEnemyTime ());
	}

	void OnEnable () {
		CheckTimer ();
		GameManager.Instance.DailyBonusComfirm ();
		GameManager.Instance.getDailyBonus ();
		UpdateMyExp ();
		UpdateMyCoin ();
	}

	// 離れた時刻を残して、戻った時にCheckTimerで数える
	void OnDisable () {
		GameManager.Instance.SetTimeStamp ();
	}

	// バックグラウンドから戻った時、離れていた時間を数える
	void OnApplicationPause (bool pauseStatus) {
		if (!pauseStatus) {
			CheckTimer ();
		}
	}

	void Update () {
		second += Time.deltaTime;
		if (second < 1f) {
			return;
		}
		second -= 1f;
		CountDown (1);
	}

	// 前回のTimeStampから経った時間をタイマーに反映する
	public void CheckTimer () {
		DateTime _stamp;
		if (DateTime.TryParse (GameManager.Instance.GetTimeStamp (), out _stamp)) {
			CountDown (Mathf.Max ((int)(DateTime.Now - _stamp).TotalSeconds, 0));
		}
		GameManager.Instance.SetTimeStamp ();
		ShowLife ();
	}

	void CountDown (int seconds) {
		if (lifeCount < 5) {
			lifeTime -= seconds;
			while (lifeTime <= 0 && lifeCount < 5) {
				lifeCount ++;
				lifeTime += GameManager.Instance.getLifeNeedTime ();
			}
		}
		if (lifeCount >= 5) {
			lifeTime = GameManager.Instance.getLifeNeedTime ();
		}
		enemyTime -= seconds;
		if (enemyTime <= 0) {
			int _need = GameManager.Instance.getEnemyTime ();
			int _count = 1 - enemyTime / _need;
			enemyTime += _count * _need;
			AddEnemy (_count);
		}
		ShowLife ();
	}

	void AddEnemy (int count) {
		GameManager _gm = GameManager.Instance;
		for (int _i = 0; _i < count && pool.GetActiveCount () < _gm.getMaxEnemy (); _i ++) {
			pool.GetInstance (UnityEngine.Random.Range (_gm.LeftX, _gm.RightX), UnityEngine.Random.Range (_gm.BottomY, _gm.TopY));
		}
	}

	void ShowLife () {
		life.text = lifeCount.ToString ();
		lifeTimer.text = (lifeCount < 5) ? string.Format ("{0:d2}:{1:d2}", lifeTime / 60, lifeTime % 60) : "MAX";
	}

	public void UpdateMyExp () {
		GameManager _gm = GameManager.Instance;
		expLabel.text = string.Format ("{0}/{1}", _gm.getMyExp (), _gm.getNeedExp ());
		levelUP.SetActive (_gm.getRemainExp () <= 0 && _gm.getLevel () < 11);
	}

	// レベルアップボタン。最後のレベルではエンディングへ
	void OnLevelUP () {
		levelUP.SetActive (false);
		if (GameManager.Instance.getLevel () == 10) {
			GameManager.Instance.EndingChapter ();
		} else {
			GameManager.Instance.LevelUPStart ();
		}
	}

	public void LevelUPModeEnd () {
		GameManager.Instance.ChangeBGM (GameManager.PlayAudio.home);
		UpdateMyExp ();
	}

	public void UpdateMyCoin () {
		coinLabel.text = GameManager.Instance.getMyCoin ().ToString ();
	}

	// 敵をタップした時
	public void UpdateMyCoinE () {
		UpdateMyCoin ();
	}

	// エサ：敵を最大数まで呼ぶ
	public void UseEnemyItem () {
		AddEnemy (GameManager.Instance.getMaxEnemy ());
	}

	public void addLifeCount (int count) {
		lifeCount = Mathf.Max (0, Mathf.Min (lifeCount + count, 5));
		ShowLife ();
	}

	public void ShowFeverItem (int number) {
		feverItems [number].SetActive (GameManager.Instance.getItem (number + 2) > 0);
	}

	// 家具が変わった時
	public void UpdateHomeParams () {
		lifeTime = Mathf.Min (lifeTime, GameManager.Instance.getLifeNeedTime ());
		enemyTime = Mathf.Min (enemyTime, GameManager.Instance.getEnemyTime ());
		ShowLife ();
	}

	public void ShowSubUI () {
		mainUI.SetActive (false);
	}

	public void HideSubUI () {
		mainUI.SetActive (true);
	}

	public void TutorialActionStart (float time) {
		UseEnemyItem ();
		Invoke ("TutorialActionEnd", time);
	}

	void TutorialActionEnd () {
		GameManager.Instance.ScenarioMessage ("TutorialActionEnd");
	}

	public void LoadingEnd () {
		GameManager.Instance.LoadingEnd ();
	}
}
