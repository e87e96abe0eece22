/*
 * Runs as the scene-wide controller of a Unity game. Awake loads saved progress from PlayerPrefs
 * and sets up the push, purchase, ad and analytics SDKs. Control then passes from a splash and
 * loading animation into either the tutorial scenario or the home screen. The home and play
 * screens, result dialog, scenario object and loading overlay are switched on and off from here,
 * and they call back in for coins, experience, levels, items, furniture bonuses and quest checks.
 * Counters live in fields and reach PlayerPrefs either when they change or in bulk when the app
 * pauses or quits. Purchased items are reconciled with the AppCCloud purchase counts after the
 * splash, on resume, and on quit after the purchase view was opened.
 */
using UnityEngine;
using System.Collections;
using System;
using NendUnityPlugin.AD;
using Kayac.Lobi.SDK;

/// <summary>
/// The generic singleton base takes this class as its type argument, and its Awake runs before any
/// of this class's own setup in the override below.
/// </summary>
public class GameManager : SingletonMonoBehaviourFast<GameManager> {

	/// <summary>
	/// When set, Start skips the splash coroutine, and SplashEnd turns the tutorial off and raises
	/// the level to at least 1.
	/// </summary>
	[SerializeField] private bool debugFlag = false;

	/// <summary>
	/// When set in the inspector, Awake deletes every PlayerPrefs key before loading, so every read
	/// in GetPlayerPrefs falls back to its default.
	/// </summary>
	[SerializeField] private bool resetFlag = false;

	//色々なSE
	[SerializeField] private AudioSource audioBGM;
	/// <summary>
	/// Shared one-shot source for every sound effect method below; muting it silences them all.
	/// </summary>
	[SerializeField] private AudioSource audioSE;
	/// <summary>
	/// Indexed by the PlayAudio value in ChangeBGM, so entry 0 is opening and entry 8 is ending2;
	/// stop is never used as an index.
	/// </summary>
	[SerializeField] private AudioClip[] aClipBGM;
	[SerializeField] private AudioClip splashSE;
	[SerializeField] private AudioClip encountSE;
	[SerializeField] private AudioClip coinSE;
	[SerializeField] private AudioClip winSE;
	[SerializeField] private AudioClip dialogSE;
	[SerializeField] private AudioClip lvGaugeSE;
	[SerializeField] private AudioClip buttonSE;
	[SerializeField] private AudioClip nextTalkSE;
	[SerializeField] private AudioClip animalSE;
	[SerializeField] private AudioClip jumpSE;
	[SerializeField] private AudioClip damageSE;
	[SerializeField] private AudioClip pieSE;
	[SerializeField] private AudioClip feverSE;
	[SerializeField] private AudioClip clearSE;
	[SerializeField] private AudioClip gameStartSE;
	[SerializeField] private AudioClip gameOverSE;
	[SerializeField] private AudioClip levelSE;
	[SerializeField] private AudioClip lineSE;

	/// <summary>
	/// Values double as indices into aClipBGM, except stop, which pauses the music source instead
	/// of selecting a clip.
	/// </summary>
	public enum PlayAudio {
		opening = 0,
		home = 1,
		menu = 2,
		easy = 3,
		normal = 4,
		hard = 5,
		result = 6,  
		ending = 7,
		ending2 = 8,
		stop = 9,
	}
	
	/// <summary>
	/// Track currently selected. ChangeBGM ignores a request equal to it, so the same clip is not
	/// restarted.
	/// </summary>
	[SerializeField] private PlayAudio playAudio = PlayAudio.stop;
	/// <summary>
	/// Track that was active before the last change, used by preChangeBGM.
	/// </summary>
	private PlayAudio tempPlayAudio = PlayAudio.stop;

	//プレイ位置調整フラグ
	public float TopY;
	public float BottomY;
	/// <summary>
	/// Filled in Start from the world x of two anchor objects under Home/Physics2D.
	/// </summary>
	[HideInInspector]
	public float LeftX;
	[HideInInspector]
	public float RightX;

	// すごく限定的なメソッドを一時的に呼ばないようにするフラグ
	public bool tutorialFlag;
	/// <summary>
	/// Switches InitAds and the banner methods to a single alternative ad unit and stops
	/// interstitials from being shown.
	/// </summary>
	public bool InReFlag;
	/// <summary>
	/// Derived from ignoreCount by TapIgnore; true while any request to ignore taps is still open.
	/// </summary>
	[HideInInspector]
	public bool tapIgnore;
	[HideInInspector]
	public bool dailyBonusFlag;
	[HideInInspector]
	public bool purcharseFlag;
	[HideInInspector]
	public bool adDeleteFlag;
	[HideInInspector]
	public bool reviewFlag;
	/// <summary>
	/// Set for two seconds after a character share so repeated share taps return early; WaitTime
	/// clears it.
	/// </summary>
	[SerializeField]
	public bool messageFlag;
	/// <summary>
	/// Nesting count for TapIgnore: each true call adds one and each false call removes one.
	/// </summary>
	[SerializeField]
	private int ignoreCount;

	//プレイオブジェクトの取得
	[SerializeField] public HomePart Home;
	[SerializeField] public PlayPart Play;
	[SerializeField] private Result ResultDialog;
	[SerializeField] private Quest quest;
	[SerializeField] public GameObject scenario;
	[SerializeField] public GameObject splash;
	[SerializeField] private GameObject homeChara;
	[SerializeField] private GameObject clearIcon;

	[SerializeField] public Dialog dialog;
	[SerializeField] private ScreenShot screenShot;
	// プレイヤーの多用するステータス
	private int[] pcount = new int[12];
	private int[] gcount = new int[12];
	private string loginDay;
	private int loginCount;
	private int totalPlay;
	private int totalGoal;
	private int easyGoal;
	private int normalGoal;
	private int hardGoal;
	private int kEnemyHome;
	private int kEnemyPlay;
	private int gameOver;

	[HideInInspector]
	public int exp;
	[HideInInspector]
	public int chara;
	[HideInInspector]
	public int coin;
	[HideInInspector]
	public int gameMode;
	/// <summary>
	/// Character level. LVUPEXP is indexed by it up to level 10, and from 11 on the exp getters
	/// return fixed values.
	/// </summary>
	private int level;
	private int wallType;
	private int floorType;
	/// <summary>
	/// Owned flags per furniture type and number, where 1 means owned. Rows 1 to 5 are built in
	/// GetPlayerPrefs, and number 0 of each row is always owned.
	/// </summary>
	private int[][] myDecos = new int[6][];
	/// <summary>
	/// Selected furniture number per type; slot 0 is set to -1 on load.
	/// </summary>
	private int[] useDecos = new int[6];
	/// <summary>
	/// Tiers already claimed per quest, which is also the index of the next threshold in
	/// questCount.
	/// </summary>
	private int[] questAchive = new int[18];
	private int decoCount;

