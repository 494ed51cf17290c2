using UnityEngine;

/// <summary>
/// A gangster. Once provoked it walks to the player and attacks in range; its weapon, tagged
/// EnemyWeapon, hurts the player through TriggerDetection. Unprovoked, it can be attacked by stealth
/// when the player comes near. Nothing moves while Hudscript.enableAI is off.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public bool isPissed;
    public float speed = 2f;
    public float attackRange = 1.5f;
    public float sneakRange = 2f;
    private Animator anim;
    private Hudscript hud;

    void Start()
    {
        anim = GetComponent<Animator>();
        hud = Hudscript.Instance;
    }

    void Update()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (!Hudscript.enableAI || player == null)
        {
            return;
        }
        float distance = Vector3.Distance(transform.position, player.transform.position);
        if (isPissed)
        {
            if (distance > attackRange)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
            }
            anim.SetBool("Attack", distance <= attackRange);
        }
        else if (distance <= sneakRange)
        {
            hud.EnemyToSneakAttack = gameObject;
            hud.StealthBtn.SetActive(true);
        }
        else if (hud.EnemyToSneakAttack == gameObject)
        {
            hud.EnemyToSneakAttack = null;
            hud.StealthBtn.SetActive(false);
        }
    }
}
