/*
 * Walks the photo path: choosing a character, shooting, the preview that slides in, the album grid
 * built from the saved files, the large view with delete, and sharing through the ShareSDK menu.
 * Photos are written under the launch's data folder, so relaunching with the same folder shows
 * earlier photos and keeps the share count stored in PlayerPrefs. The share count is also a static
 * on ShareSDKHelper, read straight after each share.
 */
using System.IO;
using System.Linq;
using cn.sharesdk.unity3d;
using UnityEngine;
using Xunit;

/// <summary>The character choice, the photo, the album and sharing.</summary>
public class PhotoTests
{
    /// <summary>
    /// The sprite name on SelectedRole tells which character is chosen.
    /// </summary>
    static string Sprite() { return Host.Find("SelectedRole").GetComponent<UISprite>().spriteName; }

    [Fact]
    public void CharactersStepRoundWithTheHiddenOneLocked()
    {
        App.LaunchCamera();
        // Next steps Role1, Role2, "Locked" and wraps back to Role1; Prev from Role1 wraps to
        // "Locked", the hidden character.
        Assert.Equal("Role1", Sprite());
        App.Click("CameraPanel/Next");
        Assert.Equal("Role2", Sprite());
        App.Click("CameraPanel/Next");
        Assert.Equal("Locked", Sprite());
        Assert.Equal("Atlas/Roles", Host.Find("SelectedRole").GetComponent<UISprite>().atlas.name);
        Assert.Equal(Vector3.one, Host.Find("SelectedRole").transform.localScale);
        App.Click("CameraPanel/Next");
        Assert.Equal("Role1", Sprite());
        App.Click("CameraPanel/Prev");
        Assert.Equal("Locked", Sprite());
    }

    /// <summary>
    /// Clicks Shoot, plays 0.1 s so the save completes, and returns the full path that
    /// ScreenshotManager reports for the last saved image.
    /// </summary>
    static string TakePhoto()
    {
        App.Click("CameraPanel/Shoot");
        App.Play(0.1f);
        return ScreenshotManager.LastSavedImageName;
    }

