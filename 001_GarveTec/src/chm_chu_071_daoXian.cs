/*
 * Each frame, makes the Rigidbody kinematic and gravity-free while it is dragged, and dynamic
 * otherwise. A Rigidbody is assumed to be present. It clamps height at 0.06 and re-enables both
 * foot BoxColliders there. A collision with anything not named starting "_01_2_" disables them.
 */
using System;
using UnityEngine;

public class chm_chu_071_daoXian : MonoBehaviour
{
    public GameObject oneFoot;
    public GameObject twoFoot;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer(Tag.Tag_Key) && Lab3D.mouseState == 1)
        {
            transform.GetComponent<Rigidbody>().useGravity = false;
            transform.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            transform.GetComponent<Rigidbody>().useGravity = true;
            transform.GetComponent<Rigidbody>().isKinematic = false;
        }

        var pos = transform.position;
        if (pos.y <= 0.06f)
        {
            // This also resets z to 0, not just y.
            transform.position = new Vector3(transform.position.x,0.06f,0);
            oneFoot.GetComponent<BoxCollider>().enabled = true;
            twoFoot.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (!other.gameObject.name.StartsWith("_01_2_"))
        {
            oneFoot.GetComponent<BoxCollider>().enabled = false;
            twoFoot.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
