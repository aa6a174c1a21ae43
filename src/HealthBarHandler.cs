using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets a UI slider to a health value passed in by the caller.
/// </summary>
public class HealthBarHandler : MonoBehaviour
{
    public GameObject obj;
    public Canvas health;
    public Slider healthSlider;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    public void UpdateHealthBar(int health)
    {
        // The slider's own min and max decide how this value is shown.
        healthSlider.value = health;
    }
}
