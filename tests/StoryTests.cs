/*
 * Plays through the story flow with the GameTest harness: the first-start opening, chapter talk,
 * the tutorial steps, level-up chapters with their screen effects, the last chapter with the
 * ending, and replays from the story screen. Tap sends a scenario method to GameManager/Scenario a
 * given number of times. Run is called after taps so that timed transitions finish before the
 * text, sprite, music and active-object checks. Each assertion ties a count of taps to the page,
 * line or step the story must be on. Restart, or Engine.Reset followed by a new Start, checks what
 * is saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Sends the named method through Do once per time; with times 0 or less nothing is sent.
    /// </summary>
    static void Tap(string method, int times = 1)
    {
        for (int i = 0; i < times; i++) Do("send GameManager/Scenario " + method);
    }

    [Fact]
    public void FirstStartOpensTheStoryAndASecondOneTheHomeWithTheSave()
    {
        // Without the tutorial done, Start has no splash and opens the opening pages with their
        // music instead of the home.
        Start(tutorialDone: false);
        Assert.True(gm.tutorialFlag);
        Assert.Null(gm.splash);
        Assert.Equal("Opening page 1", Text("Scenario/OpEd/Page"));
        Assert.Equal("opening", Music);
        Assert.False(Active("Home"));

        // Engine.Reset comes before the second Start, which loads a save of 7 coins that the home
        // then shows.
        Engine.Reset();
        Start(save: ("PrefsCoin", 7));
        Assert.False(gm.tutorialFlag);
        Assert.True(Active("Home"));
        Assert.Equal("7", Text("Home/MainUI/Coin"));
        Assert.Equal("home", Music);
    }

    [Fact]
    public void TheOpeningChapterOneAndTheWholeTutorialEndOnTheHomeAndAreSaved()
    {
        Start(tutorialDone: false);
        // Three NextPage taps end the opening; after the Run, chapter 1 shows its first line with
        // the talk_migan sprite on the left.
        Tap("NextPage", 3);
        Run(1.5f);
        Assert.Equal("Chapter 1 line 1", Text("Scenario/Chapter/Talk"));
        Assert.Equal("talk_migan", Get<UISprite>("Scenario/Chapter/Left").spriteName);
        // Three NextTalk taps finish chapter 1 and lead into tutorial step 0, where tapIgnore is
        // set.
        Tap("NextTalk", 3);
        Run(1.5f);
        Assert.Equal("Tutorial step 0", Text("Scenario/Tutorial/Message"));
        Assert.True(gm.tapIgnore);

        Tap("Next", 2);                      // step 2: enemies come, the step ends by itself
        Run(2.5f);
        Assert.Equal("Tutorial step 3 (action)", Text("Scenario/Tutorial/Message"));
        Tap("Next");                         // an action step waits for the player
        Assert.Equal("Tutorial step 3 (action)", Text("Scenario/Tutorial/Message"));
        // Clicking the tap enemy completes the action step and moves straight to step 4.
        Do("send GameManager/Home/EnemyPool/TapEnemy OnClick");
        Assert.Equal("Tutorial step 4", Text("Scenario/Tutorial/Message"));
        Assert.True(gm.tapIgnore);

        Tap("Next");                         // step 5: the tutorial run
        // In step 5 a click on the enemy adds exactly getDropCoins to the coins, yet the step
        // stays until the tutorial run ends.
        int coin = gm.coin;
        Do("send GameManager/Home/EnemyPool/TapEnemy OnClick");
        Assert.Equal(coin + gm.getDropCoins(), gm.coin);
        Assert.Equal("Tutorial step 5 (action)", Text("Scenario/Tutorial/Message"));
        StartRun();
        // Touching the EXP0 item and then the goal clears the tutorial run and opens the result.
        Do("touch GameManager/Play/Course/Items/EXP0 Player");
        Do("touch GameManager/Play/Player GameClear");
        Run(5);
        Assert.True(Active("Result"));
        int need = gm.getNeedExp();
        // Setting the result's sumExp to 500 gives more than the first level needs, which the exp
        // check after CloseResult relies on.
        Field<Result>(gm, "ResultDialog").sumExp = 500;
        Do("send GameManager CloseResult");
        Assert.Equal(need - 1, gm.exp);      // capped below the first level up
        Assert.Equal("Tutorial step 6", Text("Scenario/Tutorial/Message"));

        Tap("Next", 8);                      // step 14
        Run(1.5f);
        Tap("Next", 14);                     // step 29
        Run(1.5f);
        Assert.Equal("Tutorial step 30", Text("Scenario/Tutorial/Message"));
        // The tap after step 30 ends the tutorial: both flags clear, the scenario closes and the
        // home music plays.
        Tap("Next");
        Assert.False(gm.tutorialFlag);
        Assert.False(gm.tapIgnore);
        Assert.False(Active("Scenario"));
        Assert.Equal("home", Music);

        // After Restart the finished tutorial and the capped exp are both still in place.
        Restart();
        Assert.False(gm.tutorialFlag);
        Assert.True(Active("Home"));
        Assert.Equal(need - 1, gm.exp);
    }

    [Fact]
    public void LevelUpBlinksShowsTheDialogPlaysTheChapterWithItsEffectsAndEnds()
    {
        // A saved exp of 30 lights the level-up button once the first dialog is closed; after the
        // level up it stays 30 and is shown against 80.
        Start(save: ("PrefsExp", 30));
        Do("send GameManager/Dialog Close");
        Assert.True(Active("Home/MainUI/LevelUP"));
        // OnLevelUP raises the level to 2 at once; after 1.5 s the character animation is stopped,
        // and after 5 more the dialog shows with character 2 and its run02_ sprite prefix.
        Do("send GameManager/Home OnLevelUP");
        Assert.Equal(2, gm.getLevel());
        Run(1.5f);
        Assert.False(Field<UISpriteAnimation>(Get<MainCharacter>("Home/Chara"), "chara").enabled);
        Run(5);
        Assert.True(Active("Dialog/LevelUP"));
        Assert.Equal(2, gm.getChara());
        Assert.Equal("run02_", Get<UISpriteAnimation>("Home/Chara").namePrefix);

        Do("send GameManager/Dialog NextChapter");
        Run(1.2f);
        Assert.Equal("Chapter 2 line 1", Text("Scenario/Chapter/Talk"));
        Tap("NextTalk");                     // fade in
        // Right after the fade-in tap the right sprite is still transparent; the fade finishes
        // within the following Run(2.1f).
        Assert.Equal(0, Get<UISprite>("Scenario/Chapter/Right").alpha);
        Tap("NextTalk");
        Assert.Equal("Chapter 2 line 2", Text("Scenario/Chapter/Talk"));
        Run(2.1f);
        Assert.Equal(1, Get<UISprite>("Scenario/Chapter/Right").alpha);
        Tap("NextTalk");                     // red out
        Assert.True(Active("Scenario/Chapter/RedOut"));
        // The red out is gone within 0.3 s.
        Run(0.3f);
        Assert.False(Active("Scenario/Chapter/RedOut"));
        Tap("NextTalk");                     // black out moves on to the next line by itself
        Assert.True(Active("Scenario/Chapter/BlackOut"));
        Run(3.1f);
        Assert.False(Active("Scenario/Chapter/BlackOut"));
        Assert.Equal("Chapter 2 line 5", Text("Scenario/Chapter/Talk"));
        Tap("NextTalk");                     // fade out
        Run(2.1f);
        Assert.Equal(0, Get<UISprite>("Scenario/Chapter/Right").alpha);
        // The last two taps end chapter 2, which grants item 1 once and opens the store dialog.
        Tap("NextTalk", 2);
        Run(1.2f);
        Assert.False(Active("Scenario"));
        Assert.Equal(1, gm.getItem(1));
        Assert.True(Active("Dialog/Review"));
        Assert.Equal("home", Music);
        Assert.Equal("30/80", Text("Home/MainUI/Exp"));
    }

    [Fact]
    public void TheLastLevelPlaysChapterElevenAndTheEndingToTheStoryCompleteDialog()
    {
        // The save puts the player at level 10 with 1500 exp, so the level up reaches the last
        // level, 11.
        Start(save: new[] { ("PrefsLevel", 10), ("PrefsExp", 1500), ("PrefsReview", 1) });
        Do("send GameManager/Home OnLevelUP");
        Run(1.2f);
        Assert.Equal(11, gm.getLevel());
        Assert.Equal("Chapter 11 line 1", Text("Scenario/Chapter/Talk"));
        // The taps and Runs follow the chapter's timed effects until the ending pages start.
        Tap("NextTalk");
        Run(2.1f);
        Tap("NextTalk", 2);
        Run(3.1f);
        Tap("NextTalk");
        Run(2.1f);
        Tap("NextTalk", 2);
        Assert.Equal("Ending page 1", Text("Scenario/OpEd/Page"));
        Assert.Equal("ending", Music);
        // The ending music changes on the second page.
        Tap("NextPage");
        Assert.Equal("ending2", Music);
        // After the last pages the story-complete dialog opens, level 11 is saved to PlayerPrefs
        // and item 1 is granted once.
        Tap("NextPage", 2);
        Run(1.2f);
        Assert.True(Active("Dialog/StoryComplete"));
        Assert.Equal(11, PlayerPrefs.GetInt("PrefsLevel"));
        Assert.Equal(1, gm.getItem(1));
        // One second later no loading cover, store dialog, scenario or level-up button remains.
        Run(1);
        Assert.False(Active("Loading/Cover"));
        Assert.False(Active("Dialog/Review"));
        Assert.False(Active("Scenario"));
        Assert.False(Active("Home/MainUI/LevelUP"));
    }

    [Fact]
    public void TheStoryScreenReplaysAChapterAndTheOpeningWithoutTouchingTheLevel()
    {
        // At saved level 3, SelectChapterStart with 2 replays chapter 2, and with 0 the opening.
        Start(save: ("PrefsLevel", 3));
        gm.ScenarioMessage("SelectChapterStart", 2);
        Assert.Equal("Chapter 2 line 1", Text("Scenario/Chapter/Talk"));
        gm.ScenarioMessage("SelectChapterStart", 0);
        Tap("NextPage", 3);
        Run(1.2f);
        // Ending the replayed opening brings back the menu music and leaves the level and item 1
        // untouched, unlike a chapter played on level up.
        Assert.False(Active("Scenario"));
        Assert.Equal("menu", Music);
        Assert.Equal(3, gm.getLevel());
        Assert.Equal(0, gm.getItem(1));
    }
}