	/// <summary>
	/// Thresholds per quest, one row for each of the 18 quests, ascending within a row. ClearJudge
	/// compares a counter against the entry at the quest's claimed-tier index. For example, quest 2
	/// with one tier claimed needs a totalPlay of at least 50.
	/// </summary>
	public int[][] questCount = new int[][]{
		new int[]{1,2,3,4,5,6,7},
		new int[]{100,200,500,1000,3000},
		new int[]{20,50,100},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{1,5,10},
		new int[]{20,40,60,80,100},
		new int[]{20,40,60,80,100},
		new int[]{1,10,50},
		new int[]{10,100,500},
		new int[]{3,5,10},
	};
	/// <summary>
	/// Effect value of the furniture in use, per type, read by the bonus getters below;
	/// changeUseDeco fills it from decoParamData.
	/// </summary>
	private int[] decoParams = new int[12];
	/// <summary>
	/// Effect values by furniture type (row) and furniture number (column), where column 0 is the
	/// value with nothing bought. For example, type 5 number 2 gives 10, which getEnemyTime
	/// subtracts from 60.
	/// </summary>
	private int[][] decoParamData = new int[][]{
		new int[]{0},
		new int[]{0,1,1,1},
		new int[]{0,1,1,1},
		new int[]{0,20,30,40},
		new int[]{0,1,1,1},
		new int[]{0,5,10,15},
		new int[]{1,2,2,2},
		new int[]{0,1,2,3},
		new int[]{0,20,30,40},
		new int[]{0,1,1,1},
		new int[]{0,1,1,1},
		new int[]{0,10,20,30},
	};
	/// <summary>
	/// Maps a furniture type to the template in decoParamText that describes it; types 1, 4 and 10
	/// share template 1.
	/// </summary>
	private int[] decoParamType = new int[]{
		0,
		1,
		2,
		3,
		1,
		4,
		5,
		6,
		7,
		2,
		1,
		8,
	};

	/// <summary>
	/// Templates whose {0} is filled with the value from decoParamData. Entry 0 is shown when
	/// nothing is placed.
	/// </summary>
	private string[] decoParamText = new string[]{
		"家具をなにも設置していないよ～",
		"敵が{0}体多くあらわれるよ",
		"敵の落とす魔女石が{0}個増えるよ",
		"悪魔の森での獲得魔女の実+{0}個ボーナス",
		"敵の出現時間が{0}秒減るよ",
		"悪魔の森で敵を踏んだ時の魔女石が{0}個になるよ",
		"ハートの回復時間が{0}分減るよ",
		"悪魔の森での獲得魔女石+{0}個ボーナス",
		"悪魔の森での獲得魔女の実{0}%アップ",
	};

	[SerializeField] private Loading load;

	/// <summary>
	/// Item counts in six slots. Slots 0 and 1 mirror the purchase counts named watch and life,
	/// slots 2 to 4 are boosts read by getDropCoins, getLifeNeedTime and getMaxEnemy, and a nonzero
	/// slot 5 keeps banners from being set up.
	/// </summary>
	private int[] items = new int[6];

	//------------各種コールバックさん達--------------
	public delegate void OnStartFinish();
	/// <summary>
	/// Called once by StartAnimeFinished and then cleared; registering again before it fires
	/// replaces the earlier callback.
	/// </summary>
	public OnStartFinish onStartFinish = null;

	public delegate void OnEndFinish();
	/// <summary>
	/// Called once by EndAnimeFinished and then cleared, like onStartFinish.
	/// </summary>
	public OnEndFinish onEndFinish = null;

	public delegate void OnItemCount();
	/// <summary>
	/// Invoked each time the app returns to the foreground, after PurchaseCheck has refreshed the
	/// items.
	/// </summary>
	public OnItemCount onItemCount = null;

	//------------テクスト達--------------
	[Multiline][SerializeField]
	public string[] cTexts;

	//------------Playerprefs用変数--------------
	private int bgmFlag;
	private int seFlag;
	/// <summary>
	/// Experience needed per level, indexed by level 0 to 10.
	/// </summary>
	[SerializeField]
	private int[] LVUPEXP;
	/// <summary>
	/// Text of the local time last written by SetTimeStamp; GetPlayerPrefs loads it back.
	/// </summary>
	[SerializeField]
	private string timeStamp;
	private AppCCloud appCCloud;

	//------------UIアセット達--------------
	[SerializeField] private GameObject metaps;


	//------------広告アセット達--------------
	[SerializeField] public AdfurikunUtility adfuri; 
	public int applicationId = 0;	// アプリケーションID
	public string secret;	// application secret
	public bool debug = true;
	public GrowthPush.Environment environment = GrowthPush.Environment.Development;
	public string senderId = "senderId";

	/// <summary>
	/// 起動時の初期化作業
	/// </summary>
	protected override void Awake(){
		base.Awake();
		Debug.Log("SceneManager : Awake");
		//GrowthPush 起動時に開発用のDebugログを出力
		GrowthPush.Initialize(this.applicationId, this.secret, this.environment, this.debug, this.senderId);

		//SDK認証とLaunchのトラッキング
		GrowthPush.TrackEvent("Launch");

		//デバイスタグの登録
		GrowthPush.SetTag("Android");
		GrowthPush.SetDeviceTags();

		//バッジのクリア
		GrowthPush.ClearBadge();

		//AppCCloudのセットアップ
		appCCloud = new AppCCloud ().SetMK_iOS ("YOUR_APPC_MEDIA_KEY").On (AppCCloud.API.IAP).Start ();

		//セーブのリセット
		if (resetFlag) {
			// Deleting before GetPlayerPrefs means every value below is read back as its default.
			PlayerPrefs.DeleteAll ();
		}

		//--------------------- 本体機能 ---------------------

		//セーブしていた情報の取得
		GetPlayerPrefs ();
		// Prefs must already be loaded here. The mute state below reads bgmFlag and seFlag, which
		// stay 0, meaning muted, until GetPlayerPrefs sets them.
		Application.targetFrameRate = 60;
		//BGM、SEのフラグ取得
		audioBGM.mute = getBgmFlag();
		audioSE.mute = getSeFlag();
	}

	/// <summary>
	/// Runs after Awake, so items[5], which InitAds reads, is already loaded. SplashEnd is then
	/// called either directly in debug mode or from the loading animation's start callback.
	/// </summary>
	void Start(){
		// ネンドでインタースティシャル広告の読み込み
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
		InitAds();

		// 位置調整用の値を取得
		Transform _tmp = transform.FindChild( "Home/Physics2D" );
		// FindChild returns null for a missing path, so both anchors must exist under
		// Home/Physics2D or these lines throw.
		LeftX = _tmp.FindChild( "Anchor(Left)/Physics2D" ).position.x;
		RightX = _tmp.FindChild( "Anchor(Right)/Physics2D" ).position.x;

		// 起動解析を送信
		GALevel _ga = new GALevel("Start");
		GoogleAnalytics.instance.Add (_ga);
		GoogleAnalytics.instance.Dispatch ();
		//ここでSplashを待たずにHomePartを開始してもOK
		if (debugFlag) {
			SplashEnd ();
		} else {
			StartCoroutine ("SplashStart");
		}
	}

	//--------------------- バナー広告 ---------------------
	public void ShowAdfuriBannerLeft() {
		// Three cases: InRe mode shows only slot 1, removed ads show nothing, and otherwise slots
		// 1 and 2 are shown. HideAdfuriBannerLeft mirrors the same cases.
		if(InReFlag && !adDeleteFlag) {
			adfuri.showCustomSizeAd(1);
			return;
		}
		if(adDeleteFlag){
			return;
		}
		adfuri.showCustomSizeAd(1);
		adfuri.showCustomSizeAd(2);
	}

	public void HideAdfuriBannerLeft() {
		if(InReFlag && !adDeleteFlag) {
			adfuri.hideCustomSizeAd(1);
			return;
		}
		if(adDeleteFlag){
			return;
		}
		adfuri.hideCustomSizeAd(1);
		adfuri.hideCustomSizeAd(2);
	}

