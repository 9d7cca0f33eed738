// Stand-in for the ScreenshotManager plug-in (global namespace), which no registry serves: a small
// working replacement that writes PNG files into persistentDataPath/albumName.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static event Action ScreenshotFinishedSaving;
    public static event Action ImageFinishedSaving;
    /// <summary>The full path of the file saved last.</summary>
    public static string LastSavedImageName { get; private set; }

    /// <summary>A new launch: the scripts of the last one no longer listen.</summary>
    internal static void Relaunch()
    {
        ScreenshotFinishedSaving = null;
        ImageFinishedSaving = null;
    }

    /// <summary>Captures the screen once the frame is drawn.</summary>
    public static IEnumerator Save(string fileName, string albumName, bool toPhotos)
    {
        yield return new WaitForEndOfFrame();
        var screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        Write(screen.EncodeToPNG(), fileName, albumName);
        if (ScreenshotFinishedSaving != null) ScreenshotFinishedSaving();
    }

    public static IEnumerator SaveExisting(byte[] bytes, string fileName, string albumName, bool toPhotos)
    {
        Write(bytes, fileName, albumName);
        if (ImageFinishedSaving != null) ImageFinishedSaving();
        yield break;
    }

    /// <summary>A new name from fileName and the time, so that names sort by age.</summary>
    static void Write(byte[] png, string fileName, string albumName)
    {
        var dir = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(dir);
        var time = DateTime.Now;
        string path;
        while (File.Exists(path = Path.Combine(dir, fileName + time.ToString("_yyyyMMdd_HHmmss_fff") + ".png")))
            time = time.AddMilliseconds(1);
        File.WriteAllBytes(path, png);
        LastSavedImageName = path;
    }
}
