using UnityEngine;

/// <summary>
/// Scene holder of the effect prefabs.
/// </summary>
public class EffectsAccess : MonoBehaviour
{
    [System.Serializable]
    public class Effects
    {
        public GameObject PickupEffect;
    }

    public Effects effects;
}
