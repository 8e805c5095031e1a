/*
 * Registers a lab container object with the Lab3D scene and keeps it in step with the simulation
 * each frame. Awake picks one of five variants (mlType) from the GameObject's name and renames the
 * object. It builds a LabObjectChem with link points, position and velocity limits and a
 * seven-entry menu, then adds it to Lab3D.labObjs. Start needs mlType, initMeshScale and labObj
 * from Awake; it fills the labRongQi shape and volume tables, stops the particle systems and
 * restores the initial transform. Each Update recomputes the sealed flag, menu states, drawn
 * contents, mass and Rigidbody flags, then moves the object to follow its links.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;
using DG.Tweening;

public class _PingDiShaoPing_S : MonoBehaviour
{
    /// <summary>
    /// Root object that gets renamed in Awake and is checked for the "OptimizeObject" layer in
    /// Update.
    /// </summary>
    GameObject gmeObjMain;
    /// <summary>
    /// Child marker found by the "气体属性" prefix; its position anchors link-to entries 0 and 2, and
    /// its local position is subtracted when following those links.
    /// </summary>
    GameObject linkToCenter;
    /// <summary>
    /// Child marker named by Lab3D.GLinkNameSW_End; it is the position of the single link-by point
    /// and the reference for the sealed test in Update.
    /// </summary>
    GameObject linkByCenter;
    GameObject gmeShadowCylinder;
    /// <summary>
    /// Body mesh, whose x scale sets both scale factors below and whose renderer gets the shadow
    /// mode each frame.
    /// </summary>
    GameObject gmeBody;
    GameObject gmeTextNoraml;
    GameObject gmePointText;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 1.06, so a body scaled 1.06 gives 1; it scales the HRStep profile
    /// and the menu position.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Body x scale divided by 0.848, so a body scaled 0.848 gives 1; it scales the HVStep heights
    /// and the pouring geometry.
    /// </summary>
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child slots looked up by the prefixes "SolidKeLi0" to "SolidKeLi9" and handed by ref to
    /// DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned in the Inspector; stopped in Start and, while the container is not sealed, driven
    /// by DrawZhengQi each frame.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// Record that Lab3D uses for this object; Awake creates it and registers it, and every later
    /// method reads or updates it.
    /// </summary>
    LabObjectChem labObj;

    /// <summary>
    /// Variant key taken from the name in Awake; it picks halfR and the link ranges, and Start
    /// parses it as a number to scale the volume tables.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin pulled in from the desktop edges on x and z; it stays 0 when no variant matches.
    /// </summary>
    float halfR;

    /// <summary>
    /// Awake builds the whole LabObjectChem before any Start runs, so other objects can find it in
    /// Lab3D.labObjs.
    /// </summary>
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "BodyM");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体属性");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.GLinkNameSW_End);

        // The first branch takes a name that starts with "燃烧匙" but with none of the four longer
        // prefixes; the later branches test those prefixes. A name that matches none of the five
        // leaves mlType null and the name unchanged.
        if (gmeObjMain.name.StartsWith("燃烧匙") && !gmeObjMain.name.StartsWith("燃烧匙-气体") && !gmeObjMain.name.StartsWith("燃烧匙-液体") && !gmeObjMain.name.StartsWith("燃烧匙-氮气") && !gmeObjMain.name.StartsWith("燃烧匙-固体"))
        {
            mlType = "38222";
            // ObjNameNO is post-incremented, so with a counter of 7 the name ends in 7 and the
            // counter becomes 8; showName below takes ObjNameNO - 1 to reuse that 7.
            gmeObjMain.name = "匙_" + Lab3D.ObjNameNO++;
        }
        else
         if (gmeObjMain.name.StartsWith("燃烧匙-气体"))
        {
            mlType = "38296";
            gmeObjMain.name = "匙B_" + Lab3D.ObjNameNO++;
        }
        else
         if (gmeObjMain.name.StartsWith("燃烧匙-液体"))
        {
            mlType = "33100";
            gmeObjMain.name = "匙C_" + Lab3D.ObjNameNO++;
        }
        else
         if (gmeObjMain.name.StartsWith("燃烧匙-氮气"))
        {
            mlType = "33646";
            gmeObjMain.name = "匙D_" + Lab3D.ObjNameNO++;
        }
        else
         if (gmeObjMain.name.StartsWith("燃烧匙-固体"))
        {
            mlType = "40708";
            gmeObjMain.name = "匙E_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");

        // Both scale factors read only the x scale, so the body is assumed to be scaled the same
        // on every axis.
        initMeshScale = gmeBody.transform.localScale.x / 1.06f;
        initOtherScale = gmeBody.transform.localScale.x / 0.848f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidFenMo");
        // Each slot is looked up by its own index suffix; the array always has ten entries.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidKeLi" + i);
        }

        // Copying the name after the rename keeps labObj.name equal to the new GameObject name.
        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;

        labObj.name = gmeObjMain.name;

        labObj.showName = "匙令" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = string.Empty;

        // Each variant sets its prefab name, its type string and halfR; the default case only
        // logs, so halfR stays 0.
        switch (mlType)
        {
            case "38222":
                labObj.prefabName = "PingDiShaoPing";
                labObj.type = "燃烧匙";
                halfR = 0.0215f;
                break;
            case "38296":
                labObj.prefabName = "PingDiShaoPingB";
                labObj.type = "燃烧匙B";
                halfR = 0.028f;
                break;
            case "33100":
                labObj.prefabName = "PingDiShaoPingC";
                labObj.type = "燃烧匙C";
                halfR = 0.039f;
                break;
            case "33646":
                labObj.prefabName = "PingDiShaoPingD";
                labObj.type = "燃烧匙D";
                halfR = 0.05f;
                break;
            case "40708":
                labObj.prefabName = "PingDiShaoPingE";
                labObj.type = "燃烧匙E";
                halfR = 0.063f;
                break;
            default:
                Debug.LogError("mlType error");
                break;
        }

        // Saving the position, rotation and scale here lets Start restore the same transform
        // later.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isSeparateXZ = true;

        // The Rigidbody settings saved here are what Update returns to after it overrides them
        // while the object is dragged or pouring.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            // With no Rigidbody the mass starts at 1, but Update resets it to 0 before adding the
            // contents.
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The desktop box is shrunk by halfR on x and z only. For the "38222" variant, a desktop
        // from -1 to 1 on x gives a limit of -0.9785 to 0.9785; y keeps the full desktop range.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        // Only x and z rotation get limit type 1, and the minimum is zero on every axis; z
        // rotation is left at type 0.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Only y velocity gets limit type 2, and its minimum is -10; x and z velocity get limit
        // type 1 with 0 as both minimum and maximum.
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.LinkByProperty linkByProperty;

        // The single link-by point is a sphere named GLinkNameSW_End that takes at most one link;
        // UpdateLinkByPropertys keeps its position on linkByCenter.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = Lab3D.DingYi.Sphere;
        linkByProperty.linkNameSW = Lab3D.GLinkNameSW_End;
        linkByProperty.maxLinkCount = 1;
        // The first two variants get a ±0.02 by ±0.03 by ±0.02 box around the point, and the other
        // three get ±0.03 by ±0.05 by ±0.03.
        if (mlType == "38222" || mlType == "38296")
        {
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.03f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else
        {
            linkByProperty.rangeMin.x = -0.03f;
            linkByProperty.rangeMax.x = 0.03f;
            linkByProperty.rangeMin.y = -0.05f;
            linkByProperty.rangeMax.y = 0.05f;
            linkByProperty.rangeMin.z = -0.03f;
            linkByProperty.rangeMax.z = 0.03f;
        }
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.LinkToProperty linkToProperty;

        // Entry 0 of linkToPropertys is a rotating cylinder link at the gas marker; its y range
        // depends on the variant, and the same y values go into both rangeMin/rangeMax and
        // _rangeMin/_rangeMax.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.DingYi.Cylinder4_Rotating;
        linkToProperty.linkNameSW = "气体属性";
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.yRevType = 2;
        // The y half-ranges are 0.03, 0.02, 0.03, 0.04 and 0.06 for "38222", "38296", "33100",
        // "33646" and "40708"; an unmatched mlType leaves y unset.
        if (mlType == "38222")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "38296")
        {
            linkToProperty.rangeMin.y = -0.02f;
            linkToProperty.rangeMax.y = 0.02f;
            linkToProperty._rangeMin.y = -0.02f;
            linkToProperty._rangeMax.y = 0.02f;
        }
        else if (mlType == "33100")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "33646")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "40708")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // Entry 1 is a Cylinder4 link named "固体属性" with a zero minimum on every axis;
        // UpdateLinkToPropertys moves it to the object's position.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.DingYi.Cylinder4;
        linkToProperty.linkNameSW = "固体属性";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // Entry 2 repeats entry 0's y ranges with the 添加化学物质容器 link type, which
        // UpdateTransFormForLink offsets by the gas marker just as it does the rotating cylinder.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.DingYi.添加化学物质容器;
        linkToProperty.linkNameSW = "气体属性";
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "38222")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "38296")
        {
            linkToProperty.rangeMin.y = -0.02f;
            linkToProperty.rangeMax.y = 0.02f;
            linkToProperty._rangeMin.y = -0.02f;
            linkToProperty._rangeMax.y = 0.02f;
        }
        else if (mlType == "33100")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "33646")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "40708")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // Entries 3 to 7 use the string link types "LinkTypeD" to "LinkTypeH", all named "固体属性",
        // and all follow the object's position each frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeD";
        linkToProperty.linkNameSW = "固体属性";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        // Only the "38296" variant uses 0.02 for ry here; every other variant, an unmatched one
        // included, uses 0.01.
        if (mlType == "38296")
            linkToProperty.ry = 0.02f;
        else
            linkToProperty.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeE";
        linkToProperty.linkNameSW = "固体属性";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeF";
        linkToProperty.linkNameSW = "固体属性";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeG";
        linkToProperty.linkNameSW = "固体属性";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeH";
        linkToProperty.linkNameSW = "固体属性";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // AddTCBoxA is called after all eight link-to entries are in the list.
        Lab3D.AddTCBoxA(labObj, "固体属性");

        labObj.isMenuEnable = true;

        // Menu entries 0 and 1 start at state 1 and the other five at state 2; while
        // isMenuAutoControl is set, Update rewrites entries 0 and 1 every frame.
        labObj.labMenu = new LabMenu();
        // Scaling the offset by initMeshScale keeps the menu the same distance from a larger or
        // smaller body; with initMeshScale 1 it sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
        labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
        labObj.labMenu.strMenu[0] = "设置";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "删除";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "隔离";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "气体";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "放开";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "启停";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "规划";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "DialogLabObjectPosition";

        // Once the record is in Lab3D.labObjs, other objects can find it by guid.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Start runs after every Awake, so it can fill the tables that depend on mlType and the scale
    /// factors and then rely on labRongQi.
    /// </summary>
    void Start()
    {
        psParticleSteam.Stop();

        // HRCount is 25, but the loop below fills only 22 rows and the last three are set by hand.
        labObj.labRongQi.HRCount = 25;
        labObj.labRongQi.degStep = 3f;

        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        // The profile rows are points on a circle of radius r: row d holds r - r·cos(rad) minus
        // 0.0067·initMeshScale, and r·sin(rad).
        float r = 0.0619f * initMeshScale;
        float rad = 0.57595867f;
        // The bound of 30 is never reached: rad starts at 0.57595867 and grows by 0.10471976 per
        // row. After row 20 it is about 2.775 and the loop goes on; after row 21 it is about
        // 2.880, which is over 2.82, so rows 0 to 21 are filled.
        for (int d = 0; d < 30; d++)
        {
            labObj.labRongQi.HRStep[d, 0] = r - r * Mathf.Cos(rad) - 0.0067f * initMeshScale;
            labObj.labRongQi.HRStep[d, 1] = r * Mathf.Sin(rad);
            rad += 0.10471976f;
            if (rad > 2.82)
                break;
        }
        // Rows 22 to 24 finish the profile with fixed scaled points that follow the arc, filling
        // the table to HRCount.
        labObj.labRongQi.HRStep[22, 0] = 0.1159f * initMeshScale;
        labObj.labRongQi.HRStep[22, 1] = 0.0173f * initMeshScale;
        labObj.labRongQi.HRStep[23, 0] = 0.118f * initMeshScale;
        labObj.labRongQi.HRStep[23, 1] = 0.016f * initMeshScale;
        labObj.labRongQi.HRStep[24, 0] = 0.22788f * initMeshScale;
        labObj.labRongQi.HRStep[24, 1] = 0.016f * initMeshScale;

        // The mesh is built from HRStep right after the profile is filled, so changing the profile
        // rows later in Start would not affect it.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Each HVStep row pairs a height (scaled by initOtherScale, apart from row 0) with a
        // volume. For the "38222" variant, row 1 holds 100 × 38222 / 500 = 7644.4, and row 7 holds
        // 600 × 38222 / 500 = 45866.4.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 0;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.02f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 100 * float.Parse(mlType) / 500;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.033f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 200 * float.Parse(mlType) / 500;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0441f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 250 * float.Parse(mlType) / 500;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0556f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 300 * float.Parse(mlType) / 500;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0686f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 400 * float.Parse(mlType) / 500;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0933f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 500 * float.Parse(mlType) / 500;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.182f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 600 * float.Parse(mlType) / 500;
        i++;

        // QDStep rows pair an angle value (105 down to 30) with the same volume series as HVStep,
        // ending at 600 × mlType / 500; the third column is always 0.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 105;
        labObj.labRongQi.QDStep[i, 1] = 0;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 98;
        labObj.labRongQi.QDStep[i, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 90;
        labObj.labRongQi.QDStep[i, 1] = 200 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 83;
        labObj.labRongQi.QDStep[i, 1] = 300 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 78;
        labObj.labRongQi.QDStep[i, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 73;
        labObj.labRongQi.QDStep[i, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 30;
        labObj.labRongQi.QDStep[i, 1] = 600 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0;

        // QDSolidStep holds three rows, at -105, 0 and 105, each with a second column of 0.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        i = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = -105;
        labObj.labRongQi.QDSolidStep[i, 1] = 0;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 0;
        labObj.labRongQi.QDSolidStep[i, 1] = 0;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 105;
        labObj.labRongQi.QDSolidStep[i, 1] = -0;

        // The pour point and the top of the tube axis both use the height 0.1823·initOtherScale;
        // maxHeightQD allows 0.05 above that.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0138f * initOtherScale, 0.1823f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.1823f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1823f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initOtherScale;

        // The maximum volume is the last HVStep volume times 0.000001. For "38222" that is 45866.4
        // × 0.000001 = 0.0458664.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // initGasDX runs after fMaxV is set, so it sees this variant's capacity.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each particle system's emission and shape modules are stored with it in labRongQi, and
        // the system is stopped so nothing plays until the draw calls start it.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // The transform goes back to the values saved in Awake: rotation is reset to identity and
        // then rotated by eulerAngles0, and the Rigidbody flags are restored.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Positions and velocities are clamped to the Awake limits before the first link positions
        // are computed.
        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update here runs one full frame of logic at once, so the contents and links are
        // set before the first rendered frame.
        Update();
    }

    /// <summary>
    /// In LateUpdate, PSXiuZheng gets each particle system together with its child's local
    /// position; the last argument is 0 for both bubble systems and 1 for FennerelDianTypeA.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    /// <summary>
    /// Each frame the steps run in order: clamp, sealed test, menu, draw, pour and overflow, mass,
    /// physics flags, shadows, then link following with a second clamp.
    /// </summary>
    void Update()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // The flag is cleared every frame, so it only holds while a matching linked object sits on
        // the link-by point.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject l1 = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

            // Only linked objects whose position is within 0.001 of the link-by marker are tested,
            // so an object that has been moved away no longer seals.
            if (Vector3.Distance(l1.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
            {
                // A LinkObjA seals on its own. LinkObjB, C and D need more than 0, 1 and 2 links
                // of their own. The loop stops at the first such object found on the marker, even
                // when that object does not seal.
                if (l1.name.StartsWith("LinkObjA"))
                {
                    labObj.chemContainer.isMiFeng = true;
                    break;
                }
                else if (l1.name.StartsWith("LinkObjB"))
                {
                    if (l1.linkedBys.Count > 0)
                        labObj.chemContainer.isMiFeng = true;
                    break;
                }
                else if (l1.name.StartsWith("LinkObjC"))
                {
                    if (l1.linkedBys.Count > 1)
                        labObj.chemContainer.isMiFeng = true;
                    break;
                }
                else if (l1.name.StartsWith("LinkObjD"))
                {
                    if (l1.linkedBys.Count > 2)
                        labObj.chemContainer.isMiFeng = true;
                    break;
                }
            }
        }

        if (labObj.isMenuEnable)
            if (labObj.isMenuAutoControl)
            {
                // A state of -1 leaves the entry alone. Otherwise entry 0 is 1 and turns 0 if the
                // container is sealed, pouring or in the isDaoZhi state, or if anything is linked
                // to it.
                if (labObj.labMenu.iMenuState[0] != -1)
                {
                    labObj.labMenu.iMenuState[0] = 1;
                    if (labObj.chemContainer.isMiFeng)
                        labObj.labMenu.iMenuState[0] = 0;
                    if (labObj.labRongQi.isQingDao)
                        labObj.labMenu.iMenuState[0] = 0;
                    if (labObj.labRongQi.isDaoZhi)
                        labObj.labMenu.iMenuState[0] = 0;
                    if (labObj.linkedBys.Count > 0)
                        labObj.labMenu.iMenuState[0] = 0;
                }

                // Entry 1 is 1 only while isDaoZhi or isQingDao is set, and 0 otherwise.
                if (labObj.labMenu.iMenuState[1] != -1)
                {
                    labObj.labMenu.iMenuState[1] = 1;
                    if (!labObj.labRongQi.isDaoZhi)
                        if (!labObj.labRongQi.isQingDao)
                            labObj.labMenu.iMenuState[1] = 0;
                }
            }

        // The draw calls take the mesh and particle fields by ref, so labRongQi may replace the
        // objects these fields point to.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // A sealed container shows no steam; otherwise DrawZhengQi decides how the steam system
        // plays.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch every frame, so contents that are added or removed show up
        // at once.
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        // all_zhi_liang is scaled by 0.001 and all_fuli is subtracted. A Rigidbody of mass 0.2
        // holding 50 with all_fuli 0 gives 0.2 + 0.05 = 0.25.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Each linked object adds its own mass, unless it is in the "OptimizeObject" layer while
        // Lab3D.mouseState is 1.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject l = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || l.gmeObj.layer != LayerMask.NameToLayer("OptimizeObject"))
            {
                labObj.mass += l.mass;
            }
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is dragged (its layer is "OptimizeObject" and mouseState is 1) or
        // pouring, gravity is off, the body is put to sleep and its velocity is zeroed. Otherwise
        // the saved flags come back.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("OptimizeObject") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton)
                if (gmeTextNoraml != null)
                    Destroy(gmeTextNoraml);
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                Rigidbody r = labObj.gmeObj.GetComponent<Rigidbody>();
                // The x and z velocity are zeroed but y is kept, so the object can still fall onto
                // the desk but cannot slide.
                r.velocity = new Vector3(0, r.velocity.y, 0);
            }
        }

        // With isAlwaysShowShadow set, the body always casts a shadow; otherwise it casts one only
        // while in the "OptimizeObject" layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer != LayerMask.NameToLayer("OptimizeObject"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
            }
        }

        // The property positions are refreshed before UpdateLinkTos so it works with this frame's
        // marker positions. After UpdateTransFormForLink moves the object and the second clamp
        // runs, they are refreshed again to match the final position.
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
    /// Only entry 0 exists, the single sphere added in Awake.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// This depends on the order in which Awake added the properties. Entries 0 and 2 follow the
    /// gas marker, and every later entry follows the object's own position. Reordering the list in
    /// Awake changes which entry follows which point.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        int i = 0;

        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            if (i == 0)
                linkToProperty.position = linkToCenter.transform.position;
            else if (i == 2)
                linkToProperty.position = linkToCenter.transform.position;
            else
                linkToProperty.position = labObj.gmeObj.transform.position;
            i++;
        }
    }

    /// <summary>
    /// The object's position is overwritten to follow what it is linked to; following stops while
    /// it is being dragged.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("OptimizeObject"))
        {
            if (Lab3D.mouseState == 1)
                return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A MoveCtrlWithNoVelocity link copies only the target's z. It applies only while in
            // the "OptimizeObject" layer or when this is the only link-to.
            if (linkedTo.linkType == Lab3D.DingYi.MoveCtrlWithNoVelocity)
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("OptimizeObject") || labObj.linkedTos.Count == 1)
                {
                    LabObject l = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                    GameObject gmeObjLinkTo = l.gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinkTo.transform.position.z);
                }
            }
            else
            {
                // Any other link makes the body kinematic so physics won't pull it away from the
                // link point.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // For the rotating cylinder and 添加化学物质容器 types, the gas marker's local position is
                // subtracted, which puts the marker on the link point. Every other type puts the
                // object's own position there.
                if (linkedTo.linkToProperty.linkType == Lab3D.DingYi.Cylinder4_Rotating)
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                else
                 if (linkedTo.linkToProperty.linkType == Lab3D.DingYi.添加化学物质容器)
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                else
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }
}
