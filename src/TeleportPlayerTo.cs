using UnityEngine;

/// <summary>
/// Moves any object tagged Player to a fixed world position on contact.
/// </summary>
public class TeleportPlayerTo : MonoBehaviour
{
    public Vector3 teleportTo;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Setting the transform directly does not change the Rigidbody's velocity.
            other.gameObject.transform.position = teleportTo;
        }
    }
}
