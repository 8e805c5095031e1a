/*
 * Registers a box-shaped lab object with the shared Lab3D lists when it is created. It records the
 * object's starting pose and its movement limits along z, a translation control along the same z
 * line, and one link-by-property entry. Start restores that recorded pose and applies Lab3D's
 * position and velocity fixes. Update switches the rigidbody between held and released behaviour,
 * keeps the link entry's position in step with the object, runs Lab3D's link update and applies
 * the fixes again.
 */
using UnityEngine;
using System;

public class _TCBoxA_S : MonoBehaviour {

    private GameObject gmeObjMain;
    private LabObject labObj;
    void Awake() {
        // This gives the object a unique name from the shared counter.
        gmeObjMain = this.gameObject;
        gmeObjMain.name = "_TCBox_Z_Frame" + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.prefabName = "_TCBoxA_S";
        labObj.parentName = String.Empty;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.type = "ZCube";
        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = false;
        labObj.isSeparateXZ = false;
        labObj.limitPXType = 1;
        labObj.limitPYType = 1;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        
        // X and y are pinned at 0 and -0.0004, and z is bounded by the desktop's z extent shrunk
        // by 0.075 at each end. For example, a desktop from z -1 to 1 gives limits of -0.925 to
        // 0.925.
        labObj.limitMinPosition = new Vector3(0, -0.0004f, Lab3D.labScene.desktopMin.z + 0.075f);
        labObj.limitMaxPosition = new Vector3(0, -0.0004f, Lab3D.labScene.desktopMax.z - 0.075f); 
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.TranslateControl translate = new Lab3D.TranslateControl();
        translate.gameObject = this.gameObject;
        translate.type = 3;

        translate.position = new Vector3(0, -0.0004f, 0);
        translate.rotate = new Vector3(0, 0, 0);
        // The drag line uses the same z bounds as the position limits, so dragging and clamping
        // cover the same stretch.
        translate.lineBegin = new Vector3(0, -0.0004f, Lab3D.labScene.desktopMin.z + 0.075f);
        translate.lineEnd = new Vector3(0, -0.0004f, Lab3D.labScene.desktopMax.z - 0.075f);
        translate.isCheckMinMax = false;
        Lab3D.tranCtrls.Add(translate);

        Lab3D.LinkByProperty linkByP = new Lab3D.LinkByProperty();
        linkByP.linkType = "ZCube";
        linkByP.maxLinkCount = 10000;
        
        linkByP.linkNameSW = "ZCube";

        // The x range spans the desktop width, and the z half-width of 0.075 equals the inset used
        // for the limits above.
        linkByP.rangeMin.x = Lab3D.labScene.desktopMin.x;
        linkByP.rangeMin.y = -3;
        linkByP.rangeMin.z = -0.075f;

        linkByP.rangeMax.x = Lab3D.labScene.desktopMax.x;
        linkByP.rangeMax.y = 3;
        linkByP.rangeMax.z = 0.075f;

        // This entry must be added before the update calls below, because UpdateLinkByPropertys
        // indexes element 0.
        labObj.linkByPropertys.Add(linkByP);
        Lab3D.labObjs.Add(labObj);
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
    }

    void Start() {    
        // Resetting to identity before Rotate makes the final rotation equal the recorded angles
        // instead of adding them to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so these flags apply only if it is changed before Start
        // runs.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void Update() {
        // While the object is on the hold layer and mouseState is 1, any rigidbody is frozen.
        // Otherwise gravity is restored and only the vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("_TCHold_Layer") && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }
        // The link position is refreshed both before and after the link and fix steps, so Lab3D
        // reads the current position and the entry ends up holding the clamped one.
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
        labObj.linkByPropertys[0].position = gmeObjMain.transform.position;

    }

    public void UpdateLinkToPropertys() {

    }
    public void UpdateTransFormForLink() {

    }


}
