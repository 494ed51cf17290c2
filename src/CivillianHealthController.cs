using System.Collections;
using UnityEngine;

/// <summary>
/// Civilian health: shots hurt a civilian as they hurt an enemy, but a civilian drops no cash, gives
/// no reward and does not count as a kill.
/// </summary>
public class CivillianHealthController : HealthController
{
    public override void HealthDeduct(float damage)
    {
        // Damage applies only while isHit is set; DisableIsHit sets it again one second later.
        if (isHit)
        {
            power -= damage;
            if (power < 0)
                power = 0;

            playAttackSound();
            Bloodsplatter();
            if (HealthBar != null)
                HealthBar.transform.localScale = new Vector3(power / total_power, 1, 1);
            isHit = false;
            anim.SetBool("isHit", true);
            Invoke("DisableIsHit", 1f);
            if (power <= 0 && !isDead)
            {
                isDead = true;
                anim.SetBool("isDead", true);
                deathSound.Play();
                if (HealthBar)
                {
                    HealthBar.transform.parent.gameObject.SetActive(false);
                }
                Destroy(gameObject, 5f);
            }
        }
    }

    public override IEnumerator LevelEndGap()
    {
        yield return null;
    }
}
