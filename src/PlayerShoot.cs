/*
 * Fires the player's weapon. Each frame it reads the fire mode and bullet type from the sibling
 * FiringMode and BulletType components when present. It then checks Fire1 against a cooldown and
 * either fires a hitscan laser or launches a physics bullet. Semi fires once per press and Auto
 * fires while the button is held, both every cd / 2 seconds. Burst fires burstCount shots from a
 * coroutine and waits the full cd. lastShotTime is shared by every shot path and also sets the
 * ready indicator's colour.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using static Player;

public class PlayerShoot : MonoBehaviour
{
    public Transform camera;
    public Rigidbody bulletFab;
    public Transform spawn;
    public Image cdIndicator;
    public int burstCount = 3;
    public float burstCooldown = 0.05f;
    public float damage = 10;
    public float projSpeed = 20;

    /// <summary>
    /// With the default 0.55, Semi and Auto can fire every 0.275 s and Burst every 0.55 s.
    /// </summary>
    public float cd = .55f;
    private float lastShotTime = 0;
    private Health health;
    private BulletTypes bulletType;
    private BulletType currentType;
    private FireMode currentFireMode;
    private FiringMode firingMode;

    [Header("Laser")]
    public GameObject laserPrefab;
    public Transform laserSpawn;
    [FormerlySerializedAs("lengthIfNotHit")] public float range; // Shooting range
    public float fadeDuration = 0.3f; // Duration of the laser effect

    void Start()
    {
        if ((firingMode = GetComponent<FiringMode>()) != null)
        {
            currentFireMode = firingMode.GetFireMode();
        }

        if ((currentType = GetComponent<BulletType>()) != null)
        {
            bulletType = currentType.GetBulletType();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Because these are re-read every frame, the sibling components decide the mode and type
        // whenever they exist, replacing values set through UpdateFireMode or UpdateBulletType.
        if ((firingMode = GetComponent<FiringMode>()) != null)
        {
            currentFireMode = firingMode.GetFireMode();
        }

        if ((currentType = GetComponent<BulletType>()) != null)
        {
            bulletType = currentType.GetBulletType();
        }

        if (bulletType == BulletTypes.Laser)
        {
            switch (currentFireMode)
            {
                case FireMode.Semi:
                    if (Input.GetButtonDown("Fire1") && Time.time >= lastShotTime + cd / 2)
                    {
                        FireLaser();
                    }
                    break;
                case FireMode.Auto:
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + cd / 2)
                    {
                        FireLaser();
                    }
                    break;
                case FireMode.Burst:
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + cd)
                    {
                        // The coroutine runs its first shot at once and stamps lastShotTime, so
                        // the following frames do not start a second burst.
                        StartCoroutine(FireBurst());
                    }
                    break;
            }
        } else if(bulletType == BulletTypes.Bullet)
        {
            switch (currentFireMode)
            {
                case FireMode.Semi:
                    if (Input.GetButtonDown("Fire1") && Time.time >= lastShotTime + cd / 2)
                    {
                        SpawnBullet();
                    }
                    break;
                case FireMode.Auto:
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + cd / 2)
                    {
                        SpawnBullet();
                    }
                    break;
                case FireMode.Burst:
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + cd)
                    {
                        StartCoroutine(FireBurst());
                    }
                    break;
            }
        }

        // Turns green once the current mode's cooldown has passed, red otherwise.
        cdIndicator.color = Time.time >= lastShotTime + (currentFireMode == FireMode.Burst ? cd : cd / 2) ? Color.green : Color.red;
    }

    /// <summary>
    /// Hitscan shot. The ray starts at the camera, skips the Player layer so the shooter's own
    /// colliders are not hit, and stops at range. Damage is rounded to an int for Health, so 12.4
    /// becomes 12. The visible line runs from laserSpawn to the hit point, or to full range on a
    /// miss.
    /// </summary>
    private void FireLaser()
    {
        // Perform a raycast in the forward direction of the object
        if (Physics.Raycast(camera.position, camera.forward, out RaycastHit hit, range, ~LayerMask.GetMask("Player")))
        {
            if ((health = hit.collider.GetComponent<Health>()) != null)
            {
                health.TakeDamage(Mathf.RoundToInt(damage));
            }

            createLaser(hit.point);
        } else
        {
            createLaser(camera.position + camera.transform.forward * range);
        }
        lastShotTime = Time.time;
    }

    private void SpawnBullet()
    {
        // The camera's rotation points the bullet where the player looks. The impulse gives it a
        // speed of projSpeed divided by its mass, and it is removed after 15 s unless Projectile
        // destroys it first.
        Rigidbody clone = Instantiate(bulletFab, spawn.position, camera.rotation);
        clone.AddForce(clone.transform.forward * projSpeed, ForceMode.Impulse);
        Destroy(clone.gameObject, 15f);
        lastShotTime = Time.time;
    }

    /// <summary>
    /// Each shot stamps lastShotTime, so the cooldown runs from the last shot. At the defaults,
    /// shots at t, t + 0.05 and t + 0.10 allow the next burst near t + 0.65. bulletType is read per
    /// shot, so switching type mid-burst changes the remaining shots.
    /// </summary>
    private IEnumerator FireBurst()
    {
        for (int i = 0; i < burstCount; i++)
        {
            if (bulletType == BulletTypes.Laser)
            {
                FireLaser();
            } else if (bulletType == BulletTypes.Bullet) {
                SpawnBullet();
            }
            yield return new WaitForSeconds(burstCooldown);
        }
    }

    public void UpdateFireMode(FireMode newFireMode)
    {
        currentFireMode = newFireMode;
    }

    public void UpdateBulletType(BulletTypes newBulletType)
    {
        bulletType = newBulletType;
    }

    void createLaser(Vector3 end)
    {
        LineRenderer line = Instantiate(laserPrefab).GetComponent<LineRenderer>();

        line.SetPositions(new Vector3[] { laserSpawn.position, end });

        StartCoroutine(fadeLine(line));
    }

    /// <summary>
    /// Fades both ends of the line to transparent over fadeDuration seconds, taking away the
    /// frame's share of alpha each frame (about 0.056 per frame at 60 FPS for 0.3 s). It then
    /// destroys the spawned laser object.
    /// </summary>
    IEnumerator fadeLine(LineRenderer line)
    {
        float alpha = 1f;

        while (alpha > 0)
        {
            alpha -= Time.deltaTime / fadeDuration;

            line.startColor = new Color(line.startColor.r, line.startColor.g,
                line.startColor.b, alpha);
            line.endColor = new Color(line.endColor.r, line.endColor.g,
                line.endColor.b, alpha);

            yield return null;
        }

        Destroy(line.gameObject);
    }
}