    [Fact]
    public void PhotoIsSavedShownAndAddedToTheAlbum()
    {
        var data = App.LaunchCamera();
        var file = TakePhoto();
        // Photos are saved in a "Style" folder under the launch's data folder, and the file's
        // first four bytes must match a fixed header.
        Assert.Equal(Path.Combine(data, "Style"), Path.GetDirectoryName(file));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));
        Assert.True(App.Shown("PreviewPanel"));
        // The preview texture is as wide as the screen, and the grid gets exactly one child, named
        // after the saved file.
        Assert.Equal(Screen.width, App.Get<UITexture>("PreviewPanel/PreviewPhoto").mainTexture.width);
        Assert.Equal(Path.GetFileName(file), Host.Find("Grid").transform.Cast<Transform>().Single().name);
        // Straight after the shot the preview is still moving in, between -800 and -100; after one
        // second of play it rests at 0.
        Assert.InRange(Host.Find("PreviewPanel").transform.localPosition.y, -800, -100);
        App.Play(1);
        Assert.Equal(0, Host.Find("PreviewPanel").transform.localPosition.y);
        var first = App.Get<UITexture>("PreviewPanel/PreviewPhoto").mainTexture;
        App.Click("PreviewPanel/Back");
        TakePhoto();
        // After Back and a second shot the first preview texture must have been destroyed, which
        // UnityEngine.Object's bool conversion reports as false.
        Assert.False(first);
    }

    [Fact]
    public void AlbumListsNewestFirstOpensOneLargeAndDeletes()
    {
        var data = App.LaunchCamera();
        TakePhoto();
        App.Click("PreviewPanel/Back");
        var newest = TakePhoto();
        // Relaunching with the same data folder makes the album load both photos from disk; 2 s of
        // play lets the grid fill.
        App.Launch("Main", data);
        App.Play(0.1f);
        App.Click("CameraPanel/AlbumButton");
        App.Play(2);
        // Items are ordered by x, so items[0] is the leftmost, which must be the newest photo.
        var items = Host.Find("Grid").transform.Cast<Transform>().OrderBy(t => t.localPosition.x).ToList();
        Assert.Equal(2, items.Count);
        Assert.Equal(Path.GetFileName(newest), items[0].name);
        Assert.NotNull(App.Get<UITexture>("AlbumPanel/AlbumPhoto").mainTexture);

        App.Click("Grid/" + items[0].name);
        Assert.True(App.Shown("BigPhotoPanel"));
        var thumbnail = App.Get<UITexture>("Grid/" + items[0].name + "/Texture").mainTexture;
        // The thumbnail texture is screen-high and the very same texture object is shown in the
        // large view.
        Assert.Equal(Screen.height, thumbnail.height);
        Assert.Same(thumbnail, App.Get<UITexture>("BigPhotoPanel/BigPhoto").mainTexture);
        App.Click("BigPhotoPanel/Delete");
        App.Click("ConfirmPanel/Yes");
        // Confirming deletes the file and returns to the album; 0.1 s later the other item is the
        // only child and sits at x 0.
        Assert.False(File.Exists(newest));
        Assert.True(App.Shown("AlbumPanel"));
        App.Play(0.1f);
        Assert.Equal(items[1].name, Host.Find("Grid").transform.Cast<Transform>().Single().name);
        Assert.Equal(0, items[1].localPosition.x);
    }

    [Fact]
    public void AlbumCentresOnTheNearestItemWhenShown()
    {
        var data = App.LaunchCamera();
        for (int i = 0; i < 3; i++)
        {
            TakePhoto();
            App.Click("PreviewPanel/Back");
        }
        // The grid is pushed to -230 before the album opens: the child at x 200 then sits at -30
        // from the centre, the nearest, so after 0.4 s the grid moves to -200 to centre it.
        Host.Find("Grid").transform.localPosition = new Vector3(-230, 0, 0);
        App.Click("CameraPanel/AlbumButton");
        App.Play(0.4f);
        Assert.Equal(-200, Host.Find("Grid").transform.localPosition.x);
        Assert.Equal(200, App.Get<UICenterOnChild>("Grid").centeredObject.transform.localPosition.x);
    }

    [Fact]
    public void SharesFromTheAlbumAndTheOneKeyButtonAreCountedKeptAndUnlock()
    {
        var data = App.LaunchCamera();
        var file = TakePhoto();
        App.Click("PreviewPanel/OneShare");
        // One click on the one-key share counts 2 successes and returns to the camera screen.
        Assert.Equal(2, ShareSDKHelper.ShareSuccessCount);
        Assert.True(App.Shown("CameraPanel"));
        App.Click("CameraPanel/AlbumButton");
        App.Play(2);
        App.Click("Grid/" + Path.GetFileName(file));
        App.Click("BigPhotoPanel/Share");
        // The menu carries the photo path under "image"; picking QQ adds one more success, giving
        // 3.
        Assert.Equal(file, ShareSDK.MenuContent["image"]);
        ShareSDK.PickFromMenu(PlatformType.QQ);
        Assert.Equal(3, ShareSDKHelper.ShareSuccessCount);
        App.Click("CameraPanel/Authorize");
        // No error line may appear in the log unless it mentions "Style".
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:") && !l.Contains("Style"));

        App.LaunchCamera(data);
        // After relaunching with the same data, the count of 3 is read from PlayerPrefs, and Prev
        // from Role1 now shows "Shenmiren" instead of "Locked".
        Assert.Equal(3, PlayerPrefs.GetInt(ShareSDKHelper.ShareSuccessCountKey));
        App.Click("CameraPanel/Prev");
        Assert.Equal("Shenmiren", Sprite());
    }

    [Fact]
    public void FailedShareCountsNothing()
    {
        App.LaunchCamera();
        TakePhoto();
        // Quit is requested and a frame played before sharing; a share picked then must leave the
        // count at 0 and write no PlayerPrefs key.
        Application.Quit();
        Host.Frame();
        App.Click("PreviewPanel/Share");
        ShareSDK.PickFromMenu(PlatformType.SinaWeibo);
        Assert.Equal(0, ShareSDKHelper.ShareSuccessCount);
        Assert.False(PlayerPrefs.HasKey(ShareSDKHelper.ShareSuccessCountKey));
    }
}
