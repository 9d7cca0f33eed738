using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AlbumManager : MonoBehaviour 
{
    public static AlbumManager Instance;
    public Vector3 GalleryItemLocalScale;
    public UITexture Photo;
    public GameObject ItemParent;
    public GameObject ItemPrefab;

    UIGrid grid;
    UICenterOnChild centerOnChild;
    Dictionary<string, GalleryItem> galleryItems = new Dictionary<string, GalleryItem>();

    void Awake()
    {
        Instance = this;
    }

	void Start () 
    {
        grid = ItemParent.GetComponent<UIGrid>();
        grid.onCustomSort = GridCustomSort;
        centerOnChild = ItemParent.GetComponent<UICenterOnChild>();
        StartCoroutine("LoadImage");
    }
	
	// Update is called once per frame
	void Update () {
	}

    System.Collections.IEnumerator LoadImage()
    {
        System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(ScreenShotAction.GetImagePath());

        System.IO.FileSystemInfo[] files = dir.GetFileSystemInfos();

        int index = 0;
        foreach (System.IO.FileSystemInfo file in files)
        {
            if (file.Extension == ".png")
            {
                CreateGalleryItem("file://" + file.FullName, index);
                index++;
            }
        }
        // This starts only after every PNG has been added, so the first dictionary entry exists
        // whenever the folder held at least one PNG.
        StartCoroutine("SetPhotoTexture");
        yield return null;
    }

    public void CreateGalleryItem(string uri)
    {
        // The current item count is passed as the index, and the grid is flagged so the new child
        // gets placed.
        CreateGalleryItem(uri, galleryItems.Count);
        RePositionNow();
    }

    public void CreateGalleryItem(string uri ,int index)
    {
        var item = Instantiate(ItemPrefab) as GameObject;
        item.transform.parent = ItemParent.transform;
        item.transform.localScale = GalleryItemLocalScale;

        var galleryItem = item.GetComponent<GalleryItem>();
        galleryItem.FilePath = uri;
        // The GameObject name becomes the file name, which GridCustomSort compares, so the grid
        // order follows file names.
        galleryItem.name = System.IO.Path.GetFileName(uri);
        galleryItems.Add(uri,galleryItem);
    }

    System.Collections.IEnumerator SetPhotoTexture()
    {
        if (galleryItems.Count == 0)
            yield break;
        var Uri = galleryItems.ElementAt(0).Key;
        using (WWW www = new WWW(Uri))
        {
            yield return www;
            if (www.isDone)
                Photo.mainTexture = www.texture;
        }
    }

    public void DeleteGalleryItem(string uri)
    {
        GalleryItem galleryItem;
        if (!galleryItems.TryGetValue(uri, out galleryItem))
            return;

        //delete File
        var filePath = uri.Substring("file://".Length );
        var fileInfo = new System.IO.FileInfo(filePath);
        if(fileInfo.Exists)
            fileInfo.Delete();
        
        Destroy(galleryItem.gameObject);
        galleryItems.Remove(uri);
        RePositionNow();
        // Clears the large photo only when no items remain; otherwise it keeps its current
        // texture.
        RePhotoTexture();
    }

    public void RePositionNow()
    {
        grid.repositionNow = true;
    }

    void RePhotoTexture()
    {
        if (galleryItems.Count == 0)
            Photo.mainTexture = null;
    }

    public static int GridCustomSort(Transform a, Transform b)
    {
        // The arguments are swapped, so names sort in descending order: "b.png" is placed before
        // "a.png".
        return string.Compare(b.name, a.name);
    }
}
