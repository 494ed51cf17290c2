/*
 * Shared health base for the player and enemies. Start caches the Animator and HUD and records the
 * starting power as total_power. Subclasses supply HealthDeduct and LevelEndGap. Trigger contacts
 * matter only when isPlayer is set; they handle the finish zone and first-aid pickups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class HealthController : MonoBehaviour
{

  public GameObject FloatingTextPrefab;
  /// <summary>
  /// Start overwrites total_power with power, so it holds the starting health used to scale the
  /// bar.
  /// </summary>
  public float total_power, power = 15;
  public float time = 10;
  public Image HealthBar;
  public GameObject keyBtn;
  public int reward;
  public bool keyAcquired;
  public bool isPlayer;
  public bool isDead;
  public AudioSource attackSound;
  public GameObject healthText, timetext, powerUpEffect;
  public GameObject mouth;
  public GameObject bloodSplashEffect;
  public Hudscript hud;
  public AudioSource deathSound, PowerupSound;
  public Collider powerup;
  public Animator anim;
  public GameObject CashObj;
  /// <summary>
  /// true means the next hit may be accepted; DisableIsHit sets it back to true.
  /// </summary>
  public bool isHit = true;

  // Start is called before the first frame update
  void Start()
  {
    anim = GetComponent<Animator>();
    if (anim != null)
    {
      anim.SetBool("isHit", false);
    }
    hud = Hudscript.Instance;
    // Damage code divides by total_power, so it is set here from the starting power.
    total_power = power;
  }

  public IEnumerator bloodGap()
  {
    yield return new WaitForSeconds(0.5f);
    hud.bloodStain.SetActive(false);
  }

  public abstract void HealthDeduct(float damage);

  public void DisableIsHit()
  {
    anim.SetBool("isHit", false);
    isHit = true;
  }

  public void Bloodsplatter()
  {
    Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);

  }

  /// <summary>
  /// Hides the gameplay controls, then shows the level-failed screen after a tenth of a second.
  /// </summary>
  IEnumerator PlayerGap()
  {
    hud.gamePlayControls.SetActive(false);
    yield return new WaitForSeconds(0.1f);
    hud.DisplayLevelFailed();

  }

  public abstract IEnumerator LevelEndGap();

  private void OnTriggerEnter(Collider other)
  {
    if (isPlayer)
    {
      if (other.CompareTag("Finish"))
      {
        // The shared flag stops the completion screen from showing twice when an enemy kill has
        // already completed the level.
        if (!Constants.levelComplete)
        {
          Constants.levelComplete = true;
          hud.gamePlayControls.SetActive(false);

          hud.DisplayLevelComplete();
        }
      }
      if (other.CompareTag("FirstAid"))
      {
        PowerupSound.Play();
        Instantiate(powerUpEffect, other.gameObject.transform.position, Quaternion.identity);
        Destroy(other.gameObject);
        // Healing is 5 per pickup and only applies at 95 or below, so power tops out at 100. At 96
        // the pickup is still consumed but gives no health.
        if (power <= 95)
        {
          power = power + 5;
          hud.UpdateHealthBar(power);
          GameObject floatingText = Instantiate(healthText);
          LeanTween.moveLocalY(floatingText, -33.68f, 1.25f);

        }
      }
    }
  }

  public void playAttackSound()
  {
    attackSound.Play();
  }

}
