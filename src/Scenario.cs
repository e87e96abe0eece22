/*
 * Plays three kinds of scripted scenes from JSON resources: picture pages for the opening and
 * ending, the tutorial, and chapter conversations. Each mode loads a list, sets num to 0 and
 * endNum to the list's count, then calls its advance method (NextPage, Next or NextTalk). That
 * method shows entry num and increments it, and once num reaches endNum it clears the list and
 * moves on. ChapterEnd picks what follows from the level, from whether the chapter was main story
 * or chosen from the menu, and from the opEnd and edEnd flags. Because num and endNum are shared,
 * only one mode can run at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオデータの命令を元に、会話シーンを動かす。
/// </summary>

[System.Serializable]
public class OpEdData
{
    public string picture; // 起動感じのスプライトファイル名
    public string message;
    /// <summary>
    /// When true for a page, NextPage switches the music to ending2; later pages do not switch it
    /// back.
    /// </summary>
    public bool bgm2;
}

/// <summary>
/// LitJson fills these public fields by matching JSON keys to field names, so renaming a field
/// breaks loading.
/// </summary>
[System.Serializable]
public class TutorialData
{
    public string icon; // アイコンスプライト名
    /// <summary>
    /// When true, Next ignores further calls until TutorialActionEnd clears the pending action.
    /// </summary>
    public bool action;
    public string message; // 会話表示用メッセージ
}

[System.Serializable]
public class ScenarioData
{
    public string cLeft; // 左キャラ表示名(下記必要)
    public string cRight; // 右キャラ表示名(下記必要)
    public bool grayout; // 2キャラ表示時、右キャラをグレーアウトする
    public string message; // 会話表示用メッセージ

    public bool fadeIn; // フェードイン演出
    public bool fadeOut; // フェードアウト演出
    public bool blackOut; // ブラックアウト演出
    public bool redOut; // レッドアウト演出
}

/// <summary>
///  キャラクター名表記
///  "": なし
///  "yure_i": ユーレイ
///  "yure_s_body":ユーレイの体
///  "yure_s_true": ユーレイ真
///  "migan" : ミガン
///  "snow":ユキオ
/// </summary>
public class Scenario : MonoBehaviour
{
    /// <summary>
    /// When set, OpeningStart skips straight to the tutorial.
    /// </summary>
    [SerializeField]
    bool tutorialDebug;
    [SerializeField]
    bool mainStory;
    /// <summary>
    /// Set once the opening has been shown; at level 1 ChapterEnd uses it to choose the tutorial
    /// over replaying the opening path.
    /// </summary>
    [SerializeField]
    bool opEnd;
    /// <summary>
    /// Set while the ending pages play, so that the next ChapterEnd for chapter 11 closes the
    /// ending instead of starting it again.
    /// </summary>
    [SerializeField]
    bool edEnd;
    /// <summary>
    /// Index of the next entry to show in whichever list is active.
    /// </summary>
    int num;
    /// <summary>
    /// Chapter passed to SelectChapterStart; ChapterEnd compares it with 11 for chapters replayed
    /// from the menu.
    /// </summary>
    int selectNum;
    int endNum;
    bool animeFlag;  // 台詞のアニメーション表記
    [SerializeField]
    Color gray; // キャラクターグレーアウト時の色味
    [SerializeField]
    GameObject oped;
    [SerializeField]
    GameObject tutorial;
    [SerializeField]
    GameObject chapter;

    List<OpEdData> opedData;
    List<TutorialData> tutorialData;
    List<ScenarioData> scenarioData;

    //OP/ED表示用
    [SerializeField]
    UILabel page;
    [SerializeField]
    UISprite picture;

    //チュートリアル表示用
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel message;
    /// <summary>
    /// True while a tutorial step waits for an in-game action.
    /// </summary>
    [SerializeField]
    bool action;
    [SerializeField]
    GameObject enter;

    //シナリオ表示用
    [SerializeField]
    GameObject redout;
    [SerializeField]
    UILabel talk;
    [SerializeField]
    UISprite leftChara;
    [SerializeField]
    UISprite rightChara;
    [SerializeField]
    UISprite blackout;

    void OpeningStart(){
        if(tutorialDebug == true){
        EpsodeOneEnd();
        return;
        }
        oped.SetActive(true);
        chapter.SetActive(false);
        tutorial.SetActive(false);
        // The list must be loaded before endNum is read from its count.
        LoadOpEd("Opening");
        num = 0;
        endNum = opedData.Count;
        // Shows the first page at once, leaving num at 1.
        NextPage ();
    }

    void EndingStart(){
        oped.SetActive(true);
        chapter.SetActive(false);
        // Marks the ending as playing, so ChapterEnd finishes it on the next pass rather than
        // restarting it.
        edEnd = true;
        LoadOpEd("Ending");
        GameManager.Instance.ChangeBGM (GameManager.PlayAudio.ending);
        num = 0;
        endNum = opedData.Count;
        NextPage ();
    }


    void TutorialStart(){
        oped.SetActive(false);
        chapter.SetActive(false);
        tutorial.SetActive(true);
        // Enemy taps are blocked from the start; only some steps turn them back on.
        GameManager.Instance.TapIgnore(true);
        GameManager.Instance.Home.gameObject.SetActive(true);
        LoadTutorial();
        num = 0;
        endNum = tutorialData.Count;
        Next ();
    }

    void TutorialActionEnd() {
        // ワナとハートの話なんでタップを受け付けるようにする。
        if (GameManager.Instance.tapIgnore == false) {
            GameManager.Instance.TapIgnore (true);
        }
        // Turns this object's collider back on, which step 14 switches off.
        GetComponent<Collider> ().enabled = true;
        enter.SetActive (true);
        // action has to be cleared before the call below, or Next would return at once.
        action = false;
        Next ();
    }

    // 敵のタップで終わるのはステップ3だけ（numは次のステップを指す）
    void TutorialEnemyTap() {
        // TapEnemy passes this method's name to ScenarioMessage when an enemy is tapped while the
        // tutorial flag is set.
        if (num == 4) TutorialActionEnd ();
    }

    void Next()
    {
        // Blocks advancing while an action step is pending.
        if (action) return;
        GameManager.Instance.NextTalkSE ();
        // num equal to endNum means every entry has been shown.
        if (num != endNum) {
            icon.spriteName = tutorialData [num].icon;
            message.text = tutorialData [num].message;
            action = tutorialData [num].action;
            if (action) {
                enter.SetActive (false);
                // num is still the index of the entry just shown. Step 2 starts a home action with
                // 2.0, steps 3 and 5 allow taps again, and steps 14 and 29 start a home action
                // with 1.0.
                switch (num) {
                case 2:
                    GameManager.Instance.Home.TutorialActionStart (2.0f);
                    break;
                case 3:
                    GameManager.Instance.TapIgnore (false);
                    break;
                case 5:
                    GameManager.Instance.TapIgnore (false);
                    break;
                case 14:
                    // Stays off until TutorialActionEnd enables it again.
                    GetComponent<Collider>().enabled = false;
                    GameManager.Instance.Home.TutorialActionStart (1.0f);
                    break;
                case 29:
                    GameManager.Instance.Home.TutorialActionStart (1.0f);
                    break;
                }
            }
            // Incremented after use, so num names the next entry; TutorialEnemyTap relies on this
            // when it checks for 4.
            num++;
        
        } else {
            // 全てのデータを再生しきると自動でここに到達。会話終了
            tutorialData.Clear();
            tutorialData=null;
            // Control returns to the home part: the tutorial ends, loading finishes, and this
            // scene is hidden.
            GameManager.Instance.TutorialEnd();
            GameManager.Instance.HomePartStart();
            GameManager.Instance.Home.LoadingEnd();
            gameObject.SetActive (false);
        }
    }

    void NextPage(){
        GameManager.Instance.NextTalkSE ();
        if (num != endNum) {
            picture.spriteName=opedData[num].picture;
            page.text=opedData[num].message;
            // The switch is made on the page that sets bgm2 and is not reverted on later pages.
            if(opedData[num].bgm2)GameManager.Instance.ChangeBGM(GameManager.PlayAudio.ending2);
            num++;

        } else {
            // 全てのデータを再生しきると自動でここに到達。会話終了
            opedData.Clear();
            opedData=null;
            // Both the opening and the ending pages go through ChapterEnd when they run out.
            ChapterEnd ();
        }
    }
    void OpeningEnd(){
        // Together these flags send the end of chapter 1 to the tutorial, provided the level is 1.
        mainStory = true;
        opEnd = true;
        NormalChapterStart (1);
    }

    void EpsodeOneEnd(){
        TutorialStart();
    }

    void EndingEnd(){
        edEnd = false;
        gameObject.SetActive (false);
        GameManager.Instance.EndingEnd ();
    }

    void SelectEnd(){
        // chapter選択画面へ移動
        GameManager.Instance.ChangeBGM (GameManager.PlayAudio.menu);
        gameObject.SetActive (false);
    }
    //1 以後から読み込み
    void ChapterStart() {
        // The current level selects the chapter and is also sent to Google Analytics as a Chapter
        // event.
        int number = GameManager.Instance.getLevel ();
        Debug.Log("ChapterStart : "+number);
        GAEvent gaEvent = new GAEvent ("Chapter", number.ToString());
        GoogleAnalytics.instance.Add (gaEvent);
        GoogleAnalytics.instance.Dispatch ();
        // Marks this as main story, so ChapterEnd takes the level-based path.
        mainStory = true;
        SelectChapterStart (number);
    }

    void NormalChapterStart(int number) {
        oped.SetActive(false);
        chapter.SetActive(true);
        tutorial.SetActive(false);
        LoadScenario (number);
        num = 0;
        endNum = scenarioData.Count;
        NextTalk ();
    }

    void SelectChapterStart (int number) {
        // Kept so ChapterEnd can tell whether chapter 11 was chosen.
        selectNum = number;
        // Chapter 0 is the opening pages, not a scenario file.
        if (number == 0) {
            OpeningStart();
        } else {

            NormalChapterStart (number);
        }
    }

    void ChapterEnd() {
        // The main-story flag is consumed here, so this branch runs once per chapter; only the
        // start of the ending sets it again.
        if (mainStory) {
            mainStory = false;
            // Example at level 1: the opening pages end with opEnd false, so OpeningEnd plays
            // chapter 1. That chapter ends with opEnd true, so the tutorial follows.
            switch (GameManager.Instance.getLevel()) {
            case 1:
                if (opEnd) {
                    GameManager.Instance.LoadingStart (EpsodeOneEnd);
                } else {
                    GameManager.Instance.LoadingStartAuto (OpeningEnd);
                }
                break;
            case 11:
                if (edEnd == true) {
                    // 使ったフラグを戻す。OP後とEDのエンド回収までEDシーンを入れない。
                    GameManager.Instance.LoadingStart (EndingEnd);
                } else {
                    // Setting mainStory again means the ending's own end comes back through this
                    // case, where edEnd is now true.
                    mainStory = true;
                    EndingStart ();
                }
                break;
            default:
                // Other levels pass both SelectEnd and LevelUPEnd to the loading call.
                GameManager.Instance.LoadingAuto(SelectEnd,GameManager.Instance.LevelUPEnd);
                break;
            }

        } else {
            //サブ
            if (selectNum != 11) {
                GameManager.Instance.LoadingStartAuto (SelectEnd);
            }else{
                if (edEnd == true) {
                    // 使ったフラグを戻す。OP後とEDのエンド回収までEDシーンを入れない。
                    edEnd = false;
                    GameManager.Instance.LoadingStartAuto (SelectEnd);
                } else {
                    EndingStart ();
                }
            }
        }
    }

    void NextTalk()
    {
        // Ignored while a fade or blackout is running.
        if (animeFlag)
            return;

        GameManager.Instance.NextTalkSE ();

        if (num != endNum) {
            // A fade-in entry shows the right character white and fully transparent; otherwise one
            // side is tinted gray.
            if(scenarioData[num].fadeIn){
                rightChara.color = Color.white;
                rightChara.alpha=0;
            }else if (scenarioData[num].grayout) {
                //右キャラをグレーアウトする。
                leftChara.color = Color.white;
                rightChara.color = gray; // 灰色
            }else {
                //左キャラをグレーアウトする。
                rightChara.color = Color.white;
                leftChara.color = gray; // 灰色
            }

            // Character names map to sprite names by adding the talk_ prefix.
            leftChara.spriteName = "talk_" + scenarioData[num].cLeft;
            rightChara.spriteName = "talk_" + scenarioData [num].cRight;

            leftChara.MakePixelPerfect ();
            rightChara.MakePixelPerfect ();
            talk.text = scenarioData [num].message;

            if(scenarioData[num].fadeIn) {
                Debug.Log("FADE IN");
                // フェードイン演出
                animeFlag = true;
                // Tweens from 0 to 1 over 2 s; UpdateHandler sets the right character's alpha, and
                // CompleteHandler clears animeFlag.
                iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1.0f, "time", 2.0f,
                    "onupdate", "UpdateHandler",
                    "oncomplete", "CompleteHandler"
                ));}

            if(scenarioData[num].fadeOut) {
                Debug.Log("FADE OUT");
                // フェードアウト演出
                animeFlag = true;
                // Fades the right character from 1 to 0 over 2 s through the same handlers.
                iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 2.0f,
                    "onupdate", "UpdateHandler",
                    "oncomplete", "CompleteHandler"));
            }

            if(scenarioData[num].blackOut){
                Debug.Log("BLACK OUT");
                // ブラックアウト演出
                animeFlag = true;
                // The overlay fades in over 1.5 s, then BlackIn advances to the next entry and
                // fades it back out.
                blackout.gameObject.SetActive(true);
                BlackOut();
            }

            if (scenarioData [num].redOut) {
                Debug.Log("Red OUT");
                redout.SetActive(true);
                // Cancelling first restarts the 0.2 s timer when red flashes come close together.
                CancelInvoke ("VanishRed");
                Invoke ("VanishRed", 0.2f);
            }

            // num is incremented even when an effect has started, so the following entry appears
            // once animeFlag clears.
            num++;
        } else {
            Debug.Log("Chapter END");
            // 全てのデータを再生しきると自動でここに到達。会話終了
            scenarioData.Clear();
            scenarioData=null;
            // The list is dropped before ChapterEnd, which may load a different scene list.
            ChapterEnd ();
        }
    }

    void VanishRed() {
        redout.SetActive (false);
    }
    void UpdateHandler(float value) {
        rightChara.alpha = value;
    }
    void CompleteHandler() {
        Debug.Log("FADE COMPLETE");
        animeFlag = false;
    }
    void BlackOut() {
        // フェードイン演出
        iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", 1.5f,
            "onupdate", "UpdateHandlerB",
            "oncomplete", "BlackIn"
        ));}
    /// <summary>
    /// The talk label stays hidden while the next entry is set under the black screen, and
    /// CompleteHandlerB shows it again after the fade-out.
    /// </summary>
    void BlackIn(){
        talk.gameObject.SetActive(false);
        animeFlag = false;
        NextTalk ();
        // フェードアウト演出
        iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 1.5f,
            "onupdate", "UpdateHandlerB",
            "oncomplete", "CompleteHandlerB"));
    }
    void UpdateHandlerB(float value) {
        blackout.alpha = value;
    }
    void CompleteHandlerB() {
        Debug.Log("BALCK OUT COMPLETE");
        talk.gameObject.SetActive(true);
        blackout.gameObject.SetActive(false);
    }

    void  LoadOpEd(string fileName)
    {
        // Instantiate copies the loaded asset before its text is read; the file's JSON array
        // replaces any previous list.
        TextAsset textAsset = Instantiate(Resources.Load("OpEd/"+fileName)) as TextAsset;
        string data = textAsset.text ;
        opedData = new List<OpEdData>();
        opedData.AddRange(JsonMapper.ToObject<OpEdData[]>(data));
    }

    void  LoadTutorial()
    {
        TextAsset textAsset = Instantiate(Resources.Load("Tutorial")) as TextAsset;
        string data = textAsset.text ;
        tutorialData = new List<TutorialData>();
        tutorialData.AddRange(JsonMapper.ToObject<TutorialData[]>(data));
    }

    void LoadScenario(int number)
    {
        string fileName = "Scenario" + number;
        // Example: number 3 loads Scenerios/Scenario3 from Resources.
        TextAsset textAsset = Instantiate(Resources.Load("Scenerios/" + fileName)) as TextAsset;
        string data = textAsset.text ;
        scenarioData = new List<ScenarioData>();
        scenarioData.AddRange(JsonMapper.ToObject<ScenarioData[]>(data));
        Debug.Log ("LoadScenario : " + fileName);
    }
}
