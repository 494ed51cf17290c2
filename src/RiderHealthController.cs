/*
 * Handles damage to a rider. A hit only counts while isHit is set, and it lowers power toward zero
 * and refreshes the bar. On the first drop to zero it kills the rider on ParentBike, adds its
 * reward to the HUD and removes the object after 5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RiderHealthController : HealthController
{
    public BikeComponents ParentBike;

    public override void HealthDeduct(float damage)
    {
        if (isHit)
        {
            power -= damage;
            if (power < 0)
            {
                power = 0;
            }
            playAttackSound();
            Bloodsplatter();
           
            if (HealthBar != null)
            {
                // For example, power 30 of total_power 100 fills the bar to 0.3.
                HealthBar.fillAmount = power / total_power;
            }
            
            isHit = false;
            Invoke("DisableIsHit", 1f);
            if (power <= 0 && !isDead)
            {
                isDead = true;
                ParentBike.KillRider();
                deathSound.Play();
                hud.reward = hud.reward + reward;

                if (HealthBar != null)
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