	//カスタムサイズを呼び出す
	public void ShowAdfuriBannerCenter() {
		// Slot 0 is shown in both InRe and normal mode unless ads were removed.
		if(InReFlag && !adDeleteFlag) {
			adfuri.showCustomSizeAd(0);
			return;
		}
		if(adDeleteFlag){
			return;
		}
		adfuri.showCustomSizeAd(0);
	}

	//カスタムサイズを閉じる
	public void HideAdfuriBannerCenter() {
		if(InReFlag && !adDeleteFlag) {
			adfuri.hideCustomSizeAd(0);
			return;
		}
		if(adDeleteFlag){
			return;
		}
		adfuri.hideCustomSizeAd(0);
	}

	/// <summary>
	/// Hides all three slots whatever the mode, and sets the flag that makes every later show and
	/// hide call return early.
	/// </summary>
	public void AdfuriDelete(){
		adDeleteFlag = true;

		adfuri.hideCustomSizeAd(0);
		adfuri.hideCustomSizeAd(1);
		adfuri.hideCustomSizeAd(2);
	}
	//--------------------- スプラッシュ処理 ---------------------
	IEnumerator SplashStart () {
		// Waits one second before the splash sound; the loading animation's start callback then
		// calls SplashEnd.
		yield return new WaitForSeconds (1.0f);
		SplashSE ();
		//ローディング開始
		LoadingStartAuto(SplashEnd);
	}
	
	void SplashEnd(){
		// Clearing the field leaves no reference to the destroyed splash object.
		Destroy (splash);
		splash = null;
		if(debugFlag) {
			tutorialFlag = false;
			if(level == 0) {
				nextLevel();
			}
			HomePartStart();
		} else if (tutorialFlag) {
			//チュートリアルならばそのまま開始
			Debug.Log("LEVEL 0 : " + level);
			// Tutorial path: the loading overlay is hidden directly and the first scenario chapter
			// starts. nextLevel does not save here because tutorialFlag is still true; TutorialEnd
			// stores the level later.
			ChangeBGM (PlayAudio.opening);
			LoadingEnd();
			Debug.Log("GameManager : Splash End");
			ScenarioMessage("ChapterStart");
			nextLevel();		//レベルシステムとチュートリアルを噛ませるかどうか
		} else {
			HomePartStart ();
		}

		// The local counts for the two consumables are pushed to the purchase store first, so
		// PurchaseCheck reads the same values back and only grants purchases it newly finds.
		appCCloud.Purchase.SetItemCount ("watch", items[0]);
		appCCloud.Purchase.SetItemCount ("life", items[1]);
		PurchaseCheck();
	}

	//--------------------- Init ---------------------
	public void InitAds(){
		// Nothing is registered once slot 5 is held. In InRe mode two units are registered under
		// one key; otherwise a centre unit, a custom-size unit and a standard banner are
		// registered.
		if(InReFlag && items[5] == 0) {
			adfuri.addCustomCenter("YOUR_ADFURIKUN_APP_ID_INRE", false);
			adfuri.addCustomSizeAd("YOUR_ADFURIKUN_APP_ID_INRE", AdfurikunUtility.AdSize.CUSTOM, true);
			return;
		}
		if (items[5] == 0) {
			// カスタムサイズ対応の広告タグ
			adfuri.addCustomCenter("YOUR_ADFURIKUN_APP_ID_CENTER", false);// アプリキーとIPadフラグ
			adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_CENTER", AdfurikunUtility.AdSize.CUSTOM, true);

			adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_LEFT", AdfurikunUtility.AdSize.BANNER, true);
		}
	}

	//--------------------- Tutorial ---------------------
	//チュートリアルを抜ける
	public void TutorialEnd(){
		// Removes one TapIgnore request, then marks the tutorial done and stores the level, which
		// nextLevel skipped saving while the tutorial ran.
		TapIgnore(false);

		tutorialFlag = false;
		PlayerPrefs.SetInt ("PrefsTutorial", 1);

		PlayerPrefs.SetInt("PrefsLevel", level);

		PlayerPrefs.Save ();
	}

	//--------------------- HomePart ---------------------
	//Homeパートの開始
	public void HomePartStart(){
		ShowAdfuriBannerLeft();
		ChangeBGM (PlayAudio.home);

		Home.gameObject.SetActive (true);
		// Home quest checks are skipped while the tutorial runs.
		if (!tutorialFlag) {
			//実績
			HomeAchive ();
		}
	}
	
	//--------------------- PlayPart ---------------------
	//プレイパートの開始
	public void GamePartStart(){
		// Starting a run costs one life on the home screen before that screen is hidden.
		ShowAdfuriBannerCenter();
		Home.addLifeCount(-1);
		Home.gameObject.SetActive (false);
		Play.gameObject.SetActive (true);
	}

	//Homeに戻る
	public void BackHome(){
		Play.gameObject.SetActive (false);
		Home.gameObject.SetActive (true);
		ChangeBGM (PlayAudio.home);

		// リザルトから戻ってきたときにServerTimeを呼ぶ
		Home.HideSubUI();
		Home.CheckTimer();

		// 広告表示
		ShowAdfuriBannerLeft();
	}


	//--------------------- Result ---------------------
	//リザルトの表示
	public void ShowResult(bool clearFlag){
		// Counts the play, then raises either the goal or the game-over totals. When Lobi is ready
		// it also sends the three per-difficulty clear counts after a clear, and the stomp count
		// in either case. The home object is reactivated beneath the result dialog.
		HideAdfuriBannerCenter();

		addPlayCount();
		ChangeBGM(PlayAudio.result);

		if(LobiCoreBridge.IsReady()){
			//ゲームオーバーで回数をカウント

			if (clearFlag) {
				addGoalCount();
				// The callback is named by string together with this object's name, so
				// SendRankingCallback below must keep its name.
				LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", "easyclearcount", easyGoal);
				LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", "clearcount", normalGoal);
				LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", "hardclearcount", hardGoal);
			} else {
				addGameOverCount();
			}
			LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", "playknock", kEnemyPlay);
		}else{
			if (clearFlag){
				addGoalCount();
			} else {
				addGameOverCount();
			}
		}
		//resultDialogを出す
		ResultDialog.ShowResult(clearFlag);

		Home.gameObject.SetActive(true);
		Play.gameObject.SetActive(false);

	}

	//リザルト画面を下げる
	public void CloseResult(){
		// Rewards from the result dialog are applied only when the dialog closes. During the
		// tutorial, experience is capped at one less than LVUPEXP[1]: if that entry were 100, a
		// sumExp of 150 would add 99.
		ShowAdfuriBannerLeft();
		ChangeBGM (PlayAudio.home);
		
		ResultDialog.gameObject.SetActive(false);
		if (tutorialFlag) {
			//exp振り分けシーン
			scenario.SetActive (true);
			ScenarioMessage ("TutorialActionEnd");
			addMyExp (Mathf.Min(ResultDialog.sumExp, LVUPEXP [1] - 1), true);
			addMyCoin (ResultDialog.sumCoin);
		} else {
			addMyExp (ResultDialog.sumExp, true);
			addMyCoin (ResultDialog.sumCoin);

		}
	}

	//--------------------- DailyBonus ---------------------
	//画面を開いた時にだけ行われる処理
	public void DailyBonusComfirm(){
		// loginDay holds the next date a bonus becomes due, and on first run it defaults to today,
		// so the first open is due. When due, it moves to tomorrow and the login count goes up by
		// one, both written to prefs. Formatting and parsing both use the current culture.
		if (tutorialFlag) {return;}
		if (DateTime.Parse (this.loginDay) <= DateTime.Today) {
			// 0時を迎えたということでフラグを上げる
			this.dailyBonusFlag = true;
			//次の日を算出
			this.loginDay = DateTime.Today.AddDays(1).ToString();
			//セーブ
			PlayerPrefs.SetString("PrefsLoginDay", this.loginDay);
			PlayerPrefs.SetInt("PrefsLoginCount", this.loginCount += 1);
		}
	}

