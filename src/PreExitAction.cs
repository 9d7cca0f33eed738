/*
 * While its state is active, Escape quits the app. Once more than DelayTime seconds have passed
 * since entering, it switches the root state machine to the configured state.
 */
using UnityEngine;

public class PreExitAction : GameStateAction 
{
    public string PrevGameStateName;
    public float DelayTime;

    protected override void OnUpdate ()
    {
        if (InputHelper.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Time.time - EnterTime > DelayTime)
            GameStateMediator.Instance.Root.ChangeState(PrevGameStateName);
    }
}
