/*
 * Damages the player on contact. A first touch hits once the cooldown has passed, and sustained
 * contact hits on a shorter interval. Both collision handlers share lastAttackTime and a cached
 * HealthPlayer. dealDamage stamps the time, applies damage and plays the hit sound only while the
 * player is still alive.
 */
using System.Timers;
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public int damage;
    public float attackCooldown = 1.5f;
    public float stayModifier = 1.5f;

    public AudioSource hitSound;

    private float lastAttackTime = 0;

    private HealthPlayer healthPlayer;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        hitSound.Stop();
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Caches the player's HealthPlayer on first contact; the Player-tagged object is
            // expected to carry one.
            if (healthPlayer == null)
            {
                healthPlayer = other.gameObject.GetComponent<HealthPlayer>();
            }

            if (healthPlayer.IsDead())
            {
                stopSound();
            }

            if (Time.time >= lastAttackTime + attackCooldown)
            {
                dealDamage(other.gameObject);
            }
        }
    }

    private void OnCollisionStay(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (healthPlayer == null)
            {
                healthPlayer = other.gameObject.GetComponent<HealthPlayer>();
            }

            if (healthPlayer.IsDead())
            {
                stopSound();
            }

            // Dividing by stayModifier shortens the wait. With the defaults, 1.5 / 1.5 gives one
            // hit per second while touching, against one every 1.5 seconds on fresh contact.
            if(Time.time >= lastAttackTime + attackCooldown / stayModifier)
            {
                dealDamage(other.gameObject);
            }
        }
    }

    private void dealDamage(GameObject player)
    {
        // Stamped first so both handlers measure their cooldowns from this hit.
        lastAttackTime = Time.time;

        healthPlayer = player.GetComponent<HealthPlayer>();
        healthPlayer.TakeDamage(damage);

        if (!healthPlayer.IsDead())
        {
            hitSound.Play();
        }
    }

    public void stopSound()
    {
        hitSound.Stop();
    }
}
