using UnityEngine;

public class UITweenAction : GameStateAction
{
    public UITweener Tweener;

    public bool IsReverse;

    void Start()
    {
        if (Tweener == null)
            Tweener = GetComponent<UITweener>();
        // Disabled at start so the tween runs only while the state is active.
        Tweener.enabled = false;
    }

    protected override void OnEnter()
    {
        Tweener.enabled = true;
        // When IsReverse is true the tween plays backwards. When it is false the tween plays
        // forwards.
        if (IsReverse)
            Tweener.PlayReverse();
        else
            Tweener.Play();
    }

    protected override void OnLeave()
    {
        Tweener.enabled = false;
    }

    void TweenerFinish()
    {
        Tweener.enabled = false;
    }
}
