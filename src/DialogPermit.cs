using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 平台许可: the platform the player may now release on.
/// </summary>
public class DialogPermit : MonoBehaviour
{
    [SerializeField]
    private Text txtName;

    public void InitWithInfo(GamePlatform platform)
    {
        txtName.text = platform.Name;
    }
}