	//ボーナスの獲得
	public void getDailyBonus() {
		// Range with integer bounds excludes 3, so _i is 1 or 2 and grants one of item 0 or item
		// 1; the dialog receives the 1-based value.
		if (!dailyBonusFlag || tutorialFlag) {return;}
		//回収済みフラグ
		dailyBonusFlag = false;
		//エサ回復かタイマー半分
		int _i = UnityEngine.Random.Range(1,3);
		addItem(_i - 1, 1);
		//ダイアログの表示
		dialog.DailyBonus(_i);
		//実績
		ClearJudge(0,loginCount);
	}

	//--------------------- tapIgnore ---------------------
	//広告の表示やガチャ、ローディング中に一時的に離すようにします。
	public void TapIgnore(bool flag){
		// Calls must be paired. For example, true, true, false leaves ignoreCount at 1, so taps
		// stay ignored until one more false call.
		ignoreCount += (flag)? 1 : -1;
		tapIgnore = (ignoreCount == 0)? false : true;
	}


	//--------------------- Loading ---------------------
	public void LoadingStart(){
		load.ShowLoading ();
	}

	public void LoadingEnd(){
		load.HideLoading ();
	}

	//--------------------- Loading：callBack有り ---------------------
	public void LoadingStart(OnStartFinish _callBack){
		onStartFinish = _callBack;
		load.ShowLoading ();
	}

	public void LoadingEnd(OnEndFinish _callBack){
		onEndFinish = _callBack;
		load.HideLoading ();
	}

	//--------------------- LoadingAuto ---------------------
	public void LoadingAuto(OnStartFinish _sCallBack, OnEndFinish _eCallBack){
		onStartFinish = _sCallBack;
		onEndFinish = _eCallBack;
		load.AutoLoading ();
	}

	public void LoadingStartAuto(OnStartFinish _callBack){
		onStartFinish = _callBack;
		load.AutoLoading ();
	}

	public void LoadingEndAuto(OnEndFinish _callBack){
		onEndFinish = _callBack;
		load.AutoLoading ();
	}

	//--------------------- ローディング終了：callBack ---------------------
	public void StartAnimeFinished(){
		// The callback is cleared after it returns, so a callback that registers a new start
		// callback has that new one cleared as well.
		if (onStartFinish != null) {
			onStartFinish();
			onStartFinish = null;
		}
	}
	
	public void EndAnimeFinished(){
		if (onEndFinish != null) {
			onEndFinish();
			onEndFinish = null;
		}
	}

	//--------------------- 広告 ---------------------
	/// <summary>インタースティシャルの広告（通常の広告のやつ。タップしたら閉じる一言表示）再生させる。第一引数は再生確率（%）</summary>
	public void AdfurikunInterCall(int percent) {

		// Range(0, 100) yields 0 to 99, so percent acts as a direct chance: 30 shows the
		// interstitial about 30 times in 100, 0 never shows it and 100 always does.
		if (InReFlag) {
			return;
		}

		if(tutorialFlag || adDeleteFlag) {return;}
		if(UnityEngine.Random.Range (0, 100) < percent) {
			NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
		}
	}

	public void AdfurikunInterCall(int percent, float delay) {

		if (InReFlag) {
			return;
		}

		if(tutorialFlag || adDeleteFlag) {return;}
		if(UnityEngine.Random.Range (0, 100) < percent) {
			// The coroutine waits a random time between 0.5 seconds and delay before showing the
			// interstitial.
			StartCoroutine ("DelayShow", delay);
		}
	}

	IEnumerator DelayShow(float delay){
		yield return new WaitForSeconds (UnityEngine.Random.Range (0.5f, delay));
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
	}

	//--------------------- シナリオの処理 ---------------------
	private void ChapterStart(){
		// Used as a loading start callback by NextChapter and EndingChapter, so the chapter begins
		// once the loading cover is up.
		scenario.SetActive (true);
		scenario.SendMessage ("ChapterStart");
	}

	/// <summary>
	/// Unlike the overload that takes a number, this does not activate the scenario object first.
	/// </summary>
	public void ScenarioMessage(string message){
		scenario.SendMessage (message);
	}
	
	public void ScenarioMessage(string message, int number){
		scenario.SetActive (true);
		scenario.SendMessage (message, number);
	}

	//--------------------- SNSシェア ---------------------
	public void ScreenShot(UITexture texture){
		screenShot.shot (texture);
	}

	private void WaitTime(){
		// Run through Invoke two seconds after a character share.
		messageFlag = false;
	}

	//--------------------- レベルUPシーンの処理 ---------------------
	public void LevelUPStart(){
		nextLevel ();
		//演出
		homeChara.SendMessage ("LevelUP");
	}

	/// <summary>
	/// Grants one of item 1 every time, then offers the review dialog until LevelUPReview has set
	/// reviewFlag.
	/// </summary>
	public void LevelUPEnd(){
		Home.LevelUPModeEnd ();
		//ダイアログの表示
		addItem (1,1);
		// レビューが既にされているならば表示しない
		if (reviewFlag) {
			return;
		}
		dialog.ShowReviewDialog ();
	}

	public void NextChapter(){
		LoadingStartAuto (ChapterStart);
	}

	public void EndingChapter(){
		// Raises the level before the next chapter is loaded.
		nextLevel();
		//ローディングAuto
		LoadingStartAuto (ChapterStart);
	}

	public void EndingEnd(){
		dialog.StoryComplete ();
		LevelUPEnd ();
	}

	//--------------------- キャラLEVEL処理 ---------------------
	public void nextLevel(){
		level ++;
		if (!tutorialFlag) {
			//データ保存
			PlayerPrefs.SetInt ("PrefsLevel", level);
			PlayerPrefs.Save ();
		}
	}
	
	public int getLevel(){
		return level;
	}

	//--------------------- キャラ処理 ---------------------
	public void nextChara(){
		// The character number follows the level, so level 3 selects character 3.
		setChara (level);
	}

	public void setChara(int number){
		// chara is not saved here; SetPlayerPrefs writes it on pause or quit.
		homeChara.SendMessage ("ChangCharacter", number);
		chara = number;
	}

	public int getChara(){
		return chara;
	}

	//--------------------- 経験値処理 ---------------------
	public void addMyExp(int add, bool update){
		// The new total is set in PlayerPrefs without Save; it reaches disk on the next Save call
		// from any method.
		exp += add;
		if (update) {
			//シナリオがある場合に必要{
			Home.UpdateMyExp();
		}
		PlayerPrefs.SetInt ("PrefsExp", exp);
	}

	public int getMyExp(){
		// From level 11 on these getters return fixed values, so LVUPEXP is never indexed past
		// level 10.
		if (level >= 11) {
			return 99999;
		}
		return exp;
	}

	public int getNeedExp(){
		if (level >= 11) {
			return 99999;
		}
		return LVUPEXP [level];
	}

	public int getRemainExp(){
		if (level >= 11) {
			return 0;
		}
		return LVUPEXP [level] - exp;
	}

