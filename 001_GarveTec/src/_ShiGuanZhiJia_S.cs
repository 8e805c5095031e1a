/*
 * Registers its GameObject with Lab3D as a lab object of type type11_ShiGuanZhiJia and keeps that
 * record in step with the scene each frame. Awake builds the shared LabObject with
 * desktop-relative limits, six identical link-by slots and a translate control, then adds it to
 * Lab3D's global lists. Start reapplies the stored transform and runs Update once. Update
 * refreshes slot and link-to positions from the scene, lets Lab3D update links, snaps the object
 * to what it is linked to, clamps it, and refreshes again. LateUpdate pins z to a linked
 * linkType20_CeCaiDan object while mouseState is 1 on the lab-object layer.
 */
using UnityEngine;

public class _ShiGuanZhiJia_S : MonoBehaviour {
    /// <summary>
    /// Cached in Awake as this component's own gameObject.
    /// </summary>
    GameObject gmeObjMain;
    /// <summary>
    /// The six markers map in order to linkByPropertys indexes 0 to 5, and all six must be assigned
    /// because UpdateLinkByPropertys reads each one.
    /// </summary>
    public GameObject gmeLinkByCenter1;
    public GameObject gmeLinkByCenter2;
    public GameObject gmeLinkByCenter3;
    public GameObject gmeLinkByCenter4;
    public GameObject gmeLinkByCenter5;
    public GameObject gmeLinkByCenter6;

    /// <summary>
    /// Created in Awake and read by every other method, so nothing here may run before Awake.
    /// </summary>
    LabObject labObj;

    void Awake () {
        gmeObjMain = gameObject;
        // The static counter's current value is appended and then incremented, so each new
        // instance gets a different number.
        gmeObjMain.name = Lab3D.type11_ShiGuanZhiJia + Lab3D.ObjNameNO++;

        labObj = new LabObject ();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name; 
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.type = Lab3D.type11_ShiGuanZhiJia;
        labObj.limitEXType = 1;
        labObj.limitEYType = 0;
        labObj.limitEZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 1;
        labObj.limitPZType = 2;
        // The x range is inset 0.15 from each desktop edge and z by 0.04. For example, a desktop
        // spanning x from -1 to 1 allows x from -0.85 to 0.85. Min and max y are both
        // desktopMin.y.
        labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinEulerAngles = new Vector3 (0f, 0f, 0f);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // The six slots get identical settings. Each takes at most one link within ±0.02 on x and
        // z and ±0.1 on y. Their positions are set later by UpdateLinkByPropertys, so the order
        // they are added must match the marker order.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty ();
        linkByProperty.linkNameSW = Lab3D.namess["room/ce-caidan"]; 
        linkByProperty.linkType = Lab3D.linkType11_ShiGuanZhiJia;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.1f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.maxLinkCount = 1; 
        labObj.linkByPropertys.Add (linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty ();
        linkByProperty.linkNameSW = Lab3D.namess["room/ce-caidan"]; 
        linkByProperty.linkType = Lab3D.linkType11_ShiGuanZhiJia;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.1f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = Lab3D.namess["room/ce-caidan"];
        linkByProperty.linkType = Lab3D.linkType11_ShiGuanZhiJia;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.1f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = Lab3D.namess["room/ce-caidan"];
        linkByProperty.linkType = Lab3D.linkType11_ShiGuanZhiJia;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.1f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = Lab3D.namess["room/ce-caidan"];
        linkByProperty.linkType = Lab3D.linkType11_ShiGuanZhiJia;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.1f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = Lab3D.namess["room/ce-caidan"];
        linkByProperty.linkType = Lab3D.linkType11_ShiGuanZhiJia;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.1f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);

        // Registered globally as type 1 with zero position and rotation and with the min/max check
        // turned off.
        Lab3D.TranslateControl tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.type = 1;
        tranCtrl.gameObject = gameObject;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = new Vector3(0f, 0f, 0f);
        tranCtrl.rotate = new Vector3(0f, 0f, 0f);
        Lab3D.tranCtrls.Add(tranCtrl);

        Lab3D.AddTCBoxA(labObj, Lab3D.type11_ShiGuanZhiJia);// 添加TCBoxA       
        Lab3D.labObjs.Add (labObj); 

        // Fills slot positions at once, so other objects that read them before this object's Start
        // see real positions.
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys();
    }

