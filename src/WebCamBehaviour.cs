/*
 * Concrete WebCamAbstractBehaviour subclass; it requires a Camera on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
}
