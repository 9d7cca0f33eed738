/*
 * On click, switches the root game state machine into each listed state in turn, optionally only
 * while a named guard state is active.
 */
using UnityEngine;

public class UIChangeGameState : MonoBehaviour
{
    public string WorkInGameStateName;
    public string[] EnterGameStateNames;

    void OnClick()
    {
        // An empty name skips the guard, so the states always change.
        if (WorkInGameStateName != string.Empty)
        {
            GameState gameState = GameStateMediator.Instance.Root.GetGameState(WorkInGameStateName);
            if (!gameState.Active)
                return;
        }

        foreach (var str in EnterGameStateNames)
        {
            GameStateMediator.Instance.Root.ChangeState(str);
        }
    }

}
