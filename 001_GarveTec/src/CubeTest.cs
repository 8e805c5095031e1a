/*
 * Marks the object as touching a target while any collider whose name starts with the looked-up
 * prefix stays inside its trigger, and records that collider's object and name for other scripts
 * to poll.
 */
using UnityEngine;

public class CubeTest : MonoBehaviour
{
    public bool isShoot;
    public string sTargetName;
    public GameObject getObj;
    void Start()
    {
        isShoot = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105044)))
        {
            isShoot = true;
            getObj = other.gameObject;
            sTargetName = other.name;
        }
    }

    /// <summary>
    /// Any collider leaving clears all three fields, even one that never matched the prefix.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        isShoot = false;
        getObj = null;
        sTargetName = null;
    }
}
