/*
 * Simulates a pan balance in the lab scene. Awake registers drag controls for the whole balance,
 * its two nuts and the rider, and builds a LabObject with one attach point over each pan. Each
 * Update sums the mass of the objects linked to each pan, adds terms from the nut and rider
 * positions, redraws the beam and pans at angleS and tints the pointer. FixedUpdate turns the mass
 * difference into a damped change of angleS. LateUpdate keeps the position in line with any
 * "HuaGui_" link, refreshes the link positions and saves the nut, rider and angle into floatDates,
 * which Start reads back to restore the pose.
 */
using UnityEngine;

public class _TuoPanTianPing_S : MonoBehaviour {
    GameObject gmeObjMain;
    GameObject hengLiang;
    GameObject luoMuLeft;
    GameObject luoMuRight;
    GameObject tuoPanLeft;
    GameObject panXinLeft;
    GameObject tuoPanRight;
    GameObject panXinRight;
    GameObject youMa;
    GameObject diZuo;
    GameObject gmeNieZi;
    GameObject ZhiZhen;
    /// <summary>
    /// Pointer colour used whenever the beam is not near level; Update switches to red near level.
    /// </summary>
    Color _ZhiZ;
    LabObject labObj;
    /// <summary>
    /// Rebuilt from scratch every Update; read by FixedUpdate, so they lag the links by at most one
    /// frame.
    /// </summary>
    public float massLeft;
    public float massRight;
    public float anglePH;
    public float angleF;
    public float angleV;
    /// <summary>
    /// angleS is the beam tilt in degrees that Update applies as a z rotation, clamped to ±6;
    /// angleV is its rate of change and angleF the step applied to angleV.
    /// </summary>
    public float angleS;
    void Awake() {
        gmeObjMain = gameObject;
        // The shared counter gives each instance a distinct name, which labObj.name then copies.
        gmeObjMain.name = "name" + Lab3D.ObjNameNO++;

        Lab3D.TranslateControl tran;
        tran = new Lab3D.TranslateControl();
        tran.gameObject = gameObject;
        tran.type = 1;
        tran.isCheckMinMax = true;
        // The whole balance can be dragged only within the desktop bounds, inset by 0.15 in x and
        // 0.05 in z.
        tran.min = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        tran.max = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
        tran.position = Vector3.zero;
        tran.rotate = new Vector3(90, 0, 0);
        Lab3D.tranCtrls.Add(tran);

        hengLiang = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "HengLiang");

        luoMuLeft = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LuoMuLeft");
        tran = new Lab3D.TranslateControl();
        tran.gameObject = luoMuLeft;
        tran.type = 3;
        tran.isCheckMinMax = false;
        tran.position = Vector3.zero;
        tran.rotate = new Vector3(90, 0, 0);
        // The left nut slides along local x between -0.123 and -0.109; its neutral value -0.115
        // (floatDates[0]) lies inside, so it can move either way.
        tran.lineBegin = new Vector3(-0.123f, 0, 0);
        tran.lineEnd = new Vector3(-0.109f, 0, 0);
        Lab3D.tranCtrls.Add(tran);

        luoMuRight = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LuoMuRight");
        tran = new Lab3D.TranslateControl();
        tran.gameObject = luoMuRight;
        tran.type = 3;
        tran.isCheckMinMax = false;
        tran.position = Vector3.zero;
        tran.rotate = new Vector3(90, 0, 0);
        tran.lineBegin = new Vector3(0.109f, 0, 0);
        tran.lineEnd = new Vector3(0.123f, 0, 0);
        Lab3D.tranCtrls.Add(tran);

        gmeNieZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "NieZi");
        youMa = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YouMa");
        tran = new Lab3D.TranslateControl();
        tran.gameObject = youMa;
        tran.type = 3;
        tran.isCheckMinMax = false;
        tran.position = Vector3.zero;
        tran.rotate = new Vector3(90, 0, 0);
        // The rider spans x from -0.0645 to 0.0848, a length of 0.1493, which is the divisor
        // Update uses to turn rider travel into up to 0.01 of mass.
        tran.lineBegin = new Vector3(-0.0645f, -0.0021f, -0.0288f);
        tran.lineEnd = new Vector3(0.0848f, -0.0021f, -0.0288f);
        Lab3D.tranCtrls.Add(tran);

        diZuo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DiZuo");

        tuoPanLeft = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "TuoPanLeft");
        panXinLeft = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PanXinLeft");
        tuoPanRight = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "TuoPanRight");
        panXinRight = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PanXinRight");

        ZhiZhen = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhiZhen");
        _ZhiZ = new Color(0.50980395f, 0.19607843f, 0.19607843f, 1f);

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = "St9/TuoPanTianPing";
        labObj.type = "tuopantianping";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = false;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = true;

        labObj.limitPXType = 2;
        labObj.limitPYType = 1;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(-0.6f, 0, -0.35f);
        labObj.limitMaxPosition = new Vector3(0.6f, 0, 0.35f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.LinkByProperty lbpy;
        // Attach point 0 sits over the left pan and 1 over the right, each taking up to 30
        // objects; UpdateLinkByPropertys writes them by these indices, so the order must stay.
        lbpy = new Lab3D.LinkByProperty();
        lbpy.linkType = "TuoPanTianPing_P";
        lbpy.linkNameSW = "PanXinLeft";
        lbpy.maxLinkCount = 30;
        lbpy.rangeMin.x = -0.05f;
        lbpy.rangeMax.x = 0.05f;
        lbpy.rangeMin.y = -0.03f;
        lbpy.rangeMax.y = 0.04f;
        lbpy.rangeMin.z = -0.05f;
        lbpy.rangeMax.z = 0.05f;
        labObj.linkByPropertys.Add(lbpy);
        lbpy = new Lab3D.LinkByProperty();
        lbpy.linkType = "TuoPanTianPing_P";
        lbpy.linkNameSW = "PanXinRight";
        lbpy.maxLinkCount = 30;
        lbpy.rangeMin.x = -0.05f;
        lbpy.rangeMax.x = 0.05f;
        lbpy.rangeMin.y = -0.03f;
        lbpy.rangeMax.y = 0.04f;
        lbpy.rangeMin.z = -0.05f;
        lbpy.rangeMax.z = 0.05f;
        labObj.linkByPropertys.Add(lbpy);

        Lab3D.AddTCBoxA(labObj, "tuopantianping");

        // floatDates holds the saved state: [0] left nut x, [1] right nut x, [2] rider x, [3] beam
        // angle. These starting values are the neutral ones, so the mass terms in Update begin at
        // zero.
        labObj.floatDates.Add(-0.115f);
        labObj.floatDates.Add(0.115f);
        labObj.floatDates.Add(-0.0645f);
        labObj.floatDates.Add(0f);

        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(0, 0, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "开始";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 2;
        Lab3D.labObjs.Add(labObj);

        anglePH = 0;
        angleF = 0;
        angleV = 0;
        angleS = 0;
    }
    void Start() {
        gmeNieZi.SetActive(false);
        // The tweezers stay hidden and shrunk until the rider is being dragged.
        gmeNieZi.transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is reset before Rotate, so the saved Euler angles are applied absolutely rather
        // than added to the current rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        luoMuLeft.transform.localPosition = new Vector3(labObj.floatDates[0], 0, 0);
        luoMuRight.transform.localPosition = new Vector3(labObj.floatDates[1], 0, 0);
        youMa.transform.localPosition = new Vector3(labObj.floatDates[2], -0.0021f, -0.0288f);
        hengLiang.transform.localEulerAngles = new Vector3(0, 0, labObj.floatDates[3]);
        hengLiang.transform.localRotation = Quaternion.identity;
        hengLiang.transform.Rotate(new Vector3(0, 0, labObj.floatDates[3]));
        // Seeding angleS from the saved angle lets the simulation resume from the saved tilt
        // instead of level.
        angleS = labObj.floatDates[3];

        // Each pan sits 0.0943 from the beam centre along the beam direction. At 6°, cos≈0.9945
        // and sin≈0.1045, so the left pan is offset by about (-0.0938, -0.0099). A negative tilt
        // reads back as e.g. 354° but gives the same cos and sin.
        tuoPanLeft.transform.localPosition = hengLiang.transform.localPosition + new Vector3(-0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), -0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanLeft.transform.localRotation = Quaternion.identity;
        panXinLeft.transform.position = tuoPanLeft.transform.position + new Vector3(0, 0.023f, 0);
        tuoPanRight.transform.localPosition = hengLiang.transform.localPosition + new Vector3(0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanRight.transform.localRotation = Quaternion.identity;
        panXinRight.transform.position = tuoPanRight.transform.position + new Vector3(-0.002f, 0.023f, 0);

        // Refreshing the link positions here lets linked objects see the restored pose before the
        // first LateUpdate.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void FixedUpdate() {
        // At rest (angle at its target, masses equal within 1e-5, rate below 0.01) the integration
        // is skipped.
        if (Mathf.Abs(anglePH - angleS) < 0.001) {
            if (Mathf.Abs(massLeft - massRight) < 0.00001) {
                if (Mathf.Abs(angleV) < 0.01) {
                    return;
                }
            }
        }
        // Example: massLeft - massRight = 0.002 gives anglePH = 2, then angleF = 0.2 + (2 -
        // angleS)/2 - angleV/6. The last term damps the motion. A heavier left side drives angleS
        // positive, which lowers the left pan.
        anglePH = (massLeft - massRight) / 0.001f;
        angleF = (massLeft - massRight) / 0.01f + (anglePH - angleS) / 2f - angleV / 6f;
        // At a 0.02 s fixed step, the factor fixedDeltaTime*100 is 2, so angleV grows by
        // angleF*0.4 each step.
        angleV += angleF / 5 * Time.fixedDeltaTime * 100;
        angleS += angleV / 5 * Time.fixedDeltaTime * 100;
        // Hitting either ±6° stop zeroes the rate, so the beam rests there instead of bouncing.
        if (angleS > 6) {
            angleS = 6;
            angleV = 0;
        } else if (angleS < -6) {
            angleS = -6;
            angleV = 0;
        }
    }
    void LateUpdate() {
        // With a "HuaGui_" link, z is locked to the linked object's z, both as the lower limit and
        // by snapping the balance. Without one, an inset desktop minimum is used. Either way this
        // replaces the limits set in Awake.
        Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "HuaGui_");
        if (linkedTo == null) {
            labObj.limitPZType = 2;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        } else {
            labObj.limitPZType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
            transform.position = new Vector3(transform.position.x, transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
        }
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            // While the balance is dragged (on the LabProjection layer with mouseState 1), gravity
            // is off and velocity zeroed; otherwise horizontal velocity is removed and vertical
            // kept.
            if (gmeObjMain.layer == LayerMask.NameToLayer("LabProjection") && Lab3D.mouseState == 1) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            } else {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        // Link positions are refreshed before UpdateLinkTos and UpdateTransFormForLink may move
        // the balance, then again afterwards, so linked objects follow within the same frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        // These saved values feed the mass terms in the next Update and the restore in Start.
        labObj.floatDates[0] = luoMuLeft.transform.localPosition.x;
        labObj.floatDates[1] = luoMuRight.transform.localPosition.x;
        labObj.floatDates[2] = youMa.transform.localPosition.x;
        labObj.floatDates[3] = angleS;
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void Update() {
        Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "HuaGui_");
        // Only the whole-balance control matches gameObject; the nut and rider controls are left
        // alone. Its rotation is (90,0,0) with a "HuaGui_" link and zero without.
        if (linkedTo != null) {
            foreach (Lab3D.TranslateControl item in Lab3D.tranCtrls) {
                if (item.gameObject == gameObject) {
                    item.rotate = new Vector3(90, 0, 0);
                }
            }
        } else {
            foreach (Lab3D.TranslateControl item in Lab3D.tranCtrls) {
                if (item.gameObject == gameObject) {
                    item.rotate = new Vector3(0, 0, 0);
                }
            }
        }
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabProjection") && Lab3D.mouseState == 1) {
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
        // The tweezers appear, scaled up, only while the rider itself is being dragged.
        if (youMa.layer == LayerMask.NameToLayer("LabProjection") && Lab3D.mouseState == 1) {
            gmeNieZi.SetActive(true);
            gmeNieZi.transform.localScale = new Vector3(0.3030303f, 0.3030303f, 0.3030303f);
        } else {
            gmeNieZi.transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);
            gmeNieZi.SetActive(false);
        }
        massLeft = 0;
        massRight = 0;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys) {
            if (linkedBy.linkNameSW == "PanXinLeft") {
                // Each linked object's mass is looked up by guid and added to the pan whose attach
                // point it uses.
                massLeft += Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid).mass;
            } else if (linkedBy.linkNameSW == "PanXinRight") {
                massRight += Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid).mass;
            }
        }
        // Nut and rider travel count as extra mass on the right. Example: left nut at -0.108 adds
        // (0.007/0.007)*0.002 = 0.002; right nut at 0.123 adds about 0.00229; rider at 0.0848 adds
        // 0.01. Moving the left nut outward gives a negative term, so the left side ends up
        // heavier.
        massRight += (labObj.floatDates[0] - -0.115f) / 0.007f * 0.002f;
        massRight += (labObj.floatDates[1] - 0.115f) / 0.007f * 0.002f;
        massRight += (labObj.floatDates[2] - -0.0645f) / 0.1493f * 0.01f;
        // Same rest test as FixedUpdate; when it passes, the pose and pointer colour are left
        // unchanged.
        if (Mathf.Abs(anglePH - angleS) < 0.001) {
            if (Mathf.Abs(massLeft - massRight) < 0.00001) {
                if (Mathf.Abs(angleV) < 0.01) {
                    return;
                }
            }
        }
        // The beam is pinned at local height 0.1035 and rotated by angleS.
        hengLiang.transform.localPosition = new Vector3(0, 0.1035f, 0);
        hengLiang.transform.localRotation = Quaternion.identity;
        hengLiang.transform.Rotate(0, 0, angleS);
        tuoPanLeft.transform.localPosition = hengLiang.transform.localPosition + new Vector3(-0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), -0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanLeft.transform.localRotation = Quaternion.identity;
        panXinLeft.transform.position = tuoPanLeft.transform.position + new Vector3(0, 0.021f, 0);
        tuoPanRight.transform.localPosition = hengLiang.transform.localPosition + new Vector3(0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanRight.transform.localRotation = Quaternion.identity;
        panXinRight.transform.position = tuoPanRight.transform.position + new Vector3(-0.002f, 0.021f, 0);
        Vector3 p;
        p = tuoPanLeft.transform.localPosition;
        // The pointer turns red only when the left pan's local y is in [0.1034, 0.10356), i.e.
        // 0.1035 - 0.0943·sin(angle). That holds for tilts between about -0.036° and 0.061°, so it
        // marks the beam as level.
        if (p.y >= 0.1034f) {
            Vector3 r;
            r = tuoPanLeft.transform.localPosition;
            if (r.y < 0.10356f) {
                ZhiZhen.GetComponent<MeshRenderer>().material.color = Color.red;
                return;
            }
        }
        ZhiZhen.GetComponent<MeshRenderer>().material.color = _ZhiZ;
    }
    public void UpdateLinkByPropertys() {
        // Indices 0 and 1 match the order of the attach points added in Awake.
        labObj.linkByPropertys[0].position = panXinLeft.transform.position;
        labObj.linkByPropertys[1].position = panXinRight.transform.position;
    }
    public void UpdateLinkToPropertys() {
        // The first link-to entry follows the balance's root position.
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
    }
    public void UpdateTransFormForLink() {
        // While the balance is being dragged, links do not move it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabProjection") && Lab3D.mouseState == 1) {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            // A link to anything other than "HuaGui_" makes the balance kinematic and places it at
            // the link point plus the stored offset. A "HuaGui_" link only matches z, and only
            // when on the projection layer or when it is the sole link.
            if (linkedTo.linkType != "HuaGui_") {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabProjection") || labObj.linkedTos.Count == 1) {
                GameObject linkBy;
                linkBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkBy.transform.position.z);
            }
        }
    }
}
