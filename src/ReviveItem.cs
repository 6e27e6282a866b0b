using System.Collections;
using GlobalData;
using UnityEngine.Events;

/// <summary>
/// Spends a revive item; the revive completes a frame later.
/// </summary>
public class ReviveItem : BaseItemBehavior
{
    public UnityEvent e_OnCompleteReviveEffect = new UnityEvent();

    public override void ActivateItemEffect()
    {
        ConsumeItem(ItemType.Revive);
        StartCoroutine(CompleteReviveEffect());
    }

    private IEnumerator CompleteReviveEffect()
    {
        yield return null;
        e_OnCompleteReviveEffect.Invoke();
    }
}
