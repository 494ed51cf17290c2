/*
 * Applies damage to an enemy one accepted hit at a time. HealthDeduct lowers power, plays hit
 * feedback and shrinks the health bar. On the killing hit it also disables the AI, drops cash and
 * adds the reward to the HUD. LevelEndGap then waits, counts the kill toward level completion and
 * destroys the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthController : HealthController
{
  public override void HealthDeduct(float damage)
  {
    // While isHit is false, any further hit is ignored. The inherited DisableIsHit sets isHit back
    // to true one second after an accepted hit.
    if (isHit)
    {
      GetComponent<EnemyAI>().isPissed = true;
      power -= damage;
      if (power < 0)
        power = 0;

      playAttackSound();
      Bloodsplatter();
      // The bar's x scale is power / total_power. For example, 15 starting power minus 5 damage
      // gives 10 / 15, about 0.67.
      if (HealthBar != null)
        HealthBar.transform.localScale = new Vector3(power / total_power, 1, 1);
      isHit = false;
      anim.SetBool("isHit", true);
      Invoke("DisableIsHit", 1f);
      // isDead keeps the death sequence from running again on later hits while power stays at
      // zero.
      if (power <= 0 && !isDead)
      {
        isDead = true;
        anim.SetBool("isDead", true);
        if (GetComponent<EnemyAI>())
          GetComponent<EnemyAI>().enabled = false;
        if (GetComponent<bl_MiniMapItem>())
        {
          GetComponent<bl_MiniMapItem>().DestroyItem(true);
        }
        Instantiate(CashObj, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity);
        deathSound.Play();
        hud.reward = hud.reward + reward;
        if (HealthBar)
        {
          HealthBar.transform.parent.gameObject.SetActive(false);
        }
        StartCoroutine(LevelEndGap());
      }
    }
  }

  public override IEnumerator LevelEndGap()
  {
    yield return new WaitForSeconds(3);
    Constants.enemiesKilled++;
    Debug.LogError(Constants.enemiesKilled);
    // Level completion needs an exact match, so the kill must be counted before this comparison.
    if (Constants.enemiesKilled == Constants.totalEnemies)
    {
      Constants.levelComplete = true;
      hud.DisplayLevelComplete();
    }
    // The extra two seconds let the death animation and level-complete display play before the
    // object is destroyed.
    yield return new WaitForSeconds(2);
    Destroy(gameObject);
  }
}
