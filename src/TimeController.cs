/*
 * Tilts a light by one degree about its own x axis every incrementInterval seconds; at 2 s per
 * step, a full turn takes 720 s.
 */
using Unity.VisualScripting.Antlr3.Runtime;
using UnityEngine;

public class TimeController : MonoBehaviour
{
    public float incrementInterval = 2.0f;
    private float delta = 0;
    public Light light;

    // Update is called once per frame
    void Update()
    {
        delta += Time.deltaTime;

        if (delta >= incrementInterval)
        {
            light.transform.rotation *= Quaternion.Euler(1f, 0, 0);
            delta = 0;
        }

    }

}
