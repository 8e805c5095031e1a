/*
 * Plays a one-shot animation once this object is on the "Controller" layer: two 180-degree
 * rotation phases at 300 degrees per second, about 0.6 seconds each, then the object hides itself.
 * step holds the state between frames (-1 idle, 0 and 1 the phases, 2 waiting), and angel tracks
 * each phase's progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class scn_xiao_015_LZ_S : MonoBehaviour
{
    private GameObject Cylinder005;
    private GameObject Cylinder007;
    private GameObject Cylinder006;
    private float angel;
    private int step;

    private bool done;
    // Start is called before the first frame update
    void Start()
    {
        Cylinder005 = Lab3D.GetChildGameObjectByName(gameObject, "Cylinder005");
        Cylinder007 = Lab3D.GetChildGameObjectByName(gameObject, "Cylinder007");
        Cylinder006 = Lab3D.GetChildGameObjectByName(gameObject, "Cylinder006");
        angel = 0f;
        step = -1;
        done = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.gameObject.layer == LayerMask.NameToLayer("Controller"))
        {
            // done stops the animation from restarting while the object stays on that layer.
            if (!done)
            {
                step = 0;
                done = true;
            }
        }
        
        if (step==0)
        {
            angel += 300 * Time.deltaTime;
            Cylinder005.transform.localRotation = Quaternion.Euler(-90 + angel, -90, 90);
            Cylinder007.transform.localRotation = Quaternion.Euler(-90+angel, -90,-90);
            if (180f<=angel)
            {
                // step==1 is checked after this block, so the second phase begins in this same
                // frame.
                step = 1;
                angel = 0f;
            }
        }

        if (step==1)
        {
            angel += 300 * Time.deltaTime;
            Cylinder007.transform.localRotation = Quaternion.Euler(90+angel, 0, 0);
            Cylinder006.transform.localRotation=Quaternion.Euler(270-angel,-180,0);
            if (180f<=angel)
            {
                step = 2;
                angel = -1f;
                StartCoroutine(waitting());
            }
        }
    }

    /// <summary>
    /// Deactivates the object about 0.3 seconds after the last phase, counting down by frame time.
    /// </summary>
    IEnumerator waitting()
    {
        float wtime = 0.3f;
        while (wtime>=0)
        {
            yield return 0;
            wtime -= Time.deltaTime;
        }
        gameObject.SetActive(false);
    }
}
