/*
 * Registers this GameObject as a lab component with desktop movement limits, physics settings and
 * one link point at its Center child, then keeps physics, shadows and link positions in step every
 * frame. Awake builds the LabObject from the starting transform, gives the object a numbered name
 * and adds it to Lab3D.labObjs. Start restores that transform and applies the physics flags.
 * Update freezes or releases the Rigidbody depending on TmpLayer and mouseState, then refreshes
 * link positions before and after Lab3D moves and clamps the object.
 */
using UnityEngine;
public class _SanJiaoJia_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject linkByCenter;
    LabObject labObj;
    // Use this for initialization
    void Awake()
    {
        gmeObjMain = gameObject;

        labObj = new LabObject();
        labObj.type = "组件";
        labObj.prefabName = "SanJiaoJia_S";
        labObj.gmeObj = gmeObjMain;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        // ObjNameNO is post-incremented, so if the counter is 3 this object becomes SanJiaoJia_S3
        // and the next one gets 4.
        gmeObjMain.name = "SanJiaoJia_S" + Lab3D.ObjNameNO++;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;

        // UpdateLinkByPropertys reads this child's position every frame, so the prefab needs a
        // child whose name starts with Center.
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Center");

        // The allowed box is the desktop bounds pulled inward by 0.07 on both x sides, 0.05 at min
        // z and 0.08 at max z; y keeps the desktop bounds.
        labObj.limitPXType = 2; labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.07f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitPZType = 2; labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.07f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f);
        labObj.limitPYType = 2;
        labObj.limitEXType = 1; labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.isRigidbody = true;
        labObj.isKinematic = false;
        labObj.isUseGravity = true;
        labObj.isCastShadows = true;

        // The Center point accepts at most one 组件 link, with offsets from -0.04 to 0.04 in x and z
        // and from -0.02 to 0.03 in y.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "组件";
        linkByProperty.linkNameSW = "Center";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.04f; linkByProperty.rangeMax.x = 0.04f;
        linkByProperty.rangeMin.y = -0.02f; linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.04f; linkByProperty.rangeMax.z = 0.04f;
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.AddTCBoxA(labObj,"组件");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate rebuilds the orientation saved in Awake instead of
        // adding to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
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
    }

    void Update()
    {
        // On TmpLayer with mouseState 1 the body has no gravity and no velocity; otherwise only
        // its vertical velocity is kept, so it can fall but not slide.
        if (gmeObjMain.layer == LayerMask.NameToLayer("TmpLayer") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("TmpLayer"))
        {
            // Only direct children are visited, so deeper meshes keep their shadow setting.
            foreach (Transform tf in gmeObjMain.transform)
            {
                MeshRenderer meshRenderer = tf.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer != null) { meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On; }
            }
        }
        else
        {
            foreach (Transform tf in gmeObjMain.transform)
            {
                MeshRenderer meshRenderer = tf.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer != null) { meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off; }
            }
        }

        // Link points are refreshed first so Lab3D sees current positions, then again after
        // snapping and clamping so they match the final position for this frame.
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
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link-to point sits at the object's origin rather than at a child.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("TmpLayer") && Lab3D.mouseState == 1) { return; }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == "平台")
            {
                // A platform link copies only the platform's z; for example, a platform at z 0.3
                // moves this object to z 0.3 while x and y stay.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("TmpLayer") || labObj.linkedTos.Count == 1)
                {
                    GameObject gmeObjCZ = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjCZ.transform.position.z);
                }
            }
            else
            {
                // Any other link makes the body kinematic and places it at the partner's link
                // point plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }
}
