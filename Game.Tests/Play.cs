using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as a user does: launched on a PlayerPrefs file of its own, driven by typed
/// commands, with what the engine reports kept in reports.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> reports = new List<string>();
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        Player.Report = reports.Add;
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
    }

    public void Dispose()
    {
        File.Delete(prefs);
        Assert.DoesNotContain(reports, r => r.StartsWith("[exception]"));
    }

    // Launches on these saved PlayerPrefs ("key=value" lines) into Main, keeping what is reported
    // from Main on.
    protected void Launch(string saved = "")
    {
        File.WriteAllText(prefs, saved);
        Start();
    }

    // Quits, keeping the PlayerPrefs, and launches again into Main.
    protected void Relaunch()
    {
        PlayerPrefs.Save();
        Start();
    }

    void Start()
    {
        Program.Start();
        Do("wait 2.1");
        reports.Clear();
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    // From Main's stage page into the stage scene, as the stage select does.
    protected void EnterStage(int stageNum)
    {
        Do("send GameEngine OnCLickStage" + (stageNum + 1).ToString("00"), "send GameEngine IntoGame", "wait 0.1");
    }

    // The settings pop-up's two tabs, through the object's own buttons.
    protected void SwapsTabs(string target, string settings)
    {
        Do("send " + target + " OnClickSetCredit");
        Assert.True(Shown(settings + "/Background_set"));
        Assert.False(Shown(settings + "/Background_sou"));
        Do("send " + target + " OnClickSetSound");
        Assert.True(Shown(settings + "/Background_sou"));
        Assert.False(Shown(settings + "/Background_set"));
    }

    // An object by path from an active root, through inactive children too: "InGameUI/Result".
    protected static GameObject At(string path)
    {
        string[] names = path.Split('/');
        Transform t = GameObject.Find(names[0]).transform;
        foreach (string name in names.Skip(1))
            t = t.FindChild(name);
        return t.gameObject;
    }

    protected static bool Shown(string path) { return At(path).activeInHierarchy; }

    protected static string SpriteOf(string path) { return At(path).GetComponent<UnityEngine.UI.Image>().sprite?.name; }

    protected static AudioSource Bgm { get { return GameObject.Find("SoundMgr").GetComponent<AudioSource>(); } }
}
