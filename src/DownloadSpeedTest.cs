/*
 * Estimates connection speed by timing a download and keeps Constants.isConnectionSlow in step
 * with the result. When once is set, OnGUI starts the Download coroutine and a fresh ping.
 * Download stores the elapsed time and re-arms once 15 seconds later, so the test repeats. Update
 * marks the connection slow while Bandwidth is below 1536.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DownloadSpeedTest : MonoBehaviour
{
    public string url = "http://downloads.example/Demo/carumba.jpg";

    public string pingAddress = "203.0.113.15";

    public float startTime;

    public float EllapesTime;

    public bool once = true;

    public float pingTime;

    public Ping pi;

    public float Bandwidth;

    public GUISkin skin;

    public int x;

    public int y;

    public virtual void Start()
    {
        Time.timeScale = 1;
        Debug.Log("InStart");
        pi = new Ping(pingAddress);
    }

    public virtual void OnGUI()
    {
        GUI.skin = skin;
        if (once)
        {
            StartCoroutine(Download());
            pi.DestroyPing();
            pi = new Ping(pingAddress);
            once = false;
        }
        if (pi.isDone)
        {
            pingTime = pi.time;
        }
        // Example: 0.5 s elapsed gives 101 / 0.5 = 202. A failed or unfinished download leaves
        // EllapesTime at 0, so Bandwidth is 0 and counts as slow.
        Bandwidth = EllapesTime > 0 ? 101 / EllapesTime : 0;
    }

    public virtual void Update()
    {
        if (Bandwidth >= 1536)
        {
            Constants.isConnectionSlow = false;
        }
        else
        {
            Constants.isConnectionSlow = true;
        }
    }

    public virtual IEnumerator Download()
    {
        startTime = Time.time;
        WWW www = new WWW(url);
        yield return www;

        EllapesTime = www.error == null ? Time.time - startTime : 0;
        Invoke("SetOnce", 15);
    }

    public virtual void SetOnce()
    {
        once = true;
    }
}
