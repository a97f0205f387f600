/*
 * Extends Button so that every selection state change also swaps the Image material: the shared
 * gray material while disabled, the normal one otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoGrayButton : Button
{
    private Image BtnImage;
    private bool lastState = false;

    void Awake()
    {
        BtnImage = GetComponent<Image>();
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);
        UpdateMaterial(state != SelectionState.Disabled);
    }

    private void UpdateMaterial(bool isInteractable)
    {
        // Without a Managers instance the material is left as it was.
        if (Singleton<Managers>.Instance == null)
        {
            return;
        }
        BtnImage.material = isInteractable ? Singleton<Managers>.Instance.NormalMaterial : Singleton<Managers>.Instance.GrayMaterial;
    }

}
