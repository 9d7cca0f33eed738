using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a user would: launches, frames, clicks and keys.</summary>
public static class App
{
    static App() { Scenes.Register(); }

    /// <summary>Launches the scene with its data in a new folder, or in the given one (a later launch).</summary>
    public static string Launch(string scene, string data = null)
    {
        data = data ?? Path.Combine(Path.GetTempPath(), "arcamera-tests", Guid.NewGuid().ToString("N"));
        Host.Launch(data, scene);
        return data;
    }

    /// <summary>Launches "Main" and plays until the camera shows, past the help of a first run.</summary>
    public static string LaunchCamera(string data = null)
    {
        data = Launch("Main", data);
        Play(0.1f);
        if (State("Help/Page1").Active)
        {
            Click("HelpPage1/Next");
            Click("HelpPage2/Next");
        }
        Play(0.1f);
        return data;
    }

    public static void Play(float seconds)
    {
        for (float end = Time.time + seconds; Time.time < end;) Host.Frame();
    }

    /// <summary>Clicks the object, then plays the frame in which the click lands.</summary>
    public static void Click(string path)
    {
        Host.Click(Host.Find(path));
        Host.Frame();
    }

    /// <summary>Holds the key down for as many frames as the app takes to read it once.</summary>
    public static void Press(KeyCode key)
    {
        for (int i = 0; i < 30; i++)
        {
            Host.Hold(key, 0);
            Host.Frame();
            if (InputHelper.LastTime == Time.time) return;
        }
    }
    public static bool Shown(string path) { return Host.Find(path).activeInHierarchy; }
    public static GameState State(string path) { return GameStateMediator.Instance.Root.GetGameState(path); }
    public static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
}
