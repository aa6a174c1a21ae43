/*
 * Holds the player's fire mode and steps it from Semi to Auto to Burst and back on each press of a
 * configurable key. It pushes every change to the sibling PlayerShoot, which also reads the mode
 * through GetFireMode.
 */
using UnityEngine;
using static Player;

public class FiringMode : MonoBehaviour
{
    private FireMode fireMode;
    public string keyBind = "Y";
    private KeyCode keyBindFinal;

    private PlayerShoot playerShoot;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        playerShoot = GetComponent<PlayerShoot>();
        // keyBind is matched against KeyCode member names, so a value such as "Y" or "Space"
        // works. A value that does not parse falls back to Y with a warning.
        if (!System.Enum.TryParse(keyBind, out keyBindFinal))
        {
            Debug.LogWarning($"Invalid key bind '{keyBind}'. Defaulting to 'Y'.");
            keyBindFinal = KeyCode.Y;
        }

        if (fireMode != FireMode.Semi || fireMode != FireMode.Auto || fireMode != FireMode.Burst)
        {
            fireMode = FireMode.Semi;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(keyBindFinal)) // Toggle with the bound key
        {
            // Each press moves exactly one step through the cycle and passes the new mode straight
            // to PlayerShoot.
            switch (fireMode)
            {
                case FireMode.Semi:
                    fireMode = FireMode.Auto;
                    playerShoot.UpdateFireMode(fireMode);
                    break;
                case FireMode.Auto:
                    fireMode = FireMode.Burst;
                    playerShoot.UpdateFireMode(fireMode);
                    break;
                case FireMode.Burst:
                    fireMode = FireMode.Semi;
                    playerShoot.UpdateFireMode(fireMode);
                    break;
                default:
                    Debug.LogWarning("Could not find Firing Mode.");
                    break;
            }
        }
    }

    /// <summary>
    /// PlayerShoot polls this every frame, so this component decides the firing mode whenever it is
    /// present.
    /// </summary>
    public FireMode GetFireMode()
    {
        return fireMode;
    }
}
