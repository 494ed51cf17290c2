using UnityEngine;

/// <summary>
/// The weapons and masks shown on the store's character; Hudscript shows one of each.
/// </summary>
public class ChangeMasks : MonoBehaviour
{
    public GameObject[] weapons;
    public GameObject[] Masks;
}