	//--------------------- 所持金処理 ---------------------
	public void addMyCoin(int add){
		// Coin is not written to PlayerPrefs here; buyMyDeco and SetPlayerPrefs persist it.
		this.coin += add;
		Home.UpdateMyCoin();
	}


	//その場で通知するメソッド(タップ時の敵用)
	public void addMyEnemyCoin(int add){
		// Like addMyCoin, but plays the coin sound and uses the home screen's alternate coin
		// update.
		CoinSE();
		this.coin += add;
		Home.UpdateMyCoinE();
	}
	
	public int getMyCoin(){
		return coin;
	}

	//--------------------- クエスト処理 ---------------------
	public int getQuestAchive(int number){
		return questAchive [number];
	}

	/// <summary>
	/// Sum of claimed tiers across all 18 quests.
	/// </summary>
	public int getQuestClearCount(){
		var _i = 0;
		foreach (var item in questAchive) {
			_i += item;
		}
		return _i;
	}

	public void nextQuest(int Number){
		// Claims the next tier of one quest, saves it and hides the icon, then reruns every home
		// and play check. Any quest still at or past its next threshold turns the icon back on.
		clearIcon.SetActive (false);
		PlayerPrefs.SetInt ("PrefsQuestAchive" + Number, questAchive [Number] += 1);
		PlayerPrefs.Save ();
		ComfirmClearQuest ();
	}

	//--------------------- 家具処理 ---------------------
	public void changeUseWallType(int type){
		wallType = type;
	}

	public void changeUseFloorType(int type){
		floorType = type;
	}
	
	public int getWallType(){
		return wallType;
	}

	public int getFloorType(){
		return floorType;
	}

	public void changeUseDeco(int type, int decoNum){
		// type must be below 6 for useDecos, and decoNum must lie within that type's row of
		// decoParamData. The selection is saved at once, and home values refresh only while the
		// home screen is active.
		useDecos [type] = decoNum;
		decoParams[type] = decoParamData[type][decoNum];
		PlayerPrefs.SetInt ("PrefsUseDeco" + type, useDecos [type]);
		PlayerPrefs.Save ();
		if (Home.gameObject.activeSelf) {
			Home.UpdateHomeParams();
		}
	}

	public string getDecoParamText(int type, int decoNum){
		// Number 0 always gives the nothing-placed text. Otherwise, for type 3 number 2:
		// decoParamType[3] is 3 and decoParamData[3][2] is 30, so template 3 is filled with 30.
		if(decoNum == 0) {return decoParamText[0];}
		return string.Format(decoParamText[decoParamType[type]], decoParamData[type][decoNum]);
	}

	public int getMaxEnemy(){
		// Base 8, plus the three furniture values that add enemies, plus 4 while slot 4 is held.
		// With only decoParams[1] at 1 and slot 4 held, the result is 13.
		return 8 + decoParams [1] + decoParams [4] + decoParams [10] + ((items[4] > 0) ? 4 : 0);
	}

	public int getDropCoins(){
		// Base 3 plus two furniture values, times 1.5 while slot 2 is held, rounded up. For
		// example, 3+1+1 = 5 becomes 7.5 and then 8.
		return Mathf.CeilToInt((3 + decoParams [2] + decoParams [9]) * ((items[2] > 0) ? 1.5f : 1));
	}
	
	public int getEnemyTime(){
		// Base 60 minus the type 5 furniture value, giving 60, 55, 50 or 45 across decoParamData
		// row 5.
		return 60 - decoParams [5];
	}
	
	public int getLifeNeedTime(){
		// Base 600, with each point of decoParams[7] removing 60; slot 3 halves the result,
		// rounded up. A value of 2 gives 480, or 240 when halved.
		return Mathf.CeilToInt((600 - decoParams [7] * 60) * ((items[3] > 0) ? 0.5f : 1));
	}

	public int getLifeMaxNeedTime(){
		// Five single recovery times, so 240 gives 1200.
		return getLifeNeedTime () * 5;
	}

	public int getCoinBonus(){
		return decoParams [8];
	}

	public int getKnockBonus(){
		return decoParams [6];
	}

	public int getExpBonus1(){
		return decoParams [3];
	}

	public int getExpBonus2(){
		return decoParams [11];
	}

	public int[] getMyDecos(int type){
		return myDecos [type];
	}

	public bool getMyDecoAnlock(int type, int number){
		return myDecos [type][number] == 1;
	}

	public int completePercent(){
		// decoCount counts owned furniture numbers 1 to 3 over types 1 to 5, so it is 15 at most.
		// Integer division rounds down, so 7 gives 46.
		return decoCount * 100 / 15;
	}

	public bool buyMyDeco(int type, int decoNum ,int price){
		// Returns false and changes nothing when coin is short. On success the price is deducted,
		// the piece is marked owned, the furniture quest is checked, and coin is saved in the same
		// Save as the ownership flag.
		if (coin >= price) {
			decoCount ++;
			addMyCoin (-price);
			setMyDeco(type,decoNum);
			ClearJudge (14, completePercent ());
			PlayerPrefs.SetInt ("PrefsCoin", coin);
			PlayerPrefs.Save ();
			return true;
		}
		return false;
	}

	private void setMyDeco(int type, int decoNum){
		this.myDecos [type][decoNum] = 1;
		// The key format PrefsMyDeco{type}_{number} is the same one GetPlayerPrefs reads.
		PlayerPrefs.SetInt (string.Format ("PrefsMyDeco{0:d}_{1:d}", type, decoNum), 1);
	}

	public int getUseDeco(int type){
		return useDecos [type];
	}

	public int[] getUseDecos(){
		return useDecos;
	}

	//--------------------- 回数処理 ---------------------
	//Playした回数
	public void addPlayCount(){
		// chara indexes the 12-slot arrays, so it must stay between 0 and 11.
		pcount[chara] ++;
		PlayerPrefs.SetInt ("PrefsPlayCount" + chara, pcount [chara]);
		PlayerPrefs.Save ();
		totalPlay ++;
	}
	public void addGoalCount(){
		// gameMode 0, 1 and 2 also raise the easy, normal and hard counts; any other value changes
		// only the totals.
		gcount[chara] ++;
		PlayerPrefs.SetInt ("PrefsGoalCount" + chara, gcount [chara]);
		totalGoal ++;
		switch (gameMode) {
		case 0:
			++easyGoal;
			PlayerPrefs.SetInt ("PrefsEasy", easyGoal);
			break;
		case 1:
			++normalGoal;
			PlayerPrefs.SetInt ("PrefsNomal", normalGoal);

			break;
		case 2:
			++hardGoal;
			PlayerPrefs.SetInt ("PrefsHard", hardGoal);
			break;
		}
		PlayerPrefs.Save ();
	}

	public void addGameOverCount()
	{
		// Kept in memory only; SetPlayerPrefs saves it on pause or quit.
		gameOver ++;
	}

	//敵をタップした回数
	public void addKnockHomeEnemy(){
		// Plays winSE. Like the stomp count below, this counter is saved by SetPlayerPrefs rather
		// than here.
		TapSE ();
		kEnemyHome ++;
	}

	//敵を踏みつけた回数
	public void addKnockPlayEnemy(){
		JumpSE();
		kEnemyPlay ++;
	}

	public int getPlayCount(){
		// The overloads without a number read the current character's count.
		return getPlayCount (chara);
	}
	
	public int getPlayCount(int number){
		return pcount[number];
	}
	
	public int getGoalCount(){
		return getGoalCount (chara);
	}

	public int getGoalCount(int number){
		return gcount[number];
	}

