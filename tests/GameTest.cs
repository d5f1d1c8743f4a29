// What every test starts from: the example's scenes on the stand-ins, one web server stand-in for
// the run, and a fresh engine, device and PlayerPrefs file for each test.
using System.IO;
using System.Linq;
using Backtory.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : System.IDisposable
{
    protected static readonly GameServer.Server Server = new GameServer.Server();

    static GameTest()
    {
        WWW.BaseUrl = Server.Start();
        Scenes.Register();
    }

    protected GameTest()
    {
        Engine.Reset();
        Engine.Printed.Clear();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        BacktoryHost.Reset();
        TaplighInterface.LoadError = null;
        TaplighInterface.ShowResult = AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW;
        TaplighInterface.Loaded.Clear();
        AndroidDevice.Installed.Clear();
        AndroidDevice.Activities.Clear();
        Application.OpenedUrls.Clear();
        UnityEngine.Random.InitState(1);
    }

    /// As in Unity, a script's exception is only logged: none may have happened.
    public void Dispose() { Assert.DoesNotContain(Engine.Printed, l => l.StartsWith("exception:")); }

    protected static void Load(string scene) { Engine.LoadScene(scene); Engine.Frame(); }
    protected static void Tick(float seconds) { Engine.Tick(seconds); }
    protected static object Tap(string target, params string[] args) { return Player.Tap(target, args); }
    protected static T Find<T>() where T : Component { return Player.Find<T>(); }
    protected static GameObject Object(string name) { return Player.Object(name); }
    protected static bool Shown(string name) { GameObject g = Object(name); return g != null && g.activeInHierarchy; }
    protected static string Label(Text text) { return text.text; }
    protected static bool Logged(string part) { return Engine.Printed.Any(l => l.Contains(part)); }
}
