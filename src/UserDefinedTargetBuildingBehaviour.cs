/*
 * Concrete subclass that adds nothing to UserDefinedTargetBuildingAbstractBehaviour.
 */
using UnityEngine;

public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
{
}