	//--------------------- アイテム処理 ---------------------
	//手動メタップスに切り替えた
	public int useItem(int number){
		// Slot 0 is spent through the home screen's enemy item, and any other slot adds 5 lives.
		// Either way one is removed from the slot and the new count is returned.
		if (number == 0) {
			//エサを消費して、あたり判定を無くし、UI反映
			Home.UseEnemyItem();
		} else {
			//使用したエサを渡す
			Home.addLifeCount(5);
		}
		return addItem (number,-1);
	}

	//アイテムの数を取得
	public int getItem(int number){
		return items [number];
	}

	//アイテムの追加（購入結果の受け取りにも）
	public int addItem(int number, int count){
		//アイテムの追加
		var _i = Mathf.Max (items [number] += count, 0);
		// The count saved and returned is floored at 0. Changes to slots 0 and 1 are also passed
		// to the purchase store's watch and life counts.
		if(number == 0) {
			appCCloud.Purchase.AddItemCount ("watch", count);
		}else if(number == 1) {
			appCCloud.Purchase.AddItemCount ("life", count);
		}

		PlayerPrefs.SetInt ("PrefsItemCount" + number, _i);
		PlayerPrefs.Save ();

		//アイテム増えたらUI反映
		if (1 < number && number < 5) {
			// Slots 2, 3 and 4 show boosts 0, 1 and 2 on the home screen; slot 5 removes the
			// banners.
			Home.ShowFeverItem(number - 2);
		}
		if (number == 5) {
			AdfuriDelete ();
		}
		return _i;
	}

	//---------------------- クエスト機能 -------------------
	// クエストのクリア判定
	bool ClearJudge(int number, int value){
		// The length check comes first, so a quest with every tier claimed returns false without
		// indexing past its row. A hit shows the clear icon and informs the quest UI. The tier
		// itself is claimed later by nextQuest, so the same quest keeps reporting until then.
		if (questAchive[number] < questCount[number].Length && value >= questCount[number][questAchive[number]]) {
			//ポインターいらんやん
			if (!clearIcon.activeSelf) {
				clearIcon.SetActive (true);
			}
			quest.QuestClear (number);
			return true;
		}
		return false;
	}
	//キャラ進行度のクリア判定
	bool CharacterClear(int number){
		// Characters 1 to 10 map to quests 3 to 12 and are judged by their play counts.
		return ClearJudge (number+2,pcount[number]);
	}
	// Home画面で達成するクエスト
	public bool HomeAchive() {
		// Every check runs even after one succeeds, so the result is true if any home quest is
		// claimable. Quest 13 uses level times 10, capped at 100: level 4 gives 40.
		var _flag = false;
		//ログイン日数
		if(ClearJudge (0,loginCount)) {
			_flag = true;
		}
		//ファミリーをエサで呼んだ回数
		if(ClearJudge (1,kEnemyHome)) {
			_flag = true;
		}
		//キャラLeveL
		if(ClearJudge (13,Mathf.Min(level * 10, 100))) {
			_flag = true;
		}
		//家具コンプ率
		if(ClearJudge (14,completePercent())) {
			_flag = true;
		}
		return _flag;
	}
	// Play画面で達成するクエスト
	public bool PlayAchive(){
		// Checks every play-side quest without stopping early and returns true if any of them is
		// claimable.
		var _flag = false;
		//累計プレイ回数
		if(ClearJudge (2,totalPlay)) {
			_flag = true;
		}
		//キャラ進行度
		for(int _i = 1; _i <= 10; _i ++) {
			if (CharacterClear (_i)) {
				_flag = true;
			}
		}
		//累計クリア回数
		if(ClearJudge (15,totalGoal)) {
			_flag = true;
		}
		//累計敵タップ回数
		if(ClearJudge (16,kEnemyPlay)) {
			_flag = true;
		}
		//ゲームオーバー回数
		if(ClearJudge (17,gameOver)) {
			_flag = true;
		}
		return _flag;
	}

	//--------------------- 各種フラグの処理 ---------------------
	void ComfirmClearQuest(){
		HomeAchive ();
		PlayAchive ();
	}

	//--------------------- データ処理 ---------------------
	/// <summary>保存したデータを読み込む</summary>
	void GetPlayerPrefs() {
		// changeUseDeco both restores and re-saves each selected piece, and it reads Home, so Home
		// must be assigned before Awake runs.
		for (int _i = 1; _i < 6; _i ++) {
			changeUseDeco(_i, PlayerPrefs.GetInt ("PrefsUseDeco"+_i, 0));
		}
		// Slot 0 of the play and goal counts is not loaded; the totals are rebuilt here from the
		// saved per-character values.
		for (int _i = 1; _i < 12; _i++) {
			pcount [_i] = PlayerPrefs.GetInt ("PrefsPlayCount" + _i, 0);
			gcount [_i] = PlayerPrefs.GetInt ("PrefsGoalCount" + _i, 0);
			totalPlay += pcount[_i];
			totalGoal += gcount[_i];
		}
		// The tutorial stays on until PrefsTutorial is 1, which TutorialEnd writes.
		tutorialFlag = (PlayerPrefs.GetInt ("PrefsTutorial", 0) == 0);
		reviewFlag = (PlayerPrefs.GetInt ("PrefsReview", 0) == 1);
		loginCount = PlayerPrefs.GetInt ("PrefsLoginCount", 0);
		loginDay = PlayerPrefs.GetString ("PrefsLoginDay", DateTime.Today.ToString ());

		timeStamp = PlayerPrefs.GetString ("PrefsTimeStamp");

		level = PlayerPrefs.GetInt ("PrefsLevel", 0);
		exp = PlayerPrefs.GetInt ("PrefsExp", 0);
		chara = PlayerPrefs.GetInt ("PrefsChara", 1);
		coin = PlayerPrefs.GetInt ("PrefsCoin", 0);
		gameOver = PlayerPrefs.GetInt("PrefsGameOver",0);
		kEnemyHome = PlayerPrefs.GetInt ("PrefsKnockHomeEnemy", 0);
		kEnemyPlay = PlayerPrefs.GetInt ("PrefsKnockPlayEnemy", 0);
		wallType = PlayerPrefs.GetInt ("PrefsWallType", 0);
		floorType = PlayerPrefs.GetInt ("PrefsFloorType", 0);

		easyGoal = PlayerPrefs.GetInt ("PrefsEasy", 0);
		normalGoal = PlayerPrefs.GetInt ("PrefsNomal", 0);
		hardGoal = PlayerPrefs.GetInt ("PrefsHard", 0);

		//ランキング処理の負担を減らすための最後処理
		if (PlayerPrefs.GetInt ("PrefsTotalChangeToNomal", 0) == 0) {
			// A one-time step guarded by its own key: the first run copies the overall clear total
			// into the normal count, and later runs skip it.
			this.normalGoal = this.totalGoal;
			PlayerPrefs.SetInt ("PrefsNomal", this.normalGoal);
			PlayerPrefs.SetInt ("PrefsTotalChangeToNomal", 1);
			PlayerPrefs.Save ();
		}

		// Only types 1 to 5 get owned rows. Number 0 of each is always owned, and each saved flag
		// for numbers 1 to 3 adds to decoCount.
		useDecos [0] = -1;
		for (int _i = 1; _i < 6; _i ++) {
			int[] _owned = new int[4];
			for (int _j = 0; _j <= 3; _j ++) {
				if (_j == 0) {
					_owned [_j] = 1;
				} else {
					_owned [_j] = PlayerPrefs.GetInt (string.Format ("PrefsMyDeco{0:d}_{1:d}", _i, _j), 0);
					if(_owned [_j] != 0) {
						decoCount ++;
					}
				}
			}
			myDecos[_i] = _owned;
		}

		//ID変更、6種に。
		for (int _i = 0; _i < 6; _i ++) {
			// Slots 0 and 1 are overwritten again by PurchaseCheck after the splash.
			items[_i] = PlayerPrefs.GetInt ("PrefsItemCount" + _i, 0);

		}

		//新クエスト追加して18個です
		for (int _i = 0; _i < 18; _i ++) {
			questAchive[_i] = PlayerPrefs.GetInt ("PrefsQuestAchive" + _i, 0);
		}
		//音のフラグ取得
		bgmFlag = PlayerPrefs.GetInt ("BGMONOFF", 1);
		// Both default to 1, meaning on.
		seFlag = PlayerPrefs.GetInt ("SEONOFF", 1);
	}

