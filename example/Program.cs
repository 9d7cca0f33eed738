using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It registers the scenes, loads the first one, "Splash",
/// and plays frames until the app quits, then prints what the screen showed and why it ended.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ARCamera");
        Host.Launch(data, "Splash");
        int frames = 0;
        while (!Host.Quit)
        {
            Host.Frame();
            frames++;
        }
        Console.WriteLine("The screen showed: " + string.Join(", ", Host.Drawn));
        foreach (var line in Host.Log) Console.WriteLine("Log: " + line);
        Console.WriteLine("The app quit after " + frames + " frame(s), use " + PlayerPrefs.GetInt("UseCount")
            + ": LimitedTimeAndExit ends its trial after its endDate, or when the clock was set back.");
    }
}
