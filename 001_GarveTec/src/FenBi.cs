/*
 * Builds a chemistry lab object record in Awake and registers it in Lab3D.labObjs with one link
 * point and a collision box. Each frame it then moves the object from the objects it is linked to
 * and clamps it to the desktop bounds. The link point is refreshed both before and after the move,
 * so others read the final position. Start runs one Update so the object is placed before the
 * first frame.
 */
using UnityEngine;

public class FenBi : MonoBehaviour
{
    /// <summary>
    /// This is the record shared with Lab3D through labObjs, and every method here reads or writes
    /// it.
    /// </summary>
    LabObject labObj;

    // Use this for initialization
    void Awake()
    {

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.limitPZType = 2;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        // Lab3D.ObjNameNO is a shared counter incremented after use: a value of 5 gives "FenBI5"
        // and leaves 6 for the next object.
        name = "FenBI" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.prefabName = string.Empty;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        // The bounds are the desktop shrunk by 0.005 on each x and z side. The minimum y is raised
        // by 0.0066 until Update lowers it.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0066f, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.parentName = string.Empty;
        /***********接口间的相互关系********/
        Lab3D.LinkToProperty tempLink1 = new Lab3D.LinkToProperty();
        tempLink1.position = new Vector3(0, 0, 0);
        tempLink1.linkType = "喷体";
        tempLink1.linkNameSW = "";
        tempLink1.xRevType = 1;
        tempLink1.yRevType = 1;
        tempLink1.zRevType = 1;
        tempLink1.rangeMin.x = 0;
        tempLink1.rangeMin.y = 0.002f;
        tempLink1.rangeMin.z = 0;
        tempLink1._rangeMin.y = -0.02f;
        tempLink1._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add(tempLink1);
        /***********3D碰撞盒********/
        Lab3D.AddTCBoxA(labObj, "ChemFenBi3");
        /***************/
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update here applies links and clamping once before the first frame is drawn.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // This is a one-time switch. The first frame the object is on LAYKINEM while mouseState is
        // 1, limitEXType becomes 1. That drops the 0.0066 lift, so from then on y can reach
        // desktopMin.y.
        if (labObj.limitEXType == 0
            && gameObject.layer == LayerMask.NameToLayer(Lab3D.LAYKINEM)
            && Lab3D.mouseState == 1)
        {
            labObj.limitEXType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        // Link positions are refreshed before UpdateLinkTos reads them, and again after
        // FixPosition may have moved the object.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltemp in labObj.linkToPropertys)
            ltemp.position = labObj.gmeObj.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on LAYKINEM and mouseState is 1, its links leave its position alone.
        if (gameObject.layer == LayerMask.NameToLayer(Lab3D.LAYKINEM)
            && Lab3D.mouseState == 1)
            return;
        GameObject otherObj = null;
        {
            foreach (Lab3D.LinkedTo ltemp in labObj.linkedTos)
            {
                // For a link type other than "瓶", the object snaps to the linked point plus its
                // stored offset. For "瓶", only z follows the linked object, and only on LAYKINEM
                // or with a single link. With several links, the last one processed wins.
                if (ltemp.linkType != "瓶")
                    labObj.gmeObj.transform.position = ltemp.linkByProperty.position + ltemp.relativePosition;
                else if (labObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.LAYKINEM)
                    || labObj.linkedTos.Count == 1)
                {
                    otherObj = Lab3D.FindLabObjectByGuid(ltemp.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherObj.transform.position.z);
                }
            }
        }
    }
}
