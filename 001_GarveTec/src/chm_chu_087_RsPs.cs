/*
 * Plays the particle system only after a collider named "SelfChm_tye_001_rsBzL-K001" or
 * "SelfXieLv" has stayed in the trigger for 0.3 seconds. The capsule collider is solid while
 * particles play and reverts to a trigger once they stop.
 */
using UnityEngine;

public class chm_chu_087_RsPs : MonoBehaviour {
	private ParticleSystem ps;
	private bool isPlay;

	// Use this for initialization
	void Start () {
		
		ps = transform.GetComponent<ParticleSystem> ();

		ps.Stop ();
	}
	private float fTimeToStop;
	// Update is called once per frame
	void Update () {

		if (isPlay == true) {
			if (ps.isPlaying == false) {
				fTimeToStop += Time.deltaTime;

				if (fTimeToStop >= 0.3f) {
					ps.Play ();

					fTimeToStop = 0;
				}
			}
		}

		if (ps.isPlaying) {
			GetComponent<CapsuleCollider> ().isTrigger = false;
			// Clearing isPlay here means a new stay in the trigger is needed before the next
			// restart.
			isPlay = false;
		} else {
            GetComponent<CapsuleCollider>().isTrigger = true;
		}
	}

	void OnTriggerStay(Collider other){
        if (other.name == "SelfChm_tye_001_rsBzL-K001" || other.name == "SelfXieLv")
        {
            if (ps.isPlaying == false)
            {
                isPlay = true;
            }
        }
	}
	void OnTriggerExit(Collider other){
        if (other.name == "SelfChm_tye_001_rsBzL-K001" || other.name == "SelfXieLv")
        {
            isPlay = false;
			fTimeToStop = 0;
        }
	}
}
