// Stand-in for the QCAR (Vuforia) AR camera library (global namespace), which no registry serves:
// a plain device stand-in with only the members that the scripts in src/ call.
using UnityEngine;

public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
public abstract class WordAbstractBehaviour : MonoBehaviour { }

public static class QCARRuntimeUtilities
{
    /// <summary>As on a device, where the runtime runs.</summary>
    public static bool IsQCAREnabled() { return true; }
}

public class Tracker
{
    public bool IsActive { get; private set; }
    public bool Start() { return IsActive = true; }
    public void Stop() { IsActive = false; }
}

public class ImageTracker : Tracker { }

public class TrackerManager
{
    public static readonly TrackerManager Instance = new TrackerManager();
    readonly ImageTracker imageTracker = new ImageTracker();

    public T GetTracker<T>() where T : Tracker { return imageTracker as T; }
}

/// <summary>Keeps the direction it was initialised with and whether it runs.</summary>
public class CameraDevice
{
    public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }

    public static readonly CameraDevice Instance = new CameraDevice();
    CameraDirection direction;
    bool initialised;
    public bool IsRunning { get; private set; }

    public CameraDirection GetCameraDirection() { return direction; }

    public bool Init(CameraDirection cameraDirection)
    {
        if (initialised) return false;
        direction = cameraDirection;
        return initialised = true;
    }

    public bool Deinit()
    {
        Stop();
        initialised = false;
        return true;
    }

    public bool Start() { return IsRunning = initialised; }

    public bool Stop()
    {
        IsRunning = false;
        return true;
    }
}
