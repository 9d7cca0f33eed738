using UnityEngine;

public class GalleryBigPhoto : MonoBehaviour
{
    public static GalleryBigPhoto Instance;
    public string Uri { get; private set; }

    public UITexture BigPhotoUiTexture;
    public string EnterGameState;
    public UIButton ShareButton;
    public string DeleteAfterGameState;
    public UIButton DeleteConfireYesButton;

    void Awake()
    {
        Instance = this;
    }

	void Start () 
    {
        // Set replaces any existing click handlers on the share button, while Add appends to the
        // delete button's list.
        EventDelegate.Set(ShareButton.onClick, Share);
        EventDelegate.Add(DeleteConfireYesButton.onClick, DeleteConfireYes);
	}

    public void EnterBigPhotoState(string uri,GalleryItemTexture galleryItemTexture)
    {
        Uri = uri;
        BigPhotoUiTexture.mainTexture = galleryItemTexture.NowUITexture.mainTexture;
        if(!galleryItemTexture.LoadCompleted)
            galleryItemTexture.OnLoadComplete += OnLoadComplete;
        GameStateMediator.Instance.Root.ChangeState(EnterGameState);
    }

    public void Share()
    {
        var filePath = Uri.Substring("file://".Length);
        ShareSDKHelper.Instance.ShowShareMenu(filePath);
    }

    public void DeleteConfireYes()
    {
        AlbumManager.Instance.DeleteGalleryItem(Uri);
        GameStateMediator.Instance.Root.ChangeState(DeleteAfterGameState);
    }

    void OnLoadComplete(GalleryItemTexture galleryItemTexture)
    {
        // Unsubscribes first, so each subscription delivers only one texture.
        galleryItemTexture.OnLoadComplete -= OnLoadComplete;
        BigPhotoUiTexture.mainTexture = galleryItemTexture.NowUITexture.mainTexture;
    }
}
