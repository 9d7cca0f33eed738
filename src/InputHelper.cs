/*
 * Debounces key polling per key. Within 0.15 seconds of a key's last poll, GetKey returns false
 * without reading input. For example, a poll at 1.00 s blocks that key until 1.15 s. Any poll
 * outside the window, pressed or not, restarts the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InputHelper
{
    public const float NeedDelayTime = 0.15f;
    public static KeyCode LastKey { get; private set; }
    public static float LastTime { get; private set; }
    static readonly Dictionary<KeyCode, float> LastTimes = new Dictionary<KeyCode, float>();

    public static bool GetKey(KeyCode key)
    {
        float lastTime;
        if (LastTimes.TryGetValue(key, out lastTime))
        {
            if (Time.time - lastTime < NeedDelayTime)
            {
                return false;
            }
        }
        LastKey = key;
        LastTime = Time.time;
        LastTimes[key] = Time.time;
        return Input.GetKey(key);
    }
}
