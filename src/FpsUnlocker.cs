using System;
using UnityEngine;

/// <summary>
/// Component with a flag that is read each frame but never acted on; nothing in this file sets it.
/// </summary>
public class StopProgress : MonoBehaviour
{
    private bool stopProgress;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (stopProgress)
        {

        }
    }
}


/// <summary>
/// Sets the target frame rate to the highest refresh rate any supported resolution reports.
/// </summary>
public class CapFrameRate : MonoBehaviour
{
    private double frameRate;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        foreach (Resolution resolution in Screen.resolutions)
        {
            // frameRate starts at 0, so the first resolution always wins; with no resolutions the
            // target becomes 0.
            if (resolution.refreshRateRatio.value > frameRate)
            {
                frameRate = resolution.refreshRateRatio.value;
            }
            Debug.Log(resolution.width + "x" + resolution.height + " : " + resolution.refreshRate);
        }

        // Rounds fractional rates, for example 59.94 Hz becomes 60.
        Application.targetFrameRate = (int)Math.Round(frameRate);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
