using System;
using System.IO;
using cn.sharesdk.unity3d;
using UnityEngine;

/// <summary>
/// The app's scenes, built in code in place of the engine's scene files, with every script of src/
/// placed and wired as its callers imply. Paths of the state tree are resolved from the root "Root";
/// the help pages stand beside "Main", which holds the app's screens.
/// </summary>
public static class Scenes
{
    /// <summary>The page that the web button opens: the setting WEB_PAGE_URL, else the page shipped here.</summary>
    public static string WebPageUrl
    {
        get { return Environment.GetEnvironmentVariable("WEB_PAGE_URL") ?? "file://" + Path.Combine(AppContext.BaseDirectory, "page.html"); }
    }

    public static void Register()
    {
        Host.Register("Splash", Splash);
        Host.Register("Main", MainScene);
        Host.Register("Demo", Demo);
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>An action on the state's object: the state runs it on enter and leave.</summary>
    static T On<T>(GameState state) where T : GameStateAction
    {
        return state.gameObject.AddComponent<T>();
    }

    static Texture2D Placeholder(string name)
    {
        return (Texture2D)Resources.Load(name, typeof(Texture2D));
    }

    static void Splash()
    {
        var splash = Add<ApplicationSplash>("Splash");
        splash.LeaveName = "Main";
        splash.RandomTexture = new[] { Placeholder("Splash1"), Placeholder("Splash2") };
        splash.gameObject.AddComponent<ApplicationFrameRate>();
        splash.gameObject.AddComponent<LimitedTimeAndExit>();
    }

    static void Demo()
    {
        Add<DemoScript>("Demo").texture = Placeholder("DemoTexture");
    }

    /// <summary>A panel, hidden until the state shows it.</summary>
    static Transform Panel(string name, GameState state, Transform ui)
    {
        var panel = new GameObject(name);
        panel.transform.parent = ui;
        panel.SetActive(false);
        On<PanelActiveAction>(state).Panel = panel;
        return panel.transform;
    }

    static UIChangeGameState ChangeButton(string name, Transform panel, params string[] states)
    {
        var button = Add<UIChangeGameState>(name, panel);
        button.EnterGameStateNames = states;
        return button;
    }

    static UIButton Button(string name, Transform panel, EventDelegate.Callback callback)
    {
        var button = Add<UIButton>(name, panel);
        EventDelegate.Add(button.onClick, callback);
        return button;
    }

    static void MainScene()
    {
        var ui = new GameObject("UI").transform;
        var root = Add<GameStateUnique>("Root");
        root.gameObject.AddComponent<GameStateMediator>();
        Add<GameStateEnter>("GameStateEnter").Name = "Help";

        // Help pages on the first run only; each page's Next steps on, the last goes to the camera.
        var help = Add<GameStateSerialUnique>("Help", root.transform);
        On<FreshHelpAction>(help).NextGameStateName = "Main/Camera";
        foreach (var page in new[] { "Page1", "Page2" })
            Add<NextGameStateAction>("Next", Panel("Help" + page, Add<GameState>(page, help.transform), ui)).SerialUniqueStateName = "Help";
        On<ChangeGameStateAction>(Add<GameState>("Page3", help.transform)).EnterGameStateName = "Main/Camera";

        var main = Add<GameStateUnique>("Main", root.transform);

        // The camera: the character choice, the photo button, the ways out.
        var camera = Add<GameStateUnique>("Camera", main.transform);
        var cameraPanel = Panel("CameraPanel", camera, ui);
        On<ChangeGameStateAction>(camera).EnterGameStateName = "Main/Camera/Role";
        On<WaitExitAction>(camera).NextGameStateNames = new[] { "Main/Exit" };
        var role = Add<GameStateSerialUnique>("Role", camera.transform);
        role.Loop = true;
        var select = On<SelectRoleAction>(role);
        select.PrevButton = Add<UIButton>("Prev", cameraPanel);
        select.NextButton = Add<UIButton>("Next", cameraPanel);
        foreach (var name in new[] { "Role1", "Role2" })
        {
            var selected = On<SelectedRoleAction>(Add<GameState>(name, role.transform));
            selected.SpriteAtlas = "Atlas/Roles";
            selected.SpriteName = name;
        }
        var hidden = On<SelectedShenmirenAction>(Add<GameState>("Role3", role.transform));
        hidden.SpriteAtlas = hidden.LockSpriteAltas = "Atlas/Roles";
        hidden.SpriteName = "Shenmiren";
        hidden.LockSpriteName = "Locked";
        var sprite = Add<UISprite>("SelectedRole", ui);
        sprite.gameObject.AddComponent<SelectedRole>();
        var showRole = Add<GameStateTrigger>("RoleTrigger");
        showRole.TrackerGameStateName = "Main/Camera/Role";
        showRole.gameObject.AddComponent<PanelActiveAction>().Panel = sprite.gameObject;
        ChangeButton("Shoot", cameraPanel, "Main/Photo").WorkInGameStateName = "Main/Camera";
        ChangeButton("AlbumButton", cameraPanel, "Main/Album");
        Add<CameraSwap>("CameraSwap", cameraPanel);
        ChangeButton("WebButton", cameraPanel, "Main/Web").gameObject.AddComponent<UIOpenWebView>().Url = WebPageUrl;

        // The photo, then its preview sliding in, with the one-key share and the share menu.
        var photo = On<ScreenShotAction>(Add<GameState>("Photo", main.transform));
        photo.NextGameStateName = "Main/Preview";
        var preview = Add<GameState>("Preview", main.transform);
        var previewPanel = Panel("PreviewPanel", preview, ui);
        var slide = previewPanel.gameObject.AddComponent<UITweener>();
        slide.from = new Vector3(0, -800, 0);
        var tween = On<UITweenAction>(preview);
        tween.Tweener = slide;
        photo.Textures = new[] { Add<UITexture>("PreviewPhoto", previewPanel) };
        var oneShare = Add<UIOneShare>("OneShare", previewPanel);
        oneShare.platformTypes = new[] { PlatformType.SinaWeibo, PlatformType.WeChatTimeline };
        oneShare.content = "My photo";
        oneShare.NextGameStateName = "Main/Camera";
        ChangeButton("Back", previewPanel, "Main/Camera");

        // The album: its grid of thumbnails, centred when shown, and one photo large.
        var album = Add<GameState>("Album", main.transform);
        var albumPanel = Panel("AlbumPanel", album, ui);
        ChangeButton("Back", albumPanel, "Main/Camera");
        var grid = Add<UIGrid>("Grid", albumPanel);
        grid.gameObject.AddComponent<UICenterOnChildHelper>();
        var albumManager = Add<AlbumManager>("AlbumManager");
        albumManager.GalleryItemLocalScale = Vector3.one;
        albumManager.Photo = Add<UITexture>("AlbumPhoto", albumPanel);
        albumManager.ItemParent = grid.gameObject;
        var item = Add<GalleryItem>("GalleryItem");
        Add<UITexture>("Texture", item.transform).gameObject.AddComponent<GalleryItemTexture>();
        albumManager.ItemPrefab = Host.Prefab(item.gameObject);

        // The large photo, with share and a delete that asks first.
        var bigPhoto = Add<GameStateUnique>("BigPhoto", main.transform);
        var bigPanel = Panel("BigPhotoPanel", bigPhoto, ui);
        var confirmPanel = Panel("ConfirmPanel", Add<GameState>("Confirm", bigPhoto.transform), ui);
        var viewer = Add<GalleryBigPhoto>("GalleryBigPhoto");
        viewer.BigPhotoUiTexture = Add<UITexture>("BigPhoto", bigPanel);
        viewer.EnterGameState = "Main/BigPhoto";
        viewer.ShareButton = Add<UIButton>("Share", bigPanel);
        viewer.DeleteAfterGameState = "Main/Album";
        viewer.DeleteConfireYesButton = Add<UIButton>("Yes", confirmPanel);
        ChangeButton("No", confirmPanel, "Main/Album");
        ChangeButton("Delete", bigPanel, "Main/BigPhoto/Confirm").WorkInGameStateName = "Main/BigPhoto";
        ChangeButton("Back", bigPanel, "Main/Album");

        // The web page; back returns to the camera.
        var web = Add<GameState>("Web", main.transform);
        On<ExitWebViewAction>(web).PrevGameStateName = "Main/Camera";
        Panel("WebPanel", web, ui);

        // Back on the camera asks first: back again quits, else the camera returns.
        var exit = Add<GameState>("Exit", main.transform);
        var preExit = On<PreExitAction>(exit);
        preExit.PrevGameStateName = "Main/Camera";
        preExit.DelayTime = 2;
        Panel("ExitPanel", exit, ui);

        // Sharing, the Android side, the debug overlay.
        var shareSdk = Add<ShareSDKHelper>("ShareSDK");
        shareSdk.ShareButton = Button("Share", previewPanel, shareSdk.Share);
        var native = Add<NativeUtils>("NativeUtils");
        Button("OpenAlbum", albumPanel, native.OpenAlbumImage);
        Button("Authorize", cameraPanel, shareSdk.Authorize);
        Add<MyDebug>("MyDebug").debug = true;

        // The AR camera and its placeholders.
        Add<WebCamBehaviour>("ARCamera");
        Add<UserDefinedTargetBuildingBehaviour>("UserDefinedTargetBuilder");
        Add<VirtualButtonBehaviour>("VirtualButton");
        var word = Add<WordBehaviour>("Word");
        word.gameObject.AddComponent<MeshRenderer>();
        word.gameObject.AddComponent<TurnOffWordBehaviour>();
        new GameObject("Text").transform.parent = word.transform;
    }
}
