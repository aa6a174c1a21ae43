using UnityEngine;

/// <summary>
/// Copies this object's tag onto its direct children at start.
/// </summary>
public class InitTag : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Only immediate children are visited, not deeper descendants.
        foreach (Transform child in transform)
        {
            child.tag = gameObject.tag;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
