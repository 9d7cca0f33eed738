/*
 * Each time this object is enabled, waits 0.3 seconds, then turns the required UICenterOnChild
 * back on and makes it recenter.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UICenterOnChild))]
public class UICenterOnChildHelper : MonoBehaviour
{
    private UICenterOnChild centerOnChild;

    void Start()
    {
        centerOnChild = GetComponent<UICenterOnChild>();
    }

    void OnEnable()
    {
        StartCoroutine("ReCenter");
    }

    IEnumerator ReCenter()
    {
        // The delay also gives Start time to assign centerOnChild on the first enable.
        yield return new WaitForSeconds(0.3f);

        centerOnChild.enabled = true;
        centerOnChild.Recenter();
    }
}
