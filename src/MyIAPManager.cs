using UnityEngine;

/// <summary>
/// In-app purchases through the app store's billing: removing ads, and coin packs.
/// </summary>
public class MyIAPManager : MonoBehaviour
{
    [System.Serializable]
    public class Product
    {
        public string purchaseID;
        public int coins;

        public Product(string purchaseID, int coins)
        {
            this.purchaseID = purchaseID;
            this.coins = coins;
        }
    }

    /// <summary>
    /// [0] removes ads; [1] to [3] are coin packs.
    /// </summary>
    public static Product[] purchaseIDController =
    {
        new Product("remove_ads", 0),
        new Product("coin_pack_500", 500),
        new Product("coin_pack_1000", 1000),
        new Product("coin_pack_2000", 2000)
    };

    /// <summary>
    /// Nothing changes unless the store answers that the product was paid.
    /// </summary>
    public void BuyProductID(string productId, int index)
    {
        if (!Billing.Purchase(productId))
        {
            Debug.Log("Purchase failed: " + productId);
            return;
        }
        if (index == 0)
        {
            Preferences.Instance.AdsRemoved = 1;
            GameData.SetRemoveAdsStatus();
        }
        else
        {
            Preferences.Instance.Coins += purchaseIDController[index].coins;
        }
    }
}
