using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Attached with LevelManagerScript on GamePlay Scene.
/// Activated the players and maps based on the user perr selection or set in inspector
/// </summary>

public class levelManager : MonoBehaviour
{
    [Header("Level To Active")]
    public GameObject[] Levels;
    [Header("Players")]
    public GameObject[] Players;
    [Header("Spawning points Players")]
    public GameObject[] spawningPoints;

    private int curLevel;
    private int selectedPlayer;
    // Start is called before the first frame update
    void Start()
    {
        // Both stored values are one-based; a value of 0 or above the array length throws here.
        // Level 3 activates Levels[2].
        curLevel = Preferences.Instance.Level;
        selectedPlayer = Preferences.Instance.Itemselected;
        // Itemselected loads with a default of 0, so a fresh save reaches this line only after an
        // item was picked.
        Players[selectedPlayer-1].SetActive(true);
        Levels[curLevel-1].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
