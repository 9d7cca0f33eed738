/*
 * Counts launches in PlayerPrefs. It quits at start if today is earlier than the stored last-run
 * date. Every frame, it quits on Escape or once today is past endDate.
 */
using UnityEngine;
using System;

public class LimitedTimeAndExit : MonoBehaviour
{
    private int useCount ;
    public string endDate="2014-5-25";
    // Use this for initialization
	void Start () {
        useCount = PlayerPrefs.HasKey("UseCount") ? PlayerPrefs.GetInt("UseCount") : 0;
        useCount++;
        PlayerPrefs.SetInt("UseCount", useCount);

        //限时使用
        DateTime now = DateTime.Today;
        if (PlayerPrefs.HasKey("LastRunDate"))
        {
            // Parsed with the current culture, matching the ToString format written below.
            DateTime LastDate = DateTime.Parse(PlayerPrefs.GetString("LastRunDate"));
            if (now < LastDate)
            {
                Debug.LogError("modify date,quit");
                Application.Quit();
                return;
            }
        }
        // Reached only when the date check passed, so an earlier date is never stored.
        PlayerPrefs.SetString("LastRunDate", now.ToString());
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        //是否超时
        DateTime endTime = DateTime.Parse(endDate);
        DateTime now = DateTime.Today;
        TimeSpan timeleft = endTime - now;
        // Days is negative only from the day after endDate onwards; on endDate itself it is 0 and
        // the app keeps running.
        if (timeleft.Days < 0)
        {
            Application.Quit();
        }
	}
}
