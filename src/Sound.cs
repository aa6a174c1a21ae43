using UnityEngine;

public class Sound : MonoBehaviour
{
    /// <summary>
    /// Holds a reference to an AudioListener and nothing more.
    /// </summary>
    public AudioListener david;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
