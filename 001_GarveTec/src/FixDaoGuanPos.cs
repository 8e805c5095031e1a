/*
 * Each frame, keeps the two child links at or above world height 0.01 by raising any link that has
 * dropped below it, keeping its x and z. The first two checks exclude each other, so the first
 * block lifts link 1 or link 2, never both.
 */
using UnityEngine;
using UnityEngine.UI;


public class FixDaoGuanPos : MonoBehaviour
{
    GameObject pos;
    GameObject gmeObjMain;
    GameObject linkToCenter1;
    GameObject linkToCenter2;


    // Use this for initialization
    void Start()
    {
        gmeObjMain = gameObject;
        // Both links are looked up only once, so Update assumes they exist and never looks them up
        // again.
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter2");
        pos = transform.Find("LinkToCenter2").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

        if (linkToCenter1.transform.position.y < 0.01f)
        {
            // For example, a link at (2, -0.3, 5) moves to (2, 0.01, 5), while its parent stays
            // where it is.
            linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.01f, linkToCenter1.transform.position.z);
        }
        else if (linkToCenter2.transform.position.y < 0.01f)
        {
            linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.01f, linkToCenter2.transform.position.z);
        }
        else if (linkToCenter1.transform.position.y <= 0.01f || linkToCenter2.transform.position.y <= 0.01f)
        {
            if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
            {
                gmeObjMain.transform.position = gmeObjMain.transform.position + new Vector3(0, -linkToCenter1.transform.position.y + 0.01f, 0);
            }
            else
            {
                gmeObjMain.transform.position = gmeObjMain.transform.position + new Vector3(0, -linkToCenter2.transform.position.y + 0.01f, 0);
            }
        }



        // This runs even when link 1 was lifted above, so both links can be corrected in the same
        // frame.
        if (linkToCenter2.transform.position.y < 0.01f)
        {
            linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.01f, linkToCenter2.transform.position.z);
        }
    }
}
