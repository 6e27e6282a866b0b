using System.Collections;
using GlobalData;
using PlayerData;
using UnityEngine;

/// <summary>
/// An item the player uses in a level: it cools down after use and is taken from the inventory.
/// </summary>
public abstract class BaseItemBehavior : MonoBehaviour
{
    private bool isCoolingDown;

    public abstract void ActivateItemEffect();

    protected bool CanActivate()
    {
        return !isCoolingDown;
    }

    /// <summary>
    /// Shows the item's overlay for the effect's time.
    /// </summary>
    protected void TurnOverlayOn(GameObject overlay, float time)
    {
        overlay.SetActive(true);
        StartCoroutine(TurnOverlayOff(overlay, time));
    }

    private IEnumerator TurnOverlayOff(GameObject overlay, float time)
    {
        yield return new WaitForSeconds(time);
        overlay.SetActive(false);
    }

    protected void StartCoolingDown()
    {
        isCoolingDown = true;
    }

    protected void ConsumeItem(ItemType type)
    {
        PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(type).Quantity--;
    }

    /// <summary>
    /// Fills the cool-down over the time, after which the item can be used again.
    /// </summary>
    protected IEnumerator Fill(float time)
    {
        yield return new WaitForSeconds(time);
        isCoolingDown = false;
    }

    protected virtual IEnumerator StopEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
}
