using System;
using System.IO;
using System.Reflection;
using Kayac.Lobi.SDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game from the example's scene, on a save folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected static GameManager gm => GameManager.Instance;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = dir;
        UnityEngine.Random.InitState(1);
        LobiCoreBridge.signedIn = false;
        LobiRankingAPIBridge.scores.Clear();
        foreach (var id in new[] { "watch", "life", "enemy_drop_coin_plus", "life_time_half", "enemy_advent_count_plus4", "delete_ad" })
            new AppCCloud().Purchase.SetItemCount(id, 0);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    /// <summary>Starts the app on a save past the tutorial (or on none), and waits out the splash.</summary>
    protected void Start(bool tutorialDone = true, params (string key, int value)[] save)
    {
        if (tutorialDone) PlayerPrefs.SetInt("PrefsTutorial", 1);
        if (tutorialDone) PlayerPrefs.SetInt("PrefsLevel", 1);
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Scene.Build();
        Run(3);
    }

    protected static void NoBonusToday() => PlayerPrefs.SetString("PrefsLoginDay", DateTime.Today.AddDays(1).ToString());

    /// <summary>Quits and starts again on the same save folder.</summary>
    protected void Restart()
    {
        Do("quit");
        Engine.Reset();
        Scene.Build();
        Run(3);
    }

    protected static void Run(float seconds) => Engine.Run(seconds);
    protected static void Do(string command) => Program.Command(command.Split(' '));
    protected static GameObject Obj(string path) => GameObject.Find("GameManager").transform.Find(path).gameObject;
    protected static T Get<T>(string path) => Obj(path).GetComponent<T>();
    protected static string Text(string path) => Get<UILabel>(path).text;
    protected static bool Active(string path) => Obj(path).activeSelf;
    protected static string Music => Get<AudioSource>("BGM").clip.name;
    protected static string LastSE => Get<AudioSource>("SE").lastOneShot?.name;

    protected static T Field<T>(object o, string name)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>What the game writes to the log while the action runs.</summary>
    protected static string Log(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }

    /// <summary>Starts a run in the given mode and waits until the course scrolls.</summary>
    protected static void StartRun(int mode = 0)
    {
        Do("set GameManager gameMode " + mode);
        Do("send GameManager GamePartStart");
        Run(3.2f);
        Do("send GameManager/Play HideHowTo");
        Run(2.5f);
    }
}
