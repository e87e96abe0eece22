/*
 * Switches between the sub screens (Book, Story, Shop, Quest), child objects of screens named
 * after the ScreenName values. Opening one from the home view hides the left banner, shows the sub
 * UI and shows the screen after a loading transition. Switching between sub screens hides the old
 * child and shows the new one at once. sName holds the open screen, with Null meaning none is
 * open, and closing resets it to Null.
 */
using UnityEngine;

/// <summary>
/// サブUI画面表示用スクリプト
/// </summary>
public class SubUI : MonoBehaviour {
    [SerializeField]
    ScreenName sName;

    [SerializeField]
    Transform screens; // 各スクリーンを持つ親

    [SerializeField]
    GameObject background; // バックグラウンド
    [SerializeField]
    GameObject anchorL; // UIAnchor用
    [SerializeField]
    UISprite mainTitle; // メインタイトル
    [SerializeField]
    UISprite subTitle; // サブタイトル

    /// <summary>
    /// Member names must match the child names under screens, and their numbers (Book 1 to Quest 4)
    /// go into the title sprite names.
    /// </summary>
    enum ScreenName
    {
        Null,
        Book,
        Story,
        Shop,
        Quest
    };

    // 本ボタンを押したときの処理
    public void ShowBookScreen(){
        ChangeSubScreenUI (ScreenName.Book);
    }

    // 話ボタンを押したときの処理
    public void ShowStoryScreen(){
        ChangeSubScreenUI (ScreenName.Story);
    }

    // ショップボタンを押したときの処理
    public void ShowShopScreen(){
        ChangeSubScreenUI (ScreenName.Shop);
    }

    // クエストボタンを押したときの処理
    public void ShowQuestScreen(){
        ChangeSubScreenUI (ScreenName.Quest);
    }

    public void ShowMakeOver(){
        screens.FindChild ("Makeover").gameObject.SetActive(true);
    }

    public void HideMakeOver(){
        screens.FindChild ("Makeover").gameObject.SetActive(false);
    }

    // 各画面に行く前にする処理
    void ChangeSubScreenUI(ScreenName screen){
        // Choosing the screen that is already open does nothing.
        if (sName == screen)return;
        if (sName == ScreenName.Null) {
            sName = screen;
            GameManager.Instance.HideAdfuriBannerLeft();
            GameManager.Instance.Home.ShowSubUI();
            // ShowSubScreen runs as the loading callback, after sName is set.
            GameManager.Instance.LoadingStartAuto(ShowSubScreen);
        } else {
            screens.FindChild (sName.ToString ()).gameObject.SetActive (false);
            sName = screen;
            ShowSubScreen ();
        }
    }

    // 各画面の表示用処理
    void ShowSubScreen() {
        GameManager.Instance.AdfurikunInterCall(20);
        // 会話中にBGMが変わりますが、今の所仕様です
        GameManager.Instance.ChangeBGM (GameManager.PlayAudio.menu);
        GameManager.Instance.HideAdfuriBannerLeft();
        // The d format writes the enum as its number: Shop (3) gives pagetitle_tx03a and
        // pagetitle_tx03b.
        mainTitle.spriteName = string.Format("pagetitle_tx0{0:d}a",sName);
        subTitle.spriteName = string.Format("pagetitle_tx0{0:d}b", sName);
        anchorL.SetActive (true);
        background.SetActive (true);

        mainTitle.MakePixelPerfect ();
        subTitle.MakePixelPerfect ();
        screens.FindChild (sName.ToString ()).gameObject.SetActive (true);
    }

    // サブ画面を閉じるボタンを押したときの処理
    public void HideSubScreen() {
        // The actual teardown runs in HideSubLoadingStart as the loading callback.
        GameManager.Instance.LoadingStartAuto(HideSubLoadingStart);
    }

    public void HideSubLoadingStart() {
        GameManager.Instance.ChangeBGM (GameManager.PlayAudio.home);
        GameManager.Instance.ShowAdfuriBannerLeft();
        GameManager.Instance.Home.HideSubUI();
        anchorL.SetActive (false);
        background.SetActive (false);
        // When no screen is open, there is no child to hide.
        if (sName != ScreenName.Null) {
            screens.FindChild (sName.ToString ()).gameObject.SetActive (false);
            sName = ScreenName.Null;
        }
    }
}
