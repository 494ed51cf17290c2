using UnityEngine;

/// <summary>
/// Scene holder of the gameplay UI panels.
/// </summary>
public class GameUI : MonoBehaviour
{
    [System.Serializable]
    public class Panels
    {
        public GameObject miniMap;
    }

    public Panels panels;
}
