/*
 * Keeps at most one child active. Entering a new child leaves the previous one, re-entering the
 * current one is refused, and leaving this state also leaves its active child.
 */
using UnityEngine;

public class GameStateUnique : GameState
{
    protected override bool BeforeEnterChildState(string stateName)
    {
        if (LastEnterState != null)
        {
            // Compares GameObject names, which are also the sortedStates keys.
            if (LastEnterState.name == stateName)
                return false;
            LastEnterState.Leave();
        }
        return true;
    }

    protected override void OnLeave()
    {
        base.OnLeave();
        if (LastEnterState != null)
        {
            LastEnterState.Leave();
            LastEnterState = null;
        }
    }
}
