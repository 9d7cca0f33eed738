/*
 * Wraps a static Android Java class. Awake stores Instance, loads the class and starts the share
 * SDK. OpenAlbumImage calls another static method on the same class.
 */
using UnityEngine;

public class NativeUtils : MonoBehaviour {

    AndroidJavaClass jc ;

    public static NativeUtils Instance { get; set; }

    void Awake()
    {
        Instance = this;
       jc  = new AndroidJavaClass("com.lorbevel.NativeUtils");
       StartShareSDK();
    }

    public void StartShareSDK()
    {
        jc.CallStatic("startShareSDK");
    }

    public void OpenAlbumImage()
    {
        jc.CallStatic("openAlbumImage");
    }
}
