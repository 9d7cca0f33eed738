/*
 * While its state is active, Escape (debounced by InputHelper) changes the root state machine to
 * each listed state path in order.
 */
using UnityEngine;

public class WaitExitAction : GameStateAction 
{
    public string[] NextGameStateNames;

    protected override void OnUpdate()
    {
        if (InputHelper.GetKey(KeyCode.Escape)) {
            foreach (var stateName in NextGameStateNames)
            {
                GameStateMediator.Instance.Root.ChangeState(stateName);
            }
        }
    }
}
