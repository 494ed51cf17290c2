/*
 * Drives the player's weapon state and rifle fire. Update shows the crosshair while aiming and,
 * from PlayerHasGun, enables the matching weapon model and HUD icon, sets hasGun and
 * hasMeleeWeapon, and records the held weapon in GameData. ChangeShootingState only changes the
 * enum, so the visible switch follows on the next Update. While rifleShooting is on, Update fires
 * at most once per 0.2 seconds: it plays the animation, muzzle flashes and sound, then raycasts
 * from the crosshair to damage whatever it hits. Animation events switch the limb and bat
 * colliders on and off for melee strikes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeleeShooterController : MonoBehaviour
{
    private Animator anim;
    /// <summary>
    /// Backing field for Instance, filled on first read.
    /// </summary>
    private static MeleeShooterController _instance;
    public GameObject Pistol;
    public GameObject Rifle;
    public GameObject Bazooka;
    public GameObject Bat;
    private PlayerCamera playerCam;

    public Collider leftArm;
    public Collider rightArm;
    public Collider leftLeg;
    public Collider rightLeg;
    public Collider BatCollider;

    public bool hasGun;
    public bool hasMeleeWeapon;
    public bool aiming;
    /// <summary>
    /// Current weapon; Update reads it every frame, so setting this field alone is enough to switch
    /// the models and HUD.
    /// </summary>
    public GunEquipped PlayerHasGun;
    private Hudscript hud;
    [HideInInspector]
    public GunController ActiveGun;

    public RectTransform Crosshair;

    public float rifleDamage;
    public float pistolDamage;

    private SoundManager m_soundManager;
    public bool rifleShooting;
    /// <summary>
    /// Fire-rate gate: cleared when a shot fires and set back by ShootingDelay 0.2 seconds later.
    /// </summary>
    private bool canShoot = true;
    /// <summary>
    /// None means bare hands, with only the punch icon shown; Bazooka has no HUD icon of its own,
    /// so all four icons are hidden while it is held.
    /// </summary>
    public enum GunEquipped
    {
        Pistol,
        Rifle,
        Bazooka,
        Bat,
        None
    }

    public static MeleeShooterController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<MeleeShooterController>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Caches the shared singletons that Update uses every frame.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
        playerCam = PlayerCamera.Instance;
        hud = Hudscript.Instance;
        m_soundManager = SoundManager.Instance;
    }

    void Update()
    {
        if (aiming)
        {
            Crosshair.gameObject.SetActive(true);
        }
        else
        {
            Crosshair.gameObject.SetActive(false);
        }
        // Each branch sets every weapon model and HUD icon explicitly, so switching from any
        // weapon to another leaves at most one model shown. The GameData status call repeats every
        // frame while that weapon is held.
        if (PlayerHasGun == GunEquipped.None)
        {
            hasGun = false;
            hasMeleeWeapon = false;
            Pistol.SetActive(false);
            Rifle.SetActive(false);
            Bat.SetActive(false);
            Bazooka.SetActive(false);
            hud.PunchImage.SetActive(true);
            hud.BatImage.SetActive(false);
            hud.PistolImage.SetActive(false);
            hud.RifleImage.SetActive(false);
        }
        else if (PlayerHasGun == GunEquipped.Pistol)
        {
            hasGun = true;
            hasMeleeWeapon = false;
            Pistol.SetActive(true);
            Rifle.SetActive(false);
            Bazooka.SetActive(false);
            Bat.SetActive(false);
            hud.PunchImage.SetActive(false);
            hud.BatImage.SetActive(false);
            hud.PistolImage.SetActive(true);
            hud.RifleImage.SetActive(false);
            GameData.SetPistolStatus();
        }
        else if (PlayerHasGun == GunEquipped.Rifle)
        {
            hasGun = true;
            hasMeleeWeapon = false;
            Rifle.SetActive(true);
            Pistol.SetActive(false);
            Bazooka.SetActive(false);
            Bat.SetActive(false);
            hud.PunchImage.SetActive(false);
            hud.BatImage.SetActive(false);
            hud.PistolImage.SetActive(false);
            hud.RifleImage.SetActive(true);
            GameData.SetRifleStatus();
        }
        else if (PlayerHasGun == GunEquipped.Bazooka)
        {
            hasGun = true;
            hasMeleeWeapon = false;
            Rifle.SetActive(false);
            Pistol.SetActive(false);
            Bazooka.SetActive(true);
            Bat.SetActive(false);
            hud.PunchImage.SetActive(false);
            hud.BatImage.SetActive(false);
            hud.PistolImage.SetActive(false);
            hud.RifleImage.SetActive(false);
            GameData.SetBazookaStatus();
        }
        else if (PlayerHasGun == GunEquipped.Bat)
        {
            hasGun = false;
            hasMeleeWeapon = true;
            Rifle.SetActive(false);
            Pistol.SetActive(false);
            Bazooka.SetActive(false);
            Bat.SetActive(true);
            hud.PunchImage.SetActive(false);
            hud.BatImage.SetActive(true);
            hud.PistolImage.SetActive(false);
            hud.RifleImage.SetActive(false);
            GameData.SetBatStatus();
        }


        // Keeping rifleShooting on fires repeatedly, and the 0.2 second delay limits it to about
        // five shots per second.
        if (rifleShooting && canShoot)
        {
            canShoot = false;
            anim.SetTrigger("RifleShoot");
            foreach (ParticleSystem item in ActiveGun.muzzleFlash)
            {
                item.Play();
            }
            m_soundManager.rifleShoot.Play();

            RaycastHit hit;
            // ScreenPointToRay treats the crosshair's position as a screen point, so the shot
            // follows the on-screen crosshair.
            Ray ray = Camera.main.ScreenPointToRay(Crosshair.transform.position);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                Debug.LogError(hit.transform.gameObject.name);

                // Only objects tagged Human take damage; EnemyAI is checked before the civilian
                // controller, so an object carrying both is damaged as an enemy.
                if (hit.transform.CompareTag("Human"))
                {
                    EnemyAI ai = hit.transform.gameObject.GetComponent<EnemyAI>();
                    CivillianHealthController civ = hit.transform.gameObject.GetComponent<CivillianHealthController>();
                    if (ai != null)
                    {
                        // A shot enemy gets isPissed set before its health is reduced.
                        if (!ai.isPissed)
                        {
                            ai.isPissed = true;
                        }
                        ai.GetComponent<EnemyHealthController>().HealthDeduct(rifleDamage);
                    }
                    else if (civ != null)
                    {
                        civ.HealthDeduct(rifleDamage);
                    }
                }
            }
            // Reopens the fire gate after 0.2 seconds.
            Invoke("ShootingDelay", 0.2f);

        }
    }
    void ShootingDelay()
    {
        canShoot = true;
    }

    /// <summary>
    /// Matching is exact and case-sensitive on the same names TriggerDetection uses as pickup tags;
    /// any other string leaves PlayerHasGun unchanged.
    /// </summary>
    public void ChangeShootingState(string gunType)
    {
        if (gunType == "Rifle")
        {
            PlayerHasGun = GunEquipped.Rifle;

        }
        else if (gunType == "Pistol")
        {
            PlayerHasGun = GunEquipped.Pistol;
        }
        else if (gunType == "Bazooka")
        {
            PlayerHasGun = GunEquipped.Bazooka;
        }
        else if (gunType == "Bat")
        {
            PlayerHasGun = GunEquipped.Bat;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("EnemyWeapon"))
        {
        }
    }
    /// <summary>
    /// Animation events: each punch, kick and bat collider is turned on by one event and off by its
    /// partner, so it only registers contact between the two.
    /// </summary>
    public void LeftPunchColliderEnable_AnimEvent()
    {
        leftArm.enabled = true;
    }
    public void RightPunchColliderEnable_AnimEvent()
    {
        rightArm.enabled = true;
    }
    public void LeftPunchColliderDisable_AnimEvent()
    {
        leftArm.enabled = false;
    }
    public void RightPunchColliderDisable_AnimEvent()
    {
        rightArm.enabled = false;
    }
    public void LeftKickColliderEnable_AnimEvent()
    {
        leftLeg.enabled = true;
    }
    public void RightKickColliderEnable_AnimEvent()
    {
        rightLeg.enabled = true;
    }
    public void LeftKickColliderDisable_AnimEvent()
    {
        leftLeg.enabled = false;
    }
    public void RightKickColliderDisable_AnimEvent()
    {
        rightLeg.enabled = false;
    }
    public void BatColliderDisable_AnimEvent()
    {
        BatCollider.enabled = false;
    }
    public void BatColliderEnable_AnimEvent()
    {
        BatCollider.enabled = true;
    }
    /// <summary>
    /// Turns off all five melee colliders in one event, whichever of them were on.
    /// </summary>
    public void AllColliderDisable_AnimEvent()
    {
        rightLeg.enabled = false;
        leftLeg.enabled = false;
        leftArm.enabled = false;
        rightArm.enabled = false;
        BatCollider.enabled = false;
    }
}
