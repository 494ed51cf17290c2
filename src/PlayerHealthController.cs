/*
 * Player version of HealthController: a hit lowers power, clamps it at zero, updates the health
 * bar and blood overlay, sets isHit false and schedules DisableIsHit one second later. The first
 * time power reaches zero it plays the death animation and sound, marks the level complete and
 * shows the wasted screen three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealthController : HealthController
{
    
    public override void HealthDeduct(float damage)
    {
        // Damage applies only while isHit is true: 2 damage on 10 power leaves 8, and 12 damage
        // clamps to 0.
        if (isHit)
        {
            power = power - damage;
            if (power < 0)
            {
                power = 0;
            }
            hud.UpdateHealthBar(power);
            hud.bloodStain.SetActive(true);
            StartCoroutine(bloodGap());
            isHit = false;
            anim.SetBool("isHit", true);
            Invoke("DisableIsHit", 1);
            if (power <= 0 && !isDead)
            {
                isDead = true;
                anim.SetBool("isDead", true);
                if (GetComponent<EnemyAI>())
                {
                    GetComponent<EnemyAI>().enabled = false;
                }
                
                deathSound.Play();
                Constants.levelComplete = true;
                StartCoroutine(LevelEndGap());

            }
        }

    }
    public override IEnumerator LevelEndGap()
    {
        hud.gamePlayControls.SetActive(false);
        yield return new WaitForSeconds(3);
        hud.DisplayWasted();
    }

}
