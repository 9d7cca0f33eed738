/*
 * Steps through its children one at a time in sorted-name order, using an index that starts at -1.
 * With Loop set, stepping past either end wraps around. Entering goes through GameStateUnique, so
 * the previous child leaves first.
 */
using System.Linq;

public class GameStateSerialUnique : GameStateUnique
{
    public bool Loop;
    int currentStateIndex = -1;

    public void ResetGameState()
    {
        currentStateIndex = -1;
        LastEnterState = null;
    }

    public void NextGameState()
    {
        currentStateIndex++;
        // CanNext is checked after the increment, so with 3 children index 3 fails the check and
        // wraps to 0. Without Loop, index 3 enters nothing and stays 3.
        if (Loop && !CanNext())
        {
            currentStateIndex = 0;
        }

        EnterGameState(currentStateIndex);
    }

    public void PrevGameState()
    {
        currentStateIndex--;
        if (Loop && currentStateIndex < 0)
        {
            // For example, going back from index 0 with 3 children gives -1, which wraps to 2.
            currentStateIndex = sortedStates.Count - 1;
        }
        EnterGameState(currentStateIndex);
    }

    protected void EnterGameState(int index)
    {
        // An out-of-range index enters nothing, but currentStateIndex keeps that value.
        if (index < 0 || index >= sortedStates.Count)
            return;
        string stateName = sortedStates.ElementAt(index).Key;
        EnterChildState(stateName);
    }

    public void RePlay()
    {
        if (currentStateIndex < 0 || currentStateIndex >= sortedStates.Count)
            return;
        GameState state = sortedStates.ElementAt(currentStateIndex).Value;
        // Re-enters the current child directly, bypassing the same-name check in
        // BeforeEnterChildState.
        state.Enter();
        LastEnterState = state;
    }

    public bool CanNext()
    {
        // Compares only the current index, including -1, against the child count.
        return currentStateIndex < sortedStates.Count;
    }

    public bool CanPrevious()
    {
        return currentStateIndex > 0;
    }

    public bool CanRePlay()
    {
        return currentStateIndex >= 0 && currentStateIndex < sortedStates.Count;
    }
}
