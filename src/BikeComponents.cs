using UnityEngine;

/// <summary>
/// A bike and its rider.
/// </summary>
public class BikeComponents : MonoBehaviour
{
    public Transform Rider;

    /// <summary>
    /// The rider falls off: it no longer moves with the bike.
    /// </summary>
    public void KillRider()
    {
        Rider.parent = null;
    }
}
