/*
 * Spawns copies of a prefab on top of this object while the player is nearby, using the object's
 * scale as the spawn area. A timer counts only while the player is in range. Every cooldown
 * seconds it places one prefab at a random point above the area and randomizes its stats through
 * EnemyVariance.
 */
using UnityEngine;

public class SpawnPrefab : MonoBehaviour
{
    public float cooldown;
    public GameObject prefab;
    public Rigidbody player;

    private float time = 0;

    private Vector3 spawnPosition;

    private float xScale;
    private float yScale;
    private float zScale;

    private GameObject enemy;
    private EnemyMove instanceScript;

    void Start()
    {
        xScale = transform.localScale.x;
        yScale = transform.localScale.y;
        zScale = transform.localScale.z;
    }

    /// <summary>
    /// The range is 1.5 times the largest scale captured at Start, so a 20 x 1 x 10 spawner is
    /// active within 30 units of its centre.
    /// </summary>
    void Update()
    {
        // Outside of Bounding Box
        if(Vector3.Distance(player.position, transform.position) > Mathf.Max(xScale * 1.5f, zScale * 1.5f, yScale * 1.5f))
        {
            return;
        }

        time += Time.deltaTime;

        if (time >= cooldown)
        {
            time = 0;

            spawnPosition = getPos();

            enemy = Instantiate(prefab, spawnPosition, Quaternion.identity);
            // The spawned prefab must carry an EnemyVariance component.
            enemy.GetComponent<EnemyVariance>().AssignStats();
        }
    }

    Vector3 getPos()
    {
        float minX = transform.position.x - transform.localScale.x * 0.5f;
        float maxX = transform.position.x + transform.localScale.x * 0.5f;
        float x = Random.Range(minX, maxX);

        // Spawns half a unit above the top face: a centre at y 0 with height 1 gives y = 1.
        float y = transform.position.y + transform.localScale.y * 0.5f + 0.5f;

        float minZ = transform.position.z - transform.localScale.z * 0.5f;
        float maxZ = transform.position.z + transform.localScale.z * 0.5f;
        float z = Random.Range(minZ, maxZ);

        return new Vector3(x, y, z);
    }
}
