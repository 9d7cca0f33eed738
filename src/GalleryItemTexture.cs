/*
 * Loads one gallery item's image into its UITexture after a random delay of 0.1 to 2 seconds,
 * which staggers the requests across items. When the load ends it marks itself loaded and raises
 * OnLoadComplete. In Start it registers itself on the parent GalleryItem so a click can hand it to
 * the large view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GalleryItemTexture : MonoBehaviour 
{
    public System.Action<GalleryItemTexture> OnLoadComplete;
    private GalleryItem galleryItem;
    private float randLoadTime;

    public bool LoadCompleted { get; private set; }
    public UITexture NowUITexture { get; private set; }

	void Start () 
    {
        NowUITexture = GetComponent<UITexture>();
        // Requires the parent object to carry a GalleryItem.
        galleryItem = transform.parent.GetComponent<GalleryItem>();
        galleryItem.ItemTexture = this;
        randLoadTime = Random.Range(0.1f, 2f);
        StartCoroutine("LoadImage");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    System.Collections.IEnumerator LoadImage()
    {
        yield return new WaitForSeconds(randLoadTime);
        using (WWW www = new WWW(galleryItem.FilePath))
        {
            yield return www;
            if (www.isDone)
                NowUITexture.mainTexture = www.texture;
            // The flag is set and listeners are notified whether or not the texture was assigned.
            LoadCompleted = true;
            if(OnLoadComplete != null)
                OnLoadComplete(this);
        }
    }
}
