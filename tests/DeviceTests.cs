/*
 * Drives the camera scene and the "Demo" scene through the App helpers and checks what the host
 * records: text drawn on screen, log lines, files written under the launch's data folder, and
 * components found by path. Each test starts with its own launch in a new data folder, and tests
 * run one at a time because they share one Host and the static singletons.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The web page, the AR camera, the debug overlay, the Android side and the screenshot demo.</summary>
public class DeviceTests
{
    [Fact]
    public void WebPageOpensShowsAndClosesByItsLinkOrItsButton()
    {
        App.LaunchCamera();
        App.Click("CameraPanel/WebButton");
        // The view is read from the button's own object after the click; once the page is closed
        // it must be gone, so each open adds a new view and each close removes it.
        var view = App.Get<UniWebView>("CameraPanel/WebButton");
        Assert.True(view.shown);
        Assert.Contains("uniwebview://close", view.page);
        view.ClickLink("uniwebview://close");
        Assert.False(view.shown);
        Assert.Null(App.Get<UniWebView>("CameraPanel/WebButton"));

        // The second round opens the page again after a back press and closes it with the view's
        // own close control instead of the link, and the view must again be removed.
        App.Press(KeyCode.Escape);
        App.Click("CameraPanel/WebButton");
        view = App.Get<UniWebView>("CameraPanel/WebButton");
        view.PressClose();
        Assert.Null(App.Get<UniWebView>("CameraPanel/WebButton"));
    }

    [Fact]
    public void WebPageThatFailsToLoadIsReportedOnTheOverlay()
    {
        var data = App.LaunchCamera();
        // The URL points at a file that does not exist in the new data folder, so loading fails:
        // the view must stay hidden and the overlay must draw the loader's error text.
        App.Get<UIOpenWebView>("CameraPanel/WebButton").Url = "file://" + Path.Combine(data, "missing.html");
        App.Click("CameraPanel/WebButton");
        Assert.False(App.Get<UniWebView>("CameraPanel/WebButton").shown);
        Assert.Contains(Host.Drawn, d => d.StartsWith("Something wrong in webview loading: Could not find file"));
    }

    [Fact]
    public void CameraSwapSwitchesFrontAndBack()
    {
        App.LaunchCamera();
        var before = CameraDevice.Instance.GetCameraDirection();
        App.Click("CameraPanel/CameraSwap");
        var after = CameraDevice.Instance.GetCameraDirection();
        // The expected direction is derived from the one before: front must become back and
        // anything else becomes front, with the camera and the image tracker running again
        // afterwards.
        Assert.Equal(before == CameraDevice.CameraDirection.CAMERA_FRONT ? CameraDevice.CameraDirection.CAMERA_BACK : CameraDevice.CameraDirection.CAMERA_FRONT, after);
        Assert.True(CameraDevice.Instance.IsRunning);
        Assert.True(TrackerManager.Instance.GetTracker<ImageTracker>().IsActive);
        App.Click("CameraPanel/CameraSwap");
        Assert.NotEqual(after, CameraDevice.Instance.GetCameraDirection());
    }

    [Fact]
    public void WordPlaceholdersAreRemovedAtRunTime()
    {
        // No frame is played after launch, so the placeholder's renderer and its Text child must
        // already be gone once the launch returns.
        App.Launch("Main");
        Assert.NotNull(Host.Find("ARCamera").GetComponent<Camera>());
        Assert.Null(App.Get<MeshRenderer>("Word"));
        Assert.Null(Host.Find("Word/Text"));
    }

    [Fact]
    public void DebugOverlayShowsMessagesAndFrameRateOrHidesItself()
    {
        App.Launch("Main");
        // One frame is played before Add; 0.6 s later the message and the frame rate are both
        // drawn, and after 2 more seconds the message is no longer drawn.
        Host.Frame();
        MyDebug.Add("hello");
        App.Play(0.6f);
        Assert.Contains("hello", Host.Drawn);
        Assert.Contains("FPS:60.00", Host.Drawn);
        App.Play(2);
        Assert.DoesNotContain("hello", Host.Drawn);

        App.Launch("Main");
        // Turning debug off on a second launch, before its first frame, must hide the overlay
        // object and draw neither the frame rate nor a newly added message.
        App.Get<MyDebug>("MyDebug").debug = false;
        Host.Frame();
        MyDebug.Add("hidden");
        Host.Frame();
        Assert.False(App.Shown("MyDebug"));
        Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("FPS") || d == "hidden");
    }

    [Fact]
    public void NativeSideStartsSharingAtWakeAndOpensTheAlbum()
    {
        App.LaunchCamera();
        // Native calls appear in the host log as "Android", the class and the method; the sharing
        // start must be logged by the time the camera shows.
        Assert.Contains("Android com.lorbevel.NativeUtils.startShareSDK", Host.Log);
        App.Click("CameraPanel/AlbumButton");
        App.Click("AlbumPanel/OpenAlbum");
        Assert.Contains("Android com.lorbevel.NativeUtils.openAlbumImage", Host.Log);
    }

    [Fact]
    public void DemoSavesAScreenshotAndAnImageAndSaysSo()
    {
        var data = App.Launch("Demo");
        Host.Frame();
        // ClickButton presses an on-screen button by its label; two frames are played before the
        // message is checked, and exactly one file must appear in the matching folder under the
        // data folder.
        Host.ClickButton("Take Screenshot");
        Host.Frame();
        Host.Frame();
        Assert.Contains("Screenshot was successfully saved", Host.Drawn);
        Assert.Single(Directory.GetFiles(Path.Combine(data, "ScreenshotApp"), "MyScreenshot_*.png"));
        Host.ClickButton("Save DemoTexture");
        Host.Frame();
        Host.Frame();
        Assert.Contains("DemoTexture was successfully saved", Host.Drawn);
        Assert.Contains("texture:DemoTexture", Host.Drawn);
        Assert.Single(Directory.GetFiles(Path.Combine(data, "MyImage"), "Image_*.png"));
    }
}
