/*
 * Runs the in-level HUD as a scene singleton. It owns the countdown, health and bomb diffuse bars,
 * the level-end screens, the weapon and inventory buttons, and an in-level store for weapons,
 * outfits and masks. Start caches the tagged Player, its Animator and the other singletons, then
 * starts the timer coroutine, which counts remTime down once per scaled second until
 * DisplayTimesUp. The end-of-level methods set LevelEnded, which freezes that countdown, and hand
 * off to coroutines that show their screens after a delay; revive and timer reset clear it again.
 * Store purchases check and write cash and ownership through GameData, and closing the store swaps
 * in the character object that matches the saved outfit and mask. Time.timeScale is shared state
 * changed by the pause, inventory and failure paths, so whether a wait counts real or scaled time
 * decides how long it lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Hudscript : MonoBehaviour
{

    /// <summary>
    /// Lazy lookup of the scene's Hudscript: the first read searches the scene and caches the
    /// result in _instance. If none exists the getter returns null and searches again on the next
    /// read.
    /// </summary>
    public static Hudscript Instance
    {

        get
        {

            if (_instance == null)

            {

                _instance = FindObjectOfType<Hudscript>();

            }

            return _instance;
        }
    }

    public GameObject bombDiffuseBg;
    /// <summary>
    /// Filled by Update at 0.2 per scaled second while isDiffusing is true, and reset to 0 on any
    /// frame it is false.
    /// </summary>
    public Image BombDiffuseBar;
    /// <summary>
    /// Found in Start with FindObjectOfType; its lvl1 members are the level 1 bomb, timer text,
    /// explosion and explosion camera touched on the diffuse and failure paths.
    /// </summary>
    private MissionManager m_missionManager;
    public GameObject BombDiffuseBtn;

    public GameObject BananaPickBG;
    public GameObject GuideLines;

    public GameObject PunchImage;
    public GameObject BatImage;
    public GameObject PistolImage;
    public GameObject RifleImage;
    public GameObject DummyLoading;

    public GameObject StoreBtn;
    /// <summary>
    /// Backing field for Instance; only the getter writes it.
    /// </summary>
    private static Hudscript _instance;
    public Text CashText;
    public GameObject ActionBtn;
    public GameObject RifleShootBtn;
    public GameObject PistolShootBtn;
    public GameObject BazookaShootBtn;
    public GameObject BatAttackBtn;
    public GameObject bloodStain;

    /// <summary>
    /// PlayerBlinking toggles exactly the first four entries, so the array needs at least four
    /// renderers.
    /// </summary>
    public SkinnedMeshRenderer[] PlayerMesh;

    public GameObject CashPrefab;
    public GameObject CashTextPrefab;

    /// <summary>
    /// Opened by onRateUsYes with Application.OpenURL.
    /// </summary>
    public string urlString;

    public GameObject levelCompleteScreen;
    public GameObject levelFailedScreen;
    public GameObject pauseScreen;
    public GameObject timesUpScreen;
    public GameObject missionDetailsScreen;
    public Text missionDetailText;
    public GameObject rateUsScreen;

    public GameObject gamePlayControls;
    public GameObject HudItems;

    /// <summary>
    /// Set in Start from the object tagged "Player" and replaced in MatchPlayerPurchase when the
    /// store swaps characters; the revive and stealth code read it.
    /// </summary>
    [HideInInspector]
    public Transform Player;


    public int reward;
    /// <summary>
    /// Added to the saved cash once per win in waitForLevelComplete.
    /// </summary>
    public int levelReward;

    /// <summary>
    /// Length of one countdown in timer ticks; remTime starts from it in Start and TimerReset, and
    /// the time bar fills as remTime / totalTime.
    /// </summary>
    public float totalTime = 100f;
    public float remTime;
    /// <summary>
    /// Divisor for the health bar fill: UpdateHealthBar receives absolute health and divides by
    /// this maximum.
    /// </summary>
    public int totalHealth = 100;
    public Image timeBar;

    public Image healthBar;
    SoundManager sound_m;

    public GameObject StealthBtn;

    /// <summary>
    /// Target whose Animator gets the "Assassinate" trigger in a stealth attack; nothing in this
    /// file assigns it, so it must be set before OnStealthAttackClicked runs.
    /// </summary>
    [HideInInspector]
    public GameObject EnemyToSneakAttack;

    /// <summary>
    /// While true the timer coroutine stops counting; every level-end path sets it, and TimerReset
    /// and PlayerRespawn clear it.
    /// </summary>
    private bool LevelEnded;
    /// <summary>
    /// Public flag that also holds the countdown while true; this file only reads it.
    /// </summary>
    public bool InnerGame;

    MeleeShooterController m_shooter_control;
    Animator anim;
    /// <summary>
    /// The wasted paths hide indexes 1 and 2, so the array needs at least three entries; the store
    /// hides and restores all of them.
    /// </summary>
    public GameObject[] Canvases;
    GameObject mainCamera;

    LevelSpawner spawner;
    /// <summary>
    /// Static, so it outlives scene loads; Start sets it true again, pause clears it and resume
    /// restores it one second later.
    /// </summary>
    public static bool enableAI = true;

    PlayerCamera m_playerCamera;

    /// <summary>
    /// Starts false, so the first press of the guide line button shows the guide lines.
    /// </summary>
    bool showGuideLine;
    /// <summary>
    /// Written only by OnBombDiffuseBtn and by Update when the bar completes.
    /// </summary>
    bool isDiffusing;
    public GameObject DummyMenuLoading;
    public Image[] mobileControls;
    public GameObject InvectorHUD;

    public GameObject MissionHintBG;
    public Text MissionHint;
    public GameObject WastedScreen;
    public Text timerText;

    public GameObject InventoryBtn;

    /// <summary>
    /// Index into SoundManager.CarMusicSound of the track last started by ChangeSongBtnPressed;
    /// starting at 0, the first press plays index 1.
    /// </summary>
    int countMusic;

    //Store And Purchase Variables
    public Camera StoreCam;
    public GameObject InventoryUI;
    public GameObject RifleSelectBtn;
    public GameObject PistolSelectBtn;
    public GameObject PunchSelectBtn;
    public GameObject BatSelectBtn;
    public GameObject BazookaSelectBtn;
    public GameObject StoreCanvas;

    public GameObject ArmoryPanel;
    public GameObject StatsPanel;
    public GameObject OutfitsPanel;
    public GameObject StoreObject;

    //Armory Buttons
    public GameObject pistolBuyPanel;
    public GameObject rifleBuyPanel;
    public GameObject batBuyPanel;
    public GameObject bazookaBuyPanel;

    public GameObject pistolUpgradePanel;
    public GameObject rifleUpgradePanel;
    public GameObject batUpgradePanel;
    public GameObject bazookaUpgradePanel;

    public GameObject pistolBuyBtn;
    public GameObject pistolEquipBtn;

    public GameObject rifleBuyBtn;
    public GameObject rifleEquipBtn;

    public GameObject batBuyBtn;
    public GameObject batEquipBtn;

    public GameObject bazookaBuyBtn;
    public GameObject bazookaEquipBtn;


    /// <summary>
    /// Shown by every purchase method when cash is short; this file never hides it.
    /// </summary>
    public GameObject CantBuy;

    //Outfits
    public GameObject JacketBuyBtn;
    public GameObject OpenShirtBuyBtn;
    public GameObject BlueShirtBuyBtn;
    public GameObject FloralBuyBtn;

    public GameObject catBuyBtn;
    public GameObject buddhaBuyBtn;
    public GameObject sawBuyBtn;
    public GameObject jokerBuyBtn;
    public GameObject skullBuyBtn;
    public GameObject devilBuyBtn;

    public GameObject jacket_purchasePanelBuyBtn;
    public GameObject jacket_cash;
    public GameObject jacket_cashText;
    public GameObject jacket_ItemPurchased;
    public GameObject jacket_equipBtn;

    public GameObject blue_purchasePanelBuyBtn;
    public GameObject blue_cash;
    public GameObject blue_cashText;
    public GameObject blue_ItemPurchased;
    public GameObject blue_equipBtn;

    public GameObject open_purchasePanelBuyBtn;
    public GameObject open_cash;
    public GameObject open_cashText;
    public GameObject open_ItemPurchased;
    public GameObject open_equipBtn;

    public GameObject floral_purchasePanelBuyBtn;
    public GameObject floral_cash;
    public GameObject floral_cashText;
    public GameObject floral_ItemPurchased;
    public GameObject floral_equipBtn;

    public GameObject cat_purchasePanelBuyBtn;
    public GameObject cat_cash;
    public GameObject cat_cashText;
    public GameObject cat_ItemPurchased;
    public GameObject cat_equipBtn;


    public GameObject buddha_purchasePanelBuyBtn;
    public GameObject buddha_cash;
    public GameObject buddha_cashText;
    public GameObject buddha_ItemPurchased;
    public GameObject buddha_equipBtn;

    public GameObject saw_purchasePanelBuyBtn;
    public GameObject saw_cash;
    public GameObject saw_cashText;
    public GameObject saw_ItemPurchased;
    public GameObject saw_equipBtn;

    public GameObject devil_purchasePanelBuyBtn;
    public GameObject devil_cash;
    public GameObject devil_cashText;
    public GameObject devil_ItemPurchased;
    public GameObject devil_equipBtn;

    public GameObject skull_purchasePanelBuyBtn;
    public GameObject skull_cash;
    public GameObject skull_cashText;
    public GameObject skull_ItemPurchased;
    public GameObject skull_equipBtn;

    public GameObject joker_purchasePanelBuyBtn;
    public GameObject joker_cash;
    public GameObject joker_cashText;
    public GameObject joker_ItemPurchased;
    public GameObject joker_equipBtn;

    public GameObject blueShirt_equippedText;
    public GameObject openShirt_equippedText;
    public GameObject jacket_equippedText;
    public GameObject floralShirt_equippedText;

    public GameObject cat_equippedText;
    public GameObject devil_equippedText;
    public GameObject saw_equippedText;
    public GameObject joker_equippedText;
    public GameObject buddha_equippedText;
    public GameObject skull_equippedText;

    /// <summary>
    /// Character object chosen by MatchPlayerPurchase; it keeps the last choice between store
    /// visits.
    /// </summary>
    GameObject m_updatedPlayer;
    /// <summary>
    /// Preview character in the store; Store_ShirtSelectBtn shows one outfit of it at a time.
    /// </summary>
    public PlayerInStore storePlayer;


    //For Purchase And Equip Armory Items

    public GameObject ItemPurchased_pistol;
    public GameObject ItemPurchased_bat;
    public GameObject ItemPurchased_rifle;

    public GameObject purchasedPanelBuy_pistol;
    public GameObject purchasedPanelBuy_bat;
    public GameObject purchasedPanelBuy_rifle;

    public GameObject CashPistol;
    public GameObject CashTextPistol;

    public GameObject CashBat;
    public GameObject CashTextBat;

    public GameObject CashRifle;
    public GameObject CashTextRifle;


    void Start()
    {
        // Order matters: Player must be found before its Animator is read, and the timer starts
        // last, after remTime is filled. Time.timeScale and the static enableAI keep whatever
        // value they had before this scene loaded, so both are reset here. If no object is tagged
        // "Player", the Player line throws.
        CashText.text = GameData.GetCash().ToString();
        Time.timeScale = 1.0f;
        enableAI = true;
        sound_m = SoundManager.Instance;
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        remTime = totalTime;
        m_shooter_control = MeleeShooterController.Instance;
        anim = Player.GetComponent<Animator>();
        mainCamera = Camera.main.gameObject;
        spawner = LevelSpawner.Instance;
        m_playerCamera = PlayerCamera.Instance;
        // Its lvl1 data is used only on the diffuse and level 1 failure paths.
        m_missionManager = FindObjectOfType<MissionManager>();
        StartCoroutine(timer());
    }

    // Update is called once per frame
    void Update()
    {
     
        // While the diffuse button is held the bar gains 0.2 per scaled second, so an empty bar
        // fills after 5 seconds of game time.
        if(isDiffusing)
        {
            if(BombDiffuseBar.fillAmount<1.0f)
            {
                BombDiffuseBar.fillAmount += 0.2f * Time.deltaTime;
            }
            else
            {
                // The diffuse button hides below, so no release follows: the diffuse ends here.
                isDiffusing = false;
                // Stops every coroutine running on TimerCount before its object is deactivated
                // below.
                TimerCount.Instance.StopAllCoroutines();
                m_missionManager.lvl1.Bomb.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                // Level roots are indexed from 1, so level n lives at Levels[n - 1].
                spawner.Levels[Constants.selectedLevel - 1].SetActive(false);
                BombDiffuseBtn.SetActive(false);
                TimerCount.Instance.gameObject.SetActive(false);
                bombDiffuseBg.SetActive(false);
                // Joins the shared win path, which also unlocks the next level and pays
                // levelReward.
                DisplayLevelComplete();
            }
        }
        else
        {
            // Releasing before the bar is full drops it back to zero; this also empties the bar on
            // the frame after a finished diffuse.
            BombDiffuseBar.fillAmount = 0f;
        }
    }
    public void OnGuideLineBtn()
    {
        // Each press flips the guide lines between shown and hidden.
        showGuideLine = !showGuideLine;
        GuideLines.SetActive(showGuideLine);
    }
    public void OnBombDiffuseBtn(bool value)
    {
        // Called with true when the diffuse button goes down and false when it is released; Update
        // does the filling from this flag.
        isDiffusing = value; 
        bombDiffuseBg.SetActive(value);
    }
    public void OnActionBtnPressed()
    {
        // With no shooter controller found, the press does nothing at all.
        if (m_shooter_control != null)
        {
            // TriggerDetection.ActionType names the pickup: "Bat" makes the player melee-armed and
            // any other value gun-armed. When the matching flag is not already set, it is set and
            // the other one cleared.
            m_shooter_control.ChangeShootingState(TriggerDetection.ActionType);
            if (TriggerDetection.ActionType != "Bat")
            {
                if (!m_shooter_control.hasGun)
                {
                    m_shooter_control.hasGun = true;
                    m_shooter_control.hasMeleeWeapon = false;
                }


            }
            else
            {
                if (!m_shooter_control.hasMeleeWeapon)
                {
                    m_shooter_control.hasMeleeWeapon = true;
                    m_shooter_control.hasGun = false;
                }
            }
            // Hiding the trigger object and the action button stops the same pickup being taken
            // twice.
            TriggerDetection.ActionTriggerObject.SetActive(false);
            ActionBtn.SetActive(false);
        }
    }
    public void DisplayLevelComplete()
    {
        LevelEnded = true;
        sound_m.LevelCompleteSound.Play();
        // Unlocks the next level only when the level just won is the highest unlocked one, so
        // replaying level 2 with level 5 open changes nothing.
        if (Constants.selectedLevel == GameData.GetCurrentLevel())
        {
            GameData.SetCurrentLevel(Constants.selectedLevel + 1);
        }
        // Levels 3, 5 and 9 queue the rate prompt one scaled second after the win.
        if (Constants.selectedLevel == 3 || Constants.selectedLevel == 5 || Constants.selectedLevel == 9)
        {
            StartCoroutine(rateGap());
        }
        missionDetailsScreen.SetActive(false);
        // The complete screen, level swap and reward follow after a short delay in
        // waitForLevelComplete.
        StartCoroutine(waitForLevelComplete());
    }

    public void DisplayLevelFailed()
    {
        LevelEnded = true;
        sound_m.LevelFailedSound.Play();
        MissionHint.transform.parent.gameObject.SetActive(false);
        missionDetailsScreen.SetActive(false);
        // Slows time to 0.2 instead of pausing, so the scene keeps moving under the failure
        // screen; the coroutine waits in real time, so the slowdown does not stretch its first
        // delay.
        Time.timeScale = 0.2f;
        StartCoroutine(waitForLevelFailed());
    }
    public void DisplayWasted()
    {
        // Beyond the failure steps this also silences gameplay audio, hides the HUD controls and
        // Canvases[1] and [2], then slows time to 0.2 before waitForWasted.
        LevelEnded = true;
        sound_m.LevelFailedSound.Play();
        StopGameplaySounds();
        DisableGameplayItems();
        MissionHint.transform.parent.gameObject.SetActive(false);
        missionDetailsScreen.SetActive(false);
        Canvases[1].SetActive(false);
        Canvases[2].SetActive(false);
        Time.timeScale = 0.2f;
        StartCoroutine(waitForWasted());
    }
    public void DisplayWaterWasted()
    {
        // Same steps as DisplayWasted.
        LevelEnded = true;
        sound_m.LevelFailedSound.Play();
        StopGameplaySounds();
        DisableGameplayItems();
        MissionHint.transform.parent.gameObject.SetActive(false);
        missionDetailsScreen.SetActive(false);
        Canvases[1].SetActive(false);
        Canvases[2].SetActive(false);
        Time.timeScale = 0.2f;
        StartCoroutine(waitForWasted());
    }
    public void DisplayTimesUp()
    {
        // Runs when the countdown reaches zero; the times-up screen appears two scaled seconds
        // later, and TimerReset is the way back into play.
        LevelEnded = true;
        StopGameplaySounds();
        DisableGameplayItems();
        StopCoroutine(timer());
        StartCoroutine(waitForTimesUp());
    }
    void StopGameplaySounds()
    {
        // Stops the clock tick, heartbeat and gameplay music; skipped when no SoundManager was
        // found.
        if (sound_m != null)
        {
            sound_m.ClockTickingSound.Stop();
            sound_m.HeartBeatSound.Stop();
            sound_m.GameplaySound.Stop();
        }
    }
    //Button Logics

    public void OnDonePressed()
    {
        // Closes the mission briefing and hands the HUD controls back.
        sound_m.ButtonClickSound.Play();
        missionDetailsScreen.SetActive(false);
        EnableGameplayItems();
    }
    public void OnResumePressed()
    {
        // Undoes OnPausePressed, except that AI comes back only after a one-second wait once time
        // is running again.
        sound_m.ButtonClickSound.Play();
        Time.timeScale = 1;
        pauseScreen.SetActive(false);
        FindObjectOfType<GameUI>().panels.miniMap.SetActive(true);

        EnableGameplayItems();
        StartCoroutine(WaitForAiEnabled());
    }
  
    IEnumerator WaitForAiEnabled()
    {
        // Scaled time: it runs because resume has just set timeScale to 1; started while timeScale
        // is 0 it would not finish until time moves again.
        yield return new WaitForSeconds(1);
        enableAI = true;
    }
    public void OnPausePressed()
    {
        // With timeScale 0 every scaled WaitForSeconds stalls too, including the one-second tick
        // in timer, until resume.
        Time.timeScale = 0f;
        enableAI = false;
        sound_m.ButtonClickSound.Play();
        FindObjectOfType<GameUI>().panels.miniMap.SetActive(false);

        pauseScreen.SetActive(true);
        DisableGameplayItems();
        StopGameplaySounds();
    }
    public void onMenuPressed()
    {
        sound_m.ButtonClickSound.Play();
        // Normal speed is restored before the menu loader activates, since timeScale otherwise
        // keeps its paused or slowed value.
        Time.timeScale = 1f;
        DummyMenuLoading.SetActive(true);
    }

    public void onNextPressed()
    {
        sound_m.ButtonClickSound.Play();
        // Advances selectedLevel but never past 10; at 10 the same level reloads. LoadingScene
        // must be in the build's scene list to load by name.
        if (Constants.selectedLevel < 10)
        {
            Constants.selectedLevel++;
        }
        SceneManager.LoadScene("LoadingScene");
    }

    public void onRetryPressed()
    {
        sound_m.ButtonClickSound.Play();
        // selectedLevel is left as is, so LoadingScene brings back the same level.
        Time.timeScale = 1f;
        SceneManager.LoadScene("LoadingScene");
        EnableGameplayItems();
    }

    public void onRateUsYes()
    {
        sound_m.ButtonClickSound.Play();
        Application.OpenURL(urlString);
        rateUsScreen.SetActive(false);
        // The only call here that changes the stored rate status; No and Later just close the
        // screen and leave it untouched.
        GameData.SetRateUs();
    }
    public void onRateUsNo()
    {
        sound_m.ButtonClickSound.Play();
        rateUsScreen.SetActive(false);
    }
    public void onRateUsLater()
    {
        sound_m.ButtonClickSound.Play();
        rateUsScreen.SetActive(false);

    }
    public void rateUsDisplay()
    {
        // Opens the prompt only while GameData reports a rate status of 0.
        if (GameData.GetRateUsStatus() == 0)
        {
            rateUsScreen.SetActive(true);
        }
    } 

    void DisableGameplayItems()
    {
        // HudItems and gamePlayControls always switch together; every pause, end and stealth path
        // turns both off.
        HudItems.SetActive(false);
        gamePlayControls.SetActive(false);
    }
    void EnableGameplayItems()
    {
        HudItems.SetActive(true);
        gamePlayControls.SetActive(true);
    }
    //Update the Health Bar UI
    public void UpdateHealthBar(float currentHealth)
    {
        // Health is absolute and totalHealth the maximum: 25 of 100 fills the bar to 0.25.
        // Strictly between 0 and 30 the heartbeat plays; at 0, or at 30 and above, it stops. Play
        // runs on each update in that range, so every hit while low restarts the clip.
        healthBar.fillAmount = currentHealth / totalHealth;
        if (currentHealth < 30 && currentHealth > 0)
        {
            if (sound_m != null)
            {
                sound_m.HeartBeatSound.Play();
            }
        }
        else
        {
            if(sound_m!=null)
            {
                sound_m.HeartBeatSound.Stop();
            }
        }
    }

    //Logic For The Stealth Attack Button
    public void OnStealthAttackClicked()
    {
        Debug.LogError("Stealth btn clicked");
        // The player object is hidden for the takedown; the enemy's Assassinate trigger fires 0.45
        // real seconds in and control returns after 2 real seconds. Both waits use real time, so a
        // changed timeScale does not stretch them.
        Player.gameObject.SetActive(false);
        PlayStealthAnimation(true);
        StealthBtn.SetActive(false);
        DisableGameplayItems();
        StartCoroutine(WaitForGetControlsBack());
    }
    void PlayStealthAnimation(bool value)
    {
        // Only true starts anything; GetControlsBack passes false, which has no effect.
        if (value)
        {
            StartCoroutine(waitForEnemyAnimation());
        }
    }
    void GetControlsBack()
    {
        // Brings the player and the HUD controls back together at the end of the stealth sequence.
        Player.gameObject.SetActive(true);
        EnableGameplayItems();
        PlayStealthAnimation(false);
    }

    public void OnRevivePressed(int health)
    {
        // Power and the dead flag are written straight onto PlayerHealthController; the bar gets
        // the same value, then PlayerRespawn resumes play.
        PlayerHealthController playerHealth = Player.GetComponent<PlayerHealthController>();
        playerHealth.power = health;
        playerHealth.isDead = false;
        UpdateHealthBar(health);
        PlayerRespawn();
    }

    public void TimerReset()
    {
        // Clearing LevelEnded lets the fresh countdown run; the time bar is not redrawn until its
        // first tick one second later.
        timesUpScreen.SetActive(false);
        sound_m.GameplaySound.Play();
        EnableGameplayItems();
        remTime = totalTime;
        LevelEnded = false;
        StartCoroutine(timer());
    }
    public void PlayerRespawn()
    {
        // Returns time to normal from the 0.2 failure slowdown; the player blinks for about four
        // seconds and clearing LevelEnded resumes the countdown.
        Time.timeScale = 1f;
        levelFailedScreen.SetActive(false);
        sound_m.GameplaySound.Play();

        EnableGameplayItems();
        StartCoroutine(PlayerBlinking());
        LevelEnded = false;
    }

    public IEnumerator PlayerBlinking()
    {
        // Ten cycles of 0.2 s hidden and 0.2 s shown, four seconds of scaled time in all.
        for (int i = 0; i < 10; i++)
        {
            // Only the renderers are switched, so the player keeps moving and colliding while
            // invisible.
            PlayerMesh[0].enabled = false;
            PlayerMesh[1].enabled = false;
            PlayerMesh[2].enabled = false;
            PlayerMesh[3].enabled = false;
            yield return new WaitForSeconds(0.2f);
            PlayerMesh[0].enabled = true;
            PlayerMesh[1].enabled = true;
            PlayerMesh[2].enabled = true;
            PlayerMesh[3].enabled = true;
            yield return new WaitForSeconds(0.2f);
        }

    }

    IEnumerator waitForEnemyAnimation()
    {
        // Real time, so the trigger fires on schedule whatever timeScale is.
        yield return new WaitForSecondsRealtime(0.45f);
        EnemyToSneakAttack.GetComponent<Animator>().SetTrigger("Assassinate");
    }

    IEnumerator WaitForGetControlsBack()
    {
        // The two waits add up to 2.0 real seconds before GetControlsBack runs.
        yield return new WaitForSecondsRealtime(0.4f);
        yield return new WaitForSecondsRealtime(1.6f);
        GetControlsBack();
    }
    IEnumerator rateGap()
    {
        // One scaled second between the win and the rate prompt check.
        yield return new WaitForSeconds(1f);
        rateUsDisplay();
    }
    public void DisplayMissionHint(string Hint)
    {
        // Each call starts its own ten-second hide timer: a hint shown four seconds after another
        // is hidden six seconds later, when the earlier timer ends.
        MissionHintBG.SetActive(true);
        MissionHint.text = Hint;
        StartCoroutine(waitForMissionHintDisable());
    }
    IEnumerator waitForMissionHintDisable()
    {
        yield return new WaitForSeconds(10);
        MissionHintBG.SetActive(false);
    }
    IEnumerator waitForLevelComplete()
    {
        // Real time, so the 0.2 s delay is the same at any timeScale.
        yield return new WaitForSecondsRealtime(0.2f);
        // The finished level's root is destroyed, not just hidden.
        Destroy(spawner.Levels[Constants.selectedLevel - 1]);
        levelCompleteScreen.SetActive(true);

        // By now the unlock has run: finishing level 2 as the newest level makes the current level
        // 3, so Levels[2] is activated. Past level 5 no root is activated here.
        if (GameData.GetCurrentLevel() <= 5)
        {
            spawner.Levels[GameData.GetCurrentLevel() - 1].SetActive(true);
        }
        // The reward is added to the saved cash and the HUD text rewritten from the stored total.
        GameData.SetCash(GameData.GetCash() + levelReward);
        CashText.text = GameData.GetCash().ToString();

    }
    IEnumerator waitForLevelFailed()
    {
        // One real second after the failure, regardless of the 0.2 slowdown.
        yield return new WaitForSecondsRealtime(1);
        levelFailedScreen.SetActive(true);
        // The current level root is switched back on so it is ready for a revive.
        spawner.Levels[Constants.selectedLevel - 1].SetActive(true);
        if (Constants.selectedLevel == 2)
        {
            // Level 2 clears CreateAI's lvl2CarCreated flag.
            FindObjectOfType<CreateAI>().lvl2CarCreated = false;
        }
        if (Constants.selectedLevel == 1)
        {
            m_missionManager.lvl1.Bomb.SetActive(false);
            m_missionManager.lvl1.TimerText.SetActive(false);

            // Scaled time: while DisplayLevelFailed's 0.2 scale holds this lasts ten real seconds,
            // and a PlayerRespawn that sets the scale back to 1 shortens what remains.
            yield return new WaitForSeconds(2);
            m_missionManager.lvl1.ExplosionCamera.SetActive(false);
            m_missionManager.lvl1.Explosion.SetActive(false);
        }

        // Every level root needs a child named "start": Find returns null otherwise and these
        // lines throw.
        spawner.Levels[Constants.selectedLevel - 1].transform.Find("start").gameObject.SetActive(true);
        spawner.Levels[Constants.selectedLevel - 1].transform.Find("start").gameObject.GetComponent<bl_MiniMapItem>().ShowItem();

    }
    void RestartLevel()
    {
      
    }

    IEnumerator waitForWasted()
    {
        // The wasted screen shows at once; the loader object follows one real second later.
        WastedScreen.SetActive(true);
        yield return new WaitForSecondsRealtime(1);
        DummyLoading.SetActive(true);
    }
    IEnumerator waitForTimesUp()
    {
        // Scaled time; the end paths that lead here do not change timeScale.
        yield return new WaitForSeconds(2);
        timesUpScreen.SetActive(true);
    }
    public IEnumerator timer()
    {

        // Counts in whole seconds of scaled time. With totalTime 100 it reaches zero after 100
        // counted seconds, then stops the tick sound and calls DisplayTimesUp.
        while (remTime > 0.0f)
        {
            Debug.LogError("Inside timer update");
            // While the level has ended or InnerGame is set it yields one frame at a time without
            // counting, so remTime holds its value.
            if (LevelEnded || InnerGame)
            {
                Debug.LogError("level Ended");
                yield return null;
            }
            else
            {
                // A LevelEnded set during this wait does not cancel it; that second is still
                // counted.
                yield return new WaitForSeconds(1);
                remTime-=1;
                UpdateTimerBar(remTime);
                // With a whole-number total, values 9 down to 1 after the decrement play the tick,
                // restarting the clip each second; at 0 it stops.
                if (remTime < 10 && remTime > 0)
                {
                    sound_m.ClockTickingSound.Play();
                }
                else
                {
                    sound_m.ClockTickingSound.Stop();
                }
            }
        }
        // Once this loop has exited, TimerReset restores remTime and starts it anew.
        sound_m.ClockTickingSound.Stop();
        DisplayTimesUp();
    }
    public void UpdateTimerBar(float time)
    {
        // Shown as mm:ss, as the bomb timer shows it.
        timerText.text = string.Format("{0}:{1}", Mathf.Floor(time / 60).ToString("00"), Mathf.Floor(time % 60).ToString("00"));
        // For 75 seconds left the text reads 01:15 and, with totalTime 100, the bar fills to 0.75.
        timeBar.fillAmount = time / totalTime;
    }

    public void OnAimButtonPressed()
    {

        Debug.LogError("is Aiming");

        // Each press flips aiming. While aiming, the inventory button hides and only the shoot
        // button for the equipped gun shows; with Bat or None equipped no branch matches, so the
        // shoot buttons keep whatever state they had.
        m_shooter_control.aiming = !m_shooter_control.aiming;
        if (m_shooter_control.aiming == true)
        {
            InventoryBtn.SetActive(false);

            if (m_shooter_control.PlayerHasGun == MeleeShooterController.GunEquipped.Pistol)
            {
                PistolShootBtn.SetActive(true);
                RifleShootBtn.SetActive(false);
                BazookaShootBtn.SetActive(false);
            }
            else if (m_shooter_control.PlayerHasGun == MeleeShooterController.GunEquipped.Rifle)
            {
                PistolShootBtn.SetActive(false);
                RifleShootBtn.SetActive(true);
                BazookaShootBtn.SetActive(false);
            }
            else if (m_shooter_control.PlayerHasGun == MeleeShooterController.GunEquipped.Bazooka)
            {
                PistolShootBtn.SetActive(false);
                RifleShootBtn.SetActive(false);
                BazookaShootBtn.SetActive(true);
            }
        }
        else
        {
            // Leaving aim hides all three shoot buttons and brings the inventory back.
            PistolShootBtn.SetActive(false);
            RifleShootBtn.SetActive(false);
            BazookaShootBtn.SetActive(false);
            InventoryBtn.SetActive(true);
        }

    }
    public void ChangeSongBtnPressed()
    {
        // Steps to the next car music track and wraps: with three tracks, index 2 goes back to 0.
        if (countMusic < SoundManager.Instance.CarMusicSound.Length - 1)
        {
            countMusic++;
        }
        else
        {
            countMusic = 0;
        }

        // Every track is stopped first so only the chosen one plays.
        foreach (AudioSource source in SoundManager.Instance.CarMusicSound)
        {
            source.Stop();
        }
        SoundManager.Instance.CarMusicSound[countMusic].Play();
    }

    public void PistolShootBtnPressed()
    {
        // A GunController is looked up in the scene on each shot, and its muzzle flashes play
        // before the ray is cast.
        m_shooter_control.ActiveGun = FindObjectOfType<GunController>();

        foreach (ParticleSystem system in m_shooter_control.ActiveGun.muzzleFlash)
        {

            system.Play();

        }

        sound_m.pistolShoot.Play();

        RaycastHit hit;

        // The crosshair's transform position is used as a screen point, so the ray leaves the main
        // camera through the crosshair.
        Ray ray = Camera.main.ScreenPointToRay(m_shooter_control.Crosshair.transform.position);

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            // Only colliders tagged "Human" take damage; anything else the unlimited ray hits is
            // ignored.
            if (hit.transform.CompareTag("Human"))
            {
                EnemyAI enemy = hit.transform.gameObject.GetComponent<EnemyAI>();
                CivillianHealthController civillian = hit.transform.gameObject.GetComponent<CivillianHealthController>();

                // An EnemyAI target is preferred: it turns hostile through isPissed and is damaged
                // via its EnemyHealthController; otherwise a CivillianHealthController takes the
                // damage.
                if (enemy != null)
                {
                    if (enemy.isPissed != true)
                    {
                        enemy.isPissed = true;
                    }
                    enemy.GetComponent<EnemyHealthController>().HealthDeduct(m_shooter_control.pistolDamage);
                }
                else if (civillian != null)
                {
                    civillian.HealthDeduct(m_shooter_control.pistolDamage);
                }


            }

        }

        // The shoot animation triggers whether or not anything was hit.
        anim.SetTrigger("PistolShoot");
    }

    public void BazookaShootBtnPressed()
    {
        // Same flash, ray and damage steps as PistolShootBtnPressed, with
        // m_shooter_control.pistolDamage as the amount, ending in the BazookaShoot trigger.
        m_shooter_control.ActiveGun = FindObjectOfType<GunController>();

        foreach (ParticleSystem system in m_shooter_control.ActiveGun.muzzleFlash)
        {

            system.Play();

        }


        RaycastHit hit;

        Ray ray = Camera.main.ScreenPointToRay(m_shooter_control.Crosshair.transform.position);

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (hit.transform.CompareTag("Human"))
            {
                EnemyAI enemy = hit.transform.gameObject.GetComponent<EnemyAI>();

                CivillianHealthController civillian = hit.transform.gameObject.GetComponent<CivillianHealthController>();


                if (enemy != null)
                {
                    if (enemy.isPissed != true)
                    {
                        enemy.isPissed = true;
                    }
                    enemy.GetComponent<EnemyHealthController>().HealthDeduct(m_shooter_control.pistolDamage);
                }
                else if (civillian != null)
                {
                    civillian.HealthDeduct(m_shooter_control.pistolDamage);
                }


            }


        }

        anim.SetTrigger("BazookaShoot");
    }

    public void RifleShootBtnDown()
    {
        // Holding the button only sets ActiveGun and raises rifleShooting; this file casts no ray
        // for the rifle, and releasing clears the flag.
        m_shooter_control.ActiveGun = FindObjectOfType<GunController>();

        m_shooter_control.rifleShooting = true;
    }

    public void RifleShootBtnUp()
    {
        m_shooter_control.rifleShooting = false;
    }

    public void OnPunchBtnPressed()
    {
        // Random.Range with int bounds excludes the upper one, so this picks 0 or 1, an even left
        // or right choice.
        int t_iRandom = Random.Range(0, 2);
        if (t_iRandom == 0)
        {
            anim.SetTrigger("LeftPunch");
        }
        else
        {
            anim.SetTrigger("RightPunch");
        }

        sound_m.punchSound.Play();

    }

    public void OnBatAttackBtnPressed()
    {
        // Same even two-way pick between the two bat swing animations.
        int t_iRandom = Random.Range(0, 2);
        if (t_iRandom == 0)
        {
            anim.SetTrigger("BatAttack");
        }
        else
        {
            anim.SetTrigger("BatAttack2");
        }

        sound_m.batSwing.Play();
    }

    public void OnKickBtnPressed()
    {
        // Same even two-way pick as the punch, for the kicks, with the punch sound.
        int t_iRandom = Random.Range(0, 2);
        if (t_iRandom == 0)
        {
            anim.SetTrigger("LeftKick");
        }
        else
        {
            anim.SetTrigger("RightKick");
        }

        sound_m.punchSound.Play();
    }

    public void OnInventoryBtnPressed()
    {
        
        // Opens the weapon picker with time slowed to 0.2 and all audio muted; every select
        // handler and the back button return speed and volume to normal.
        InventoryUI.SetActive(true);
        sound_m.ButtonClickSound.Play();
        Time.timeScale = 0.2f;
        AudioListener.volume = 0f;

        // A select button shows only for weapons whose saved status is 1; the punch option is not
        // toggled here.
        if (GameData.GetBatStatus() == 1)
        {
            BatSelectBtn.SetActive(true);
        }
        else
        {
            BatSelectBtn.SetActive(false);
        }
        if (GameData.GetPistolStatus() == 1)
        {
            PistolSelectBtn.SetActive(true);
        }
        else
        {
            PistolSelectBtn.SetActive(false);
        }
        if (GameData.GetRifleStatus() == 1)
        {
            RifleSelectBtn.SetActive(true);
        }
        else
        {
            RifleSelectBtn.SetActive(false);
        }
        if (GameData.GetBazookaStatus() == 1)
        {
            BazookaSelectBtn.SetActive(true);
        }
        else
        {
            BazookaSelectBtn.SetActive(false);
        }


    }
    public void OnRifleSelectBtn()
    {
        sound_m.ButtonClickSound.Play();
        // Looks up the controller in the scene at call time instead of using the cached
        // m_shooter_control, then closes the picker through OnInventoryBackBtnPressed.
        FindObjectOfType<MeleeShooterController>().PlayerHasGun = MeleeShooterController.GunEquipped.Rifle;
        OnInventoryBackBtnPressed();
    }
    public void OnPistolSelectBtn()
    {
        sound_m.ButtonClickSound.Play();
        FindObjectOfType<MeleeShooterController>().PlayerHasGun = MeleeShooterController.GunEquipped.Pistol;
        OnInventoryBackBtnPressed();
    }
    public void OnBatSelectBtn()
    {
        sound_m.ButtonClickSound.Play();
        FindObjectOfType<MeleeShooterController>().PlayerHasGun = MeleeShooterController.GunEquipped.Bat;
        OnInventoryBackBtnPressed();
    }
    public void OnPunchSelectBtn()
    {
        sound_m.ButtonClickSound.Play();
        FindObjectOfType<MeleeShooterController>().PlayerHasGun = MeleeShooterController.GunEquipped.None;
        OnInventoryBackBtnPressed();
    }
    public void OnBazookaSelectBtn()
    {
        sound_m.ButtonClickSound.Play();
        FindObjectOfType<MeleeShooterController>().PlayerHasGun = MeleeShooterController.GunEquipped.Bazooka;
        OnInventoryBackBtnPressed();
    }


    public void OnInventoryBackBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        Time.timeScale = 1f;
        InventoryUI.SetActive(false);
        AudioListener.volume = 1f;
    }  
    public void OnJacketPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        // The price arrives as the button's event argument; equal cash is enough, so 500 buys a
        // 500 item and leaves 0.
        if (GameData.GetCash() >= price)
        {
            jacket_purchasePanelBuyBtn.SetActive(false);
            jacket_cash.SetActive(false);
            jacket_cashText.SetActive(false);
            jacket_ItemPurchased.SetActive(true);
            jacket_equipBtn.SetActive(true);
            GameData.SetCash(GameData.GetCash() - price);
            // Unlike the shirt purchases, buying the jacket does not equip it; the HUD cash text
            // refreshes only when the store closes.
            GameData.SetJacket();
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnJacketEquipped()
    {
        sound_m.ButtonClickSound.Play();
        // Outfit numbers in GameData: open shirt 2, blue shirt 3, jacket 4, floral shirt 5.
        // MatchPlayerPurchase picks outfit n from index n - 1, and Store_ShirtSelectBtn uses the
        // same numbers.
        GameData.SetOutfitEquipped(4);
        jacket_equipBtn.SetActive(false);
        jacket_equippedText.SetActive(true);
    }
    public void OnOpenShirtEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetOutfitEquipped(2);
        open_equipBtn.SetActive(false);
        openShirt_equippedText.SetActive(true);
    }
    public void OnBlueShirtEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetOutfitEquipped(3);

        blue_equipBtn.SetActive(false);
        blueShirt_equippedText.SetActive(true);
    }
    public void OnFloralShirtEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetOutfitEquipped(5);
        floral_equipBtn.SetActive(false);

        floralShirt_equippedText.SetActive(true);
    }
    public void OnCatMaskEquipped()
    {
        sound_m.ButtonClickSound.Play();
        // Mask numbers: cat 1, buddha 2, saw 3, joker 4, skull 5, devil 6, with 0 meaning no mask.
        // MatchPlayerPurchase shows Masks[n - 1] on the character, so each character's mask array
        // must follow this order.
        GameData.SetMaskEquipped(1);
        cat_equipBtn.SetActive(false);

        cat_equippedText.SetActive(true);
    }
    public void OnBuddhaMaskEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetMaskEquipped(2);
        buddha_equipBtn.SetActive(false);

        buddha_equippedText.SetActive(true);
    }
    public void OnSawMaskEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetMaskEquipped(3);
        saw_equipBtn.SetActive(false);

        saw_equippedText.SetActive(true);
    }
    public void OnDevilMaskEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetMaskEquipped(6);
        devil_equipBtn.SetActive(false);

        devil_equippedText.SetActive(true);
    }
    public void OnJokerMaskEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetMaskEquipped(4);
        joker_equipBtn.SetActive(false);

        joker_equippedText.SetActive(true);
    }
    public void OnSkullMaskEquipped()
    {
        sound_m.ButtonClickSound.Play();
        GameData.SetMaskEquipped(5);
        skull_equipBtn.SetActive(false);

        skull_equippedText.SetActive(true);
    }

    public void OnBlueShirtPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            blue_purchasePanelBuyBtn.SetActive(false);
            blue_cash.SetActive(false);
            blue_cashText.SetActive(false);
            blue_ItemPurchased.SetActive(true);
            blue_equipBtn.SetActive(true);
            GameData.SetBlueShirt();
            // Buying the blue shirt also saves it as equipped outfit 3 at once; the open and
            // floral shirt purchases do the same with 2 and 5.
            GameData.SetOutfitEquipped(3);
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnOpenShirtPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            open_purchasePanelBuyBtn.SetActive(false);
            open_cash.SetActive(false);
            open_cashText.SetActive(false);
            open_ItemPurchased.SetActive(true);
            open_equipBtn.SetActive(true);
            GameData.SetOpenShirt();
            GameData.SetOutfitEquipped(2);
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnFloralShirtPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            floral_purchasePanelBuyBtn.SetActive(false);
            floral_cash.SetActive(false);
            floral_cashText.SetActive(false);
            floral_ItemPurchased.SetActive(true);
            floral_equipBtn.SetActive(true);
            GameData.SetFloralShirt();
            GameData.SetOutfitEquipped(5);
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnCatMaskPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            cat_purchasePanelBuyBtn.SetActive(false);
            cat_cash.SetActive(false);
            cat_cashText.SetActive(false);
            cat_ItemPurchased.SetActive(true);
            cat_equipBtn.SetActive(true);
            // Mask purchases save ownership and charge cash but leave the equipped mask unchanged
            // until an equip button is pressed.
            GameData.SetCatMask();
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnBuddhaMaskPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            buddha_purchasePanelBuyBtn.SetActive(false);
            buddha_cash.SetActive(false);
            buddha_cashText.SetActive(false);
            buddha_ItemPurchased.SetActive(true);
            buddha_equipBtn.SetActive(true);
            GameData.SetBuddhaMask();
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnSawMaskPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            saw_purchasePanelBuyBtn.SetActive(false);
            saw_cash.SetActive(false);
            saw_cashText.SetActive(false);
            saw_ItemPurchased.SetActive(true);
            saw_equipBtn.SetActive(true);
            GameData.SetSawMask();
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnDevilMaskPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            devil_purchasePanelBuyBtn.SetActive(false);
            devil_cash.SetActive(false);
            devil_cashText.SetActive(false);
            devil_ItemPurchased.SetActive(true);
            devil_equipBtn.SetActive(true);
            GameData.SetDevilMask();
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnSkullMaskPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            skull_purchasePanelBuyBtn.SetActive(false);
            skull_cash.SetActive(false);
            skull_cashText.SetActive(false);
            skull_ItemPurchased.SetActive(true);
            skull_equipBtn.SetActive(true);
            GameData.SetSkullMask();
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnJokerMaskPurchaseBtnPressed(int price)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= price)
        {
            joker_purchasePanelBuyBtn.SetActive(false);
            joker_cash.SetActive(false);
            joker_cashText.SetActive(false);
            joker_ItemPurchased.SetActive(true);
            joker_equipBtn.SetActive(true);
            GameData.SetJokerMask();
            GameData.SetCash(GameData.GetCash() - price);
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }

    public void OnStoreBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        // Store entry mutes audio and switches to the store camera on the armory tab; time keeps
        // running while the store is open.
        AudioListener.volume = 0f;
        StoreCam.enabled = true;
        ArmoryPanel.SetActive(true);
        StatsPanel.SetActive(false);
        OutfitsPanel.SetActive(false);
        missionDetailsScreen.SetActive(false);
        FindObjectOfType<GameUI>().panels.miniMap.SetActive(false);
        // Every HUD canvas is hidden here and all are restored in OnStoreBackBtn.
        foreach (GameObject item in Canvases)
        {
            item.SetActive(false);
        }
        StoreObject.SetActive(true);
        StoreCanvas.SetActive(true);
    }
    public void OnStoreBackBtn()
    {
        // Runs first, so the character swap is done before the canvases return and the minimap
        // target is refreshed; it runs on every exit, whether or not anything was bought.
        MatchPlayerPurchase();
        AudioListener.volume = 1f;
        sound_m.ButtonClickSound.Play();
        foreach (GameObject item in Canvases)
        {
            item.SetActive(true);
        }
        StoreCam.enabled = false;
        StoreObject.SetActive(false);
        StoreCanvas.SetActive(false);
        DisablePurchasePanels();
        missionDetailsScreen.SetActive(true);
        FindObjectOfType<GameUI>().panels.miniMap.SetActive(true);
        FindObjectOfType<bl_MiniMap>().UpdateTarget();
        // Rewritten because purchases changed the saved cash while the store was open.
        CashText.text = GameData.GetCash().ToString();
    }
    void MatchPlayerPurchase()
    {
        // Swaps the in-play character for the object matching the saved character and outfit,
        // placed at the old position and rotation. A character number outside 1 to 3 leaves
        // m_updatedPlayer at its previous value. If the chosen object is the one already in play,
        // it is turned off and straight back on.
        spawner.Player.SetActive(false);
        if (GameData.GetCurrentPlayer() == 1)
        {
            // Outfits are stored from 1: saved outfit 3 for character 2 selects TrevorOutfits[2].
            m_updatedPlayer = spawner.MichealOutfits[GameData.GetOutfitEquipped() - 1];
        }
        else if (GameData.GetCurrentPlayer() == 2)
        {
            m_updatedPlayer = spawner.TrevorOutfits[GameData.GetOutfitEquipped() - 1];
        }
        else if (GameData.GetCurrentPlayer() == 3)
        {
            m_updatedPlayer = spawner.FranklinOutfits[GameData.GetOutfitEquipped() - 1];
        }
        m_updatedPlayer.SetActive(true);
        m_updatedPlayer.transform.position = spawner.Player.transform.position;
        m_updatedPlayer.transform.rotation = spawner.Player.transform.rotation;
        m_playerCamera.target = m_updatedPlayer.transform;
        ActivePlayerMasks activePlayerMasks = m_updatedPlayer.GetComponent<ActivePlayerMasks>();
        // All masks are hidden before the saved one is shown, so switching masks never leaves two
        // visible.
        for (int i = 0; i < activePlayerMasks.Masks.Length; i++)
        {
            activePlayerMasks.Masks[i].SetActive(false);
        }
        if (GameData.GetMaskEquipped() > 0)
        {
            // Mask 0 shows none; mask 4 selects Masks[3].
            activePlayerMasks.Masks[GameData.GetMaskEquipped() - 1].SetActive(true);
        }
        // From here on the swapped-in character is the one that plays.
        spawner.Player = m_updatedPlayer;
        Player = m_updatedPlayer.transform;
        anim = m_updatedPlayer.GetComponent<Animator>();
        m_shooter_control = m_updatedPlayer.GetComponent<MeleeShooterController>();
    }
    public void OnStatsBtnPressed()
    {
        // Tab switches also hide open buy and equip buttons so they do not carry over from another
        // tab.
        sound_m.ButtonClickSound.Play();
        ArmoryPanel.SetActive(false);
        OutfitsPanel.SetActive(false);
        StatsPanel.SetActive(true);
        DisablePurchasePanels();

    }
    public void OnOutfitsBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        ArmoryPanel.SetActive(false);
        OutfitsPanel.SetActive(true);
        StatsPanel.SetActive(false);
        DisablePurchasePanels();

    }
    public void OnArmoryBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        ArmoryPanel.SetActive(true);
        OutfitsPanel.SetActive(false);
        StatsPanel.SetActive(false);
        DisablePurchasePanels();
    }
    public void OnPistolBuyBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        // Only opens the confirm panel; the price is charged in OnPistolConfirmBtnPressed.
        pistolBuyPanel.SetActive(true);
    }
    public void DisablePurchasePanels()
    {
        // Hides the per-item buy and equip buttons of the pistol, rifle, bat, shirt and mask
        // entries.
        pistolBuyBtn.SetActive(false);
        rifleBuyBtn.SetActive(false);
        batBuyBtn.SetActive(false);
        BlueShirtBuyBtn.SetActive(false);
        OpenShirtBuyBtn.SetActive(false);
        FloralBuyBtn.SetActive(false);
        JacketBuyBtn.SetActive(false);
        catBuyBtn.SetActive(false);
        jokerBuyBtn.SetActive(false);
        sawBuyBtn.SetActive(false);
        devilBuyBtn.SetActive(false);
        buddhaBuyBtn.SetActive(false);
        skullBuyBtn.SetActive(false);
        pistolEquipBtn.SetActive(false);
        rifleEquipBtn.SetActive(false);
        batEquipBtn.SetActive(false);
    }
    public void OnPistolConfirmBtnPressed(int value)
    {
        sound_m.ButtonClickSound.Play();
        // Saves ownership and the equipped pistol, charges the price from the button event, and
        // swaps the panel's price display for the purchased mark. Rifle and bat confirm the same
        // way.
        if (GameData.GetCash() >= value)
        {
            GameData.SetPistolStatus();
            pistolBuyBtn.SetActive(false);
            pistolEquipBtn.SetActive(true);
            GameData.SetCash(GameData.GetCash() - value);
            purchasedPanelBuy_pistol.SetActive(false);
            ItemPurchased_pistol.SetActive(true);
            CashPistol.SetActive(false);
            CashTextPistol.SetActive(false);
            GameData.SetPistolEquipped();
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnPistolBuyPanelBackBtn()
    {
        sound_m.ButtonClickSound.Play();
        pistolBuyPanel.SetActive(false);
    }
    public void OnRifleBuyBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        rifleBuyPanel.SetActive(true);
    }
    public void OnRifleConfirmBtnPressed(int value)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= value)
        {
            GameData.SetRifleStatus();
            rifleBuyBtn.SetActive(false);
            rifleEquipBtn.SetActive(true);
            GameData.SetCash(GameData.GetCash() - value);
            ItemPurchased_rifle.SetActive(true);
            purchasedPanelBuy_rifle.SetActive(false);
            CashRifle.SetActive(false);
            CashTextRifle.SetActive(false);
            GameData.SetRifleEquipped();
        }
        else
        {
            CantBuy.SetActive(true);
        }

    }
    public void OnRifleBuyPanelBackBtn()
    {
        sound_m.ButtonClickSound.Play();
        rifleBuyPanel.SetActive(false);
    }
    public void OnBatBuyBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        batBuyPanel.SetActive(true);
    }
    public void OnBatConfirmBtnPressed(int value)
    {
        sound_m.ButtonClickSound.Play();
        if (GameData.GetCash() >= value)
        {
            GameData.SetBatStatus();
            batBuyBtn.SetActive(false);
            batEquipBtn.SetActive(true);
            GameData.SetCash(GameData.GetCash() - value);
            ItemPurchased_bat.SetActive(true);
            purchasedPanelBuy_bat.SetActive(false);
            CashBat.SetActive(false);
            CashTextBat.SetActive(false);
            GameData.SetBatEquipped();
        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnBatBuyPanelBackBtn()
    {
        sound_m.ButtonClickSound.Play();
        batBuyPanel.SetActive(false);
    }
    public void OnBazookaBuyBtnPressed()
    {
        sound_m.ButtonClickSound.Play();
        bazookaBuyPanel.SetActive(true);
    }
    public void OnBazookaConfirmBtnPressed(int value)
    {
        sound_m.ButtonClickSound.Play();
        // The bazooka confirm only saves ownership, swaps its buy and equip buttons and charges
        // the price.
        if (GameData.GetCash() >= value)
        {
            GameData.SetBazookaStatus();
            bazookaBuyBtn.SetActive(false);
            bazookaEquipBtn.SetActive(true);
            GameData.SetCash(GameData.GetCash() - value);

        }
        else
        {
            CantBuy.SetActive(true);
        }
    }
    public void OnBazookaBuyPanelBackBtn()
    {
        sound_m.ButtonClickSound.Play();
        bazookaBuyPanel.SetActive(false);
    }

    public void Store_WeaponSelectBtn(int value)
    {
        sound_m.ButtonClickSound.Play();
        // Previews weapon value on the ChangeMasks object, 1 bat, 2 pistol, 3 rifle, 4 bazooka,
        // and shows its buy or equip button by saved ownership.
        GameObject[] _Weapons = FindObjectOfType<ChangeMasks>().weapons;
        for (int i = 0; i < _Weapons.Length; i++)
        {
            _Weapons[i].SetActive(false);
        }
        // The index runs before the switch, so value must lie between 1 and the weapons array
        // length; value 2 shows _Weapons[1]. The default branch is reached only for valid indexes
        // above 4.
        _Weapons[value - 1].SetActive(true);
        switch (value)
        {
            case 1:
                if (GameData.GetBatStatus() == 0)
                {
                    batBuyBtn.SetActive(true);
                    batEquipBtn.SetActive(false);
                }
                else
                {
                    batBuyBtn.SetActive(false);
                    batEquipBtn.SetActive(true);
                }
                pistolBuyBtn.SetActive(false);
                rifleBuyBtn.SetActive(false);
                bazookaBuyBtn.SetActive(false);
                pistolEquipBtn.SetActive(false);
                rifleEquipBtn.SetActive(false);
                break;
            case 2:
                if (GameData.GetPistolStatus() == 0)
                {
                    pistolBuyBtn.SetActive(true);
                    pistolEquipBtn.SetActive(false);
                }
                else
                {
                    pistolBuyBtn.SetActive(false);
                    pistolEquipBtn.SetActive(true);
                }
                rifleBuyBtn.SetActive(false);
                bazookaBuyBtn.SetActive(false);
                batBuyBtn.SetActive(false);
                batEquipBtn.SetActive(false);
                rifleEquipBtn.SetActive(false);
                break;

            case 3:
                if (GameData.GetRifleStatus() == 0)
                {
                    rifleBuyBtn.SetActive(true);
                    rifleEquipBtn.SetActive(false);
                }
                else
                {
                    rifleBuyBtn.SetActive(false);
                    rifleEquipBtn.SetActive(true);
                }
                bazookaBuyBtn.SetActive(false);
                batBuyBtn.SetActive(false);
                pistolBuyBtn.SetActive(false);
                batEquipBtn.SetActive(false);
                pistolEquipBtn.SetActive(false);

                break;
            case 4:
                if (GameData.GetBazookaStatus() == 0)
                {
                    bazookaBuyBtn.SetActive(true);
                    bazookaEquipBtn.SetActive(false);
                }
                else
                {
                    bazookaBuyBtn.SetActive(false);
                    bazookaEquipBtn.SetActive(true);
                }
                batBuyBtn.SetActive(false);
                pistolBuyBtn.SetActive(false);
                rifleBuyBtn.SetActive(false);
                batEquipBtn.SetActive(false);
                pistolEquipBtn.SetActive(false);
                rifleEquipBtn.SetActive(false);
                break;
            default:
                bazookaBuyBtn.SetActive(false);
                batBuyBtn.SetActive(false);
                pistolBuyBtn.SetActive(false);
                rifleBuyBtn.SetActive(false);
                batEquipBtn.SetActive(false);
                pistolEquipBtn.SetActive(false);
                rifleEquipBtn.SetActive(false);
                bazookaEquipBtn.SetActive(false);
                break;
        }


    }
    public void Store_ShirtSelectBtn(int value)
    {
        sound_m.ButtonClickSound.Play();
        int _t_currPlayer = GameData.GetCurrentPlayer();
        // Every outfit of all three preview characters is hidden first, so only the chosen one
        // stays visible.
        for (int i = 0; i < storePlayer.MichealOutfits.Length; i++)
        {
            storePlayer.MichealOutfits[i].SetActive(false);
        }
        for (int i = 0; i < storePlayer.TrevorOutfits.Length; i++)
        {
            storePlayer.TrevorOutfits[i].SetActive(false);
        }
        for (int i = 0; i < storePlayer.FranklinOutfits.Length; i++)
        {
            storePlayer.FranklinOutfits[i].SetActive(false);
        }
        // Shows outfit value for the saved character: value 3 for character 1 shows
        // MichealOutfits[2]. An unknown character falls back to the first Micheal outfit.
        switch (_t_currPlayer)
        {
            case 1:
                storePlayer.MichealOutfits[value - 1].SetActive(true);
                break;

            case 2:
                storePlayer.TrevorOutfits[value - 1].SetActive(true);
                break;

            case 3:
                storePlayer.FranklinOutfits[value - 1].SetActive(true);
                break;
            default:
                storePlayer.MichealOutfits[0].SetActive(true);
                break;
        }
        // Offers buy or equip for outfits 2 to 5 by saved ownership; outfit 1 reaches the default
        // branch, which hides all four buy buttons.
        switch (value)
        {

            case 2:
                if (GameData.GetOpenShirt() == 1)
                {
                    open_purchasePanelBuyBtn.SetActive(false);
                    open_equipBtn.SetActive(true);
                }
                else
                {
                    open_equipBtn.SetActive(false);
                    open_purchasePanelBuyBtn.SetActive(true);
                }
                OpenShirtBuyBtn.SetActive(true);
                JacketBuyBtn.SetActive(false);
                BlueShirtBuyBtn.SetActive(false);
                FloralBuyBtn.SetActive(false);
                break;

            case 3:
                if (GameData.GetBlueShirt() == 1)
                {
                    blue_purchasePanelBuyBtn.SetActive(false);
                    blue_equipBtn.SetActive(true);
                }
                else
                {
                    blue_purchasePanelBuyBtn.SetActive(true);
                    blue_equipBtn.SetActive(false);
                }
                BlueShirtBuyBtn.SetActive(true);
                OpenShirtBuyBtn.SetActive(false);
                JacketBuyBtn.SetActive(false);
                FloralBuyBtn.SetActive(false);
                break;

            case 4:
                if (GameData.GetJacket() == 1)
                {
                    jacket_purchasePanelBuyBtn.SetActive(false);
                    jacket_equipBtn.SetActive(true);
                }
                else
                {
                    jacket_purchasePanelBuyBtn.SetActive(true);
                    jacket_equipBtn.SetActive(false);
                }
                JacketBuyBtn.SetActive(true);
                OpenShirtBuyBtn.SetActive(false);
                BlueShirtBuyBtn.SetActive(false);
                FloralBuyBtn.SetActive(false);
                break;

            case 5:
                if (GameData.GetFloralShirt() == 1)
                {
                    floral_purchasePanelBuyBtn.SetActive(false);
                    floral_equipBtn.SetActive(true);
                }
                else
                {
                    floral_purchasePanelBuyBtn.SetActive(true);
                    floral_equipBtn.SetActive(false);
                }
                FloralBuyBtn.SetActive(true);
                OpenShirtBuyBtn.SetActive(false);
                BlueShirtBuyBtn.SetActive(false);
                JacketBuyBtn.SetActive(false);
                break;
            default:
                FloralBuyBtn.SetActive(false);
                OpenShirtBuyBtn.SetActive(false);
                BlueShirtBuyBtn.SetActive(false);
                JacketBuyBtn.SetActive(false);
                break;
        }


    }


    public void Store_MaskSelectBtn(int value)
    {
        sound_m.ButtonClickSound.Play();
        // Previews mask value from ChangeMasks.Masks; as with weapons, value must be a valid
        // 1-based index before the switch runs.
        GameObject[] _Masks = FindObjectOfType<ChangeMasks>().Masks;
        for (int i = 0; i < _Masks.Length; i++)
        {
            _Masks[i].SetActive(false);
        }
        _Masks[value - 1].SetActive(true);
        // Shows buy or equip for the selected mask by saved ownership, with only that mask's buy
        // button visible.
        switch (value)
        {
            case 1:
                if (GameData.GetCatMask() == 1)
                {
                    cat_purchasePanelBuyBtn.SetActive(false);
                    cat_equipBtn.SetActive(true);
                }
                else
                {
                    cat_purchasePanelBuyBtn.SetActive(true);
                    cat_equipBtn.SetActive(false);
                }
                catBuyBtn.SetActive(true);
                buddhaBuyBtn.SetActive(false);
                sawBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(false);
                skullBuyBtn.SetActive(false);
                devilBuyBtn.SetActive(false);
                break;
            case 2:
                if (GameData.GetBuddhaMask() == 1)
                {
                    buddha_purchasePanelBuyBtn.SetActive(false);
                    buddha_equipBtn.SetActive(true);
                }
                else
                {
                    buddha_purchasePanelBuyBtn.SetActive(true);
                    buddha_equipBtn.SetActive(false);
                }
                buddhaBuyBtn.SetActive(true);
                catBuyBtn.SetActive(false);
                sawBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(false);
                skullBuyBtn.SetActive(false);
                devilBuyBtn.SetActive(false);
                break;
            case 3:
                if (GameData.GetSawMask() == 1)
                {
                    saw_purchasePanelBuyBtn.SetActive(false);
                    saw_equipBtn.SetActive(true);
                }
                else
                {
                    saw_purchasePanelBuyBtn.SetActive(true);
                    saw_equipBtn.SetActive(false);
                }
                sawBuyBtn.SetActive(true);
                catBuyBtn.SetActive(false);
                buddhaBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(false);
                skullBuyBtn.SetActive(false);
                devilBuyBtn.SetActive(false);
                break;
            case 4:
                if (GameData.GetJokerMask() == 1)
                {
                    joker_purchasePanelBuyBtn.SetActive(false);
                    joker_equipBtn.SetActive(true);
                }
                else
                {
                    joker_purchasePanelBuyBtn.SetActive(true);
                    joker_equipBtn.SetActive(false);
                }
                sawBuyBtn.SetActive(false);
                catBuyBtn.SetActive(false);
                buddhaBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(true);
                skullBuyBtn.SetActive(false);
                devilBuyBtn.SetActive(false);
                break;

            case 5:
                if (GameData.GetSkullMask() == 1)
                {
                    skull_purchasePanelBuyBtn.SetActive(false);
                    skull_equipBtn.SetActive(true);
                }
                else
                {
                    skull_purchasePanelBuyBtn.SetActive(true);
                    skull_equipBtn.SetActive(false);
                }
                sawBuyBtn.SetActive(false);
                catBuyBtn.SetActive(false);
                buddhaBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(false);
                skullBuyBtn.SetActive(true);
                devilBuyBtn.SetActive(false);
                break;

            case 6:
                if (GameData.GetDevilMask() == 1)
                {
                    devil_purchasePanelBuyBtn.SetActive(false);
                    devil_equipBtn.SetActive(true);
                }
                else
                {
                    devil_purchasePanelBuyBtn.SetActive(true);
                    devil_equipBtn.SetActive(false);
                }
                sawBuyBtn.SetActive(false);
                catBuyBtn.SetActive(false);
                buddhaBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(false);
                skullBuyBtn.SetActive(false);
                devilBuyBtn.SetActive(true);
                break;
            default:
                sawBuyBtn.SetActive(false);
                catBuyBtn.SetActive(false);
                buddhaBuyBtn.SetActive(false);
                jokerBuyBtn.SetActive(false);
                skullBuyBtn.SetActive(false);
                devilBuyBtn.SetActive(false);
                break;
        }

    }

}
