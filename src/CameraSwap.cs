/*
 * On click, swaps the device camera between front and back. It stops the image tracker and the
 * camera, deinitialises the camera, reinitialises it facing the other way, then restarts both.
 */
using UnityEngine;

public class CameraSwap : MonoBehaviour {

	 void OnClick()
     {
         TrackerManager.Instance.GetTracker<ImageTracker>().Stop();
 
         // Read before the camera is stopped; it picks the new direction.
         CameraDevice.CameraDirection cdir = CameraDevice.Instance.GetCameraDirection();
         CameraDevice.Instance.Stop();
         CameraDevice.Instance.Deinit();
 
         // Default counts as back-facing, so it switches to front.
         if (cdir == CameraDevice.CameraDirection.CAMERA_DEFAULT
                       || cdir == CameraDevice.CameraDirection.CAMERA_BACK)
         {
                CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_FRONT);
         }
         else
         {
                CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_BACK);
         }
 
         CameraDevice.Instance.Start();
         TrackerManager.Instance.GetTracker<ImageTracker>().Start();
     }
}
