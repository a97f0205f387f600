using UnityEngine;

/// <summary>
/// Staff art: the head icons, by icon id.
/// </summary>
public class StuffManager : Singleton<StuffManager>
{
    [SerializeField]
    private Sprite[] HeadIcons;

    public Sprite GetHeadIcon(int iconID)
    {
        return HeadIcons[iconID];
    }
}
