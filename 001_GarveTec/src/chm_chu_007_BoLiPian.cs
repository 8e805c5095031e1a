/*
 * Registers the attached object with the shared Lab3D scene as a lab object and keeps it in place
 * every frame. Awake builds a LabObject from the transform and any Rigidbody, stores desktop
 * bounds as position limits, and adds it to Lab3D.labObjs. Start reapplies the recorded physics
 * flags, or the recorded transform when there is no Rigidbody. Update branches on
 * Lab3D.mouseState: while it is 1 the object is pinned, position-fixed and its links updated;
 * otherwise the body sleeps and its velocity and rotation are corrected. UpdateTransFormForLink
 * moves the object after whatever it is linked to.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_007_BoLiPian : MonoBehaviour {

    GameObject gmeObjMain;
    LabObject labObj;

    void Awake()
    {
        gmeObjMain = this.gameObject;
        gmeObjMain.name = "obj_107_SpecBlock_season1" + (Lab3D.ObjNameNO++);
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "玻璃片" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // These initial values let Start restore the transform of an object without a Rigidbody.
        labObj.scale0 = this.transform.localScale;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x,
           Lab3D.labScene.desktopMax.y,
           Lab3D.labScene.desktopMax.z);
        // The lower Y limit sits 0.003 above the desktop minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
            Lab3D.labScene.desktopMin.y + 0.003f,
            Lab3D.labScene.desktopMin.z);

        // The flags copied here are reapplied in Start; with no Rigidbody the object is marked
        // non-physical with mass 1.
        Rigidbody rgd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rgd != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rgd.useGravity;
            labObj.isKinematic = rgd.isKinematic;
            labObj.mass = rgd.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.mass = 1;
            labObj.isKinematic = false;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.isSeparateXZ = true;

        labObj.isCastShadows = true;
        // Registration happens in Awake, so the object is in Lab3D.labObjs before any Start runs.
        Lab3D.AddTCBoxA(labObj, "LabBoxColliderPfbA");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        if (labObj.isRigidbody == true)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        else
        {
            labObj.gmeObj.transform.position = labObj.position0;
            labObj.gmeObj.transform.localScale = labObj.scale0;
            // Rotation is reset to identity before Rotate, so the stored Euler angles are applied
            // absolutely rather than added to the current rotation.
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
            Lab3D.FixPosition(labObj);

        }
        Lab3D.FixVelocity(labObj);
    }

    void Update()
    {
        // The body is woken and the stored gravity flag reapplied every frame.
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }

        UpdateTransFormForLink();

        // While mouseState is 1, mass drops to 0.02, and off the "CastShadow" layer the body is
        // stopped, made kinematic and freed of gravity before its position is fixed.
        if (Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().mass = 0.02f;
            if (gmeObjMain.layer == LayerMask.NameToLayer("CastShadow"))
            {
                gmeObjMain.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                }
            Lab3D.FixPosition(labObj);

            Lab3D.UpdateLinkTos(labObj);
        }
        else
        {
            // Outside mouseState 1, an object without a Rigidbody gets no further correction.
            if (labObj.gmeObj.GetComponent<Rigidbody>() == null)
                return;
            Lab3D.FixVelocity(labObj);
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

            Lab3D.FixRotationFor_HuaXueFanYingQi_TransforRotationZis0(labObj);
        }
    }

    public void UpdateTransFormForLink()
    {
        if (Lab3D.mouseState == 1)
            return;

        if (gmeObjMain.layer == LayerMask.NameToLayer("tuoLiHou"))
            return;

        foreach (Lab3D.LinkedTo tmpLinkedTo in labObj.linkedTos)
        {
            // With exactly one link, the object copies the linked position plus the stored offset.
            // With several links, only "jiShuan" links apply: each overwrites X and Z and keeps
            // its own Y, so the last one in the list wins.
            if (labObj.linkedTos.Count == 1)
            {
                labObj.gmeObj.transform.position = tmpLinkedTo.linkByProperty.position + tmpLinkedTo.relativePosition;
                continue;
            }
            if (tmpLinkedTo.linkType != "jiShuan")
                continue;

            GameObject gme1 = Lab3D.FindLabObjectByGuid(tmpLinkedTo.guid).gmeObj;
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("tuoLiHou"))
                continue;
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.transform.position = new Vector3(gme1.transform.position.x,
                    labObj.gmeObj.transform.position.y, gme1.transform.position.z);
            }
            else
            {
                labObj.gmeObj.transform.position = new Vector3(gme1.transform.position.x,
                    labObj.gmeObj.transform.position.y, gme1.transform.position.z);
            }

        }
    }

}
