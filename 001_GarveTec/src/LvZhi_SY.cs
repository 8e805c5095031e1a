/*
 * Registers this object as a lab item named 45g, then moves it every frame to follow whatever it
 * is linked to. Awake fills a LabObjectChem record with the starting transform, physics flags and
 * limits bounded by the scene's desktop box, and adds it to Lab3D's shared list. Update walks that
 * record's linkedTos.
 */
using UnityEngine;

public class LvZhi_SY : MonoBehaviour
{
    LabObjectChem labObj;

    void Awake()
    {
        // The rename comes first so that the record's name and showName both read 45g.
        gameObject.name = "45g";
        labObj = new LabObjectChem();
        

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.parentName = string.Empty;
        labObj.showName = name;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.isFreeObject = true;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position limits copy the desktop box from desktopMin and desktopMax, one component at a
        // time.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinEulerAngles = transform.localEulerAngles;
        Lab3D.AddTCBoxA(labObj, "45g");
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        UpdateTransFormForLink();
    }

    public void UpdateTransFormForLink()
    {
        // On the TempPutDown layer with mouseState 1, the links are ignored for that frame.
        if (gameObject.layer == LayerMask.NameToLayer("TempPutDown") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            // Any link other than LinkAll sets the whole position to the linked property plus its
            // offset. When there are several such links, the last one wins.
            if (link.linkType != "LinkAll")
            {
                // A Rigidbody, when present, is made kinematic so physics does not pull the piece
                // away from the position copied from the linked object.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                //绑定以link引用的物体为准
                labObj.gmeObj.transform.position = gameObject.transform.position = labObj.gmeObj.transform.position =
                    link.linkByProperty.position + link.relativePosition;
                continue;
            }

            // LinkAll links apply only on TempPutDown or as the sole link. Links with an unknown
            // guid are skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("TempPutDown") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(link.guid) == null)
                continue;

            //单向定位
            GameObject linkedObj = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
            // Only z follows the linked object, so (1,2,3) linked to z=7 becomes (1,2,7).
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
        }
    }
}
