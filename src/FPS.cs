/*
 * Shows an averaged frame rate. Update sums per-frame rates scaled by timeScale, and every
 * updateInterval seconds it stores their mean in the string that OnGUI draws.
 */
using System;
using UnityEngine;

[Serializable]
public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum = 0;

    private int frames = 0;

    private float timeleft;

    private string fps;

    public virtual void Start()
    {
        timeleft = updateInterval;
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(500, 10, 50, 50), fps);
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0)
        {
            // Example: 30 frames at 60 fps each give 1800 / 30 = 60.00, and then the counters
            // restart.
            fps = string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
