/*
 * Advances a named GameStateSerialUnique one step, both when its state is entered and when its
 * object is clicked. The target is looked up once in Start; if the path does not resolve to that
 * type, calls do nothing.
 */
using UnityEngine;

public class NextGameStateAction : GameStateAction {

    public string SerialUniqueStateName;
    private GameStateSerialUnique serialUniqueState;

	void Start () {
        serialUniqueState = GameStateMediator.Instance.Root.GetGameState(SerialUniqueStateName) as GameStateSerialUnique;
	}

    void OnClick () 
    {
        NextGameState();
    }

    protected override void OnEnter()
    {
        NextGameState();
    }

    protected void NextGameState()
    {
        if (serialUniqueState != null)
            serialUniqueState.NextGameState();
    }
}
