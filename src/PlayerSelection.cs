using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buttons of the character selection screen; TouchToPlayer shows them for the tapped character.
/// </summary>
public class PlayerSelection : MonoBehaviour
{
    public int count;
    public GameObject MichealBuyBtn;
    public GameObject TrevorBuyBtn;
    public GameObject FranklinBuyBtn;
    public GameObject SelectMichealBtn;
    public GameObject SelectTrevorBtn;
    public GameObject SelectFranklinBtn;
    public GameObject CharacterPriceBG;
    public GameObject PurchasedText;
    public Text CharacterPrice;
}
