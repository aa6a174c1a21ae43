using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Toggles the inventory canvas and lets Cancel close the start UI.
/// </summary>
public class OpenInventory : MonoBehaviour
{
    public Canvas inventory;
    public Canvas startUI;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        inventory.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // "Inventory" and "Cancel" must be defined in the Input Manager.
        if (Input.GetButtonDown("Inventory"))
        {
            inventory.gameObject.SetActive(!inventory.gameObject.activeSelf);
        }

        if (Input.GetButtonDown("Cancel") && startUI.gameObject.activeSelf)
        {
            startUI.gameObject.SetActive(false);
        }
    }
}
