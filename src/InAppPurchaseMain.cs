using ApplicationCore.Singletons;
using Billing;
using GlobalData;
using PlayerData;

/// <summary>
/// Buys in-app products through the store; a paid revive is added and spent at once.
/// </summary>
public class InAppPurchaseMain : SingletonMonoBehaviour<InAppPurchaseMain>
{
    public void BuyItemInApp(string productId)
    {
        BillingClient.Purchase(productId, OnPurchaseResult);
    }

    private void OnPurchaseResult(string productId, bool paid)
    {
        if (paid && productId == "buy_revive_ingame")
        {
            PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.Revive).Quantity++;
            GameController.Instance.SuccessRevive();
        }
    }
}
