/*
 * Resolves a bullet hit. It stops any rigidbody it strikes. Unless that object is tagged Player,
 * it damages a Health component and destroys itself, or just halts in place when there is none.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Projectile : MonoBehaviour
{
    public Rigidbody rb;
    public int damage = 10;
    public Rigidbody collRb;
    private Health health;

    void OnCollisionEnter(Collision collision)
    {
        GameObject collObj = collision.gameObject;
        if ((collRb = collObj.GetComponent<Rigidbody>()) != null)
        {
            collRb.linearVelocity = Vector3.zero;
        }
        if (collObj.tag != "Player")
        {
            if ((health = collObj.GetComponent<Health>()) != null)
            {
                health.TakeDamage(damage);
                // Destroy takes effect at the end of the frame, so the velocity reset below still
                // runs.
                Destroy(gameObject);
            }
            rb.linearVelocity = Vector3.zero;
        }

        
    }
}
