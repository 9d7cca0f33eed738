/*
 * On entering its state, switches the root state machine to the configured state path.
 */
using UnityEngine;

public class ChangeGameStateAction : GameStateAction {

    public string EnterGameStateName;

    protected override void OnEnter()
    {
        GameStateMediator.Instance.Root.ChangeState(EnterGameStateName);
    }
}
