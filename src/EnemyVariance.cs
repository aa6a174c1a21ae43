using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Randomises agent speed and acceleration so spawned enemies differ.
/// </summary>
public class EnemyVariance : MonoBehaviour
{
    private NavMeshAgent agent;

    public float max = 12.0f;
    public float min = 1.0f;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void AssignStats()
    {
        // AssignStats can run before Start on a fresh instance, so the agent is fetched here if
        // needed.
        if (agent == null)
        {
            agent = GetComponent<NavMeshAgent>();
        }
        
        agent.speed = Random.Range(min, max);
        // With the defaults, acceleration ranges from 1 to 6 and speed from 1 to 12.
        agent.acceleration = Random.Range(min, max / 2);
    }
}
