/*
 * Runs one play session. OnEnable resets the counters and shows the loading overlay and the how-to
 * frame. HideHowTo plays the start animation, and GameStart then starts movement through the
 * onMoveStart delegate chain. Clearing, game over, pause and fever stop or resume that movement
 * through the paired delegates and change Time.timeScale. The eCount and cCount totals are not
 * cleared when the session ends, so the results screen can still read them.
 */
using UnityEngine;
using System.Collections;

public class PlayPart : MonoBehaviour
{
  [SerializeField]
  bool debugMode;

  [SerializeField]
  public GameObject player;

  /// <summary>
  /// startFlag makes GameClear and GameOver do nothing before GameStart. clearFlag is the value
  /// passed on to the results screen. overFlag blocks fever pickups after the player takes damage.
  /// </summary>
  bool startFlag = false;
  bool clearFlag = false;
  bool overFlag = false;

  [SerializeField]
  Number exp;

  [SerializeField]
  Number coin;

  [SerializeField]
  UISprite name;

  [SerializeField]
  UISprite chara;

  [SerializeField]
  UISprite fever;

  [HideInInspector]
  public int eCount;

  [HideInInspector]
  public int cCount;

  [HideInInspector]
  public int knockCoin;

  [SerializeField]
  int fCount;

  [SerializeField]
  GameObject mainUI;

  [SerializeField]
  GameObject blackBand;

  [SerializeField]
  GameObject bgMove;

  [SerializeField]
  GameObject dim;

  [SerializeField]
  MoveObjects mo;

  [SerializeField]
  GameObject howToFrame;

  [SerializeField]
  GameObject pFrame;

  [SerializeField]
  CameraControll cc;

  /// <summary>
  /// Pause stores the current time scale here so that Resume can restore 1.3 during fever instead
  /// of 1.
  /// </summary>
  float tempTimeScale;
  delegate void OnMoveStart();
  delegate void OnMoveStop();

  OnMoveStart onMoveStart;
  OnMoveStop onMoveStop;



  [SerializeField]
  Animation gameFever;

  [SerializeField]
  Animation gameClear;

  [SerializeField]
  Animation gameOver;
  
  [SerializeField]
  GameObject loading;
  
  [SerializeField]
  BoxCollider backHomeBox;
  
  [SerializeField]
  UIButton backHomeBtn;  
  
  /// <summary>
  /// Builds the multicast delegates so that a single call starts or stops both BgMove and
  /// MoveObjects, with the background first. GameStart, Pause and Resume call these delegates
  /// without a null check, so Awake must have run before any of them.
  /// </summary>
  void Awake() {
    BgMove b = bgMove.GetComponent<BgMove>();
    onMoveStart = b.MoveStart;
    onMoveStart += mo.MoveStart;
    onMoveStop = b.MoveStop;
    onMoveStop += mo.MoveStop;
  }

