/*
 * Applies a timed attack boost. If CanActivate passes, it shows the overlay, starts the cooldown,
 * consumes the item, tints the crosshair and sets the multiplier on each GunController found.
 * StopEffect then searches again after EffectTime and resets those guns to 1.
 */
using System.Collections;
using GlobalData;
using Guns;
using UnityEngine;

public class AttackBoosterItem : BaseItemBehavior
{
    public AttackBoosterItemData itemData;

    CrossHairController _crosshair;
    CrossHairController crosshair
    {
        get
        {
            // Unity's overloaded null check also catches a destroyed crosshair, so a new one is
            // found and cached.
            if (_crosshair == null)
                _crosshair = FindObjectOfType<CrossHairController>();
            return _crosshair;
        }
    }


    public override void ActivateItemEffect()
    {
        if (!CanActivate())
        {
            return;
        }
        TurnOverlayOn(itemData.Overlay, itemData.EffectTime);
        StartCoolingDown();
        ConsumeItem(itemData.Type);
        crosshair.SetCrosshairColor(true);

        GunController[] guns = FindObjectsOfType<GunController>();

        for (int i = 0; i < guns.Length; i++)
        {
            // This is a plain assignment, so a second activation replaces the multiplier instead
            // of stacking it.
            guns[i].AttackPowerMultiply = itemData.Multiply;
        }

        StartCoroutine(Fill(itemData.CooldownTime));
        StartCoroutine(StopEffect(itemData.EffectTime));
    }

    protected override IEnumerator StopEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        GunController[] guns = FindObjectsOfType<GunController>();

        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].AttackPowerMultiply = 1;
        }
        crosshair.SetCrosshairColor(false);
    }
}
