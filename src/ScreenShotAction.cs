/*
 * Captures the screen when its state is entered. After the frame renders, it reads the pixels into
 * a texture and saves a PNG copy through ScreenshotManager. It then shows the texture on each
 * configured UITexture and switches to the next state. When ScreenshotManager reports that an
 * image was saved, the saved file is added to the album as a new gallery item. GetImagePath
 * returns the folder that AlbumManager lists on start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShotAction : GameStateAction 
{
    public const string SavedImageDirName = "Style";
    public UITexture[] Textures;
    public string NextGameStateName;
    int LastSaveImageIndex = 0;
    Texture2D lastTexture;

    void Start()
    {
        ScreenshotManager.ImageFinishedSaving += ImageAssetSaved;
    }

    protected override void OnEnter()
    {
        StartCoroutine("ScreenShot");
    }

    System.Collections.IEnumerator ScreenShot()
    {
        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        // create a texture to pass to encoding
        int width = Screen.width;
        // Reads the whole screen at its current resolution; RGB24 drops alpha.
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // put buffer into texture
        tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
        tex.Apply();

        // Encoded before Compress, so the saved PNG comes from the uncompressed pixels.
        byte[] bytes = tex.EncodeToPNG();

        StartCoroutine(ScreenshotManager.SaveExisting(bytes, "360", SavedImageDirName, true));

        tex.Compress(false);
        // The last photo's copy is shown no more.
        if (lastTexture != null)
            Destroy(lastTexture);
        // Kept so the next capture can destroy it, leaving only the latest capture alive.
        lastTexture = tex;
        foreach (var item in Textures)
        {
            item.mainTexture = tex;
        }

        GameStateMediator.Instance.Root.ChangeState(NextGameStateName);
    }

    public static string GetImagePath()
    {
        // The folder name is joined onto persistentDataPath.
        return System.IO.Path.Combine(Application.persistentDataPath, SavedImageDirName);
    }

    void OnDestroy()
    {
        ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
    }

    void ImageAssetSaved()
    {
        // Subscribed in Start, so any save reported by ScreenshotManager, not only this action's,
        // adds a gallery item.
        AlbumManager.Instance.CreateGalleryItem("file://" + ScreenshotManager.LastSavedImageName);
    }
}
