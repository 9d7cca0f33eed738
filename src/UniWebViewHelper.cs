/*
 * Reports whether the app runs on a Retina iOS device; this version always returns false.
 */
using UnityEngine;

public class UniWebViewHelper
{
    public static bool RunningOnRetinaIOS()
    {
        return false;
    }
}
