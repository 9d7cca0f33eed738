/*
 * Checks the GameState tree that decides which panels are shown: paths such as "Main/Camera/Role"
 * are resolved from the mediator's root, entering a state shows its panels and leaving hides them.
 * The help pages run only on a first launch, and Escape goes through an exit prompt before
 * returning or quitting.
 */
using UnityEngine;
using Xunit;

/// <summary>The state tree moving between screens, the first-run help and the back key.</summary>
public class ScreenTests
{
    [Fact]
    public void HelpPagesStepOnToTheCameraShowingEachScreensPanels()
    {
        App.Launch("Main");
        App.Play(0.1f);
        Assert.True(App.Shown("HelpPage1"));
        Assert.True(App.Get<GameStateSerialUnique>("Help").CanRePlay());
        App.Click("HelpPage1/Next");
        Assert.False(App.Shown("HelpPage1"));
        Assert.True(App.Shown("HelpPage2"));
        App.Click("HelpPage2/Next");
        Assert.False(App.Shown("HelpPage2"));
        // After the second page the Role state under Main/Camera is active, but SelectedRole only
        // shows after another 0.1 s of play.
        Assert.True(App.State("Main/Camera/Role").Active);
        Assert.True(App.Shown("CameraPanel"));
        App.Play(0.1f);
        Assert.True(App.Shown("SelectedRole"));

        App.Click("CameraPanel/AlbumButton");
        Assert.True(App.Shown("AlbumPanel"));
        Assert.False(App.Shown("CameraPanel"));
        Assert.False(App.Shown("SelectedRole"));
        // Opening the album deactivates the whole Main/Camera state, so SelectedRole is hidden
        // along with the panel.
        Assert.False(App.State("Main/Camera").Active);
    }

    [Fact]
    public void PathsResolveFromTheRootAndUniqueRefusesTheSameChild()
    {
        App.LaunchCamera();
        // An unknown segment gives null and logs a warning naming only that segment.
        Assert.Null(App.State("Main/Nowhere"));
        Assert.Contains("Warning: Not Find GameState:Nowhere", Host.Log);
        App.Click("CameraPanel/Next");
        // Changing to the state already active must not reset it: Role2 stays chosen.
        GameStateMediator.Instance.Root.ChangeState("Main/Camera");
        Assert.Equal("Role2", App.Get<UISprite>("SelectedRole").spriteName);
        // A path with an unknown middle segment still leaves the camera panel shown.
        GameStateMediator.Instance.Root.ChangeState("Main/Nowhere/Camera");
        Assert.True(App.Shown("CameraPanel"));
    }

    [Fact]
    public void HelpShowsOnTheFirstRunOnly()
    {
        var data = App.LaunchCamera();
        // A second launch with the same data folder skips the help and goes straight to the
        // camera.
        App.Launch("Main", data);
        App.Play(0.1f);
        Assert.False(App.Shown("HelpPage1"));
        Assert.True(App.Shown("CameraPanel"));
    }

    [Fact]
    public void BackAsksFirstThenReturnsOrQuits()
    {
        App.LaunchCamera();
        App.Press(KeyCode.Escape);
        Assert.True(App.Shown("ExitPanel"));
        // Escape is held 0.1 s while the exit prompt is shown; GetKey must report neither key at
        // once, the app must not have quit after 0.12 s, and after 2 s more the camera is back.
        Host.Hold(KeyCode.Escape, 0.1f);
        Assert.False(InputHelper.GetKey(KeyCode.None) || InputHelper.GetKey(KeyCode.Escape));
        App.Play(0.12f);
        Assert.False(Host.Quit);
        App.Play(2f);
        Assert.True(App.Shown("CameraPanel"));

        // Two presses in a row, the second answering the prompt, quit the app.
        App.Press(KeyCode.Escape);
        App.Press(KeyCode.Escape);
        Assert.True(Host.Quit);
    }

    [Fact]
    public void BackLeavesTheWebPage()
    {
        App.LaunchCamera();
        App.Click("CameraPanel/WebButton");
        Assert.True(App.Shown("WebPanel"));
        // Escape on the web screen returns to the camera and hides the web panel.
        App.Press(KeyCode.Escape);
        Assert.True(App.Shown("CameraPanel"));
        Assert.False(App.Shown("WebPanel"));
    }
}
