/*
 * Hierarchical state machine. In Awake, each GameState registers its direct child GameStates by
 * name and the GameStateAction components on its own object. ChangeState takes a slash-separated
 * path such as "A/B", walks down one name per level, and at the last level enters the named child.
 * Entering or leaving updates a static registry of entered states keyed by full path, notifies
 * GameStateMediator, and then runs the enabled actions. Subclasses override BeforeEnterChildState
 * and AfterEnterChildState to decide which children may be active together.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class GameState : MonoBehaviour {
    public bool Active;
    protected GameStateAction[] actions;
    /// <summary>
    /// Sorted by name, so GameStateSerialUnique's index order is alphabetical by child name.
    /// </summary>
    protected SortedDictionary<string, GameState> sortedStates = new SortedDictionary<string, GameState>();
    /// <summary>
    /// Shared by all instances and keyed by the path from GetFullStateName.
    /// </summary>
    public static Dictionary<string, GameState> EnterStates = new Dictionary<string, GameState>();

    public GameState Parent { get; set; }
    public GameState LastEnterState { get; protected set; }

    protected virtual void Awake()
    {
        foreach (Transform item in transform)
        {
            GameState state = item.GetComponent<GameState>();
            if (state != null)
            {
                state.Parent = this;
                // Two sibling states with the same name make Add throw.
                sortedStates.Add(state.name, state);
            }
        }
        // Only components on this object are collected, and each one is told which state owns it.
        actions = this.GetComponents<GameStateAction>();
        foreach (var action in actions)
        {
            action.Manager = this;
        }
    }

    public virtual void ChangeState(string stateName)
    {
        // For example, with "Menu/Album" the "/" is at 4, so "Album" is passed to child "Menu". A
        // leading "/" (index 0) falls through to EnterChildState with the whole string, and an
        // unknown first part is ignored.
        int findIndex = stateName.IndexOf("/");
        if (findIndex > 0)
        {
            var gotoPartName = stateName.Substring(0, findIndex);
            var childPartName = stateName.Substring(findIndex + 1);
            if (sortedStates.ContainsKey(gotoPartName))
            {
                var state = sortedStates[gotoPartName];
                state.ChangeState(childPartName);
            }
        }
        else
        {
            EnterChildState(stateName);
        }
    }

    protected virtual void EnterChildState(string stateName)
    {
        if (!sortedStates.ContainsKey(stateName))
        {
            return;
        }

        if (BeforeEnterChildState(stateName))
        {
            GameState toState = sortedStates[stateName];
            toState.Enter();
            // Recorded after Enter so GameStateUnique can leave this child before the next one
            // enters.
            LastEnterState = toState;
            AfterEnterChildState();
        }
    }

    protected virtual bool BeforeEnterChildState(string stateName)
    {
        return true;
    }

    protected virtual void AfterEnterChildState()
    {
        Active = true;
    }

    public void Enter()
    {
        // The guard lets an already entered state be entered again without a duplicate-key
        // exception.
        if (!EnterStates.ContainsKey(GetFullStateName()))
        {
            EnterStates.Add(GetFullStateName(), this);
        }
        Active = true;
        // The mediator is notified before this state's own actions run.
        GameStateMediator.Instance.EnterStateNotify(this);
        OnEnter();
    }

    protected virtual void OnEnter()
    {
        foreach (var item in actions)
        {
            if (item.enabled)
                item.Enter();
        }
    }

    public void Leave()
    {
        EnterStates.Remove(GetFullStateName());
        Active = false;
        GameStateMediator.Instance.LeaveStateNotify(this);
        OnLeave();
    }

    protected virtual void OnLeave()
    {
        foreach (var item in actions)
        {
            if (item.enabled)
                item.Leave();
        }
    }

    /// <summary>
    /// Cached on first call, so the Parent links set in the parents' Awake must exist before
    /// anything asks for the name.
    /// </summary>
    string fullStateName = string.Empty;
    public string GetFullStateName()
    {
        if (fullStateName == string.Empty)
        {
            string fullName = this.gameObject.name;
            GameState now = Parent;
            // The loop stops before the topmost state, so the root's name is left out: for
            // Root/Menu/Album, the Album state yields "Menu/Album", the same path ChangeState
            // accepts from the root.
            for (; now != null && now.Parent != null; now = now.Parent)
            {
                fullName = now.gameObject.name + "/" + fullName;
            }
            fullStateName = fullName;
        }
        return fullStateName;
    }

    public GameState GetGameState(string stateName)
    {
        int findIndex = stateName.IndexOf("/");
        if (findIndex > 0)
        {
            var gotoPartName = stateName.Substring(0, findIndex);
            var childPartName = stateName.Substring(findIndex + 1);
            if (sortedStates.ContainsKey(gotoPartName))
            {
                var state = sortedStates[gotoPartName];
                return state.GetGameState(childPartName);
            }
        }
        else if (sortedStates.ContainsKey(stateName))
        {
            return sortedStates[stateName];
        }
        Debug.LogWarning("Not Find GameState:" + stateName);
        return null;
    }

    public static void ResetStateExceptOne(GameState me)
    {
        Debug.LogWarning("ResetStateExceptOne Count:" + EnterStates.Count);
        // Iterates backwards by index because Leave removes entries from EnterStates during the
        // loop.
        for (int i = EnterStates.Count - 1; i >= 0; i--)
        {
            GameState state = EnterStates.ElementAt(i).Value;
            if (state == me) continue;
            Debug.LogWarning("Reset State FullName:" + state.GetFullStateName());
            state.Leave();
        }
    }
}