  // Use this for initialization
  void OnEnable() {
  	if(!player.activeSelf)
      player.SetActive(true);

    // During the tutorial the back-home collider is disabled, and BackHome also returns early, so
    // the player cannot leave.
    if (SingletonMonoBehaviourFast<GameManager>.Instance.tutorialFlag) {
      backHomeBox.enabled = false;
    } else {
      backHomeBox.enabled = true;
    }
    backHomeBtn.OnEnabled();
    
    startFlag = false;
    clearFlag = false;
    overFlag = false;
    eCount = 0;
    cCount = 0;
    fCount = 0;

    // The knock bonus is read once per session, and ShowEffect adds that amount each time it runs.
    knockCoin = SingletonMonoBehaviourFast<GameManager>.Instance.getKnockBonus();

    loading.SetActive(true);
    Invoke("LoadEnd", 3F);

    name.spriteName = string.Format("playname_{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
    chara.spriteName = string.Format("playchara_{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());

    // With debugMode on, the how-to frame and the start animation are skipped. Otherwise the black
    // band halves are set in place and the session waits at the how-to frame until HideHowTo runs.
    if (!debugMode) {
      mainUI.SetActive(false);
      blackBand.SetActive(true);
      blackBand.transform.FindChild("Top").localPositionY(-2);
      blackBand.transform.FindChild("Bottom").localPositionY(2);

      howToFrame.SetActive(true);
    } else {
      GameStart();
    }
  }

  void LoadEnd() {
    loading.SetActive(false);
    SingletonMonoBehaviourFast<GameManager>.Instance.DialogSE();
  }

  void HideHowTo() {
    howToFrame.SetActive(false);

    StartCoroutine("StartAnimeCheck");
  }

  /// <summary>
  /// Plays the start animation, fires the animal sound 1.25 seconds in, then checks every frame
  /// until the clip stops. Only after that does GameStart run.
  /// </summary>
  IEnumerator StartAnimeCheck() {
    yield return new WaitForEndOfFrame();

    GetComponent<Animation>().Play("StartAnimation");

    yield return new WaitForSeconds(1.25F);
    SingletonMonoBehaviourFast<GameManager>.Instance.AnimalSE();

    while (GetComponent<Animation>().IsPlaying("StartAnimation")) yield return 0;

    GameStart();
  }

  /// <summary>
  /// Shows the UI, enables the camera and the objects, and starts movement; startFlag is set last,
  /// so clear and game-over calls during these steps are ignored.
  /// </summary>
  void GameStart() {
    SingletonMonoBehaviourFast<GameManager>.Instance.ChangeGameBGM();
    mainUI.SetActive(true);
    blackBand.SetActive(false);

    cc.MoveOk();
    mo.GameStart();
    onMoveStart();
    startFlag = true;
  }

  public void GameClear() {
    // clearFlag is set only on this path, so a session that ends through GameOver reports that it
    // was not cleared.
    if (!startFlag) return;
    clearFlag = true;
    onMoveStop();
    gameClear.gameObject.SetActive(true);
    StartCoroutine("GameClearAnimationCheck");
  }

  IEnumerator GameClearAnimationCheck() {
    SingletonMonoBehaviourFast<GameManager>.Instance.ClearSE();
    gameClear.Play();
    while (gameClear.isPlaying) yield return 0;
  }

  public void GameOver() {
    if (!startFlag) return;
    onMoveStop();
    gameOver.gameObject.SetActive(true);
    // GameOver does not call GameEnd itself; GameOverAnimationCheck calls it 2 seconds after the
    // animation finishes.
    StartCoroutine("GameOverAnimationCheck");
  }

  IEnumerator GameOverAnimationCheck() {
    SingletonMonoBehaviourFast<GameManager>.Instance.GameOverSE();
    gameOver.Play();
    while (gameOver.isPlaying) yield return 0;

    Invoke("GameEnd", 2F);
  }

  public void GameEnd() {
  	SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStart(ShowResult);
  }

  /// <summary>
  /// Resets the on-screen counters and hides both banners before GameManager shows the results.
  /// eCount and cCount stay untouched here, because Result reads them afterward.
  /// </summary>
  void ShowResult() {
    exp.setCount(0);
    coin.setCount(0);
    fever.spriteName = "count_fever" + 0;
   	gameClear.gameObject.SetActive(false);
   	gameOver.gameObject.SetActive(false);
  	SingletonMonoBehaviourFast<GameManager>.Instance.ShowResult(clearFlag);
  }

  void Pause() {
  	// Pause is refused once an ending animation object is active.
  	if(gameOver.gameObject.activeSelf || gameClear.gameObject.activeSelf) return;
    SingletonMonoBehaviourFast<GameManager>.Instance.PauseBGM();
    tempTimeScale = Time.timeScale;
    Time.timeScale = 0F;
    pFrame.SetActive(true);
    onMoveStop();
  }

	
  void Resume() {
    Time.timeScale = tempTimeScale;
    SingletonMonoBehaviourFast<GameManager>.Instance.ResumeBGM();
    pFrame.SetActive(false);
    onMoveStart();
  }

  public void BackHome() {
  	if (SingletonMonoBehaviourFast<GameManager>.Instance.tutorialFlag) return;
    player.SetActive(false);
    startFlag = false;
    Time.timeScale = 1F;

    pFrame.SetActive(false);
    exp.setCount(0);
    coin.setCount(0);
    fever.spriteName = "count_fever" + 0;

    // fCount of 3 or more means fever started and FeverEnd has not reset it yet, so the fever dim
    // is still on and must be hidden when leaving.
    if(fCount >= 3) dim.SetActive(false);
    SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerCenter();
   	SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(SingletonMonoBehaviourFast<GameManager>.Instance.BackHome);
  }

  public bool getStartFlag() {
    return startFlag;
  }

  public void setGameOver() {
    overFlag = true;
  }

  public void ShowEffect(Vector2 vec) {
    mo.CreateEffect(vec);
    addCoin(knockCoin);
  }

  public void addExp(int count)
  {
    	SingletonMonoBehaviourFast<GameManager>.Instance.CoinSE();
      eCount += count;
      exp.setCount(eCount);
  }

  public void addCoin(int count)
  {
  	SingletonMonoBehaviourFast<GameManager>.Instance.CoinSE();
    cCount += count;
    coin.setCount(cCount);
  }

  public void addFever() {
  	// Once setGameOver has run after damage, fever pickups are ignored.
  	if (overFlag) return;
  	
    fCount++;
    SingletonMonoBehaviourFast<GameManager>.Instance.PieSE();
    setFeverCount();

    // Only the exact third pickup starts fever. A fourth pickup raises fCount to 4 without
    // starting it again, and setFeverCount still shows "count_fever3".
    if(fCount == 3)
    FeverStart();
  }

  void setFeverCount() {
  	fever.spriteName = "count_fever" + Mathf.Min(3, fCount);
  }


  void FeverStart() {
    // Fever speeds up the whole game to 1.3 times through timeScale, and FeverEnd sets it back to
    // 1.
    Time.timeScale = 1.3F;
    mo.FeverModeStart();
    dim.SetActive(true);
    gameFever.gameObject.SetActive(true);

    StartCoroutine("FeverAnimationCheck");
  }

  IEnumerator FeverAnimationCheck() {
    SingletonMonoBehaviourFast<GameManager>.Instance.FeverSE();
    gameFever.Play();
    while (gameFever.isPlaying) yield return 0;

    // Only the banner is hidden here; fever itself lasts until FeverEnd is called.
    gameFever.gameObject.SetActive(false);
  }

  public void FeverEnd() {
    Time.timeScale = 1F;
    // Setting fCount back to 0 lets the counter build up toward another fever.
    fCount = 0;
    mo.FeverModeEnd();
    setFeverCount();
    dim.SetActive(false);
  }
}
