/*
 * While its state is active, pressing Escape (debounced by InputHelper) switches the root state
 * machine to the configured state.
 */
using UnityEngine;

public class ExitWebViewAction : GameStateAction 
{
    public string PrevGameStateName;
	protected override void OnUpdate () 
    {
        if (InputHelper.GetKey(KeyCode.Escape)) {
            GameStateMediator.Instance.Root.ChangeState(PrevGameStateName);
		}
	}
}
