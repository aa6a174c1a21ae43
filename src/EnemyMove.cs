using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Steers the NavMeshAgent toward the player's position each frame.
/// </summary>
public class EnemyMove : MonoBehaviour
{
    public Rigidbody player;
    private NavMeshAgent agent;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        if (player == null)
        {
            // Falls back to the object tagged Player, which must exist and have a Rigidbody.
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        }

        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        agent.destination = player.transform.position;
    }
}
