/*
 * Shrinks the "QiTongShen" child's height while the chm_chu_043_S component on the object tagged
 * "RunScript" has isChongQi set. That component is looked up again every frame.
 */
using UnityEngine;

public class QiTongDa : MonoBehaviour {
    GameObject gmeQiTongShen;
    GameObject gmeQiTongGai;

    GameObject gmeRunScript;

    // Use this for initialization
    void Start () {
        gmeQiTongShen = Lab3D.GetChildGameObjectByName(gameObject, "QiTongShen");
        gmeQiTongGai = Lab3D.GetChildGameObjectByName(gameObject, "QiTongGai");
        gmeRunScript = GameObject.FindGameObjectWithTag("RunScript");
    }
	
	// Update is called once per frame
	void Update () {
        if (gmeRunScript.GetComponent<chm_chu_043_S>().isChongQi)
        {
            if (gmeQiTongShen.transform.localScale.y > 0.5f)
            {
                // Height drops 0.5 per second; starting from 1 it reaches about 0.5 after one
                // second. Width and depth are reset to 1.
                gmeQiTongShen.transform.localScale = new Vector3(1, gmeQiTongShen.transform.localScale.y - 0.5f * Time.deltaTime, 1);
            }

        }
    }
}
