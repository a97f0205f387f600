using UnityEngine;

/// <summary>
/// Shared assets, such as the materials AutoGrayButton swaps.
/// </summary>
public class Managers : Singleton<Managers>
{
    public Material NormalMaterial;
    public Material GrayMaterial;
}
