/*
 * Sets up the gameplay scene around the saved player choices. Awake reads the character, outfit
 * and mask from GameData, hides every outfit object, activates the one chosen outfit with its
 * selected mask, moves it to a random spawn point and makes the camera follow it. Start then
 * resets the shared Constants mission state and activates the level object for the saved level.
 * Other scripts reach this component through the lazily found Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSpawner : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, filled on first read.
    /// </summary>
    private static LevelSpawner _instance;
    public GameObject[] securityCameras;
    public Transform[] PlayerSpawnPoints;
    [HideInInspector]
    public GameObject Player;
    public GameObject[] MichealOutfits;
    public GameObject[] TrevorOutfits;
    public GameObject[] FranklinOutfits;
    /// <summary>
    /// PlayerIndex, Outfit and mask are 1-based selections read once in Awake.
    /// </summary>
    private int PlayerIndex;
    private int Outfit;
    private int mask;
    [HideInInspector]
    public LevelDetails levelDef;

    public GameObject[] Levels;
    public GameObject[] Weapons;

    public Text _objective;
    public int DesiredLevel;
    private Hudscript hud;

    /// <summary>
    /// Finds the first LevelSpawner in the scene on first use and returns the cached one
    /// afterwards; it is null if the scene has none.
    /// </summary>
    public static LevelSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<LevelSpawner>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        PlayerIndex = GameData.GetCurrentPlayer();
        Outfit = GameData.GetOutfitEquipped();
        mask = GameData.GetMaskEquipped();

        // Every outfit of all three characters is switched off first, so only the one activated
        // below stays visible.
        for (int i = 0; i < MichealOutfits.Length; i++)
        {
            MichealOutfits[i].SetActive(false);
        }
        for (int i = 0; i < TrevorOutfits.Length; i++)
        {
            TrevorOutfits[i].SetActive(false);
        }
        for (int i = 0; i < FranklinOutfits.Length; i++)
        {
            FranklinOutfits[i].SetActive(false);
        }
        // PlayerIndex 1, 2 and 3 pick the Micheal, Trevor and Franklin arrays, and Outfit is
        // 1-based, so PlayerIndex 2 with Outfit 3 activates TrevorOutfits[2]; any other
        // PlayerIndex uses MichealOutfits[0] whatever Outfit holds.
        switch (PlayerIndex)
        {
            case 1:
                Player = MichealOutfits[Outfit - 1];
                Player.SetActive(true);
                // All masks on the chosen outfit are hidden, then a mask value of 1 or more shows
                // Masks[mask - 1]; mask 3 shows Masks[2], and 0 leaves every mask hidden.
                for (int i = 0; i < Player.GetComponent<ActivePlayerMasks>().Masks.Length; i++)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[i].SetActive(false);
                }

                if (mask >= 1)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[mask - 1].SetActive(true);
                }
                break;

            case 2:
                Player = TrevorOutfits[Outfit - 1];
                Player.SetActive(true);
                for (int i = 0; i < Player.GetComponent<ActivePlayerMasks>().Masks.Length; i++)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[i].SetActive(false);
                }

                if (mask >= 1)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[mask - 1].SetActive(true);
                }
                break;

            case 3:
                Player = FranklinOutfits[Outfit - 1];
                Player.SetActive(true);
                for (int i = 0; i < Player.GetComponent<ActivePlayerMasks>().Masks.Length; i++)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[i].SetActive(false);
                }

                if (mask >= 1)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[mask - 1].SetActive(true);
                }
                break;

            default:
                Player = MichealOutfits[0];
                Player.SetActive(true);
                for (int i = 0; i < Player.GetComponent<ActivePlayerMasks>().Masks.Length; i++)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[i].SetActive(false);
                }

                if (mask >= 1)
                {
                    Player.GetComponent<ActivePlayerMasks>().Masks[mask - 1].SetActive(true);
                }
                break;
        }
        // Integer Random.Range excludes the max, so spawnPoint is 0 to 3 and PlayerSpawnPoints needs
        // at least four entries.
        int spawnPoint = Random.Range(0, 4);
        Player.transform.position = PlayerSpawnPoints[spawnPoint].position;
        Player.transform.rotation = PlayerSpawnPoints[spawnPoint].rotation;
        // The camera follows whichever outfit object was activated above.
        AIContoller.manager.playerCamera.target = Player.transform;
    }

    /// <summary>
    /// Runs after every Awake, so Player is already placed; the Constants flags and counters are
    /// reset here because they are shared state that would otherwise carry over from an earlier
    /// mission.
    /// </summary>
    private void Start()
    {
        Constants.alarmPlayed = false;
        Constants.levelComplete = false;
        Constants.enemiesKilled = 0;
        Constants.totalEnemies = 0;
        hud = Hudscript.Instance;
        Spawner();
    }
    private void Spawner()
    {
        // GetCurrentLevel is 1-based: level 1 activates Levels[0].
        Levels[GameData.GetCurrentLevel() - 1].SetActive(true);
    }
}
