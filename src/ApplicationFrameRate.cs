/*
 * Applies the inspector-set FrameRate as Unity's target frame rate on Awake.
 */
using UnityEngine;

public class ApplicationFrameRate : MonoBehaviour
{
    public int FrameRate = 45;

    void Awake()
    {
        Application.targetFrameRate = FrameRate;
    }
}
