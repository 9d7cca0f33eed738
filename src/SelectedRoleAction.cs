/*
 * On entering its state, sets the shared SelectedRole to this action's atlas and sprite name.
 */
using UnityEngine;

public class SelectedRoleAction : GameStateAction
{
    public string SpriteAtlas;
    public string SpriteName;

    protected override void OnEnter() {
        Selected();
    }

    protected virtual void Selected()
    {
        SelectedRole.Instance.SetSpriteAtlas(SpriteAtlas);
        SelectedRole.Instance.SetSpriteResName(SpriteName);
    }
}
