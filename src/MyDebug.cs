/*
 * Shows a short-lived on-screen message log and a frame-rate readout when debug is on. Add appends
 * to a shared static list, Update empties it about every clearTime seconds, and OnGUI draws the
 * messages upward from the screen bottom.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDebug : MonoBehaviour
{
	public float IntervalSize = 20;
	public float clearTime = 2;

	public float updateInterval = 0.5f; 

    public bool debug;

	public static bool Debug;

	static List<string> messages = new List<string>();

	float nowClearTime;

	void Start()
	{
		// Add reads this static copy, so messages are dropped until Start has run with debug on.
		Debug = debug;

		if (!debug)
		{
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (nowClearTime < clearTime)
		{
			nowClearTime += Time.deltaTime;
		}
		else
		{
			nowClearTime = 0;
			messages.Clear();
		}

        frames++;

        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Frames counted since the last sample divided by real elapsed seconds, e.g. 30 frames
            // over 0.5 s gives 60.
            currFPS = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }       
	}

    double lastInterval;
    int frames = 0;
    float currFPS;

	void OnGUI()
	{
		for (int i = 0; i < messages.Count; i++)
		{
			GUI.Label(new Rect(0,Screen.height-(i+1)*IntervalSize,Screen.width,IntervalSize), messages[i]);
		}

		GUILayout.Label("FPS:" + currFPS.ToString("f2")); 
	}

	public static void Add(string item)
	{
		if (!Debug)
		{
			return;
		}

		messages.Add(item);
	}
}
