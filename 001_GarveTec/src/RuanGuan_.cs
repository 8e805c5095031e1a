using System;
using UnityEngine;

/// <summary>
/// Awake relies on the GameObject's name starting with one of the prefixes it checks. It also needs
/// the named children it looks up, because it uses the particle children and both joints straight
/// away.
/// </summary>
public class RuanGuan_ : MonoBehaviour
{
    //obj & conts
    private GameObject gmeObjMain;
    /// <summary>
    /// shapesH and shapesV are the scaled segment parents: their local x or y scale is 100 times
    /// the segment length. shapeH and shapeV are the meshes whose renderers Update switches on and
    /// off.
    /// </summary>
    private GameObject shapesH, shapesV, shapeH, shapeV;
    /// <summary>
    /// cylinder1/sphere1 belong to joint A's end and cylinder2/sphere2 to joint B's end; their
    /// renderers follow the link state. sphereHalf is only looked up for the bent variant and is
    /// rotated to match the corner's quadrant.
    /// </summary>
    private GameObject cylinder1, cylinder2, sphere1, sphere2, sphereHalf, linkToCenter1, linkToCenter2;
    private GameObject gmeParticleQiPaoTypeC1, gmeParticleQiPaoTypeC2, gmeDot1, gmeDot2;
    //comps
    private ParticleSystem psQiPaoTypeC1, psQiPaoTypeC2;
    /// <summary>
    /// These are cached from the particle systems in Awake. LateUpdate sets their rate to zero, so
    /// bubbles only appear through explicit Emit calls.
    /// </summary>
    private ParticleSystem.EmissionModule emQiPaoTypeC1, emQiPaoTypeC2;

    //values
    private LabObject labObj;
    /// <summary>
    /// Set to "直管" or "弯管" in Awake. For a "硬管" name or any unmatched name it stays null, and every
    /// mlType-specific branch below is skipped.
    /// </summary>
    private string mlType;
    /// <summary>
    /// True only for the "广口瓶" variant. That variant gets unit scale and joints at ±0.05 local y,
    /// uses prefab "气管3", and Start gives it a minimum height of 0.05 instead of 0.005.
    /// </summary>
    private bool isHV;
    /// <summary>
    /// Forces the straight-tube recentring block to run on the first Update, even if shapesH
    /// already sits at the root's origin. Start calls Update once while this is still true.
    /// </summary>
    private bool isFirstUpdate;

