/*
 * When clicked, opens this item's photo in the large view, passing its file URI and texture
 * component.
 */
using UnityEngine;

public class GalleryItem : MonoBehaviour 
{
    public string FilePath;

    public GalleryItemTexture ItemTexture;

    void OnClick()
    {
        GalleryBigPhoto.Instance.EnterBigPhotoState(FilePath,ItemTexture);
    }
}
