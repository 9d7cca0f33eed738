/*
 * Concrete subclass that adds nothing to VirtualButtonAbstractBehaviour.
 */
using UnityEngine;

public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
{
}