    void Start () {
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity first, so Rotate applies the stored Euler angles
        // absolutely rather than on top of the prefab's rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody to false, so this block runs only if another script changes it.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity; 
            labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic; 
        }

        Lab3D.FixPosition(labObj); 
        Lab3D.FixVelocity(labObj); 
         
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys();

        // Applies one full link, snap and clamp pass before the first frame.
        Update();
    }

    void LateUpdate () {
        // Uses the same condition under which UpdateTransFormForLink skips snapping.
        if (labObj.gmeObj.layer == LayerMask.NameToLayer (Lab3D.layerName_LabObject) && Lab3D.mouseState == 1) {
            Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, Lab3D.linkType20_CeCaiDan);
            if (linkedTo != null) {
                // While linked to a linkType20_CeCaiDan object, limitPZType becomes 1, the minimum
                // z becomes that object's z, and the object's z is copied from it.
                labObj.limitPZType = 1;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
                labObj.gmeObj.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
            } else {
                // Without such a link, the z limit type and minimum go back to the values set in
                // Awake.
                labObj.limitPZType = 2;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
            }            
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                // Gravity is turned off and all velocity is cleared, so a body present under this
                // condition does not drift.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false; 
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f); 
            }
        } else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                // Otherwise horizontal velocity is dropped and only vertical motion is kept, with
                // gravity taken from isUseGravity, which Awake sets to false.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity; 
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 
                    labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f); 
            }           
        }
    }

    void Update () {
        // Positions are refreshed before UpdateLinkTos so links are evaluated against current
        // slots. They are refreshed again at the end so other objects read the snapped and clamped
        // positions.
        UpdateLinkByPropertys ();  
        UpdateLinkToPropertys ();

        Lab3D.UpdateLinkTos (labObj);
        UpdateTransFormForLink ();

        Lab3D.FixPosition(labObj); 
        Lab3D.FixVelocity(labObj); 

        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
    } 

    public void UpdateLinkByPropertys () {
        // Copies world positions, so the slots follow the markers as the object moves or rotates.
        labObj.linkByPropertys [0].position = gmeLinkByCenter1.transform.position;
        labObj.linkByPropertys [1].position = gmeLinkByCenter2.transform.position;
        labObj.linkByPropertys [2].position = gmeLinkByCenter3.transform.position;
        labObj.linkByPropertys [3].position = gmeLinkByCenter4.transform.position;
        labObj.linkByPropertys [4].position = gmeLinkByCenter5.transform.position;
        labObj.linkByPropertys [5].position = gmeLinkByCenter6.transform.position;
    }

    public void UpdateLinkToPropertys () { 
        // Every link-to point is placed at this object's origin.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
            linkToProperty.position = labObj.gmeObj.transform.position;
        } 
    }

    public void UpdateTransFormForLink () {
        // Snapping is skipped entirely while the LateUpdate condition holds.
        if (gmeObjMain.layer == LayerMask.NameToLayer (Lab3D.layerName_LabObject))
            if (Lab3D.mouseState == 1) 
                return;          
        
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            // Any link other than the stand type pins the rack at the linked slot plus its stored
            // offset and makes the body kinematic when a Rigidbody is present, since
            // isRigidbody is false and the component may be missing.
            if (linkedTo.linkType != Lab3D.linkType20_CeCaiDan) {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            } else {
                // A linkType20_CeCaiDan link is skipped when the object is off the lab-object
                // layer and has more than one link. For example, with two links off-layer, z is
                // not copied here and position comes from the other link.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer (Lab3D.layerName_LabObject) && labObj.linkedTos.Count != 1)
                    continue;
                if (Lab3D.FindLabObjectByGuid (linkedTo.guid) != null) {
                    GameObject gmeObj = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
                    // Only z is taken from the linked object. x and y are kept.
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z); 
                }
            }
        } 
    }
}
