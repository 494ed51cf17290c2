/*
 * Handles store button clicks. Each button sets a static flag naming the reward clicked. The coin
 * pack buttons also ask MyIAPManager to buy the product at index 1, 2 or 3 of its purchase list,
 * passing the same index.
 */
using UnityEngine;

public class StoreHandler : MonoBehaviour
{
    public static bool get50Coin;
    public static bool pack1;
    public static bool pack2;
    public static bool pack3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void WatchVideoToget50Clikc(){
        // Only raises the flag, and no coins are added here.
        get50Coin = true;
    }
    public void CoinPack1click(){
        pack1 = true;
        FindObjectOfType<MyIAPManager>().BuyProductID(MyIAPManager.purchaseIDController[1].purchaseID, 1);
    }
    public void CoinPack2click(){
        pack2 = true;
        FindObjectOfType<MyIAPManager>().BuyProductID(MyIAPManager.purchaseIDController[2].purchaseID, 2);
    }
    public void CoinPack3click(){
        pack3 = true;
        FindObjectOfType<MyIAPManager>().BuyProductID(MyIAPManager.purchaseIDController[3].purchaseID, 3);
    }
}
