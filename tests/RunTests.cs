/*
 * Plays runs on the play screen and checks the course layout and scrolling, jumps, stomps, items
 * and fever, damage and falling, the goal, the result with its bonuses, pause, and the layout
 * pools per mode. StartRun waits out the loading and the how-to. Touch and "land" commands stand
 * for contacts, and Field reads private counters by reflection. The fixed random seed from
 * GameTest makes each laid course and each pool draw repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    static PlayPart Play => gm.Play;
    static Transform Course => Obj("Play/Course").transform;
    /// <summary>
    /// Builds a touch command naming an object and a tag. Tag Player on an item or enemy means the
    /// player reached it, and a tag on the player means the player entered something with that tag.
    /// </summary>
    static void Touch(string path, string tag) => Do("touch GameManager/" + path + " " + tag);

    [Fact]
    public void ARunLaysTheCourseScrollsItAndThePlayerJumpsTwiceAndLands()
    {
        Start();
        Do("set GameManager gameMode 1");
        Do("send GameManager GamePartStart");
        Assert.False(Active("Home"));
        Assert.Equal(4, gm.Home.lifeCount);
        Assert.True(Active("Play/Loading"));
        // After 3.2 s of loading comes the how-to. Once it is hidden, the run starts between 1 s
        // and 2.5 s later, with the normal music.
        Run(3.2f);
        Assert.False(Active("Play/Loading"));
        Assert.True(Active("Play/HowTo"));
        Do("send GameManager/Play HideHowTo");
        Run(1);
        Assert.False(Play.getStartFlag());
        Run(1.5f);
        Assert.True(Play.getStartFlag());
        Assert.Equal("normal", Music);
        Assert.False(Active("Play/BlackBand"));

        // Floors sit end to end with a 200 gap. For example, widths of 500 then 800 give x
        // positions of 0 and 700, and x ends at 1700, so the goal sits at 1700 - 200 = 1500, the
        // end of the last floor.
        float x = 0;
        foreach (var floor in Field<FloorEdit[]>(Get<MoveObjects>("Play/Course"), "floors"))
        {
            int width = floor.transform.Find("Center").GetComponent<UISprite>().width;
            Assert.Contains(width, new[] { 500, 800 });
            Assert.Equal(x, floor.transform.localPosition.x);
            x += width + 200;
        }
        Assert.Equal(x - 200, Obj("Play/Course/Goal").transform.localPosition.x);
        Assert.True(Obj("Play/Course/Items").transform.childCount > 0);
        Assert.True(Obj("Play/Course/Enemies").transform.childCount > 0);
        float start = Course.localPosition.x, bg = Obj("Play/Bg").transform.localPosition.x;
        // The camera follows the player's height, so with the player at y 40 the camera is at 40 a
        // second later.
        Obj("Play/Player").transform.localPosition = new Vector3(0, 40);
        Run(1);
        Assert.True(Course.localPosition.x < start);
        Assert.True(Obj("Play/Bg").transform.localPosition.x < bg);
        Assert.Equal(40, Obj("Play/Camera").transform.localPosition.y);

        var player = Get<Player>("Play/Player");
        // Two jumps are allowed, the second with the spin and the twojump01 sprite. A third leaves
        // the count at 2, and landing resets it to 0 and stops the spin.
        Do("send GameManager/Play/Player Jump");
        Do("send GameManager/Play/Player Jump");
        Assert.Equal(2, Field<int>(player, "jumpCount"));
        Assert.Equal("jump", LastSE);
        Assert.True(Get<TweenRotation>("Play/Player/Body").enabled);
        Assert.Equal("twojump01", Get<UISprite>("Play/Player/Body").spriteName);
        Do("send GameManager/Play/Player Jump");
        Assert.Equal(2, Field<int>(player, "jumpCount"));
        Do("land GameManager/Play/Player");
        Assert.Equal(0, Field<int>(player, "jumpCount"));
        Assert.False(Get<TweenRotation>("Play/Player/Body").enabled);
    }

    [Fact]
    public void StompingAStandingAndAFlyingEnemyShowsTheEffectPaysAndCounts()
    {
        Start();
        StartRun();
        var enemies = Obj("Play/Course/Enemies").transform;
        // Tag Player on an enemy hides it and shows the effect at its x for under 0.6 s, paying
        // the knock bonus into cCount.
        Touch("Play/Course/Enemies/StandEnemy0", "Player");
        Assert.False(Active("Play/Course/Enemies/StandEnemy0"));
        Assert.True(Active("Play/Course/Effect"));
        Assert.Equal(Obj("Play/Course/Enemies/StandEnemy0").transform.position.x, Obj("Play/Course/Effect").transform.position.x);
        Run(0.6f);
        Assert.False(Active("Play/Course/Effect"));
        Assert.Equal(gm.getKnockBonus(), Play.cCount);

        Assert.NotNull(enemies.Find("FlyEnemy0"));
        Touch("Play/Course/Enemies/FlyEnemy0", "Player");
        Assert.False(Active("Play/Course/Enemies/FlyEnemy0"));
        Assert.True(Active("Play/Course/Effect"));

        // Enemy on the player counts one play kill and leaves one jump used.
        Touch("Play/Player", "Enemy");
        Assert.Equal(1, Field<int>(gm, "kEnemyPlay"));
        Assert.Equal(1, Field<int>(Get<Player>("Play/Player"), "jumpCount"));
    }

    [Fact]
    public void ItemsCountAndTheThirdFeverItemStartsFeverUntilTheFeverZone()
    {
        Start();
        StartRun();
        // Each item counts once, and the EXP item changes its sprite and hides within 0.3 s.
        Touch("Play/Course/Items/EXP0", "Player");
        Touch("Play/Course/Items/Money0", "Player");
        Assert.Equal(1, Play.eCount);
        Assert.Equal(1, Play.cCount);
        Assert.Equal("1", Text("Play/MainUI/Exp"));
        Assert.Equal("exp_get", Get<UISprite>("Play/Course/Items/EXP0").spriteName);
        Run(0.3f);
        Assert.False(Active("Play/Course/Items/EXP0"));

        Touch("Play/Course/Items/Fever0", "Player");
        Touch("Play/Course/Items/Fever1", "Player");
        Assert.Equal(1f, Time.timeScale);
        // The third fever item speeds time to 1.3, dims the screen and lays the fever zone with 5
        // fever items.
        Touch("Play/Course/Items/Fever2", "Player");
        Assert.Equal(1.3f, Time.timeScale);
        Assert.True(Active("Play/Dim"));
        Assert.True(Active("Play/Course/FeverZone"));
        Assert.Equal(5, Obj("Play/Course/FeverItems").transform.childCount);
        Assert.Equal("count_fever3", Get<UISprite>("Play/MainUI/Fever").spriteName);

        // Reaching the zone ends fever, clears its items and resets the counter sprite.
        Touch("Play/Player", "Fever");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("Play/Dim"));
        Assert.False(Active("Play/Course/FeverZone"));
        Assert.Equal(0, Obj("Play/Course/FeverItems").transform.childCount);
        Assert.Equal("count_fever0", Get<UISprite>("Play/MainUI/Fever").spriteName);
    }

    [Fact]
    public void DamageStopsControlAndTheFallZoneEndsTheRunOnTheResult()
    {
        Start();
        StartRun();
        // After damage, a Jump leaves the counter at 3, above the two-jump cap, and fever items
        // are no longer counted.
        Touch("Play/Player", "Damage");
        Do("send GameManager/Play/Player Jump");
        Assert.Equal(3, Field<int>(Get<Player>("Play/Player"), "jumpCount"));
        Touch("Play/Course/Items/Fever0", "Player");
        Assert.Equal(0, Field<int>(Play, "fCount"));

        // GameOver freezes the course. 5.5 s later the result opens over the home with no clear
        // bonus, one game over, one play and no goal.
        Touch("Play/Player", "GameOver");
        Assert.True(Active("Play/GameOver"));
        float x = Course.localPosition.x;
        Run(1);
        Assert.Equal(x, Course.localPosition.x);
        Run(4.5f);
        Assert.True(Active("Result"));
        Assert.True(Active("Result/UI"));
        Assert.False(Active("Result/ExpBonusClear"));
        Assert.False(Active("Play"));
        Assert.True(Active("Home"));
        Assert.Equal("result", Music);
        Assert.Equal(1, Field<int>(gm, "gameOver"));
        Assert.Equal(1, gm.getPlayCount());
        Assert.Equal(0, gm.getGoalCount());
    }

    [Fact]
    public void TheGoalWaitsForTheLandingShowsTheClearPoseAndTheResultWithTheClearBonus()
    {
        Start();
        // In mode 2 the goal is touched in the air, so the result is still closed 3 s later and
        // opens only 2.6 s after the landing.
        StartRun(2);
        Touch("Play/Course/Items/EXP0", "Player");
        Touch("Play/Course/Items/EXP1", "Player");
        Do("send GameManager/Play/Player Jump");
        Touch("Play/Player", "GameClear");
        Assert.True(Active("Play/GameClear"));
        Run(3);
        Assert.False(Active("Result"));
        Do("land GameManager/Play/Player");
        Run(2.6f);
        Assert.True(Active("Result/UI"));
        Assert.True(Active("Result/ExpBonusClear"));
        // Clearing this mode shows a 30% bonus, counts a goal and sets PrefsHard.
        Assert.Equal("bonus_num3", Get<UISprite>("Result/ClearExpPercent10").spriteName);
        Assert.Equal(3, Get<Result>("Result").sumExp);   // 2 + 30% rounded up
        Assert.Equal(1, gm.getGoalCount());
        Assert.Equal(1, PlayerPrefs.GetInt("PrefsHard"));
    }

    [Fact]
    public void PauseKeepsTheFeverSpeedAndBackHomeRestoresTheHome()
    {
        Start();
        StartRun();
        for (int i = 0; i < 3; i++) Touch("Play/Course/Items/Fever" + i, "Player");
        // Pause sets timeScale to 0, stops the music and freezes the course. Resume returns the
        // 1.3 fever speed rather than 1.
        Do("send GameManager/Play Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("Play/PauseFrame"));
        Assert.False(Get<AudioSource>("BGM").isPlaying);
        float x = Course.localPosition.x;
        Run(1);
        Assert.Equal(x, Course.localPosition.x);
        Do("send GameManager/Play Resume");
        Assert.Equal(1.3f, Time.timeScale);
        Assert.True(Get<AudioSource>("BGM").isPlaying);

        Do("send GameManager/Play Pause");
        // BackHome from the pause ends fever at once, with time at 1 and no dim. 1.2 s later the
        // home is back with its music.
        Do("send GameManager/Play BackHome");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("Play/Dim"));
        Run(1.2f);
        Assert.False(Active("Play"));
        Assert.True(Active("Home"));
        Assert.Equal("home", Music);

        StartRun();
        Touch("Play/Player", "GameClear");
        // Once the goal is reached, Pause changes nothing and time stays at 1.
        Do("send GameManager/Play Pause");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheResultAddsFlatPercentAndClearBonusesAndClosingStoresThem()
    {
        // The save holds 10 coins. Closing the result stores the 25 exp and 10 + 2 = 12 coins, and
        // writes PrefsExp.
        Start(save: ("PrefsCoin", 10));
        gm.changeUseDeco(3, 1);                          // +20 exp
        StartRun();
        Touch("Play/Course/Items/EXP0", "Player");
        Touch("Play/Course/Items/EXP1", "Player");
        Touch("Play/Course/Items/Money0", "Player");
        Touch("Play/Player", "GameClear");
        Run(4.2f);
        var result = Get<Result>("Result");
        Assert.True(Active("Result/ExpBonus1"));
        Assert.Equal("bonus_num2", Get<UISprite>("Result/ExpPlus10").spriteName);
        Assert.Equal(25, result.sumExp);                 // (2 + 20) + 10% rounded up
        Assert.Equal(2, result.sumCoin);                 // 1 + 10% rounded up
        Assert.Equal("25", Text("Result/Exp"));
        Do("send GameManager CloseResult");
        Assert.False(Active("Result"));
        Assert.Equal(25, gm.exp);
        Assert.Equal(12, gm.coin);
        Assert.Equal(25, PlayerPrefs.GetInt("PrefsExp"));
        Assert.Equal("home", Music);
    }

    [Fact]
    public void FloorsTakeTheirSizeAndTheLayoutPoolsFollowTheMode()
    {
        Start();
        StartRun(0);
        var floor = Obj("Play/Course/Floor0").GetComponent<FloorEdit>();
        // ReSet(3, 40, -100) gives a centre 300 wide with a collider of 300 by 20, the right piece
        // at 290 and x at 40.
        floor.ReSet(3, 40, -100);
        Assert.Equal(300, Obj("Play/Course/Floor0/Center").GetComponent<UISprite>().width);
        Assert.Equal(290, Obj("Play/Course/Floor0/Right").transform.localPosition.x);
        Assert.Equal(new Vector2(300, 20), Obj("Play/Course/Floor0/Center").GetComponent<BoxCollider2D>().size);
        Assert.Equal(40, floor.transform.localPosition.x);

        var items = Get<ItemArray>("Play/Course/ItemArray");
        var longest = Field<Vector2[]>(items, "arrays_8_2_a");
        // == on arrays compares references, so this asks whether the very array in arrays_8_2_a is
        // drawn. In mode 0 it never is in 200 draws, while in mode 1 it is.
        Assert.DoesNotContain(Enumerable.Range(0, 200).Select(_ => items.getLongArray()), a => a == longest);
        Assert.Equal(Field<Vector2[]>(items, "arrays_j"), items.getHoleArray());
        var enemies = Get<EnemyArray>("Play/Course/EnemyArray");
        // Distinct also compares the arrays by reference, so the 50 draws must give exactly two
        // different middle enemy layouts.
        Assert.Equal(2, Enumerable.Range(0, 50).Select(_ => enemies.getMiddleArray()).Distinct().Count());

        Do("send GameManager/Play BackHome");
        Run(1.2f);
        StartRun(1);
        Assert.Contains(Enumerable.Range(0, 200).Select(_ => items.getLongArray()), a => a == longest);
    }
}
