/*
 * Registers a LabObjectChem descriptor with Lab3D when the object wakes, applies its stored
 * transform and movement limits on Start, then runs the same cycle every frame. On each frame it
 * may detach itself from specific parents depending on its flags. It then publishes its position
 * to its link-to properties, moves itself to follow the objects it is linked to, and clamps its
 * position and velocity through Lab3D.
 */
using UnityEngine;

public class chm_zenvano_040_Na : MonoBehaviour
{
    private LabObjectChem labObj;

    public GameObject NaShape;

    public GameObject NieZi;

    public bool isCaShi;

    public bool isQieGe;

    public bool isQieGeing;

    private bool stayInPeiYangMin;

    private GameObject knife;

    private GameObject peiYangMing;

    private Animation anima;

    private void Awake()
    {
        anima = GetComponent<Animation>();
        // ObjNameNO is post-incremented, so if it is 5 the name ends in 5 and the counter becomes
        // 6.
        base.gameObject.name = "chm_zenvano_040_Na" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        // Subtracting 1 undoes that increment, so showName carries the same number as the
        // GameObject name.
        labObj.showName = "chm_zenvano_040_Na" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.name = base.gameObject.name;
        labObj.settingDialogName = string.Empty;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitMinEulerAngles = new Vector3(0f, 180f, 0f);
        // Keeps the object 0.08 inside the desktop edges on x and 0.04 on z.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.04f);
        // The y maximum is 1000 above the desktop, which leaves height bounded in practice only
        // from below.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 1000f, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.gmeObj = base.gameObject;
        Lab3D.AddTCBoxA(labObj, "chm_zenvano_040_Na");
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply eulerAngles0 as an absolute orientation
        // instead of adding to the current one.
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
        Update();
    }

    private void Update()
    {
        // With isCaShi set, the object leaves any parent whose name starts with "naPeiYangMing".
        if (isCaShi && base.transform.parent != null && base.transform.parent.name.StartsWith("naPeiYangMing"))
        {
            base.transform.parent = null;
        }
        // With isQieGe set, the same happens for a parent whose name starts with "caoZenvanoNa".
        if (isQieGe && base.transform.parent != null && base.transform.parent.name.StartsWith("caoZenvanoNa"))
        {
            base.transform.parent = null;
        }
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // The link properties are refreshed again so they hold the position after following links
        // and clamping.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link-to entry receives the current world position, which is what objects
            // linked to this one read.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Links do not move the object while it is on the "dropSelf" layer and Lab3D.mouseState is
        // 1.
        if (base.gameObject.layer == LayerMask.NameToLayer("dropSelf") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "8")
            {
                // Making the rigidbody kinematic stops physics from fighting the snap to the
                // linked position.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A type "8" link applies only on the "dropSelf" layer or when it is the sole link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("dropSelf") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // Only z is taken from the linked object, while x and y stay where they are.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
            }
        }
    }
}
