using UnityEngine;

/// <summary>
/// The masks of one character outfit; mask id n is Masks[n - 1].
/// </summary>
public class ActivePlayerMasks : MonoBehaviour
{
    public GameObject[] Masks;
}
