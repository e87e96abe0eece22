/*
 * Drives the home screen of the running game and checks the heart and enemy timers, the daily
 * bonus, items and store purchases, furniture, quests, the sound switches, the sub-screens and
 * what pause and quit save. Each test seeds PlayerPrefs before Start, advances the engine clock
 * with Run, sends messages through Do, and reads results from GameManager members, labels and
 * PlayerPrefs. Restart relaunches on the same save folder, so asserts after it check what was
 * stored.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
    /// <summary>
    /// This is read through gm on every use, so it follows whatever GameManager.Instance is at that
    /// moment, including after a relaunch.
    /// </summary>
    static HomePart Home => gm.Home;
    static int Enemies => Get<EnemyPool>("Home/EnemyPool").GetActiveCount();
    /// <summary>
    /// Gives the local time hoursAgo before now, in DateTime.ToString's default form. Written as
    /// PrefsTimeStamp, it makes the launch see that much time spent away.
    /// </summary>
    static string Stamp(double hoursAgo) => DateTime.Now.AddHours(-hoursAgo).ToString();

    [Fact]
    public void HeartsAndEnemiesComeWithTheirTimersEnemiesWanderAndATapPays()
    {
        // Both timers are set to 2 s, so 2.1 s of engine time passes each of them once. The 3
        // hearts become 4, one enemy appears, and each timer restarts from its full length.
        Start(save: ("PrefsLifeCount", 3));
        Home.lifeTime = 2;
        Home.enemyTime = 2;
        Run(2.1f);
        Assert.Equal(4, Home.lifeCount);
        Assert.Equal(gm.getLifeNeedTime(), Home.lifeTime);
        Assert.Equal(1, Enemies);
        Assert.Equal(gm.getEnemyTime(), Home.enemyTime);
        var enemy = Obj("Home/EnemyPool/TapEnemy");
        var spawn = enemy.transform.position;
        Assert.InRange(spawn.x, gm.LeftX, gm.RightX);
        Run(2);
        Assert.NotEqual(spawn.x, enemy.transform.position.x);

        // While taps are ignored, a click leaves the enemy up. Once they are released, the same
        // click hides it and pays.
        gm.TapIgnore(true);
        Do("send GameManager/Home/EnemyPool/TapEnemy OnClick");
        Assert.True(enemy.activeSelf);
        gm.TapIgnore(false);
        Do("send GameManager/Home/EnemyPool/TapEnemy OnClick");
        Assert.False(enemy.activeSelf);
        // The save holds no coins, so the total after one tap equals a single drop.
        Assert.Equal(gm.getDropCoins(), gm.coin);
        Assert.Equal(gm.coin.ToString(), Text("Home/MainUI/Coin"));
        Assert.Equal(1, Field<int>(gm, "kEnemyHome"));
        Assert.Equal("coin", LastSE);
        // A 1 s timer and 1.1 s of time bring the next enemy. A child count of 1 shows that no new
        // object was made.
        Home.enemyTime = 1;
        Run(1.1f);
        Assert.True(enemy.activeSelf);                   // the pool takes the hidden one again
        Assert.Equal(1, Obj("Home/EnemyPool").transform.childCount);
    }

    [Fact]
    public void TimeAwayFillsTheHeartsAndBringsEnemiesUpToTheMaximum()
    {
        // The stamp is written before Start, which reads it at launch. Two hours is 7200 s, well
        // past five hearts from none at 600 s each and many 60 s enemy intervals.
        PlayerPrefs.SetString("PrefsTimeStamp", Stamp(2));
        Start(save: new[] { ("PrefsLifeCount", 0), ("PrefsLifeTime", 600), ("PrefsEnemyTime", 60) });
        Assert.Equal(5, Home.lifeCount);
        Assert.Equal("MAX", Text("Home/MainUI/LifeTime"));
        Assert.Equal(gm.getMaxEnemy(), Enemies);

        Engine.Reset();
        PlayerPrefs.SetString("PrefsTimeStamp", Stamp(0.5));
        Start(save: new[] { ("PrefsLifeCount", 1), ("PrefsLifeTime", 100) });
        Assert.Equal(4, Home.lifeCount);                 // 1800 s = 100 + 600 + 600 + 500 of the next 600
        // The 100 s left on the next heart may run down a little before the assert, hence the
        // range.
        Assert.InRange(Home.lifeTime, 98, 100);
    }

    [Fact]
    public void TheDailyBonusComesOnceADayAndNotInTheTutorial()
    {
        Start();
        Assert.True(Active("Dialog/DailyBonus"));
        // The bonus gives either item 0 or item 1. The dialog's sprite tells which one, and that
        // item must now be 1.
        int item = Get<UISprite>("Dialog/DailyBonus/Item").spriteName == "item_1" ? 0 : 1;
        Assert.Equal(1, gm.getItem(item));
        Assert.Equal(1, PlayerPrefs.GetInt("PrefsLoginCount"));
        // A relaunch on the same day shows no dialog and adds nothing, so the two counts still sum
        // to 1.
        Restart();
        Assert.False(Active("Dialog/DailyBonus"));
        Assert.Equal(1, gm.getItem(0) + gm.getItem(1));

        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Start(tutorialDone: false);
        gm.Home.gameObject.SetActive(true);
        Assert.False(Active("Dialog/DailyBonus"));
    }

    [Fact]
    public void ItemsAreUsedAddedAndPurchasesAreCheckedAgainstTheStore()
    {
        // Setting tomorrow as the last login day keeps the counts checked below at their saved
        // values.
        NoBonusToday();
        Start(save: new[] { ("PrefsItemCount0", 2), ("PrefsItemCount1", 1), ("PrefsLifeCount", 1) });
        Assert.Equal(2, gm.getItem(0));                  // the local count went to the store and back
        // useItem returns the count left. Item 0 goes from 2 to 1 and fills the enemies to the
        // maximum. Item 1 goes from 1 to 0 and fills the hearts to 5. A second use of item 1 still
        // returns 0, and the store holds 1 under watch.
        Assert.Equal(1, gm.useItem(0));
        Assert.Equal(gm.getMaxEnemy(), Enemies);
        Assert.Equal(0, gm.useItem(1));
        Assert.Equal(5, Home.lifeCount);
        Assert.Equal(0, gm.useItem(1));
        Assert.Equal(1, new AppCCloud().Purchase.GetItemCount("watch"));

        // With the purchase screen open, a pause and a resume check the store. It holds no
        // life_time_half, so item 3 stays at 0 and its button stays hidden.
        gm.OpenPurchase();
        Do("pause");
        Do("resume");
        Assert.Equal(0, gm.getItem(3));
        Assert.False(Active("Home/MainUI/Item3"));

        // Once the store reports life_time_half, the next resume grants item 3, raises item 0 from
        // 1 to 7 and halves the heart time to 300 s. A further resume grants nothing more.
        new AppCCloud().Purchase.SetItemCount("life_time_half", 1);
        Do("resume");
        Assert.Equal(1, gm.getItem(3));
        Assert.Equal(7, gm.getItem(0));
        Assert.True(Active("Home/MainUI/Item3"));
        Assert.Equal(300, gm.getLifeNeedTime());
        Do("resume");
        Assert.Equal(7, gm.getItem(0));
    }

    [Fact]
    public void FurnitureIsBoughtUsedAndChangesTheGame()
    {
        // With 150 coins, a price of 200 is refused and a price of 100 accepted, leaving 50.
        // Owning that one piece gives 6 from completePercent.
        Start(save: ("PrefsCoin", 150));
        Assert.False(gm.buyMyDeco(1, 2, 200));
        Assert.True(gm.buyMyDeco(1, 2, 100));
        Assert.Equal(50, gm.coin);
        Assert.Equal("50", Text("Home/MainUI/Coin"));
        Assert.True(gm.getMyDecoAnlock(1, 2));
        Assert.Equal(6, gm.completePercent());
        // Placing pieces in three slots raises the enemy cap to 9 and cuts the interval to 45 s,
        // which also caps the running timer.
        gm.changeUseDeco(1, 2);
        gm.changeUseDeco(5, 3);
        gm.changeUseDeco(2, 1);
        Assert.Equal(9, gm.getMaxEnemy());
        Assert.Equal(45, gm.getEnemyTime());
        Assert.True(Home.enemyTime <= 45);
        Assert.Equal(4, gm.getDropCoins());
        gm.addItem(2, 1);
        Assert.Equal(6, gm.getDropCoins());              // (3 + 1) * 1.5 with item 2
        Assert.Equal("敵が1体多くあらわれるよ", gm.getDecoParamText(1, 2));
        Assert.Equal("家具をなにも設置していないよ～", gm.getDecoParamText(3, 0));

        // After the relaunch, ownership, placement, the enemy cap and the coins all come back from
        // the save.
        Restart();
        Assert.True(gm.getMyDecoAnlock(1, 2));
        Assert.Equal(2, gm.getUseDeco(1));
        Assert.Equal(9, gm.getMaxEnemy());
        Assert.Equal(50, gm.coin);
    }

    [Fact]
    public void AReachedQuestShowsItsTierAndNextQuestTakesTheNextOne()
    {
        NoBonusToday();
        // 250 saved home kills reach quest 1's first tier, so the clear icon shows and the row
        // reads 1/5.
        Start(save: new[] { ("PrefsKnockHomeEnemy", 250), ("PrefsLoginCount", 1) });
        Assert.True(Active("Home/MainUI/ClearIcon"));
        Assert.Equal("1/5", Text("SubUI/Screens/Quest/Quest1"));
        // Next 1 claims a tier and shows 2/5. A second Next 1 and a Next 0 hide the row at tier 2,
        // making three claims in all. Further Next 1 calls and the relaunch keep it at 2.
        Do("send GameManager/SubUI/Screens/Quest Next 1");
        Assert.Equal(1, gm.getQuestAchive(1));
        Assert.True(Active("SubUI/Screens/Quest/Quest1"));
        Assert.Equal("2/5", Text("SubUI/Screens/Quest/Quest1"));
        Do("send GameManager/SubUI/Screens/Quest Next 1");
        Do("send GameManager/SubUI/Screens/Quest Next 0");
        Assert.False(Active("SubUI/Screens/Quest/Quest1"));
        Assert.Equal(2, gm.getQuestAchive(1));
        Assert.Equal(3, gm.getQuestClearCount());
        Do("send GameManager/SubUI/Screens/Quest Next 1");
        Assert.Equal(2, gm.getQuestAchive(1));
        Restart();
        Assert.Equal(2, gm.getQuestAchive(1));
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedAcrossARestart()
    {
        Start();
        // The screen is switched on and given a frame to set its button sprites from the stored
        // switches.
        Obj("SubUI/Setting").SetActive(true);
        Run(0.1f);
        Assert.Equal("on", Get<UIButton>("SubUI/Setting/BGM").normalSprite);
        Do("send GameManager/SubUI/Setting OnBgmButton");
        Do("send GameManager/SubUI/Setting OnSeButton");
        Assert.True(Get<AudioSource>("BGM").mute);
        Assert.Equal("off", Get<UIButton>("SubUI/Setting/SE").normalSprite);
        Restart();
        Assert.True(Get<AudioSource>("BGM").mute);
        Assert.True(Get<AudioSource>("SE").mute);
        Obj("SubUI/Setting").SetActive(true);
        Run(0.1f);
        Assert.Equal("off", Get<UIButton>("SubUI/Setting/BGM").normalSprite);
    }

    [Fact]
    public void SubScreensOpenSwitchAndCloseBackToTheHome()
    {
        Start();
        // The home UI hides at once, but the book screen needs 0.6 s to appear. Moving on to quest
        // or makeover then switches without a wait.
        Do("send GameManager/SubUI ShowBookScreen");
        Assert.False(Active("Home/MainUI"));
        Run(0.6f);
        Assert.True(Active("SubUI/Screens/Book"));
        Assert.Equal("pagetitle_tx01a", Get<UISprite>("SubUI/AnchorL/MainTitle").spriteName);
        Assert.Equal("menu", Music);
        Do("send GameManager/SubUI ShowQuestScreen");
        Assert.False(Active("SubUI/Screens/Book"));
        Assert.True(Active("SubUI/Screens/Quest"));
        Assert.Equal("pagetitle_tx04b", Get<UISprite>("SubUI/AnchorL/SubTitle").spriteName);
        Do("send GameManager/SubUI ShowMakeOver");
        Assert.True(Active("SubUI/Screens/Makeover"));
        Do("send GameManager/SubUI HideMakeOver");
        // Closing also takes 0.6 s and brings back the home and its music.
        Do("send GameManager/SubUI HideSubScreen");
        Run(0.6f);
        Assert.False(Active("SubUI/Screens/Quest"));
        Assert.False(Active("SubUI/Background"));
        Assert.True(Active("Home/MainUI"));
        Assert.Equal("home", Music);
        gm.preChangeBGM();
        Assert.Equal("menu", Music);
    }

    [Fact]
    public void PauseAndQuitSaveTheTimeTheTimersAndTheCountsButNotInTheTutorial()
    {
        Start(save: ("PrefsCoin", 5));
        Home.lifeCount = 2;
        gm.addMyCoin(4);
        // timeStamp is private, so it is set by reflection. The pause must still replace the
        // stored time with the current one and write the 2 hearts and 5 + 4 = 9 coins.
        typeof(GameManager).GetField("timeStamp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gm, Stamp(3));
        Do("pause");
        Assert.Equal(2, PlayerPrefs.GetInt("PrefsLifeCount"));
        Assert.Equal(9, PlayerPrefs.GetInt("PrefsCoin"));
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PrefsTimeStamp")) < TimeSpan.FromSeconds(5));
        // 0.34 h is 1224 s, which at 600 s a heart covers two hearts.
        typeof(GameManager).GetField("timeStamp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gm, Stamp(0.34));
        Do("resume");                                    // 20 minutes in the background: two hearts
        Assert.Equal(4, Home.lifeCount);
        // One more coin makes 10, which the quit must save for the relaunch.
        gm.addMyCoin(1);
        Restart();
        Assert.Equal(10, gm.coin);
        Assert.Equal(4, Home.lifeCount);

        Engine.Reset();                                  // a pause and a quit before the home opens keep its save
        // The stamp is 0.05 h, or 180 s, ago with 300 s left on the timer, so about 120 s should
        // remain, less a few seconds of run time.
        PlayerPrefs.SetString("PrefsTimeStamp", Stamp(0.05));
        PlayerPrefs.SetInt("PrefsLifeCount", 3);
        PlayerPrefs.SetInt("PrefsLifeTime", 300);
        Scene.Build();
        Do("pause");
        Restart();
        Assert.Equal(3, Home.lifeCount);
        Assert.InRange(Home.lifeTime, 115, 120);

        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // With the tutorial unfinished, a quit writes neither a time stamp nor PrefsChara.
        Start(tutorialDone: false);
        Do("quit");
        Assert.Equal("", PlayerPrefs.GetString("PrefsTimeStamp"));
        Assert.False(PlayerPrefs.HasKey("PrefsChara"));
    }

    [Fact]
    public void TapIgnoreHoldsUntilEveryCallerHasLetGo()
    {
        Start();
        gm.TapIgnore(true);
        gm.TapIgnore(true);
        gm.TapIgnore(false);
        // Each true needs its own false, so after two holds and one release, taps stay ignored.
        Assert.True(gm.tapIgnore);
        gm.TapIgnore(false);
        Assert.False(gm.tapIgnore);
    }
}
