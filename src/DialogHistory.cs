using UnityEngine;

/// <summary>
/// Its prefab's DialogBase gives the close button and the pause.
/// </summary>
public class DialogHistory : MonoBehaviour
{
}
