/*
 * Runs a set of actions when a state anywhere in the tree is entered or left, matched by full
 * state path from GameStateMediator's notifications. If no actions are configured, it uses the
 * GameStateAction components on its own object.
 */
using UnityEngine;

public class GameStateTrigger : MonoBehaviour {
    public string TrackerGameStateName;
    public GameStateAction[] Actions;
    
    void Start()
    {
        if (Actions.Length == 0)
            Actions = this.GetComponents<GameStateAction>();
        // Subscribes in Start, so states entered before then are not seen.
        GameStateMediator.Instance.OnEnterStateNotify += OnEnterStateNotify;
        GameStateMediator.Instance.OnLeaveStateNotify += OnLeaveStateNotify;
    }

    void OnDestroy()
    {
        GameStateMediator.Instance.OnEnterStateNotify -= OnEnterStateNotify;
        GameStateMediator.Instance.OnLeaveStateNotify -= OnLeaveStateNotify;
    }

    void OnEnterStateNotify(GameState state)
    {
        // Compared with GetFullStateName, which leaves out the root's name, for example
        // "Menu/Album".
        if (TrackerGameStateName != state.GetFullStateName())
            return;
        foreach (var item in Actions)
        {
            item.Enter();
        }
    }

    void OnLeaveStateNotify(GameState state)
    {
        if (TrackerGameStateName != state.GetFullStateName())
            return;
        foreach (var item in Actions)
        {
            item.Leave();
        }
    }
}