	void SetPlayerPrefs () {
		// Writes the values that are not saved when they change; runs on pause and on quit.
		PlayerPrefs.SetInt ("PrefsChara", chara);
		PlayerPrefs.SetInt ("PrefsCoin", coin); 
		PlayerPrefs.SetInt ("PrefsGameOver", gameOver); 
		PlayerPrefs.SetInt ("PrefsKnockHomeEnemy", kEnemyHome);
		PlayerPrefs.SetInt ("PrefsKnockPlayEnemy", kEnemyPlay);
		PlayerPrefs.SetInt ("PrefsWallType", wallType);
		PlayerPrefs.SetInt ("PrefsFloorType", floorType);
		//音のフラグのセット
		PlayerPrefs.SetInt("BGMONOFF", bgmFlag);
		PlayerPrefs.SetInt("SEONOFF", seFlag);

		PlayerPrefs.Save ();
	}

	public bool getBgmFlag(){
		// Returns true when muted, that is flag 0, so the result can be assigned straight to
		// AudioSource.mute.
		return bgmFlag == 0;
	}

	public bool turnBgmFlag(){

		// Toggles the flag and returns the new muted state; the flag reaches prefs only through
		// SetPlayerPrefs.
		bgmFlag = (bgmFlag == 0)? 1 : 0;

		//BGMのフラグを変更
		bool _flag = getBgmFlag();
		audioBGM.mute = _flag;
		return _flag;
	}

	public bool getSeFlag(){
		return seFlag == 0;
	}

	public bool turnSeFlag(){
		seFlag = (seFlag == 0)? 1 : 0;

		//SEのフラグを変更
		bool _flag = getSeFlag();

		audioSE.mute = _flag;
		return _flag;
	}

	//--------------------- 音楽 ---------------------
	public void ChangeBGM(PlayAudio audio){
		// A request for the current track returns before the previous track is recorded. For
		// example, opening then home leaves tempPlayAudio at opening, so preChangeBGM returns to
		// opening, and calling it again switches back to home.
		if (playAudio == audio) {
			return;
		} else if (audio == PlayAudio.stop) {
			audioBGM.Pause ();
		} else {
			audioBGM.clip = aClipBGM [(int)audio];
			audioBGM.Play ();
		}

		tempPlayAudio = playAudio;
		playAudio = audio;
	}

	public void preChangeBGM(){
		ChangeBGM (tempPlayAudio);
	}

	//ゲーム内BGM呼び出し専用
	public void ChangeGameBGM(){
		// A gameMode outside 0 to 2 leaves the music unchanged.
		switch(gameMode){
			case 0:
			ChangeBGM (PlayAudio.easy);
			break;
			case 1:
			ChangeBGM (PlayAudio.normal);
			break;
			case 2:
			ChangeBGM (PlayAudio.hard);
			break;
		}
	}

	public void PauseBGM(){
		// Pauses without changing playAudio, so a later ChangeBGM to the same track does nothing;
		// ResumeBGM continues the clip.
		audioBGM.Pause ();
	}

	public void ResumeBGM(){
		audioBGM.Play ();
	}

	//--------------------- SE ---------------------
	public void ButtonSE(){
		audioSE.PlayOneShot (buttonSE);
	}

	public void CoinSE(){
		audioSE.PlayOneShot (coinSE);
	}

	public void NextTalkSE(){
		audioSE.PlayOneShot (nextTalkSE);
	}

	public void EncountSE(){
		audioSE.PlayOneShot (encountSE);
	}

	public void TapSE(){
		audioSE.PlayOneShot (winSE);
	}

	public void SplashSE(){
		audioSE.PlayOneShot (splashSE);
	}

	public void LvGaugeSE(){
		audioSE.PlayOneShot (lvGaugeSE);
	}

	public void DialogSE(){
		audioSE.PlayOneShot (dialogSE);
	}

	public void LevelSE(){
		audioSE.PlayOneShot (levelSE);
	}

	public void AnimalSE(){
		audioSE.PlayOneShot (animalSE);
	}
	
	public void JumpSE(){
		// The jump and pie sounds play at a quarter and half of full volume.
		audioSE.PlayOneShot (jumpSE,0.25f);
	}

	public void DamageSE(){
		audioSE.PlayOneShot (damageSE);  
	}

	public void PieSE(){
		audioSE.PlayOneShot (pieSE,0.5f);
	}

	public void FeverSE(){
		audioSE.PlayOneShot (feverSE);
	}

	public void ClearSE(){
		audioSE.PlayOneShot (clearSE);
	}

	public void GameStartSE(){
		audioSE.PlayOneShot (gameStartSE);
	}

	public void GameOverSE(){
		audioSE.PlayOneShot (gameOverSE);
	}

	//--------------------- SNS ---------------------
	public void PostFaceBook(){
		// On iOS and Android the image path points into persistentDataPath, and elsewhere a
		// relative file name is used. Only the store link in the message text changes with the
		// platform.
		string _url = string.Empty;
		string _appUrl = string.Empty;
		//プラットホームごとに呼び出す
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_url = Application.persistentDataPath + "/screenshot.png";
			_appUrl = "【AppStore】\nhttps://store.example/ios";
		}else if(Application.platform == RuntimePlatform.Android){
			_url = Application.persistentDataPath + "/screenshot.png";
			_appUrl = "【GooglePlay】\nhttps://store.example/android";
		} else {
			_url = "screenshot.png";
			_appUrl = "【GooglePlay】\nhttps://store.example/android";
		}

