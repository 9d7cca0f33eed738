using UnityEngine;
using System.Collections;

/// <summary>
/// Example from the scene: 
/// 1. This shows how to save a screenshot with an "after save" delegate
/// 2. This also shows how to save a unity Texture2D asset as a PNG to the device
/// </summary>
public class DemoScript : MonoBehaviour 
{	
	public Texture2D texture;
	
	private bool savedScreenshot = false;
	private bool savedExistingImage = false;
	private bool hideGUI = false;
	
	void Start()
	{
		// be sure to register your delegate for the respective function to be notified when your screenshot is finished with 'Save' or 'SaveExisting'
		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
		ScreenshotManager.ImageFinishedSaving += ImageAssetSaved;
	}

	void OnDestroy()
	{
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
		ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
	}
	
	void OnGUI()
	{
		GUILayout.Label("Example scene showing: \n1. how to save a screenshot\n2. how to save an image from your assets");
	
		if(!hideGUI)
		{
			// create your own GUI aside from Screenshot Manager and call Save when ready to take a screenshot
			if(GUILayout.Button("Take Screenshot", GUILayout.Width(200), GUILayout.Height(80)))
			{
				StartCoroutine(ScreenshotManager.Save("MyScreenshot", "ScreenshotApp", true));
				// Started in the same frame as Save, so this GUI is hidden only for that frame.
				StartCoroutine(HideGUI());
			}
			if(savedScreenshot)
			{
				GUILayout.Label("Screenshot was successfully saved");
			}
		
			GUILayout.Space(40);
			
			// here's an example of how to save an existing image with Screenshot manager, we're using the attached 'texture' reference for this example
			GUILayout.Label(texture);
			
			// EncodeToPNG needs a texture imported with read access, or it throws.
			if(GUILayout.Button("Save " + texture.name, GUILayout.Width(200), GUILayout.Height(80)))
			{
				// in order to save the image asset you need to have a bytes array
				byte[] bytes = texture.EncodeToPNG();			

// call SaveExisting with the byte[], this requires you to specify the image format, the filename, and whether or not you want the image in your main saved photos folder on the device
				StartCoroutine(ScreenshotManager.SaveExisting(bytes, "Image", "MyImage", true));
			}
			
			if(savedExistingImage)
			{
				GUILayout.Label(texture.name + " was successfully saved");
			}
		}
	}
	
	/// <summary>
	/// WaitForEndOfFrame resumes after the frame has rendered, so exactly one frame is drawn
	/// without the buttons.
	/// </summary>
	IEnumerator HideGUI()
	{
		// hide the GUI so the screenshot cleanly displays
		hideGUI = true;
		yield return new WaitForEndOfFrame();
		hideGUI = false;
	}
	
	void ScreenshotSaved()
	{
		Debug.Log("screenshot finished saving");
		// Never cleared, so the success label stays for the rest of the session.
		savedScreenshot = true;
	}
	
	void ImageAssetSaved()
	{
		Debug.Log(texture.name + " finished saving");
		savedExistingImage = true;
	}
}
