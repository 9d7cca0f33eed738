/*
 * Binds the previous and next buttons to step through the owning GameStateSerialUnique's children.
 * Entering this state rebinds both buttons, resets the sequence and enters the first child. The
 * owner must be a GameStateSerialUnique, or the cast throws.
 */
using UnityEngine;

public class SelectRoleAction : GameStateAction
{
    public UIButton PrevButton;
    public UIButton NextButton;

    protected override void OnEnter ()
    {
        EventDelegate.Set(PrevButton.onClick, PrevRole);
        EventDelegate.Set(NextButton.onClick, NextRole);
        var serialUnique = (GameStateSerialUnique)Manager;
        // The reset sets the index to -1 and clears LastEnterState, so NextGameState enters index
        // 0 even if that child was the last one entered.
        serialUnique.ResetGameState();
        serialUnique.NextGameState();
    }

    protected override void OnLeave ()
    {
    }

    void PrevRole()
    {
        ((GameStateSerialUnique)Manager).PrevGameState();
    }

    void NextRole()
    {
        ((GameStateSerialUnique)Manager).NextGameState();
    }
}
