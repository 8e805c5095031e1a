/*
 * Shows frames per second, averaged over each updateInterval seconds of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class _About_S : MonoBehaviour
{
    public Text textWWW;
    public Text textUnderLine;
    public Text textFPS;

    public float updateInterval;

    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    private double lastInterval;
    private int frames;
    private float fps;

    // Update is called once per frame
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;

        if (timeNow > lastInterval + updateInterval)
        {
            // E.g. 120 frames over 2 seconds shows 60; realtimeSinceStartup keeps the rate
            // independent of timeScale.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;

            textFPS.text = fps.ToString("f0");
        }
    }

    public void OnWWWEnter()
    {

    }

    public void OnWWWExit()
    {

    }

    public void OnWWWClick()
    {

    }
}
