/*
 * Runs a clickable stopwatch. Clicking toggles running, and while running, timer advances by frame
 * time scaled by speed and drives the rotation of two needle children. A text child shows the
 * elapsed time only when stopped with a nonzero timer. With needHide set, the whole object
 * deactivates once that readout has stayed visible for over four seconds while stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_MiaoBiao_S : MonoBehaviour
{
	GameObject zhiZhengS, zhiZhengMin;
	
	public bool needHide;

	bool isReSet;

	GameObject TimeShow;
	
	[HideInInspector]
	public bool startRun;

	[HideInInspector]
	public float timer;

	[HideInInspector]
	public float speed;
	
	void Start ()
	{

		gameObject.name = ((char)85).ToString() + ((char)80).ToString() + "_" + ((char)83).ToString() + ((char)95).ToString() + ((char)86).ToString() ;
		zhiZhengS = Lab3D.GetChildGameObjectByName(gameObject, ((char)70).ToString() +((char)109).ToString() +((char)116).ToString() +((char)105).ToString() +((char)95).ToString() +((char)90).ToString() +((char)104).ToString() +((char)105).ToString() +((char)90).ToString() +((char)104).ToString() +((char)101).ToString() +((char)110).ToString() +((char)71).ToString() +((char)48).ToString() +((char)49).ToString());
		zhiZhengMin = Lab3D.GetChildGameObjectByName(gameObject, ((char)70).ToString() + ((char)109).ToString() + ((char)116).ToString() + ((char)95).ToString() + ((char)68).ToString() + ((char)65).ToString() + ((char)77).ToString() + ((char)73).ToString() + ((char)65).ToString() + ((char)79).ToString() + ((char)95).ToString() + ((char)90).ToString() + ((char)104).ToString() + ((char)105).ToString() + ((char)90).ToString() + ((char)104).ToString() + ((char)101).ToString() + ((char)110).ToString() + ((char)71).ToString() + ((char)48).ToString() + ((char)49).ToString() );
		
		timer = 0 ;

		TimeShow = Lab3D.GetChildGameObjectByName(gameObject, ((char)65).ToString() +((char)99).ToString() +((char)116).ToString() +((char)105).ToString() +((char)111).ToString() +((char)110).ToString() +((char)84).ToString() +((char)105).ToString() +((char)109).ToString() +((char)101).ToString() +((char)83).ToString() +((char)104).ToString() +((char)111).ToString() +((char)119).ToString() +((char)51).ToString() +((char)68).ToString() );
		TimeShow.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (startRun)
		{
			timer+=Time.deltaTime*speed;

			// The minute needle turns 0.4 degrees per timer unit and the second needle 12. At
			// timer 30, the second needle has swept 360 degrees and the minute needle 12.
			zhiZhengMin.transform.localEulerAngles = new Vector3(-90 + timer * 0.4f, -90, 90);

			zhiZhengS.transform.localEulerAngles = new Vector3(-90 + timer * 12, -90, -90);
		}

		if(isReSet)
		{
			timer = 0;

			zhiZhengMin.transform.localEulerAngles = new Vector3(-90, 0, 0);

			zhiZhengS.transform.localEulerAngles = new Vector3(-90, 0, 0);
		}

		// The text is rewritten every frame with two decimals, so a timer of 3.456 shows "3.46s".
		TimeShow.GetComponent<TextMesh>().text = timer.ToString("f2") + "s";

		// The readout is hidden while running and appears only after stopping with time recorded.
		if (startRun)
		{
			TimeShow.SetActive(false);
		}
		else if (timer > 0)
		{
			TimeShow.SetActive(true);
		}
		else
		{
			TimeShow.SetActive(false);
		}

		if(needHide){
			
			HideMiaoBiao();
		}
	}
	
	
	float showTimer;

    void HideMiaoBiao()
    {
		if (TimeShow.activeSelf)
        {
            // The count builds only while the readout is active and resets whenever it is hidden,
            // so the four seconds must be continuous.
            showTimer += Time.deltaTime;


            if (showTimer > 4 && !startRun)
            {
                TimeShow.SetActive(false);
				gameObject.SetActive(false);	
				showTimer = 0;
            }

        }
		else
		{
			showTimer = 0;
		}
    }
	

	void OnMouseDown(){
		// Toggling does not clear timer, so starting again resumes from the stopped value. Unity
		// calls OnMouseDown only if the object has a collider.
		startRun = !startRun;
	}
}
