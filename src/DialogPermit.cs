using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Platform permit: the platform the player may now release on.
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
