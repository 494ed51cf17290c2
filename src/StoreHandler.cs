using UnityEngine;

public class StoreHandler : MonoBehaviour
{
    /// <summary>
    /// Static flag set by the rewarded coins button so it can be read from other scripts.
    /// </summary>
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
        get50Coin = true;
    }
    public void CoinPack1click(){
    }
    public void CoinPack2click(){
    }
    public void CoinPack3click(){
    }
}
