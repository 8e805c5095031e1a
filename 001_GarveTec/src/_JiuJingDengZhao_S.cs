/*
 * Registers the object this script sits on as a lab object and keeps it attached to whatever it
 * links to. Awake renames the object, fills a LabObject with its starting transform, Rigidbody
 * mass, movement limits inside the desktop bounds and five link points, then adds it to the shared
 * Lab3D.labObjs list. Start applies the physics flags and clamps the object once. Each Update
 * picks physics settings by grab state, refreshes link positions, lets Lab3D resolve links, snaps
 * the object to its partners and clamps again.
 */
using UnityEngine;

public class _JiuJingDengZhao_S : MonoBehaviour {

    GameObject gmeObjMain;
    LabObject labObj;

    void Awake() {
        // The object is this script's own game object, so another object with the same name is
        // never matched.
        gmeObjMain = this.gameObject;
        // The post-increment gives each instance its own suffix: if the counter is 4, this object
        // becomes "JiuJingDengZhao_4" and the counter moves to 5.
        gmeObjMain.name = "JiuJingDengZhao_" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.prefabName = "";
        labObj.parentName = "";
        labObj.type = "_JiuJingDengZhao_Script";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        // Awake needs a Rigidbody on the same object, since its mass is read here without a null
        // check.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.isSeparateXZ = true;
        labObj.isCastShadows = true;
        // X and z are inset 0.03 from each desktop edge, and y may rise up to 3 above the desktop
        // top. For example, a desktopMin.x of -1 gives a lower x limit of -0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        Lab3D.LinkToProperty linkToProperty;

        // Every link point starts at the origin; UpdateLinkToPropertys replaces that with the
        // object's world position before links are used.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "S.Static";
        linkToProperty.linkNameSW = "_JiuJingDengZhao_Script";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToProperty);

        // This is the only link point marked isStrong and the only one with a nonzero y offset
        // (-0.048) and a separate _rangeMin/_rangeMax band of -0.123 to -0.038.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Box";
        linkToProperty.linkNameSW = "_JiuJingDengZhao_Script";
        linkToProperty.isStrong = true;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = -0.048f;
        linkToProperty._rangeMin.y = -0.123f;
        linkToProperty._rangeMax.y = -0.038f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "S.Empty";
        linkToProperty.linkNameSW = "_JiuJingDengZhao_Script";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Soul_S";
        linkToProperty.linkNameSW = "_JiuJingDengZhao_Script";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "S.Test";
        linkToProperty.linkNameSW = "_JiuJingDengZhao_Script";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "_JiuJingDengZhao_Script");

        Lab3D.labObjs.Add(labObj);
    }

    void Start() {
        // Copies the flags chosen in Awake onto the Rigidbody, so physics starts from them before
        // the first clamp.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void LateUpdate() {
    }

    void Update() {

        // While grabbed (grab layer with mouseState 1), gravity is off and motion is stopped so
        // the drag alone moves the object. Otherwise gravity comes back and x and z velocity are
        // zeroed while y is kept, so the object falls straight down without sliding.
        if (gmeObjMain.layer == LayerMask.NameToLayer("_00_Grab") && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos so links are resolved against the
        // current position. They are refreshed again at the end so other objects see the position
        // after snapping and clamping.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }

    /// <summary>
    /// Has no body, so its calls in Start and Update do nothing.
    /// </summary>
    public void UpdateLinkByPropertys() {
    }

    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink() {

        // Snapping is skipped while the object is being dragged, leaving its position to the
        // mouse.
        if (gmeObjMain.layer == LayerMask.NameToLayer("_00_Grab")) {
            if (Lab3D.mouseState == 1) {
                return;
            }
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {

            if (linkedTo.linkType != "Soul_S") {

                // The object stays kinematic after this. The grab branch of Update is the only
                // place in this file that sets isKinematic back to false.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                // For example, a partner link point at (1, 0.8, 2) with a relative position of (0,
                // -0.05, 0) places the object at (1, 0.75, 2).
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

            } else {
                // A Soul_S link copies only the linked object's z and keeps x and y. It applies
                // only while grabbed or when this is the object's single link, and nothing happens
                // if the guid finds no object.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("_00_Grab") || labObj.linkedTos.Count == 1) {
                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
                        GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
                    }
                }
            }
        }
    }

}
