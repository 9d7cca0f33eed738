/*
 * On click, shares the content to the chosen platforms through ShareSDKHelper, then moves the root
 * game state to NextGameStateName.
 */
using UnityEngine;

public class UIOneShare : MonoBehaviour
{
    public cn.sharesdk.unity3d.PlatformType[] platformTypes;
    public string content;

    public string NextGameStateName;

    void OnClick()
    {
        ShareSDKHelper.Instance.OneShare(platformTypes, content);

        GameStateMediator.Instance.Root.ChangeState(NextGameStateName);
    }

}
