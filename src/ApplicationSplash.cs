/*
 * Draws one randomly chosen texture full screen on every GUI pass while the named scene loads
 * asynchronously.
 */
using UnityEngine;

public class ApplicationSplash : MonoBehaviour {
	public string LeaveName;

	public Texture2D[] RandomTexture;

	private int randomIndex;

	// Use this for initialization
	void Start () {
		var r = new System.Random ();
		randomIndex = r.Next (0,RandomTexture.Length);

		Application.LoadLevelAsync (LeaveName);
	}

	void OnGUI(){
		GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), RandomTexture [randomIndex]);
	}
}
