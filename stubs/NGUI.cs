// Stand-in for the NGUI user-interface library (global namespace), which no registry serves: a small
// working replacement with only the members that the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    /// <summary>Replaces the list with the one callback.</summary>
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    /// <summary>Appends the callback unless it is already there.</summary>
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Any(d => d.callback.Equals(callback))) list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToList()) d.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

/// <summary>What Resources.Load gives for an atlas: the art is missing, so its sprites are blank
/// squares of spriteSize pixels.</summary>
public class UIAtlas : UnityEngine.Object
{
    public int spriteSize = 64;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public UIAtlas atlas;

    /// <summary>Scales the transform to the sprite's size in pixels.</summary>
    public void MakePixelPerfect()
    {
        if (atlas != null) transform.localScale = new Vector3(atlas.spriteSize, atlas.spriteSize, 1);
    }
}

/// <summary>Lays its shown children out in a row, cellWidth apart, in onCustomSort's order.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public Comparison<Transform> onCustomSort;
    public bool repositionNow;

    void Start() { repositionNow = true; }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        var children = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
        if (onCustomSort != null) children.Sort(onCustomSort);
        for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(i * cellWidth, 0, 0);
    }
}

/// <summary>Scrolls its object so that the shown child nearest the centre stands at the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    public void Recenter()
    {
        var centre = -transform.localPosition.x;
        var nearest = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .OrderBy(t => Math.Abs(t.localPosition.x - centre)).FirstOrDefault();
        if (nearest == null) return;
        centeredObject = nearest.gameObject;
        transform.localPosition = new Vector3(-nearest.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }
}

/// <summary>Moves its object from 'from' to 'to' over duration seconds, forward or back, while enabled.</summary>
public class UITweener : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    public float tweenFactor { get; private set; }
    bool forward = true;

    public void Play() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    void Update()
    {
        tweenFactor = Math.Clamp(tweenFactor + (forward ? 1 : -1) * Time.deltaTime / duration, 0, 1);
        transform.localPosition = Vector3.Lerp(from, to, tweenFactor);
    }
}
