/*
 * Shows the current, average, lowest and highest frame rate over a rolling window of the last
 * maxSize frames in a TextMeshPro label.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    public TextMeshProUGUI text;
    public int maxSize = 100;
    private float fps;

    private Queue<float> lastFps = new Queue<float>();

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The unscaled delta ignores Time.timeScale; a 0.02 s frame reads as 50 FPS.
        fps = 1.0f / Time.unscaledDeltaTime;

        lastFps.Enqueue(fps);

        while(lastFps.Count > maxSize)
        {
            lastFps.Dequeue();
        }
        
        // The queue always holds at least this frame's sample here, so Average, Min and Max never
        // see an empty sequence.
        text.text = $"Current: {fps.ToString("F0")} FPS\nAvg: {lastFps.Average().ToString("F0")} FPS\nLow: {lastFps.Min().ToString("F0")} FPS\nHigh: {lastFps.Max().ToString("F0")} FPS";
    }
}
