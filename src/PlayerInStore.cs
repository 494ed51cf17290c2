using UnityEngine;

/// <summary>
/// The outfits of each character on the store's stage; Hudscript shows the one picked.
/// </summary>
public class PlayerInStore : MonoBehaviour
{
    public GameObject[] MichealOutfits;
    public GameObject[] TrevorOutfits;
    public GameObject[] FranklinOutfits;
}
