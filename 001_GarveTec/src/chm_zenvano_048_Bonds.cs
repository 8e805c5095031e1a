/*
 * Registers its game object as a lab object and keeps it placed by its links each frame. Awake
 * builds a LabObjectChem from the current transform, numbers it with the shared Lab3D.ObjNameNO
 * counter, sets movement limits and adds it to Lab3D.labObjs, where scene scripts iterate it in
 * their Start. Start restores the stored transform and runs Update once. Each Update pushes this
 * position into outgoing link properties, lets Lab3D update the links, moves the object to follow
 * incoming links, and then clamps position and velocity.
 */
using UnityEngine;
using DG.Tweening;
using System.Runtime.CompilerServices;

public class chm_zenvano_048_Bonds : MonoBehaviour
{
    LabObject labObj;

    void Awake()
    {
        // The name takes the counter before the increment and showName uses counter minus 1, so
        // both carry the same number: counter 5 gives "bonds5" and "LabObj_5" and leaves the
        // counter at 6.
        name = "bonds" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "LabObj_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        // The +1000 on the x and y maxima leaves those axes bounded mainly from below, while z is
        // bounded on both sides.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f + 1000, Lab3D.labScene.desktopMax.y + 1000, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "LabObj_");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is reset to identity first so the stored Euler angles apply absolutely rather
        // than adding to the current rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    void Update()
    {
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    //更新属性以关联对象
    public void UpdateLinkByPropertys()
    {
    }
    public void UpdateLinkToPropertys()
    {
        foreach (var linkToProperty in labObj.linkToPropertys)
        {
            // Each outgoing link property receives this object's world position, which followers
            // read back as linkByProperty.position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    //计算Transform以关联对象
    public void UpdateTransFormForLink()
    {
        // Following is skipped while the object is on the InActive layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("InActive") && Lab3D.mouseState == 1)
            return;

        foreach (var linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "attached")
            {
                // A non-attached link makes the object follow the
                // linked position plus its offset with physics off.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For attached links only z is copied from the linked object and x and y are kept,
            // applied when the object is on the InActive layer or has exactly one link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("InActive") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinkedTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                              labObj.gmeObj.transform.position.y,
                                                              gmeLinkedTo.transform.position.z);
            }
        }
    }
}
