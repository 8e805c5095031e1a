/*
 * Sets up a lab-bench part as a linkable object and keeps its link points and position in step
 * with what it is linked to. Awake finds the "LightMotionLink", "Top" and "Bottom" children,
 * records the start transform, movement limits and link definitions in a LabObjectChem, and
 * registers it in Lab3D.labObjs. Start restores the stored transform, then runs Update once. Each
 * frame, Update switches the rigidbody between a frozen and an active state, refreshes the world
 * positions of the link points, lets Lab3D resolve links, snaps onto a "LinkLight" partner, and
 * clamps the position and velocity.
 */
using UnityEngine;

public class _LengNingGuan_S : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;

    GameObject linkToCenter;
    GameObject Top;
    GameObject Bottom;

    // Use this for initialization
    void Awake()
    {


        // The object is this script's own game object, taken before line 39 renames it.
        gmeObjMain = this.gameObject;

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LightMotionLink");
        Top = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Top");
        Bottom = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Bottom");

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;

        // ObjNameNO is post-incremented, so each instance takes the current counter value as its
        // suffix: with a counter of 5 the name becomes "_LengNingGuan_5" and the counter moves to
        // 6.
        labObj.gmeObj.name = "_LengNingGuan_" + Lab3D.ObjNameNO++;
        labObj.name = gmeObjMain.name;
        labObj.prefabName = "_LengNingGuan_S";
        labObj.parentName = "";
        labObj.intDates.Add(0);
        labObj.intDates[0] = 75;

        labObj.limitPXType = 2;
        labObj.limitEXType = 1;
        labObj.limitPYType = 2;
        labObj.limitEYType = 1;
        labObj.limitPZType = 2;
        labObj.limitEZType = 0;
        // The allowed x and z range is pulled 0.01 inside the desktop bounds on each side, while y
        // uses the bounds unchanged; a desktopMax.x of 1.0 gives a limit of 0.99.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.01f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.type = "LengNingGuan";

        Lab3D.LinkByProperty property;
        Lab3D.LinkToProperty linkToProperty;
        //顶部连接
        property = new Lab3D.LinkByProperty();
        property.linkNameSW = "Top";
        property.linkType = "LinkMotionEntrance";
        property.maxLinkCount = 1;
        // The capture box spans ±0.04 on x, ±0.03 on y and ±0.02 on z around the link point, so
        // 0.08 by 0.06 by 0.04 in all; the bottom link uses the same box.
        property.rangeMin.x = -0.04f;
        property.rangeMin.y = -0.03f;
        property.rangeMin.z = -0.02f;
        property.rangeMax.x = 0.04f;
        property.rangeMax.y = 0.03f;
        property.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(property);

        //底部连接
        property = new Lab3D.LinkByProperty();
        property.linkNameSW = "Bottom";
        property.linkType = "LinkMotionEntrance";
        property.maxLinkCount = 1;
        property.rangeMin.x = -0.04f;
        property.rangeMin.y = -0.03f;
        property.rangeMin.z = -0.02f;
        property.rangeMax.x = 0.04f;
        property.rangeMax.y = 0.03f;
        property.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(property);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkLight";
        linkToProperty.linkNameSW = "LightMotionLink";
        linkToProperty.yRevType = 2;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = -0.02f;
        linkToProperty.rangeMax.y = 0.02f;
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.ry = 0;
        linkToProperty._rangeMin.y = -0.02f;
        linkToProperty._rangeMax.y = 0.02f;
        labObj.linkToPropertys.Add(linkToProperty);


        Lab3D.AddTCBoxA(labObj, "LengNingGuan");

        Lab3D.labObjs.Add(labObj);

    }

    // Use this for initialization
    void Start()
    {
        // The rotation is rebuilt from identity before applying the stored Euler angles, so any
        // rotation the object already had does not add to them.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);



        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        labObj.chemContainer.isMiFeng = false;
        // Calling Update directly applies the link refresh, snapping and clamping once before the
        // first frame.
        Update();

    }

    // Update is called once per frame
    void Update()
    {

        // While the object is on the "Def" layer and mouseState is 1, its rigidbody is kept asleep
        // and still. In every other case, gravity and kinematic state come back from labObj and
        // horizontal velocity is cleared while vertical velocity is kept. The null checks matter
        // because isRigidbody is false here.
        if (labObj.gmeObj.layer == LayerMask.NameToLayer("Def") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }


        // Link positions are refreshed before UpdateLinkTos so it sees the current points, and
        // again at the end because snapping and clamping may have moved the object.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }

    #region
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = Top.transform.position;
        labObj.linkByPropertys[1].position = Bottom.transform.position;



    }

    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = this.gameObject.transform.position;


    }

    public void UpdateTransFormForLink()
    {
        // No snapping happens during the same layer and mouse state in which Update freezes the
        // rigidbody.
        if (labObj.gmeObj.layer == LayerMask.NameToLayer("Def") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "LinkLight")
            {
                continue;
            }
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Def"))
            {
                continue;
            }

            // The pivot is placed so that the LightMotionLink child lands at the partner's link
            // point plus relativePosition. For example, a partner point (1,0.5,0), a
            // relativePosition of (0,0.02,0) and a child offset of (0,0.1,0) in world space give a
            // pivot of (1,0.42,0).
            labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - this.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);

            GameObject gmeObjFWJ = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Depth is then taken from the partner object's own z, overriding the z from the
            // offset calculation.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjFWJ.transform.position.z);


            // With exactly one link, the body becomes kinematic so physics does not pull it away
            // from the snapped position.
            if (labObj.linkedTos.Count == 1 && labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;


        }
    }
    #endregion
}
