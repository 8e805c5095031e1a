/*
 * Turns a second hand while enabled: elapsed time builds up each frame and rotates the child named
 * Second clockwise by 6 degrees per whole second, wrapping every minute. Disabling zeroes the
 * count and the hand.
 */
using UnityEngine;

public class SecondTime : MonoBehaviour {
    private GameObject gmeSecond;
    private float fTimeCount = 0;
    private bool isStartCount = false;

    private void Awake()
    {
        gmeSecond = Lab3D.GetChildGameObjectByName(gameObject, "Second");
    }

    void OnEnable()
    {
        isStartCount = true;
    }

    void OnDisable()
    {
        fTimeCount = 0;
        gmeSecond.GetComponent<UnityEngine.RectTransform>().eulerAngles = Vector3.zero;
    }

    // Use this for initialization
    void Start ()
    {
		
	} 
	
	// Update is called once per frame
	void Update () {
        if (isStartCount)
        {
            fTimeCount += Time.deltaTime;
            int iSec = (int)fTimeCount;
            // Example: 75.4 s gives iSec 75 and iShow 15, so the hand sits at -90 degrees.
            int iShow = iSec % 60; 
            gmeSecond.GetComponent<UnityEngine.RectTransform>().eulerAngles = new Vector3(0, 0, -6*iShow);
        }
    }

    public void OnTimeDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }
}
