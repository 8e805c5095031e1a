/*
 * Registers its GameObject with Lab3D as a draggable lab object and keeps its physics and links in
 * step each frame. Awake builds the LabObjectChem record: start transform, gravity, a position box
 * inset from the desktop, and one link-to property. Start applies that record to the transform and
 * rigidbody. Update freezes the body while it is on the "Fengzhuang" layer with mouseState 1, and
 * otherwise lets it move only vertically. It then moves the body with its links, clamps it through
 * Lab3D, and refreshes link data before and after those steps.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class chm_zenvano_012_ZhengFaMin_S : MonoBehaviour {
    GameObject gmeObjMain;
    LabObjectChem labObj = null;
    // Use this for initialization
    void Awake() {
        // The object is renamed "LinkedBox" plus a running counter so each registered object gets
        // a unique name.
        gmeObjMain = gameObject;
        gmeObjMain.name = "LinkedBox" + (Lab3D.ObjNameNO++).ToString();
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;

        //--------------type----------------
        labObj.type = "ZhengFaMinSW";
        //--------------other property-------------- 
        labObj.eulerAngles0 = transform.eulerAngles;
        //rigidbody
        labObj.isRigidbody = true;
        // The recorded position, rotation and scale are what Start writes back to the transform.
        labObj.position0 = transform.position;
        //scale
        labObj.scale0 = transform.localScale; 

        labObj.isCastShadows = true;

        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        //Max and Min
        //移动范围 Lab3D.labScene.desktopMin,Lab3D.labScene.desktopMax;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.07f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f); //新的限制
        // The box is narrowed by 0.07 on both x sides, by 0.05 at min z and by 0.08 at max z, and
        // y keeps the full desktop range. For example, a desktop x range of -0.5..0.5 gives
        // -0.43..0.43.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.07f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f); //新的限制
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        //Limit
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        //Link to property
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "跟随父物体";
        linkToProperty.linkNameSW = "ZhengFaMinSW";
        // This zero is replaced by the object's world position when UpdateLinkToPropertys runs in
        // Start and in every Update.
        linkToProperty.position = new Vector3(0f, 0f, 0f);//相对父物体，跟随新物体的位置

        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = -0.005F;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "ZhengFaMinSW");

        // Registration happens in Awake so that scene scripts can find this record in their Start.
        Lab3D.labObjs.Add(labObj);
    }
    // Use this for initialization
    void Start() {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Starting from identity, this rotation reproduces the recorded Euler angles.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0; 
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // The position is clamped and the velocity fixed once before the first frame, so a start
        // pose outside the limit box is corrected at once.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    // Update is called once per frame
    void Update() {
        // While on the "Fengzhuang" layer with mouseState 1, the body is held still with gravity
        // off and velocity zeroed.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Fengzhuang") && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            // In all other cases, gravity follows the recorded setting and the x and z velocity is
            // zeroed each frame, so only vertical motion survives.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }
        // Child mesh shadows are switched on or off every frame, following the global flag or the
        // layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Fengzhuang")) {
            foreach (Transform tf in gmeObjMain.transform) {
                MeshRenderer mr = tf.gameObject.GetComponent<MeshRenderer>();
                if (mr != null) {
                    mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
            }
        } else {
            foreach (Transform tf in gmeObjMain.transform) {
                MeshRenderer mr = tf.gameObject.GetComponent<MeshRenderer>();
                if (mr != null) {
                    mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
        }
        // Link data is refreshed before the links are applied and again after clamping, so other
        // objects read this frame's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys() {

    }

    /// <summary>
    /// Each link-to property carries the object's current world position, which objects linked to
    /// it read.
    /// </summary>
    public void UpdateLinkToPropertys() {
        foreach (var linkToProperty in labObj.linkToPropertys) {
            linkToProperty.position = labObj.gmeObj.transform.position;          
        }

    }

    public void UpdateTransFormForLink() {
        // The same freeze condition as in Update: a held object is not moved by its links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Fengzhuang") && Lab3D.mouseState == 1) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {   //链接子物体的列表
            // Any link whose type is not the "跟随" string pins the object kinematically at the
            // linked property's position plus the stored offset.
            if (linkedTo.linkType != "跟随") {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // For "跟随" links, only the z of the linked object is copied, and only on the
            // "Fengzhuang" layer or when this is the single link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Fengzhuang") || labObj.linkedTos.Count == 1) {
                GameObject gme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position =
                    new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
            }
        }
    }



}
