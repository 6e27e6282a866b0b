using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Offers to spend a revive item after a loss.
/// </summary>
public class RevivePopUpController : MonoBehaviour
{
    public UnityEvent e_OnCloseRevivePopUp = new UnityEvent();
    public UnityEvent e_OnUseReviveItem = new UnityEvent();

    public void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The use button.
    /// </summary>
    public void OnClickUse()
    {
        gameObject.SetActive(false);
        e_OnUseReviveItem.Invoke();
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
