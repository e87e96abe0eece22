/*
 * Drives the game through the GameTest harness to check its links to outside services: analytics
 * and push events at start, ad banners and chance-based interstitials, the paid ad removal,
 * offer-wall points, ranking scores, screenshot sharing and the store dialog. Each test acts on
 * the game through calls on gm or text commands passed to Do. It then asserts on the log text
 * captured by Log, on counters and collections kept by the ad, ranking and offer classes, or on
 * flags. Restart is used to check that a flag is still set after a reload.
 */
using System.IO;
using Kayac.Lobi.SDK;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Shorthand for the ad helper on the game manager; the ad tests read its registered and shown
    /// collections.
    /// </summary>
    static AdfurikunUtility Ads => gm.adfuri;

    [Fact]
    public void TheStartCallsAnalyticsAndPush()
    {
        var log = Log(() => Start());
        Assert.Contains("GrowthPush: event Launch", log);
        Assert.Contains("GrowthPush: tag Android", log);
        Assert.Contains("GoogleAnalytics: level Start", log);
        // The logs of NextChapter and the Run(1) after it are joined, so the assertion holds
        // whichever of the two writes the chapter event.
        log = Log(() => gm.NextChapter());
        log += Log(() => Run(1));
        Assert.Contains("GoogleAnalytics: event Chapter/1", log);
    }

    [Fact]
    public void BannersFollowTheScreensAndInterstitialsComeByChance()
    {
        NoBonusToday();
        Start();
        // After Start three banners are registered and slots 1 and 2 are shown, in that order;
        // starting a run adds slot 0.
        Assert.Equal(3, Ads.registered.Count);
        Assert.Equal(new[] { 1, 2 }, Ads.shown);
        StartRun();
        Assert.Contains(0, Ads.shown);
        int shown = NendAdInterstitial.Instance.shownCount;
        // Judged by these calls, the first argument acts as a chance: 0 leaves the count unchanged
        // and 100 raises it by one.
        gm.AdfurikunInterCall(0);
        Assert.Equal(shown, NendAdInterstitial.Instance.shownCount);
        gm.AdfurikunInterCall(100);
        Assert.Equal(shown + 1, NendAdInterstitial.Instance.shownCount);
        // With 1f as second argument the interstitial does not appear at the call but only after
        // the following Run(1).
        gm.AdfurikunInterCall(100, 1f);
        Assert.Equal(shown + 1, NendAdInterstitial.Instance.shownCount);
        Run(1);
        Assert.Equal(shown + 2, NendAdInterstitial.Instance.shownCount);
    }

    [Fact]
    public void RemovingAdsTurnsEveryAdOff()
    {
        NoBonusToday();
        Start();
        // Buying the ad-removal item and resuming makes the game read it, so item 5 becomes 1.
        new AppCCloud().Purchase.SetItemCount("delete_ad", 1);
        Do("resume");
        Assert.Equal(1, gm.getItem(5));
        Assert.Equal(8, gm.getItem(0));
        Assert.Empty(Ads.shown);
        int shown = NendAdInterstitial.Instance.shownCount;
        // With ads removed, neither a certain interstitial call nor a direct left banner call
        // shows anything.
        gm.AdfurikunInterCall(100);
        gm.ShowAdfuriBannerLeft();
        Assert.Empty(Ads.shown);
        Assert.Equal(shown, NendAdInterstitial.Instance.shownCount);

        // After Restart the removal is kept: the flag is set and no banner is even registered.
        Restart();
        Assert.True(gm.adDeleteFlag);
        Assert.Empty(Ads.registered);
    }

    [Fact]
    public void OfferWallPointsBecomeItemZeroAndTheWallsOpen()
    {
        NoBonusToday();
        Start();
        Assert.Contains("Metaps: offer wall shown", Log(() => gm.ShowReward()));
        Assert.Equal(0, gm.getItem(0));
        // Calling the offer-wall point callback with 5 adds 5 to item 0.
        MetapsPluginAndroid.retrievePoints(5, new MetapsPluginAndroid.Offer());
        Assert.Equal(5, gm.getItem(0));
        Assert.Contains("AppliPromotion: wall shown", Log(() => gm.SelectWallAd()));
        Assert.Contains("adcrops: app list shown", Log(() => Do("send GameManager showAdcropsAd")));
        // While the Metaps object is inactive the points are not added; ?.Invoke lets the call
        // pass if the callback is unset. Once it is active again, the same 5 points bring item 0
        // from 5 to 10.
        Obj("Metaps").SetActive(false);
        MetapsPluginAndroid.retrievePoints?.Invoke(5, null);
        Assert.Equal(5, gm.getItem(0));
        Obj("Metaps").SetActive(true);
        MetapsPluginAndroid.retrievePoints?.Invoke(5, null);
        Assert.Equal(10, gm.getItem(0));
    }

    [Fact]
    public void ScoresAreSentAfterARunAndFromTheRankingButtonOnlyWhenSignedIn()
    {
        // Starts from a saved home knock count of 4; before signing in, the ranking button opens
        // the ranking but sends no score.
        Start(save: ("PrefsKnockHomeEnemy", 4));
        Assert.Contains("Lobi: ranking shown", Log(() => gm.OnRanking()));
        Assert.Empty(LobiRankingAPIBridge.scores);
        LobiCoreBridge.signedIn = true;
        var log = Log(() => gm.OnRanking());
        Assert.Contains("Lobi: homeknock = 4", log);
        Assert.DoesNotContain("no receiver", log);
        Assert.Equal(4, LobiRankingAPIBridge.scores["homeknock"]);

        // One enemy hit and a clear in a StartRun(2) run count as a hard clear: the hard count
        // becomes 1, the easy count stays 0 and the play knock count is 1.
        StartRun(2);
        Do("touch GameManager/Play/Player Enemy");
        Do("land GameManager/Play/Player");
        Do("touch GameManager/Play/Player GameClear");
        Run(4.2f);
        Assert.Equal(1, LobiRankingAPIBridge.scores["hardclearcount"]);
        Assert.Equal(0, LobiRankingAPIBridge.scores["easyclearcount"]);
        Assert.Equal(1, LobiRankingAPIBridge.scores["playknock"]);
    }

    [Fact]
    public void ACharacterIsSharedWithTheScreenshotAtMostOnceInTwoSeconds()
    {
        Start();
        // The screenshot is written as screenshot.png under persistentDataPath and also set as the
        // texture of ScreenShot/Texture.
        Do("send GameManager ScreenShot GameManager/ScreenShot/Texture");
        var file = Path.Combine(Application.persistentDataPath, "screenshot.png");
        Assert.True(File.Exists(file));
        Assert.NotNull(Get<UITexture>("ScreenShot/Texture").mainTexture);
        // A Twitter share right after the screenshot carries the file path; a Facebook share at
        // once after it logs nothing, and only after Run(2.1f), past the two-second window, does
        // the next one go through.
        Assert.Contains("Share to Twitter: Character 3 [" + file + "]", Log(() => gm.CharaPostTwitter(3)));
        Assert.Equal("", Log(() => gm.CharaPostFaceBook(3)));
        Run(2.1f);
        Assert.Contains("Share to Facebook: Character 4", Log(() => gm.CharaPostFaceBook(4)));
        Assert.Contains("store.example/android", Log(() => gm.PostTwitter()));
    }

    [Fact]
    public void TheReviewGivesFiveOfItemZeroOpensTheStoreAndIsNotAskedAgain()
    {
        NoBonusToday();
        // Sending Review to the store dialog opens the store address, adds 5 to item 0 and sets
        // reviewFlag.
        Start(save: ("PrefsExp", 30));
        Assert.Contains("OpenURL: https://store.example/android", Log(() => Do("send GameManager/Dialog Review")));
        Assert.Equal(5, gm.getItem(0));
        Assert.True(gm.reviewFlag);
        // With reviewFlag set, LevelUPEnd does not show the dialog again, and the flag is still
        // set after Restart.
        gm.LevelUPEnd();
        Assert.False(Active("Dialog/Review"));
        Restart();
        Assert.True(gm.reviewFlag);
    }
}
