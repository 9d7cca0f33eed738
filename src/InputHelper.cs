using UnityEngine;

public static class InputHelper
{
    public const float NeedDelayTime = 0.15f;
    public static KeyCode LastKey { get; private set; }
    public static float LastTime { get; private set; }

    /// <summary>
    /// The same key polled within 0.15 s of its last accepted poll reports false, so a held key
    /// fires about every 0.15 s.
    /// </summary>
    public static bool GetKey(KeyCode key)
    {
        if (LastKey == key)
        {
            if (Time.time - LastTime < NeedDelayTime)
            {
                return false;
            }
        }
        LastKey = key;
        LastTime = Time.time;
        return Input.GetKey(key);
    }
}
