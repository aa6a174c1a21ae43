/*
 * Tracks the player's hit points. The first time they reach zero or below, it marks the player
 * dead, plays the death sound and shows the death screen. EnemyAttack reads IsDead to silence its
 * hit sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthPlayer : MonoBehaviour
{
    public int mHealth = 100;
    public int cHealth = 100;
    public Canvas deathScreen;
    public AudioSource deathSound;
    private bool isDead;

    public void Start()
    {
        deathSound.Stop();
        cHealth = mHealth;
        deathScreen.gameObject.SetActive(false);
    }

    public void TakeDamage(int damage)
    {
        cHealth -= damage;

        // isDead makes the death effects fire once; later damage still lowers cHealth below zero.
        if (cHealth <= 0 && !isDead)
        {
            isDead = true;
            deathSound.Play();
            deathScreen.gameObject.SetActive(true);
        }
    }

    public int GetCHealth()
    {
        return cHealth;
    }

    public int GetMHealth()
    {
        return mHealth;
    }

    public bool IsDead()
    {
        return isDead;
    }
}
