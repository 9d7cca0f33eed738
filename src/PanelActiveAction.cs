/*
 * Shows the panel while its state is entered and hides it when the state is left.
 */
using UnityEngine;

public class PanelActiveAction : GameStateAction 
{
    public GameObject Panel;

    protected override void OnEnter ()
    {
        NGUITools.SetActive(Panel,true);
    }

    protected override void OnLeave()
    {
        NGUITools.SetActive(Panel, false);
    }
}
