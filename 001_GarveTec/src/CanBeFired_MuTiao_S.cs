/*
 * Starts the parent MuTiao_S's DianRanImmediately once a collider whose name begins with
 * ShaoJiuChild1 or SeonJu_LabReal_01 has stayed in this trigger for more than half a second, as
 * long as labObj.isDianRaning is false.
 */
using UnityEngine;

/// <summary>
/// 木条能被火焰烤
/// </summary>
public class CanBeFired_MuTiao_S : MonoBehaviour
{
    LabObjectChem labObj;
    MuTiao_S script;
    float fTimeStay;
    // Use this for initialization
    void Start()
    {
        script = transform.parent.gameObject.GetComponent<MuTiao_S>();
        labObj = script.labObj;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.StartsWith("ShaoJiuChild1"))
        {
            fTimeStay = Time.time;
        }
        else if (other.gameObject.name.StartsWith("SeonJu_LabReal_01"))
        {
            fTimeStay = Time.time;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name.StartsWith("ShaoJiuChild1") || other.gameObject.name.StartsWith("SeonJu_LabReal_01"))
        {
            if (Time.time - fTimeStay > 0.5f && !labObj.isDianRaning)
            {
                script.DianRanImmediately();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Any leaving collider resets the timer, even one that never set it; with fTimeStay at 0,
        // the stay check measures from the start of game time.
        fTimeStay = 0;
    }
}
