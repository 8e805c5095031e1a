using UnityEngine;
using UnityEngine.UI;

public class time_pass : MonoBehaviour
{
    int Sec;
    int Hour;
    int Min;
    /// <summary>
    /// Simulated elapsed seconds, written by fun during the tween and read by Update every frame.
    /// </summary>
    int mymin;
    public GameObject Shi;
    public GameObject Fen;
    public GameObject Miao;
    public int TimeLength;//单位是秒
    void OnEnable()
    {
        Sec = 0;
        Hour = 0;
        Min = 0;
        if (TimeLength >= 3600)
        {
            Miao.SetActive(false);
        }
        // Tweens from 0 to TimeLength over 5 real seconds, passing each int value to fun, then
        // calls comp.
        iTween.ValueTo(gameObject, iTween.Hash("from", Sec, "to", Sec+TimeLength, "time", 5f, "onupdate", "fun","oncomplete","comp"));
    }
    // Update is called once per frame
    void Update()
    {
        // Per simulated second the second hand turns 6°, the minute hand 0.1° and the hour hand
        // 1/120°, so 3600 gives -360° and -30°.
        Miao.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -6f * mymin);
        Fen.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -6 * Min - 0.1f * mymin);
        Shi.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -30 * Hour - 0.008333334f * mymin);
    }
    void fun(int value)
    {
        mymin = value;
    }
    void comp()
    {
        // Waits one more second after the tween ends before hiding the parent object.
        Invoke("compadd", 1);
    }
    void compadd()
    {
        transform.parent.gameObject.SetActive(false);
    }
    public void OnDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }
}
