/*
 * Reacts when the player's trigger touches tagged objects. Each mission marker hides itself, sets
 * Constants.selectedLevel, prepares its mission through MissionManager or CreateAI, and shows its
 * objective text. Weapon pickups are handed to the action button through the static ActionType and
 * ActionTriggerObject. OnTriggerExit hides that button, along with the bomb button that
 * OnTriggerStay shows. Start caches the shared scene objects that every trigger handler uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerDetection : MonoBehaviour
{
    private Hudscript hud;
    private MissionManager m_manager;
    /// <summary>
    /// Static, so the action button handler can read the last weapon pickup's tag and object
    /// without a reference to this component; a later pickup overwrites both.
    /// </summary>
    public static string ActionType;
    public static GameObject ActionTriggerObject;
    private LevelSpawner spawner;
    private CreateAI create_ai;
    private EffectsAccess m_effectsInstance;
    /// <summary>
    /// Set once the water death fires, so it cannot fire again for this component.
    /// </summary>
    private bool drowned;

    private SoundManager m_soundManager;
    void Start()
    {
        hud = Hudscript.Instance;
        m_manager = FindObjectOfType<MissionManager>();
        spawner = LevelSpawner.Instance;
        create_ai = FindObjectOfType<CreateAI>();
        m_soundManager = SoundManager.Instance;
        m_effectsInstance = FindObjectOfType<EffectsAccess>();
        drowned = false;
    }

    /// <summary>
    /// The first tag chain is exclusive; weapon pickups, Water, Cash and Health are checked separately
    /// after it.
    /// Enemy weapon contact deals 2 damage, subject to the health controller's hit gate.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("EnemyWeapon"))
        {
           GetComponent<PlayerHealthController>().HealthDeduct(2);
        }
        else if (other.CompareTag("Level1"))
        {
            // The Level1 marker is only hidden from the minimap, while the other markers are
            // destroyed with DestroyItem(true).
            other.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            other.gameObject.SetActive(false);
            StartLevel1();
            hud.missionDetailsScreen.SetActive(true);
            // MissionObjectives returns its argument unchanged.
            hud.missionDetailText.text = MissionObjectives("Diffuse the bomb before it blows out");
        }
        else if (other.CompareTag("Level2"))
        {
            other.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            other.gameObject.SetActive(false);
            StartLevel2();
            hud.missionDetailsScreen.SetActive(true);
            hud.missionDetailText.text = MissionObjectives("Snatch the marked car and take it to your hideout");
        }
        else if (other.CompareTag("Level3"))
        {
            other.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            other.gameObject.SetActive(false);
            StartLevel3();
            hud.missionDetailsScreen.SetActive(true);
            hud.missionDetailText.text = MissionObjectives("Find the gangsters and make them taste dust!");
        }
        else if (other.CompareTag("Level4"))
        {
            other.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            other.gameObject.SetActive(false);
            StartLevel4();
            hud.missionDetailsScreen.SetActive(true);
            hud.missionDetailText.text = MissionObjectives("Find the gangsters and make them taste dust!");
            hud.DisplayMissionHint("You need to buy a weapon to complete this mission. Tap on the store button on the top left corner of the screen to buy weapons!");
        }
        else if (other.CompareTag("Level1Meet"))
        {
            other.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            PlayLevel1CompleteAnimation();
            // selectedLevel is 1-based and is set by an earlier mission marker, so after Level1 it
            // finds Levels[0]; that level object needs a child named Dealer with a NavMeshAgent,
            // which is switched on here.
            spawner.Levels[Constants.selectedLevel - 1].transform.Find("Dealer").GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("Level5"))
        {
            other.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            other.gameObject.SetActive(false);
            StartLevel5();
            hud.missionDetailsScreen.SetActive(true);
            hud.missionDetailText.text = MissionObjectives("Get into the car and hunt down the most wanted gangsters!");
            hud.DisplayMissionHint("Enemies have got weapons. Use inventory to change weapon!");
        }
        if (other.CompareTag("Rifle") || other.CompareTag("Pistol") || other.CompareTag("Bazooka") || other.CompareTag("Bat"))
        {
            // A weapon pickup: OnActionBtnPressed equips it.
            ActionType = other.tag;
            ActionTriggerObject = other.gameObject;
            hud.ActionBtn.SetActive(true);
        }
        if (other.CompareTag("Water"))
        {
            // drowned makes the water death fire only once for this component, and the water
            // collider is disabled as well.
            if (!drowned)
            {
                drowned = true;
                other.GetComponent<Collider>().enabled = false;
                Hudscript.Instance.DisplayWaterWasted();
            }
        }
        if (other.CompareTag("Cash"))
        {
            // Each cash pickup adds 100, so a balance of 250 becomes 350, and the HUD text is
            // refreshed from the saved value.
            GameData.SetCash(GameData.GetCash() + 100);
            Debug.LogError(GameData.GetCash());
            hud.CashText.text = GameData.GetCash().ToString();
            m_soundManager.PickUpSound.Play();
            // The pickup effect is spawned where the item was and removed after 2 seconds, while
            // the item is destroyed straight away.
            GameObject pickEfx = Instantiate(m_effectsInstance.effects.PickupEffect, other.transform.position, Quaternion.identity);
            Destroy(pickEfx, 2);
            Destroy(other.gameObject);
        }
        if (other.CompareTag("Health"))
        {
            // Health pickups add one to the Banana count in PlayerPrefs; GetInt returns 0 for a
            // missing key, so the first pickup stores 1.
            PlayerPrefs.SetInt("Banana", PlayerPrefs.GetInt("Banana") + 1);
            hud.BananaPickBG.SetActive(true);
            m_soundManager.PickUpSound.Play();
            GameObject healthEfx = Instantiate(m_effectsInstance.effects.PickupEffect, other.transform.position, Quaternion.identity);
            Destroy(healthEfx, 2);
            Destroy(other.gameObject);
        }
    }
    /// <summary>
    /// Only calls LevelComplete.
    /// </summary>
    void PlayLevel1CompleteAnimation()
    {
        LevelComplete();
    }
    /// <summary>
    /// Shows the level 1 bomb, its minimap icon and the timer text.
    /// </summary>
    void StartLevel1()
    {
        Constants.selectedLevel = 1;
        m_manager.lvl1.Bomb.SetActive(true);
        m_manager.lvl1.Bomb.GetComponent<bl_MiniMapItem>().ShowItem();
        m_manager.lvl1.TimerText.SetActive(true);
    }
    /// <summary>
    /// CreateAI creates the vehicle that level 2 uses.
    /// </summary>
    void StartLevel2()
    {
        Constants.selectedLevel = 2;
        create_ai.CreateLevel2Vehicle();
    }
    void StartLevel3()
    {
        Constants.selectedLevel = 3;
        m_manager.lvl3.Gangsters.SetActive(true);
        EnemyCount();
    }
    void StartLevel4()
    {
        Constants.selectedLevel = 4;
        m_manager.lvl4.Gangsters.SetActive(true);
        EnemyCount();
    }
    void StartLevel5()
    {
        Constants.selectedLevel = 5;
        m_manager.lvl5.Gangsters.SetActive(true);
        EnemyCount();
    }
    string MissionObjectives(string objective)
    {
        return objective;
    }
    void LevelComplete()
    {
        Debug.LogError("Level Complete");
        hud.missionDetailsScreen.SetActive(false);
        hud.DisplayLevelComplete();
    }
    /// <summary>
    /// Called right after a level's gangsters are activated, so they are counted; FindObjectsOfType
    /// skips inactive objects, so enemies that are not active are left out. With six active
    /// enemies, totalEnemies becomes 6 and enemiesKilled restarts at 0.
    /// </summary>
    void EnemyCount()
    {
        Constants.totalEnemies = 0;
        Constants.enemiesKilled = 0;
        EnemyAI[] ai = FindObjectsOfType<EnemyAI>();
        foreach (EnemyAI item in ai)
        {
            Constants.totalEnemies++;
        }
    }
    /// <summary>
    /// Runs on each physics step inside the bomb area, so the button is shown again for as long as
    /// the player stays there.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("BombDiffuse"))
        {
            hud.BombDiffuseBtn.SetActive(true);
        }
    }
    /// <summary>
    /// Leaving the bomb area or a weapon pickup hides its button.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("BombDiffuse"))
        {
            hud.BombDiffuseBtn.SetActive(false);
        }
        if (other.CompareTag("Rifle") || other.CompareTag("Pistol") || other.CompareTag("Bazooka") || other.CompareTag("Bat"))
        {
            hud.ActionBtn.SetActive(false);
        }
    }
}
