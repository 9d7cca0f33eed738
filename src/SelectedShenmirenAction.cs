/*
 * Shows the role's real sprite only after enough successful shares, and the lock sprite otherwise.
 */
using UnityEngine;

public class SelectedShenmirenAction : SelectedRoleAction
{
    public string LockSpriteAltas;
    public string LockSpriteName;
    public int UnlockShareCount = 1;

    protected override void OnEnter() {
        if (ShareSDKHelper.ShareSuccessCount >= UnlockShareCount)
        {
            // base.Selected uses the unlocked SpriteAtlas and SpriteName. With UnlockShareCount 1
            // and zero shares, the else branch runs this class's override with the lock sprites.
            base.Selected();
        }
        else
        {
            Selected();
        }
    }

    protected override void Selected()
    {
        SelectedRole.Instance.SetSpriteAtlas(LockSpriteAltas);
        SelectedRole.Instance.SetSpriteResName(LockSpriteName);
    }
}
