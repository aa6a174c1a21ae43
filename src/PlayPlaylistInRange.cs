using UnityEngine;

/// <summary>
/// Plays a random clip from a Resources folder while the tracked Rigidbody is within range, and
/// stops it outside.
/// </summary>
public class PlayPlaylistInRange : MonoBehaviour
{
    public AudioSource audioSource;  // Reference to the AudioSource component
    public Rigidbody pObject;
    /// <summary>
    /// The const cannot be changed in the Inspector; the range is always 15 units.
    /// </summary>
    public const float offset = 15; // Distance to start playing
    public string folderName; // The path of the folder inside "Resources"

    private float distance; // The distance between both
    private AudioClip[] audioClips; // Array of audioclips in the folder

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        audioSource.Stop();

        // Load all audio clips from the specified folder inside Resources
        audioClips = Resources.LoadAll<AudioClip>(folderName);

        if (audioClips.Length == 0)
        {
            Debug.LogError("No audio clips found in the folder " + folderName + "!");
        }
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
                // Once a clip finishes, isPlaying becomes false, so the next frame in range picks
                // a new random clip.
                PlayRandomClip();
            }
        } else if (distance > offset)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }

    private void PlayRandomClip()
    {
        // Ensure there are clips in the array
        if (audioClips.Length > 0)
        {
            // Select a random index from the audioClips array
            int randomIndex = Random.Range(0, audioClips.Length);

            // Set the audioSource's clip to the randomly selected clip
            audioSource.clip = audioClips[randomIndex];

            // Play the selected clip
            audioSource.Play();
        }
    }
}
