/*
 * Tracks hit points for a damageable object. TakeDamage subtracts from cHealth, plays a hit sound
 * while the object is alive and destroys it at zero or below. cc mirrors cHealth every frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public int mHealth = 100;
    public int cHealth = 100;

    public int cc = 0;

    public AudioSource hitSound;
    public AudioSource deathSound;

    public void Start()
    {
        cHealth = mHealth;
        hitSound.Play();
        hitSound.Stop();
        deathSound.Play();
        deathSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        cc = cHealth;
    }

    public void TakeDamage(int damage)
    {
        cHealth -= damage;

        if(cHealth <= 0)
        {
            if (deathSound != null)
            {
                // PlayClipAtPoint plays from its own temporary source, so the death sound survives
                // this object being destroyed right after.
                AudioSource.PlayClipAtPoint(deathSound.clip, transform.position);
            }
            Destroy(gameObject);
        } else if(hitSound != null && !hitSound.isPlaying)
        {
            hitSound.Play();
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
}