    // Use this for initialization
    void Awake()
    {
        //values
        isHV = false;
        isFirstUpdate = true;

        //obj & comp
        gmeObjMain = gameObject;

        // The particle child lookups come first and their components are read at once, so each of
        // these children must exist.
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气泡类型C1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        // Later changes to the rate through this module apply to psQiPaoTypeC1; the same holds for
        // emQiPaoTypeC2 below.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气泡类型C2");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // Renaming happens here, so later code tells the "广口瓶" variant apart by isHV rather
        // than by gmeObjMain.name.
        if (gmeObjMain.name.StartsWith("广口瓶"))
        {
            mlType = "直管";
            // The object takes the current Lab3D.ObjNameNO as a suffix and advances the counter,
            // so tubes created one after another get different numbers.
            gmeObjMain.name = "气管A" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "缩放横");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "管横");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("集气瓶"))
        {
            mlType = "直管";
            gmeObjMain.name = "气管B" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "缩放横");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "管横");
        }
        else if (gmeObjMain.name.StartsWith("硬管"))
        {
            // Only logs an error. mlType, shapesH and the other segment fields stay unset for this
            // name.
            Debug.LogError("气管类型错误");
        }
        else if (gmeObjMain.name.StartsWith("软管"))
        {
            // The bent variant has a horizontal and a vertical scaled segment, joined at the root
            // by sphereHalf.
            mlType = "弯管";
            gmeObjMain.name = "气管C" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "缩放横");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "管横");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "缩放竖");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "管竖");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "半铰接头");
        }

        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "铰接头A");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "铰接头B");

        // Fixes the "广口瓶" tube to unit scale and puts its joints 0.1 apart on local y: A at +0.05
        // and B at −0.05. Both joints are turned −90° about z.
        if (isHV)
        {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            linkToCenter1.transform.localPosition = new Vector3(0f, 0.05f, 0f);
            linkToCenter1.transform.Rotate(0f, 0f, -90f);
            linkToCenter2.transform.localPosition = new Vector3(0f, -0.05f, 0f);
            linkToCenter2.transform.Rotate(0f, 0f, -90f);
        }

        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "段连接线A");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "段连接线B");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "球头A"); 
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "球头B");

        //link
        Lab3D.TranslateControl tcA = new Lab3D.TranslateControl();
        tcA.gameObject = linkToCenter1;
        tcA.type = 1;
        tcA.isCheckMinMax = false;
        tcA.position = new Vector3(0f, 0f, 0f);
        if (mlType == "直管")
        {
            tcA.lineBegin = new Vector3(0f, -1f, 0f);
            tcA.lineEnd = new Vector3(0f, 1f, 0f);
            tcA.rotate = new Vector3(90f, 0f, 0f);
        }
        else if (mlType == "U形管")
        {
            Debug.LogError("气管类型错误");
        }
        else if (mlType == "弯管")
        {
            tcA.lineBegin = new Vector3(-1f, 0f, 0f);
            tcA.lineEnd = new Vector3(1f, 0f, 0f);
            tcA.rotate = new Vector3(90f, 0f, 0f);
        }
        Lab3D.tranCtrls.Add(tcA);

        // Joint B's control uses a local y line for both variants, matching the vertical arm of
        // the bent tube.
        Lab3D.TranslateControl tcB = new Lab3D.TranslateControl();
        tcB.gameObject = linkToCenter2;
        tcB.type = 1;
        tcB.isCheckMinMax = false;
        tcB.position = new Vector3(0f, 0f, 0f);
        if (mlType == "直管")
        {
            tcB.lineBegin = new Vector3(0f, -1f, 0f);
            tcB.lineEnd = new Vector3(0f, 1f, 0f);
            tcB.rotate = new Vector3(90f, 0f, 0f);
        }
        else if (mlType == "U形管")
        {
            Debug.LogError("气管类型错误");
        }
        else if (mlType == "弯管")
        {
            tcB.lineBegin = new Vector3(0f, -1f, 0f);
            tcB.lineEnd = new Vector3(0f, 1f, 0f);
            tcB.rotate = new Vector3(90f, 0f, 0f);
        }
        Lab3D.tranCtrls.Add(tcB);

        //val
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        // The prefab name depends on the variant. An unmatched mlType leaves prefabName unset.
        if (mlType == "直管")
        {
            if (isHV)
                labObj.prefabName = "气管3";
            else
                labObj.prefabName = "气管_1";
        }
        else if (mlType == "弯管")
        {
            labObj.prefabName = "气管4";
        }
        labObj.type = "气管";
        // The pose captured here is applied again in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.0f;

        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;
        // The position limits are the desktop bounds moved inward by 0.03 on x and z, with the
        // minimum y raised by 0.005. For example, a desktopMin.x of −0.5 gives −0.47. The maximum
        // y stays at the desktop maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f,
            Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f,
            Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // Joint A accepts at most one "气管接口" partner. Its range is ±0.01 on x and y but only
        // ±0.0001 on z, so a partner has to sit almost in the same z plane.
        Lab3D.LinkByProperty lbA = new Lab3D.LinkByProperty();
        lbA.linkType = "气管接口";
        lbA.linkNameSW = "铰接头A";
        lbA.maxLinkCount = 1;
        lbA.rangeMin.x = -0.01f; lbA.rangeMax.x = 0.01f;
        lbA.rangeMin.y = -0.01f; lbA.rangeMax.y = 0.01f;
        lbA.rangeMin.z = -0.0001f; lbA.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbA);

        Lab3D.LinkByProperty lbB = new Lab3D.LinkByProperty();
        lbB.linkType = "气管接口";
        lbB.linkNameSW = "铰接头B";
        lbB.maxLinkCount = 1;
        lbB.rangeMin.x = -0.01f; lbB.rangeMax.x = 0.01f;
        lbB.rangeMin.y = -0.01f; lbB.rangeMax.y = 0.01f;
        lbB.rangeMin.z = -0.0001f; lbB.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbB);

        // Lets a "气管" partner link to the tube as a whole, with a wider ±0.03 range on x and y.
        // UpdateLinkByPropertys keeps its position at the tube root.
        Lab3D.LinkByProperty lbC = new Lab3D.LinkByProperty();
        lbC.linkType = "气管";
        lbC.linkNameSW = "欧几里得气管接头";
        lbC.maxLinkCount = 1;
        lbC.rangeMin.x = -0.03f; lbC.rangeMax.x = 0.03f;
        lbC.rangeMin.y = -0.03f; lbC.rangeMax.y = 0.03f;
        lbC.rangeMin.z = -0.0001f; lbC.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbC);

        // The tube's own link onto a "气管9" target. It is the only entry with yRevType 2. Its y
        // range starts at 0..0.03, and Update rewrites it each frame from the joint positions.
        Lab3D.LinkToProperty lpV = new Lab3D.LinkToProperty();
        lpV.linkType = "气管9";
        lpV.linkNameSW = "气管";
        lpV.position = new Vector3(0f, 0f, 0f);
        lpV.xRevType = 1;
        lpV.yRevType = 2;
        lpV.zRevType = 1;
        // Only the minimums are set on x and z; the maximums keep whatever LinkToProperty starts
        // with.
        lpV.rangeMin.x = 0f;
        if (mlType == "直管" || mlType == "弯管")
        {
            lpV.rangeMin.y = 0f; lpV.rangeMax.y = 0.03f;
            lpV._rangeMin.y = 0f; lpV._rangeMax.y = 0.03f;
        }
        lpV.rangeMin.z = 0f;
        lpV.isStrong = true;
        labObj.linkToPropertys.Add(lpV);

        Lab3D.LinkToProperty lpA = new Lab3D.LinkToProperty();
        lpA.linkType = "气管接口";
        lpA.linkNameSW = "铰接头A";
        lpA.position = new Vector3(0f, 0f, 0f);
        lpA.xRevType = 1;
        lpA.yRevType = 1;
        lpA.zRevType = 1;
        lpA.rangeMin.x = 0f;
        lpA.rangeMin.y = 0f;
        lpA.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lpA);

        Lab3D.LinkToProperty lpB = new Lab3D.LinkToProperty();
        lpB.linkType = "气管接口";
        lpB.linkNameSW = "铰接头B";
        lpB.position = new Vector3(0f, 0f, 0f);
        lpB.xRevType = 1;
        lpB.yRevType = 1;
        lpB.zRevType = 1;
        lpB.rangeMin.x = 0f;
        lpB.rangeMin.y = 0f;
        lpB.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lpB);

        Lab3D.AddTCBoxA(labObj, "气管");

        // Saved-data slots. floatDates[0] and [1] are the flow stores that LateUpdate reads for
        // bubble ends 1 and 2. vector3Dates[0] and [1] hold the joints' local positions, and [2]
        // and [3] hold the segment scales for the bent tube only. LateUpdate and Start index these
        // in the same order.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "弯管")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        // Registration happens last, once the record is fully populated.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Moves the tube or its joints to where its current links say they belong. It runs inside
    /// Update after Lab3D.UpdateLinkTos. Both joint colliders are switched on first. Each joint
    /// found to be linked then has its collider switched off and is moved to the "LinkedObject"
    /// layer, so a free joint stays clickable and a linked one does not.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // While the tube root itself is being dragged (MengChongContainer layer with mouseState
        // 1), links are not applied, so the drag is not pulled back.
        if (gmeObjMain.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1)
            return;

        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkToProperty.linkNameSW == "气管")
            {
                if (lt.linkType == "气管9")
                {
                    // A "气管9" link places the whole root at the partner's position plus the stored
                    // offset.
                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                }
                else if (lt.linkType == "气管夹" && Lab3D.FindLabObjectByGuid(lt.guid) != null)
                {
                    // A "气管夹" link only copies the clamp's z onto the tube; x and y stay as they
                    // are.
                    GameObject gmeOther = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y, gmeOther.transform.position.z);
                }
            }
            else if (lt.linkToProperty.linkNameSW == "铰接头A")
            {
                // When both joints are linked, joint A snaps to its partner and the tube reshapes
                // instead of moving. For the bent tube, lenH = A.x − B.x and lenV = B.y − A.y. For
                // example, A.x 0.2 and B.x 0.1 give lenH 0.1 and an x scale of 10. The root then
                // takes A's height, and B is set to (0, lenV) from the root.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "铰接头B") != null)
                {
                    linkToCenter1.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    if (mlType == "弯管")
                    {
                        float lenH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float lenV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(lenH * 100f, 1f, 1f);
                        shapesV.transform.localScale = new Vector3(1f, lenV * 100f, 1f);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x,
                            linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, lenV, 0f);
                    }
                }
                else if (mlType == "直管")
                {
                    // With only A linked, the straight tube moves rigidly by the gap between A and
                    // its target, so B keeps its offset from A.
                    Vector3 p1 = linkToCenter1.transform.position;
                    gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - p1;
                }
                else if (mlType == "弯管")
                {
                    // A bent tube that hangs on "气管9" stretches its segments instead of moving.
                    // Afterwards the "气管9" offset is recomputed from the new root position;
                    // otherwise that link would move the root back on the next call.
                    Lab3D.LinkedTo ltV = Lab3D.FindLinkedToByType(labObj, "气管9");
                    if (ltV != null)
                    {
                        linkToCenter1.transform.position = lt.linkByProperty.position + lt.relativePosition;
                        float lenH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float lenV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(lenH * 100f, 1f, 1f);
                        shapesV.transform.localScale = new Vector3(1f, lenV * 100f, 1f);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x,
                            linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, lenV, 0f);
                        ltV.relativePosition = gmeObjMain.transform.position - ltV.linkByProperty.position;
                    }
                    else
                    {
                        Vector3 p1 = linkToCenter1.transform.position;
                        gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - p1;
                    }
                }

                // If joint A was being dragged when it became linked, Lab3D.isMouseCtrlButton is
                // set.
                if (linkToCenter1.layer == LayerMask.NameToLayer("MengChongContainer"))
                    Lab3D.isMouseCtrlButton = true;
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("LinkedObject");
            }
            else if (lt.linkToProperty.linkNameSW == "铰接头B")
            {
                // Mirrors the joint A case. For the bent tube, the root takes B's x and A is set
                // to (lenH, 0, 0) from the root.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "铰接头A") != null)
                {
                    linkToCenter2.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    if (mlType == "弯管")
                    {
                        float lenH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float lenV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1f, lenV * 100f, 1f);
                        shapesH.transform.localScale = new Vector3(lenH * 100f, 1f, 1f);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x,
                            gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(lenH, 0f, 0f);
                    }
                }
                else
                {
                    // With only B linked, the tube moves rigidly whatever its variant, so B lands
                    // on its target.
                    Vector3 p2 = linkToCenter2.transform.position;
                    gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - p2;
                }

                if (linkToCenter2.layer == LayerMask.NameToLayer("MengChongContainer"))
                    Lab3D.isMouseCtrlButton = true;
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("LinkedObject");
            }
        }
    }

    /// <summary>
    /// Copies the current world positions into the link-to entries: root into [0] and [3], A into
    /// [1], B into [2]. Index 3 is the entry after the three added in Awake. Both joint entries are
    /// enabled again each call. Any joint that another object links onto then has its outgoing
    /// links removed and its entry disabled, so a joint is never both linked-to and linked-by.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].isEnable = true;
        labObj.linkToPropertys[2].isEnable = true;

        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            if (lb.linkNameSW == "铰接头A")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }
            if (lb.linkNameSW == "铰接头B")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }

        // The remaining steps only matter while the tube hangs on a "气管9" link.
        if (Lab3D.FindLinkedToByType(labObj, "气管9") == null)
            return;

        // A straight tube hanging on "气管9" may not link either joint. A bent tube still frees
        // joint A and blocks only B.
        if (mlType == "直管")
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
            labObj.linkToPropertys[1].isEnable = false;
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
        else if (mlType == "弯管")
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
    }

    /// <summary>
    /// Moves the link-by points to the joints and the root. A joint that already links out to
    /// something is disabled as a target, so it cannot take a second partner.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;
        labObj.linkByPropertys[2].position = gameObject.transform.position;
        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].isEnable = true;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkToProperty.linkNameSW == "铰接头A")
                labObj.linkByPropertys[0].isEnable = false;
            if (lt.linkToProperty.linkNameSW == "铰接头B")
                labObj.linkByPropertys[1].isEnable = false;
        }
    }

    void Update()
    {
        // While the root is dragged, any Rigidbody is frozen: gravity off, put to sleep, velocity
        // zero. Otherwise the gravity and kinematic flags are restored from labObj and only
        // vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        if (mlType == "直管")
        {
            // The joint translate controls switch to type 2 while the tube hangs on "气管9", and
            // back to type 1 otherwise.
            if (Lab3D.FindLinkedToByType(labObj, "气管9") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else
            {
                if (Lab3D.FindTCByGameObject(linkToCenter1) != null)
                    Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // Floor rule at y 0.005. A dragged joint below it is raised to it. Otherwise, if the
            // whole tube is dragged, the root moves up by enough to put the lower joint on 0.005.
            // For example, A at 0.001 and B at 0.02 raise the root by 0.004.
            if (linkToCenter1.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1
                && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1
                && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if ((linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
                && gmeObjMain.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + 0.005f, 0f);
                else
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + 0.005f, 0f);
            }

            // The segment length has a minimum of 0.03, so a tube never collapses below that
            // length.
            float len = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            if (len < 0.03f)
                len = 0.03f;
            // This is used as the direction from joint B to joint A; the repositioning below
            // places A at B plus len along it.
            float rad = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x,
                linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            // Converts the angle to degrees; it is turned back into radians after snapping.
            float deg = 57.295776f * rad;
            // While at least one joint is free, angles within 3° of 0, 90, 180, 270 or 360 snap to
            // the nearest one, with 360 becoming 0. For example, 88.5 becomes 90. When both ends
            // are linked, the exact angle is kept.
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "铰接头A") == null
                || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "铰接头B") == null)
            {
                if (Mathf.Abs(deg) < 3f)
                    deg = 0f;
                else if (Mathf.Abs(deg - 90f) < 3f)
                    deg = 90f;

                if (Mathf.Abs(deg - 180f) < 3f)
                    deg = 180f;
                else if (Mathf.Abs(deg - 270f) < 3f)
                    deg = 270f;
                else if (Mathf.Abs(deg - 360f) < 3f)
                    deg = 0f;
            }
            // The snapped angle is turned back into radians, so the joint placement below uses it.
            rad = deg / 180f * Mathf.PI;

            // The horizontal segment is scaled to 100 × len along x and turned about z to the tube
            // angle. For example, len 0.1 gives an x scale of 10.
            shapesH.transform.localScale = new Vector3(len * 100f, 1f, 1f);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0f, 0f, deg);

            // The dragged joint is placed again at exactly len along the snapped angle from the
            // other joint, keeping its own z. This is skipped while a "接头C" or "接头D" link exists.
            if (linkToCenter1.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "接头C") == null)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + len * Mathf.Cos(rad),
                    linkToCenter2.transform.position.y + len * Mathf.Sin(rad), linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "接头D") == null)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - len * Mathf.Cos(rad),
                    linkToCenter1.transform.position.y - len * Mathf.Sin(rad), linkToCenter2.transform.position.z);
            }

            // The segment sits at the joints' midpoint in x and y, using joint B's z.
            shapesH.transform.position = new Vector3((linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2f,
                (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2f, linkToCenter2.transform.position.z);

            // Keeps the root at the tube's midpoint: the local offset is taken off both joints and
            // added to the root. Joint rotations are reset to the angle minus 90°, and joint z is
            // zeroed. "气管9" link offsets grow by the same offset, so that link does not drag the
            // root back.
            if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-05
                || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-05)
            {
                Vector3 offset = shapesH.transform.localPosition;
                linkToCenter1.transform.localPosition -= offset;
                linkToCenter2.transform.localPosition -= offset;
                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0f, 0f, deg - 90f);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0f, 0f, deg - 90f);
                gmeObjMain.transform.position += offset;
                shapesH.transform.localPosition = Vector3.zero;
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0f);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0f);

                for (int i = 0; i < labObj.linkedTos.Count; i++)
                {
                    if (labObj.linkedTos[i].linkToProperty.linkType == "气管9")
                        labObj.linkedTos[i].relativePosition += offset;
                }
            }

            // Only an exactly vertical tube (x difference under 1e-5) can hang on "气管9". Its
            // allowed y range then runs from the lower joint's local y to the upper one's. For
            // example, joints at −0.05 and 0.05 give −0.05..0.05.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                Lab3D.LinkToProperty lpV = Lab3D.FindLinkedToPropertyByType(labObj, "气管9");
                lpV.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    lpV.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    lpV._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    lpV.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    lpV._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    lpV.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    lpV._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    lpV.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    lpV._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "气管9").isEnable = false;
            }
        }
        else if (mlType == "弯管")
        {
            // lenH and lenV stay 0 unless one of the branches below sets them; with zero values,
            // sphereHalf keeps its rotation.
            float lenH = 0f;
            float lenV = 0f;

            // Only joint B's control switches type here; joint A's keeps its current type.
            if (Lab3D.FindLinkedToByType(labObj, "气管9") != null)
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;

            // Same floor rule as the straight tube, but the whole-tube lift does not check that
            // the tube is being dragged.
            if (linkToCenter1.layer == LayerMask.NameToLayer("MengChongContainer")
                && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("MengChongContainer")
                && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + 0.005f, 0f);
                else
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + 0.005f, 0f);
            }

            // World positions saved so the joints can be put back after the root moves.
            Vector3 pos1 = linkToCenter1.transform.position;
            Vector3 pos2 = linkToCenter2.transform.position;

            // Dragging joint A: each arm is at least 0.03 long and keeps its sign, and an exact
            // zero becomes −0.03. For example, lenH 0.01 becomes 0.03. If lenV had to be raised,
            // the root y moves so B stays lenV above it and both joints return to their saved
            // positions. Otherwise the root takes A's height, the joints are placed at the arm
            // ends, and "气管9" offsets follow the root.
            if (linkToCenter1.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1)
            {
                lenH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lenV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(lenH) < 0.03f)
                {
                    if (lenH > 0f)
                        lenH = 0.03f;
                    else
                        lenH = -0.03f;
                }
                shapesH.transform.localScale = new Vector3(lenH * 100f, 1f, 1f);

                if (Mathf.Abs(lenV) < 0.03f)
                {
                    if (lenV > 0f)
                        lenV = 0.03f;
                    else
                        lenV = -0.03f;
                    shapesV.transform.localScale = new Vector3(1f, lenV * 100f, 1f);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x,
                        linkToCenter2.transform.position.y - lenV, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pos1;
                    linkToCenter2.transform.position = pos2;
                }
                else
                {
                    shapesV.transform.localScale = new Vector3(1f, lenV * 100f, 1f);
                    Vector3 posOld = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x,
                        linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(lenH, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, lenV, 0f);

                    for (int i = 0; i < labObj.linkedTos.Count; i++)
                    {
                        if (labObj.linkedTos[i].linkToProperty.linkType == "气管9")
                            labObj.linkedTos[i].relativePosition += gmeObjMain.transform.position - posOld;
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("MengChongContainer") && Lab3D.mouseState == 1)
            {
                // Dragging joint B mirrors the joint A case: the vertical arm is limited first,
                // and then the root's x follows either B or A − lenH.
                lenH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lenV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(lenV) < 0.03f)
                {
                    if (lenV > 0f)
                        lenV = 0.03f;
                    else
                        lenV = -0.03f;
                }
                shapesV.transform.localScale = new Vector3(1f, lenV * 100f, 1f);

                if (Mathf.Abs(lenH) < 0.03f)
                {
                    if (lenH > 0f)
                        lenH = 0.03f;
                    else
                        lenH = -0.03f;
                    shapesH.transform.localScale = new Vector3(lenH * 100f, 1f, 1f);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - lenH,
                        linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pos1;
                    linkToCenter2.transform.position = pos2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(lenH * 100f, 1f, 1f);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x,
                        gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(lenH, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, lenV, 0f);
                }
            }
            else
            {
                // With neither joint dragged, the segment scales decide the shape, and the joints
                // are placed from them. For example, an x scale of 10 puts A at local x 0.1. lenH
                // and lenV are read first, only to orient sphereHalf.
                lenH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lenV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100f, 0f, 0f);
                linkToCenter2.transform.localPosition = new Vector3(0f, shapesV.transform.localScale.y / 100f, 0f);
            }

            // The "气管9" y range covers the vertical arm on the side it extends to. A y scale of −5
            // gives 0..0.05, and +5 gives −0.05..0.
            foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
            {
                if (lp.linkType != "气管9")
                    continue;

                if (shapesV.transform.localScale.y < 0f)
                {
                    lp.rangeMin.y = 0f;
                    lp.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    lp._rangeMin.y = 0f;
                    lp._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                }
                else
                {
                    lp.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    lp.rangeMax.y = 0f;
                    lp._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    lp._rangeMax.y = 0f;
                }
            }

            // sphereHalf is turned to face the corner's quadrant, found from the signs of lenH and
            // lenV. The first and third cases reset world rotation, and the second and fourth
            // reset local rotation.
            if (lenH > 0f && lenV < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90f, 0f, 0f);
            }
            else if (lenH > 0f && lenV > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 0f, 0f);
            }
            else if (lenH < 0f && lenV < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0f, 90f, -90f);
            }
            else if (lenH < 0f && lenV > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 180f, 0f);
            }
        }

        // Joint A's end piece is shown only while A links out. Its cylinder is also shown when
        // something links onto A. Joint B follows the same rule.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "铰接头A") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }

        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "铰接头B") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "铰接头A") != null)
            cylinder1.GetComponent<Renderer>().enabled = true;
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "铰接头B") != null)
            cylinder2.GetComponent<Renderer>().enabled = true;

        // The bent tube's end cylinders move to the ±0.667 side that faces the corner, chosen from
        // which side of the root each joint is on.
        if (mlType == "弯管")
        {
            if (linkToCenter1.transform.localPosition.x > 0f)
                cylinder1.transform.localPosition = new Vector3(0f, 0.667f, 0f);
            else
                cylinder1.transform.localPosition = new Vector3(0f, -0.667f, 0f);

            if (linkToCenter2.transform.localPosition.y > 0f)
                cylinder2.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            else
                cylinder2.transform.localPosition = new Vector3(0f, 0.667f, 0f);
        }

        // The segment meshes render while Lab3D.isAlwaysShowShadow is set or the root is on the
        // MengChongContainer layer, and are hidden otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("MengChongContainer"))
        {
            if (mlType == "直管")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "弯管")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "直管")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "弯管")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Order matters here. The properties are refreshed from the new shape, Lab3D resolves
        // links from them, UpdateTransFormForLink applies the links, and the fix-ups run. The
        // properties are then refreshed again, so stored positions match the transforms after
        // linking.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The bubble emitters follow their joints in local space.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;

        isFirstUpdate = false;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Saves the shape for Start and for labObj.
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
        if (mlType == "弯管")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }

        // Both emitters share one start speed: −0.05 × sin of the C1-to-C2 angle. For example, an
        // angle of π/2 gives −0.05.
        Vector3 sDir = gmeParticleQiPaoTypeC1.transform.position;
        float angle = Math3D.XYToRad(sDir.x - gmeParticleQiPaoTypeC2.transform.position.x,
            gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(angle);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(angle);

        // An entry may name this tube as daoGuan1, daoGuan2 or both. LinkNO 1 picks emitter C1 and
        // any other value picks C2.
        foreach (ChemCommon.LogicDaoGuan item in ChemCommon.logicDaoGuans)
        {
            ParticleSystem ps;
            ParticleSystem.EmissionModule em;

            if (item.daoGuan1 == labObj)
            {
                LabObjectChem chemObj1 = item.labObj1 as LabObjectChem;
                if (item.daoGuan1LinkNO == 1)
                {
                    ps = psQiPaoTypeC1;
                    em = emQiPaoTypeC1;
                }
                else
                {
                    ps = psQiPaoTypeC2;
                    em = emQiPaoTypeC2;
                }

                if (chemObj1 != null)
                {
                    // Bubbles are paused unless Lab3D.iEditStation is 1.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else if (item.isUnderLiquid1)
                    {
                        // Bubbles rise only while the container holds more than 0.1 liquid; below
                        // that the emitter is stopped and cleared.
                        if (chemObj1.chemContainer.all_yeti_tiji > 0.1f)
                        {
                            float gLiu;
                            if (item.daoGuan1LinkNO == 1)
                                gLiu = labObj.floatDates[0];
                            else
                                gLiu = labObj.floatDates[1];
                            // The stored flow is multiplied by the temperature ratio and divided
                            // by the pressure ratio. For example, twice standardT at standard
                            // pressure doubles it.
                            gLiu = gLiu * (chemObj1.chemContainer.wenduK / Lab3D.standardT) / (chemObj1.chemContainer.fPa / Lab3D.standardAP);

                            // A fractional count of whole units. Above 1, the store keeps only its
                            // fractional share: 3.4 emits 3 and scales the store by 0.4 / 3.4. A
                            // count of exactly 1 emits nothing. The cap of six is applied after
                            // the remainder is stored, so units above six are not carried over.
                            float qpCount = gLiu / 0.06544985f;
                            int emitCount = (int)qpCount;
                            if (qpCount > 1f)
                            {
                                if (item.daoGuan1LinkNO == 1)
                                    labObj.floatDates[0] = labObj.floatDates[0] * (qpCount - emitCount) / qpCount;
                                else
                                    labObj.floatDates[1] = labObj.floatDates[1] * (qpCount - emitCount) / qpCount;
                                if (emitCount > 6)
                                    emitCount = 6;
                                Math3D.intVar1 += emitCount;
                                ps.Emit(emitCount);
                            }
                            // A zero rate leaves the emitted particles as the only bubbles. The
                            // correction then keeps them inside the container.
                            em.rate = new ParticleSystem.MinMaxCurve(0f);
                            ps.Play();
                            QiPaoXiuZhengDG(ps, chemObj1);
                        }
                        else
                        {
                            ps.Stop();
                            ps.Clear();
                        }
                    }
                    else
                    {
                        // Out of the liquid, emission stops, but existing bubbles keep being
                        // corrected until they die.
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, chemObj1);
                    }
                }
                else if (item.labObj1 == null)
                {
                    // With no container on this end, bubbles are stopped and cleared.
                    ps.Stop();
                    ps.Clear();
                }
                else if (item.labObj1.name.StartsWith("ShuiCao"))
                {
                    // A "ShuiCao" target scales the flow only by the environment temperature
                    // ratio, with no pressure term. It uses the box correction instead of the
                    // container profile.
                    if (Lab3D.iEditStation != 1)
                        ps.Pause();

                    float gLiu;
                    if (item.daoGuan1LinkNO == 1)
                        gLiu = labObj.floatDates[0];
                    else
                        gLiu = labObj.floatDates[1];
                    gLiu *= Lab3D.environmentT / Lab3D.standardT;

                    float qpCount = gLiu / 0.06544985f;
                    int emitCount = (int)qpCount;
                    if (qpCount > 1f)
                    {
                        if (item.daoGuan1LinkNO == 1)
                            labObj.floatDates[0] = labObj.floatDates[0] * (qpCount - emitCount) / qpCount;
                        else
                            labObj.floatDates[1] = labObj.floatDates[1] * (qpCount - emitCount) / qpCount;
                        if (emitCount > 6)
                            emitCount = 6;
                        Math3D.intVar1 += emitCount;
                        ps.Emit(emitCount);
                    }
                    em.rate = new ParticleSystem.MinMaxCurve(0f);
                    ps.Play();
                    QiPaoXiuZhengDGInShuiCao(ps, item.labObj1);
                }
            }

            // The second end of the same entry is handled in the same pass. It repeats the first
            // branch's rules, except that it does not add to Math3D.intVar1.
            if (item.daoGuan2 != labObj)
                continue;

            LabObjectChem chemObj2 = item.labObj2 as LabObjectChem;
            if (item.daoGuan2LinkNO == 1)
            {
                ps = psQiPaoTypeC1;
                em = emQiPaoTypeC1;
            }
            else
            {
                ps = psQiPaoTypeC2;
                em = emQiPaoTypeC2;
            }

            if (chemObj2 != null)
            {
                if (Lab3D.iEditStation != 1)
                {
                    ps.Pause();
                }
                else if (item.isUnderLiquid2)
                {
                    if (chemObj2.chemContainer.all_yeti_tiji > 0.1f)
                    {
                        float gLiu;
                        if (item.daoGuan2LinkNO == 1)
                            gLiu = labObj.floatDates[0];
                        else
                            gLiu = labObj.floatDates[1];
                        gLiu = gLiu * (chemObj2.chemContainer.wenduK / Lab3D.standardT) / (chemObj2.chemContainer.fPa / Lab3D.standardAP);

                        float qpCount = gLiu / 0.06544985f;
                        int emitCount = (int)qpCount;
                        if (qpCount > 1f)
                        {
                            if (item.daoGuan2LinkNO == 1)
                                labObj.floatDates[0] = labObj.floatDates[0] * (qpCount - emitCount) / qpCount;
                            else
                                labObj.floatDates[1] = labObj.floatDates[1] * (qpCount - emitCount) / qpCount;
                            if (emitCount > 6)
                                emitCount = 6;
                            ps.Emit(emitCount);
                        }
                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        QiPaoXiuZhengDG(ps, chemObj2);
                    }
                    else
                    {
                        ps.Stop();
                        ps.Clear();
                    }
                }
                else
                {
                    ps.Stop();
                    QiPaoXiuZhengDG(ps, chemObj2);
                }
            }
            else if (item.labObj2 == null)
            {
                ps.Stop();
                ps.Clear();
            }
            else if (item.labObj2.name.StartsWith("ShuiCao"))
            {
                if (Lab3D.iEditStation != 1)
                    ps.Pause();

                float gLiu;
                if (item.daoGuan2LinkNO == 1)
                    gLiu = labObj.floatDates[0];
                else
                    gLiu = labObj.floatDates[1];
                gLiu *= Lab3D.environmentT / Lab3D.standardT;

                float qpCount = gLiu / 0.06544985f;
                int emitCount = (int)qpCount;
                if (qpCount > 1f)
                {
                    if (item.daoGuan2LinkNO == 1)
                        labObj.floatDates[0] = labObj.floatDates[0] * (qpCount - emitCount) / qpCount;
                    else
                        labObj.floatDates[1] = labObj.floatDates[1] * (qpCount - emitCount) / qpCount;
                    if (emitCount > 6)
                        emitCount = 6;
                    ps.Emit(emitCount);
                }
                em.rate = new ParticleSystem.MinMaxCurve(0f);
                ps.Play();
                QiPaoXiuZhengDGInShuiCao(ps, item.labObj2);
            }
        }
    }

    /// <summary>
    /// Applies the stored pose, joint positions and segment scales to the transforms, and applies
    /// the stored Rigidbody flags. The root is lifted to 0.05 for the isHV variant or 0.005
    /// otherwise. After the fix-ups and a property refresh, Update runs once so the shape and links
    /// are built before the first frame, while isFirstUpdate is still true.
    /// </summary>
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];

        if (mlType == "弯管")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        if (isHV)
        {
            if (gameObject.transform.position.y < 0.05f)
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.05f, gameObject.transform.position.z);
        }
        else if (gameObject.transform.position.y < 0.005f)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.005f, gameObject.transform.position.z);
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    /// <summary>
    /// Corrects live bubbles in the container's local space. Each bubble first spreads outward from
    /// the emitter at 0.01 units per second. A bubble past the cut plane is removed. Any other
    /// bubble is kept inside the radius profile HRStep, whose rows hold a height and a radius,
    /// shrunk by a bubble radius of 0.0025. The checks differ depending on whether the container is
    /// isDaoZhi.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        Vector3 labPoint = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The array is sized to the current count, and only the n particles returned are processed
        // and written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int n = ps.GetParticles(particles);

        if (otherLabobj.labRongQi.isDaoZhi)
        {
            for (int i = 0; i < n; i++)
            {
                Vector3 posL = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float y = posL.y;
                float x = posL.x;
                float z = posL.z;
                float qpR = 0.0025f;

                //气泡上升时向外扩散
                float dx = x - labPoint.x;
                float dz = z - labPoint.z;
                // Radial spread per frame. For example, r 0.004 with a deltaTime of 0.02 becomes
                // 0.0042.
                float r = Mathf.Sqrt(dx * dx + dz * dz);
                float angle = Math3D.XYToRad(dx, dz);
                r += 0.01f * Time.deltaTime;
                x = labPoint.x + r * Mathf.Cos(angle);
                z = labPoint.z + r * Mathf.Sin(angle);

                bool isOk = false;
                // In this mode, bubbles below the cut plane are removed by sending them far away
                // with zero lifetime. Bubbles above the top profile row are held just under it,
                // within the first row's radius, with their vertical speed zeroed.
                if (y - qpR < otherLabobj.labRongQi.cutPlanePosition.y)
                {
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    particles[i].remainingLifetime = 0f;
                    isOk = true;
                }
                else if (y + qpR > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
                {
                    float rXZ = Mathf.Sqrt(x * x + z * z);
                    float angleXZ = Math3D.XYToRad(x, z);
                    float rHR = otherLabobj.labRongQi.HRStep[0, 1] - qpR;
                    if (rXZ > rHR)
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(rHR * Mathf.Cos(angleXZ),
                            otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - qpR, rHR * Mathf.Sin(angleXZ)));
                    }
                    else
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x,
                            otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - qpR, z));
                    }
                    isOk = true;
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                }
                else
                {
                    float rXZ = Mathf.Sqrt(x * x + z * z);
                    float angleXZ = Math3D.XYToRad(x, z);
                    // Finds the profile band holding y and interpolates its radius: t = (y − y_n)
                    // / (y_{n+1} − y_n). For example, rows (0, 0.03) and (0.1, 0.05) at y 0.05
                    // give 0.04 − 0.0025 = 0.0375. A bubble beyond that radius is pushed onto it
                    // at the same angle.
                    for (int n1 = 0; n1 < otherLabobj.labRongQi.HRCount - 1; n1++)
                    {
                        if (y >= otherLabobj.labRongQi.HRStep[n1, 0] && y < otherLabobj.labRongQi.HRStep[n1 + 1, 0])
                        {
                            float rHR = otherLabobj.labRongQi.HRStep[n1, 1] + (1f - (otherLabobj.labRongQi.HRStep[n1 + 1, 0] - y)
                                / (otherLabobj.labRongQi.HRStep[n1 + 1, 0] - otherLabobj.labRongQi.HRStep[n1, 0])) * (otherLabobj.labRongQi.HRStep[n1 + 1, 1] - otherLabobj.labRongQi.HRStep[n1, 1]) - qpR;
                            if (rXZ > rHR)
                            {
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(rHR * Mathf.Cos(angleXZ), y, rHR * Mathf.Sin(angleXZ)));
                                isOk = true;
                            }
                            break;
                        }
                    }
                }

                // Bubbles that no branch placed keep their spread position.
                if (!isOk)
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        else
        {
            //获取气泡上升时转动的平面上的坐标（旋转夹角与Rock转动角相同）
            float y0 = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

            // The cut plane is tilted by oldQingDaoDeg. A bubble is removed when its projection
            // onto the tilted normal passes the plane's projection minus the bubble radius.
            for (int i = 0; i < n; i++)
            {
                Vector3 posL = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float y = posL.y;
                float x = posL.x;
                float z = posL.z;
                float qpR = 0.0025f;

                //气泡上升时向外扩散
                float dx = x - labPoint.x;
                float dz = z - labPoint.z;
                float r = Mathf.Sqrt(dx * dx + dz * dz);
                float angle = Math3D.XYToRad(dx, dz);
                r += 0.01f * Time.deltaTime;
                x = labPoint.x + r * Mathf.Cos(angle);
                z = labPoint.z + r * Mathf.Sin(angle);

                bool isOk = false;
                if (x * Mathf.Sin(y0) + y * Mathf.Cos(y0) > -qpR + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(y0)
                    + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(y0))
                {
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    particles[i].remainingLifetime = 0f;
                    isOk = true;
                }
                else if (y < otherLabobj.labRongQi.HRStep[0, 0] + qpR)
                {
                    //在底部
                    float rXZ = Mathf.Sqrt(x * x + z * z);
                    // At the bottom, bubbles rest on the first profile row plus a bubble radius,
                    // within that row's radius, with vertical speed zeroed.
                    float angleXZ = Math3D.XYToRad(x, z);
                    float rHR = otherLabobj.labRongQi.HRStep[0, 1] - qpR;
                    if (rXZ > rHR)
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(rHR * Mathf.Cos(angleXZ),
                            otherLabobj.labRongQi.HRStep[0, 0] + qpR, rHR * Mathf.Sin(angleXZ)));
                    }
                    else
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x,
                            otherLabobj.labRongQi.HRStep[0, 0] + qpR, z));
                    }
                    isOk = true;
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                }
                else
                {
                    float rXZ = Mathf.Sqrt(x * x + z * z);
                    float angleXZ = Math3D.XYToRad(x, z);
                    // The band search and interpolation are the same as in the isDaoZhi branch.
                    for (int n1 = 0; n1 < otherLabobj.labRongQi.HRCount - 1; n1++)
                    {
                        if (y >= otherLabobj.labRongQi.HRStep[n1, 0] && y < otherLabobj.labRongQi.HRStep[n1 + 1, 0])
                        {
                            float rHR = otherLabobj.labRongQi.HRStep[n1, 1] + (1f - (otherLabobj.labRongQi.HRStep[n1 + 1, 0] - y)
                                / (otherLabobj.labRongQi.HRStep[n1 + 1, 0] - otherLabobj.labRongQi.HRStep[n1, 0])) * (otherLabobj.labRongQi.HRStep[n1 + 1, 1] - otherLabobj.labRongQi.HRStep[n1, 1]) - qpR;
                            if (rXZ > rHR)
                            {
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(rHR * Mathf.Cos(angleXZ), y, rHR * Mathf.Sin(angleXZ)));
                                isOk = true;
                            }
                            break;
                        }
                    }
                }

                if (!isOk)
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        // Writes back the adjusted particles, including the removed ones.
        ps.SetParticles(particles, n);
    }

    /// <summary>
    /// Keeps bubbles inside a fixed box in the target's local space: removed above height 0.056,
    /// resting on the floor at 0.005 + 0.0025, with walls at |x| 0.092 and |z| 0.063.
    /// </summary>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {        
        Vector3 labPoint = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int n = ps.GetParticles(particles);
        for (int i = 0; i < n; i++)
        {
            Vector3 posL = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
            float h = posL.y;
            float w = posL.x;
            float l = posL.z;
            float qpR = 0.0025f;

            //气泡上升时向外扩散
            float dx = w - labPoint.x;
            // Same outward spread as in QiPaoXiuZhengDG.
            float dz = l - labPoint.z;
            float r = Mathf.Sqrt(dx * dx + dz * dz);
            float angle = Math3D.XYToRad(dx, dz);
            r += 0.01f * Time.deltaTime;
            w = labPoint.x + r * Mathf.Cos(angle);
            l = labPoint.z + r * Mathf.Sin(angle);

            // Bubbles above 0.056 are removed by sending them far away with zero lifetime.
            if (h > 0.056f)
            {
                particles[i].position = new Vector3(0f, 1000f, 0f);
                particles[i].remainingLifetime = 0f;
            }
            else if (h < 0.005f + qpR)
            {
                //在底面
                if (w < -0.092f)
                    w = -0.092f + qpR;
                else if (w > 0.092f)
                    w = 0.092f - qpR;
                // A bubble that reaches the floor is held there and loses its vertical speed. Its
                // x and z are also pulled back inside the walls.
                h = 0.005f + qpR;
                if (l < -0.063f)
                    l = -0.063f + qpR;
                else if (l > 0.063f)
                    l = 0.063f - qpR;

                particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(w, h, l));
            }
            else
            {
                //前后左右
                if (w < -0.092f)
                    w = -0.092f + qpR;
                else if (w > 0.092f)
                    w = 0.092f - qpR;
                // A bubble past a wall is set a bubble radius inside it. For example, x 0.1
                // becomes 0.0895. Values between 0.0895 and 0.092 are left as they are.
                if (l < -0.063f)
                    l = -0.063f + qpR;
                else if (l > 0.063f)
                    l = 0.063f - qpR;

                particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(w, h, l));
            }
        }

        // Only the first n particles are written back.
        ps.SetParticles(particles, n);
    }
}
