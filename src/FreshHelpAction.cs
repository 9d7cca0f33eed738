/*
 * On the first run, enters the owner's serial sequence and stores a PlayerPrefs flag; later runs
 * jump straight to the next state.
 */
using UnityEngine;

public class FreshHelpAction : GameStateAction
{
    public string NextGameStateName;

    private bool isFirst = true;
    void Start()
    {
        // The flag is read only here, so the flag set in OnEnter takes effect from the next
        // launch.
        if (PlayerPrefs.HasKey("CompleteFreshHelp"))
            isFirst = false;
    }

    protected override void OnEnter()
    {
        if (!isFirst)
        {
            GameStateMediator.Instance.Root.ChangeState(NextGameStateName);
        }
        else
        {
            PlayerPrefs.SetInt("CompleteFreshHelp", 1);
            var manager = Manager as GameStateSerialUnique;
            manager.NextGameState();
        }
    }
}