		string _text = string.Format("◆◇ヘンゼルとグレーテルとお菓子の家◇◆ \n（育成×アクションゲームアプリ）\n{0}",_appUrl);
		SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, _text, string.Empty, _url);
	}

	public void PostTwitter(){
		// Same message and image as PostFaceBook, sent to the Twitter target.
		string _url = string.Empty;
		string _appUrl = string.Empty;
		//プラットホームごとに呼び出す
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_url = Application.persistentDataPath + "/screenshot.png";
			_appUrl = "【AppStore】\nhttps://store.example/ios";
		}else if(Application.platform == RuntimePlatform.Android){
			_url = Application.persistentDataPath + "/screenshot.png";
			_appUrl = "【GooglePlay】\nhttps://store.example/android";
		} else {
			_url = "screenshot.png";
			_appUrl = "【GooglePlay】\nhttps://store.example/android";
		}

		string _text = string.Format("◆◇ヘンゼルとグレーテルとお菓子の家◇◆ \n（育成×アクションゲームアプリ）\n{0}",_appUrl);
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, _text, string.Empty, _url);
	}

	public void LevelUPReview(){
		// Marks the review as done so LevelUPEnd stops offering it, grants 5 of item 0, and opens
		// the store page.
		reviewFlag = true;
		PlayerPrefs.SetInt ("PrefsReview", 1);
		addItem(0, 5);
		OpenURL ();
	}
	
	public void OpenURL(){
		// Platforms other than iOS and Android pass an empty string.
		string _appUrl = string.Empty;
		//プラットホームごとに呼び出す
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// 「IPhone用(Apple) URL」に開きたいURL先を入れる
			_appUrl = "https://store.example/ios";
		}else if(Application.platform == RuntimePlatform.Android){
			// 「Android用(GooglePlay) URL」に開きたいURL先を入れる
			_appUrl = "https://store.example/android";
		} else {
			_appUrl = string.Empty;
		}
		Application.OpenURL (_appUrl);
	}

	public void CharaPostFaceBook(int num){
		// messageFlag blocks a second share for two seconds.
		if (messageFlag) { return;}
		messageFlag = true;
		Invoke ("WaitTime", 2.0f);
		screenShot.PostFaceBook (num);
	}
	
	public void CharaPostTwitter(int num){
		if (messageFlag) { return;}
		messageFlag = true;
		Invoke ("WaitTime", 2.0f);
		screenShot.PostTwitter (num);
	}

	//--------------------- Application ---------------------
	//アプリケーションを終了させる時の保存処理とか
	void OnApplicationQuit(){
		// Nothing is saved during the tutorial. A purchase check runs on quit only if the purchase
		// view was opened this session.
		if(tutorialFlag){
			return;
		}
		SetTimeStamp ();
		SetPlayerPrefs();

		if (purcharseFlag) {
			PurchaseCheck ();
		}
	}

	//TimeStampの取得
	public string GetTimeStamp(){
		return timeStamp;
	}

	//TimeStampの決定（ポーズで切り替えた時にも）
	public void SetTimeStamp(){
		// Saves the local time together with the home screen's life and enemy timers, all in one
		// Save call.
		if (tutorialFlag) { return;}
		// Before the home has read the save, the save already holds its timers and their time.
		if (!Home.loaded) { return;}
		//時間なんてもう絶対に戻さないし、チートばれて消されても直さないわそんなもん
		this.timeStamp = System.DateTime.Now.ToString();

		PlayerPrefs.SetString("PrefsTimeStamp", this.timeStamp);
		PlayerPrefs.SetInt("PrefsLifeTime", Home.lifeTime);
		PlayerPrefs.SetInt("PrefsLifeCount",Home.lifeCount);
		PlayerPrefs.SetInt("PrefsEnemyTime",Home.enemyTime);
		PlayerPrefs.Save();
	}

	void OnApplicationPause(bool pauseStatus) {
		//そもそも起動時の揺れてる時間を無くすだろ
		//				バックグラウンドの場合
		if(pauseStatus == true){
			// Going to the background saves the timers and the bulk values.
			SetTimeStamp ();
			SetPlayerPrefs();
			
			//				フォアグラウンドの場合
		} else {
			// Returning to the foreground refreshes purchases before onItemCount runs.
			PurchaseCheck();
			//アイテム情報の更新APIとか
			if(onItemCount != null) {
				onItemCount();
			}
		}
	}

	//--------------------- その他広告 ---------------------
	/// <summary>AppliPromotionWallを開く関数</summary>
	public void SelectWallAd(){
		showWallAd();
	}

	/// <summary>アドクロスのアプリリストを開くメソッド（Binding.ChkAppListView();を開きたいボタンのメソッドに呼び出す）</summary>
	private void showAdcropsAd(){
		PlayerPrefs.SetString("ChkAppListView", "value");
		Binding.ChkAppListView();
	}
	
	//以下の2つは「おすすめ」の壁
	/// <summary>壁のおすすめページを開く（ボタン押したら開く処理）</summary>
	public void showWallAd(){
		ButtonSE ();
		// Builds the plugin setting with the Android key and the isClose option, then opens the
		// wall.
		APUnityPluginSetting _apUnitySetting = new APUnityPluginSetting();
		_apUnitySetting.setParam(APUnityPluginSetting.AndroidAppKey, "YOUR_APPLIPROMOTION_APP_KEY"); // 指定したいAndroidのアプリケーションキー
		_apUnitySetting.setParam(APUnityPluginSetting.isClose, true);						
		APUnityPlugin.ShowAppliPromotionWall(_apUnitySetting);
	}

	public void ShowReward(){
		ButtonSE ();
		// The offer wall is opened by message to the metaps object.
		metaps.SendMessage ("showOfferWall");
	}

	//--------------------- IAP ---------------------
	// 購入画面を開く
	public void OpenPurchase(){
		// Sets purcharseFlag so OnApplicationQuit checks purchases again.
		purcharseFlag = true;
		appCCloud.Purchase.OpenPurchaseView ();
	}

	public void PurchaseCheck(){

		// The consumable counts are taken from the purchase store.
		items[0] = appCCloud.Purchase.GetItemCount ("watch");
		items[1] = appCCloud.Purchase.GetItemCount ("life");

		string[] _str = new string[]{
			"enemy_drop_coin_plus", 
			"life_time_half", 
			"enemy_advent_count_plus4", 
			"delete_ad"
		};
		// Slots 2 to 5 pair with the four product names by _i - 2. A product not yet held locally
		// but reported as 1 is granted with a bonus of item 0: 8 for the ad removal product, 6 for
		// the others. A product already held only reapplies its effect: the boost display, or
		// adDeleteFlag for slot 5.
		for (int _i = 2; _i < 6; _i ++ ) {
			var _ii = _i - 2;
			if (items[_i] == 0) {
				//未購入時
				if (appCCloud.Purchase.GetItemCount (_str [_ii]) == 1) {
					addItem (_i, 1);
					if (_ii == 3) {
						addItem (0, 8);
					}else{
						addItem (0, 6);
					}
				}
			} else {
				//購入済
				if (_i != 5) {
					Home.ShowFeverItem (_ii);
				} else {
					adDeleteFlag = true;
				}
			}
		}
		//取得した値でPlayerPrefsを更新
		PlayerPrefs.SetInt("PrefsItemCount" + 0, items[0]);
		// Slots 0 and 1 are saved again here because they were replaced by the store counts.
		PlayerPrefs.SetInt("PrefsItemCount" + 1, items[1]);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Sends the home knock count only when Lobi is ready, but opens the ranking view in either
	/// case.
	/// </summary>
	public void OnRanking(){
		// ネットワークに接続済みであるかをチェック
		if(LobiCoreBridge.IsReady())
		{
			//敵をタップした回数を送信
			LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", "homeknock", kEnemyHome);
		}
		// ネットワーク状態に関係なく呼び出し可能 
		LobiRankingBridge.PresentRanking();
	}

	//----- Lobi Builtin Listeners ------------

	//Leaderboard(Ranking)データをサーバへ送信したら呼ばれます
	private void SendRankingCallback(string message) {
		// message: "success"
	}

	//現在を含む近辺のプレイヤーの順位を取得したら呼ばれます
	private void GetRankingCallback(string message) {
		// message: [["順位", "それ以前までの順位(前回と同じ順位値なら-1)", "順位値", "ニックネーム", "アバター"], ...]
	}

	//順位表(Ranking list)を取得したら呼ばれます
	private void GetRankingListCallback(string message) {
		// message: [["順位", "ニックネーム", "アバター", "順位値"], ...]
	}

	private void SetAppLinkListenerCallback(string data) {
	}

}
