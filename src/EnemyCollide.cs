using UnityEngine;

/// <summary>
/// Reacts to projectile collisions; the Player branch does nothing.
/// </summary>
public class EnemyCollide: MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject collObj = collision.gameObject;

        if (collObj.CompareTag("Projectile"))
        {
            // The returned damage value is discarded, so this call has no effect on health.
            collObj.GetComponent<ProjData>().getDmg();
        } else if (collObj.CompareTag("Player"))
        {

        }
    }
}
