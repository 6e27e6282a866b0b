using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Offers to buy a revive item after a loss when the player has none; it stays open while the
/// purchase runs.
/// </summary>
public class BuyRevivePopUpController : MonoBehaviour
{
    public UnityEvent e_OnCloseRevivePopUp = new UnityEvent();
    public UnityEvent e_OnCompleteBuyReviveItem = new UnityEvent();

    public void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The buy button.
    /// </summary>
    public void OnClickBuy()
    {
        e_OnCompleteBuyReviveItem.Invoke();
    }

    /// <summary>
    /// The close button.
    /// </summary>
    public void OnClickClose()
    {
        gameObject.SetActive(false);
        e_OnCloseRevivePopUp.Invoke();
    }
}
