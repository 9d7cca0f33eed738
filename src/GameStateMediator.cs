/*
 * Single access point to the state machine: Awake stores this as Instance and the GameState on the
 * same object as Root. GameState calls EnterStateNotify and LeaveStateNotify on every enter and
 * leave. These pass the state on to subscribers such as GameStateTrigger.
 */
using UnityEngine;

public class GameStateMediator : MonoBehaviour 
{
    public GameState Root { get; private set; }
    public static GameStateMediator Instance { get; private set; }

    public System.Action<GameState> OnEnterStateNotify;
    public System.Action<GameState> OnLeaveStateNotify;

    void Awake()
    {
        Instance = this;
        // Requires a GameState on the same object.
        Root = GetComponent<GameState>();
    }
	// Use this for initialization
	void Start ()
    {
	}

    // Update is called once per frame
    void Update()
    {
    }

    public void EnterStateNotify(GameState state)
    {
        if (OnEnterStateNotify != null)
            OnEnterStateNotify(state);
    }

    public void LeaveStateNotify(GameState state)
    {
        if (OnLeaveStateNotify != null)
            OnLeaveStateNotify(state);
    }
}
