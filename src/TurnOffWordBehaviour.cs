using UnityEngine;

/// <summary>
/// Only acts when the runtime is enabled; otherwise the placeholder renderer and text stay visible.
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{
    private void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // We destroy the Mesh Renderer and Text if the QCAR Runtime has been enabled
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);

            Transform text = transform.FindChild("Text");
            // A missing Text child is skipped instead of being dereferenced.
            if (text != null)
            {
                Destroy(text.gameObject);
            }
        }
    }
}
