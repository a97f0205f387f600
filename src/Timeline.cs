using UnityEngine;

/// <summary>
/// The main scene's timeline settings.
/// </summary>
public class Timeline : Singleton<Timeline>
{
    /// <summary>
    /// Whether marketing is offered while a game is in development.
    /// </summary>
    public bool isPromotionActive;
}
