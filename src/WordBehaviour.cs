/*
 * Concrete subclass that adds nothing to WordAbstractBehaviour.
 */
using UnityEngine;

public class WordBehaviour : WordAbstractBehaviour
{
}
