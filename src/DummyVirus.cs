/*
 * Makes an object split once it is badly hurt. When its health drops to 10% of the maximum or
 * below, it spawns a copy of itself nearby, then deals itself full damage so Health destroys it.
 */
using UnityEngine;

public class DummyVirus : MonoBehaviour
{
    private Health health;
    private const float treshold = .1f;

    private const int maxX = 5;
    private const int maxZ = 5;
    private int maxHealth;

    private void Start()
    {
        health = GetComponent<Health>();
        maxHealth = health.GetMHealth();
    }

    private void Update()
    {
        if(health.GetCHealth() <= maxHealth * treshold)
        {
            // Integer Random.Range excludes the upper bound, so each offset runs from -5 to 4
            // units.
            Vector3 offset = new Vector3(Random.Range(-maxX, maxX), 0, Random.Range(-maxZ, maxZ));
            Vector3 newPosition = transform.position + offset;

            Instantiate(gameObject, newPosition, Quaternion.identity);

            health.TakeDamage(maxHealth);
        }
    }
}
