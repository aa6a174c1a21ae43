using UnityEngine;

/// <summary>
/// Plays the assigned AudioSource while the tracked Rigidbody is within 15 units, and stops it
/// otherwise.
/// </summary>
public class PlaySoundInRange : MonoBehaviour
{
    public AudioSource audioSource;  // Reference to the AudioSource component
    public Rigidbody pObject;
    private float distance;
    public const float offset = 15; // Distance to start playing

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        audioSource.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // Calculate the distance between the AudioSource and the Rigidbody
        distance = Vector3.Distance(transform.position, pObject.position);

        // If the rigidbody enters the radius, play a loop
        if (distance < offset)
        {
            // Only start the loop if it's not already playing
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
        else if (distance > offset)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }
}
