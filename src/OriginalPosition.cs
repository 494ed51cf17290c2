using UnityEngine;

/// <summary>
/// A character of the selection screen: its number (1 Micheal, 2 Trevor, 3 Franklin) and the trails
/// shown while it is picked.
/// </summary>
public class OriginalPosition : MonoBehaviour
{
    public GameObject Trail1;
    public GameObject Trail2;
    public int PlayerNumber;
}
