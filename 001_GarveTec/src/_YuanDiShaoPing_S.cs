/*
 * Builds and drives one vessel object in a lab scene, choosing its capacity, movement limits, link
 * points, menu and fluid-profile tables from the prefix of the GameObject's name. Awake gathers
 * child objects and fills a new LabObjectChem with limits, link properties and menu entries, then
 * adds it to Lab3D.labObjs. Start fills labRongQi's profile, volume and pouring tables from the
 * capacity and Body scale, caches the particle systems and restores the saved pose. Each Update
 * sets the isMiFeng flag from what is linked at linkByCenter, adjusts menu states, redraws
 * contents, recomputes mass and runs link and limit fixes twice, and LateUpdate corrects three
 * particle systems.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _YuanDiShaoPing_S : MonoBehaviour
{
    private GameObject gmeObjMain;

    private GameObject linkToCenter;
    private GameObject linkByCenter;
    private GameObject gmeShadowCylinder;
    private GameObject gmeBody;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Set in Awake as Body's local x scale divided by 0.92, so a Body scale of 0.92 gives 1; it
    /// scales the radial profile, first volume step and menu offset in Start.
    /// </summary>
    private float initMeshScale=0;
    /// <summary>
    /// Set in Awake as Body's local x scale divided by 2, so a Body scale of 0.92 gives 0.46; it
    /// scales the height steps and pouring geometry in Start.
    /// </summary>
    private float initOtherScale=0;
    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names end in the digits 0 to 9, and passed by
    /// ref to DrawAll every frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Start calls Stop on this without a null check, so it must be assigned in the Inspector
    /// before Start runs.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Capacity as a string, chosen from the name prefix in Awake; Start parses it with float.Parse
    /// to scale every volume entry, so it must stay numeric.
    /// </summary>
    private string mlType="50";

    /// <summary>
    /// Half the footprint width, chosen per capacity in Awake and used to pull the desktop position
    /// limits inward on x and z.
    /// </summary>
    private float halfR = 0.0215f;

    void Awake()
    {
        gmeObjMain = this.gameObject;

        // Children are looked up by name prefix, so a missing child leaves the field null and
        // Start or Update will fail on first use.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "BeiJinLvQLQiPao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "BeiJinLvQLQiPachuang");

        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "BeiJinLvQLFennerelDian");
        // This lookup runs after the TypeA one with a longer prefix, so children must be named so
        // each prefix finds the intended object.
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "BeiJinLvQLFennerelDian2");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkToCenter");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkByCS");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // Each branch sets the capacity and appends Lab3D.ObjNameNO to the prefix,
        // post-incrementing the shared counter so every instance gets a distinct name.
        if (gmeObjMain.name.StartsWith("浑圆球形（中）"))
        {
            mlType = "50";
            gmeObjMain.name = "浑圆球形（中）" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("浑圆球形（中大）"))
        {
            mlType = "100";
            gmeObjMain.name = "浑圆球形（中大）" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("浑圆球形（大）"))
        {
            mlType = "250";
            gmeObjMain.name = "浑圆球形（大）" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("扁平盘状"))
        {
            mlType = "500";
            gmeObjMain.name = "扁平盘状" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("特厚杯"))
        {
            mlType = "1000";
            gmeObjMain.name = "特厚杯" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液体显示物理模拟");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体显示模拟");

        // Both scales are read once here, so changing Body's scale after Awake does not update the
        // tables built in Start.
        initMeshScale = gmeBody.transform.localScale.x / 0.92f;
        initOtherScale = gmeBody.transform.localScale.x / 2f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体显示模拟");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体可粉末模拟-粉磨");

        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体可粉末模拟-颗粒" + i.ToString());
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO was already incremented during the rename, so subtracting 1 gives the same
        // number that was appended to the name.
        labObj.showName = "烧杯_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // Capacity decides the prefab path, type string and halfR; for example "250" gives halfR
        // 0.039.
        switch (mlType)
        {
            case "50":
                labObj.prefabName = "Prefabs/浑圆球形（中）";
                labObj.type = "浑圆球形（中）";
                halfR = 0.0215f;
                break;
            case "100":
                labObj.prefabName = "Prefabs/浑圆球形（中大）";
                labObj.type = "浑圆球形（中大）";
                halfR = 0.028f;
                break;
            case "250":
                labObj.prefabName = "Prefabs/浑圆球形（大）";
                labObj.type = "浑圆球形（大）";
                halfR = 0.039f;
                break;
            case "500":
                labObj.prefabName = "Prefabs/扁平盘状";
                labObj.type = "扁平盘状";
                halfR = 0.05f;
                break;
            case "1000":
                labObj.prefabName = "Prefabs/特厚杯";
                labObj.type = "特厚杯";
                halfR = 0.063f;
                break;
            default:
                Debug.LogError("Object Script Collector Error: gmeObjMain.name is invalid.");
                break;
        }

        // The pose at Awake is stored so Start can restore exactly this position, rotation and
        // scale.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Rigidbody settings are copied so Update can restore them after a drag or a pour; without
        // a Rigidbody the mass defaults to 1.
        Rigidbody grb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (grb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = grb.useGravity;
            labObj.isKinematic  = grb.isKinematic;

            labObj.mass = grb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Shrinks the desktop box by halfR on x and z so the whole footprint stays on the desk;
        // with desktopMin.x of -1 and halfR 0.039 the lower x limit is -0.961, while y is left
        // unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        // The y velocity limits span -10 to 0, and the x and z limits are both 0.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // A single LookAtHorizontal link-by point at linkByCS, accepting one link; the two smaller
        // capacities use a tolerance box of ±0.02 on x and z and ±0.03 on y, the larger ones ±0.03
        // and ±0.05.
        Lab3D.LinkByProperty pL;
        pL = new Lab3D.LinkByProperty();
        pL.linkType = "LookAtHorizontal";
        pL.linkNameSW = "linkByCS";
        pL.maxLinkCount = 1;
        if (mlType == "50" || mlType == "100")
        {
            pL.rangeMin.x = -0.02f;
            pL.rangeMax.x = 0.02f;
            pL.rangeMin.y = -0.03f;
            pL.rangeMax.y = 0.03f;
            pL.rangeMin.z = -0.02f;
            pL.rangeMax.z = 0.02f;
        }
        else
        {
            pL.rangeMin.x = -0.03f;
            pL.rangeMax.x = 0.03f;
            pL.rangeMin.y = -0.05f;
            pL.rangeMax.y = 0.05f;
            pL.rangeMin.z = -0.03f;
            pL.rangeMax.z = 0.03f;
        }
        labObj.linkByPropertys.Add(pL);

        // The link-to entries are added in a fixed order, CapAppend first and GravityUp second,
        // and UpdateLinkToPropertys relies on that order when it assigns positions by index.
        Lab3D.LinkToProperty pT;
        pT = new Lab3D.LinkToProperty();
        pT.linkType = "CapAppend";
        pT.linkNameSW = "cap";
        pT.position = new Vector3(0, 0, 0);
        pT.xRevType = 1;
        pT.rangeMin.x = 0f;
        pT.yRevType = 1;
        pT.rangeMin.y = 0f;
        pT.zRevType = 1;
        pT.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(pT);

        // GravityUp and TransFormAppend share the same y range per capacity; for "500" the
        // _rangeMax.y of 0.05 differs from rangeMax.y of 0.045, while the other capacities keep
        // the two equal.
        pT = new Lab3D.LinkToProperty();
        pT.linkType = "GravityUp";
        pT.linkNameSW = "linkToCenter";
        pT.position = linkToCenter.transform.position;
        pT.yRevType = 2;
        switch (mlType)
        {
            case "50":
                pT.rangeMin.y = -0.03f;
                pT.rangeMax.y = 0.02f;
                pT._rangeMin.y = -0.03f;
                pT._rangeMax.y = 0.02f;
                break;
            case "100":
                pT.rangeMin.y = -0.035f;
                pT.rangeMax.y = 0.026f;
                pT._rangeMin.y = -0.035f;
                pT._rangeMax.y = 0.026f;
                break;
            case "250":
                pT.rangeMin.y = -0.04f;
                pT.rangeMax.y = 0.035f;
                pT._rangeMin.y = -0.04f;
                pT._rangeMax.y = 0.035f;
                break;
            case "500":
                pT.rangeMin.y = -0.055f;
                pT.rangeMax.y = 0.045f;
                pT._rangeMin.y = -0.055f;
                pT._rangeMax.y = 0.05f;
                break;
            case "1000":
                pT.rangeMin.y = -0.06f;
                pT.rangeMax.y = 0.06f;
                pT._rangeMin.y = -0.06f;
                pT._rangeMax.y = 0.06f;
                break;
        }
        pT.ryRevType = 1;
        pT.ry = 0f;
        labObj.linkToPropertys.Add(pT);

        pT = new Lab3D.LinkToProperty();
        pT.linkType = "TransFormAppend";
        pT.linkNameSW = "linkToCenter";
        pT.position = linkToCenter.transform.position;
        pT.yRevType = 2;
        switch (mlType)
        {
            case "50":
                pT.rangeMin.y = -0.03f;
                pT.rangeMax.y = 0.02f;
                pT._rangeMin.y = -0.03f;
                pT._rangeMax.y = 0.02f;
                break;
            case "100":
                pT.rangeMin.y = -0.035f;
                pT.rangeMax.y = 0.026f;
                pT._rangeMin.y = -0.035f;
                pT._rangeMax.y = 0.026f;
                break;
            case "250":
                pT.rangeMin.y = -0.04f;
                pT.rangeMax.y = 0.035f;
                pT._rangeMin.y = -0.04f;
                pT._rangeMax.y = 0.035f;
                break;
            case "500":
                pT.rangeMin.y = -0.055f;
                pT.rangeMax.y = 0.045f;
                pT._rangeMin.y = -0.055f;
                pT._rangeMax.y = 0.05f;
                break;
            case "1000":
                pT.rangeMin.y = -0.06f;
                pT.rangeMax.y = 0.06f;
                pT._rangeMin.y = -0.06f;
                pT._rangeMax.y = 0.06f;
                break;
        }
        pT.ryRevType = 1;
        pT.ry = 0f;
        labObj.linkToPropertys.Add(pT);

        // CapRotate uses ry 0.02 for capacity "100" and 0.01 for every other capacity.
        pT = new Lab3D.LinkToProperty();
        pT.linkType = "CapRotate";
        pT.linkNameSW = "cap";
        pT.position = new Vector3(0, 0, 0);
        pT.yRevType = 1;
        pT.ryRevType = 1;
        pT.rangeMin.y = 0f;
        if (mlType == "100")
        {
            pT.ry = 0.02f;
        }
        else
        {
            pT.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(pT);

        pT = new Lab3D.LinkToProperty();
        pT.linkType = "CapLeft";
        pT.linkNameSW = "cap";
        pT.position = new Vector3(0, 0, 0);
        pT.yRevType = 1;
        pT.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(pT);

        pT = new Lab3D.LinkToProperty();
        pT.linkType = "CapRight";
        pT.linkNameSW = "cap";
        pT.position = new Vector3(0, 0, 0);
        pT.yRevType = 1;
        pT.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(pT);

        Lab3D.AddTCBoxA(labObj, "cap");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();

        // The menu offset grows with the vessel; with initMeshScale 1 it sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Seven entries, with the first two starting at state 1 and the rest at state 2; Update
        // rewrites only entries 0 and 1 when auto control is on.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "水";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "酒精";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "锌";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "铝";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "沙子";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "食盐";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "铁";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "ShaoPingSetting";

        // Registering here makes the object visible to Lab3D lookups by Guid as soon as Awake
        // finishes, before Start runs.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        psParticleSteam.Stop();

        // Radial profile rows are stored as (radius, height); 27 come from the arc loop and 3 more
        // are set by hand, filling all 30 rows.
        labObj.labRongQi.HRCount = 30;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        // Traces a circular arc of radius rr in 6-degree steps from 0 to 156 degrees; at step 0
        // the row is (0.0014 × initMeshScale, 0), and at 90 degrees it is (rr + 0.0014 ×
        // initMeshScale, rr).
        float rr=0.023f* initMeshScale;
        float aa=0;
        for (int i3=0;i3< 27; i3++)
        {
            labObj.labRongQi.HRStep[i3, 0] = rr - rr * Mathf.Cos(aa) + 0.0014f * initMeshScale;
            labObj.labRongQi.HRStep[i3, 1] = rr * Mathf.Sin(aa);
            aa = aa + 6f * Mathf.PI / 180f;
        }
        labObj.labRongQi.HRStep[27, 0] = 0.048f * initMeshScale;
        labObj.labRongQi.HRStep[27, 1] = 0.007f * initMeshScale;
        labObj.labRongQi.HRStep[28, 0] = 0.0509f * initMeshScale;
        labObj.labRongQi.HRStep[28, 1] = 0.0056f * initMeshScale;
        labObj.labRongQi.HRStep[29, 0] = 0.0934f * initMeshScale;
        labObj.labRongQi.HRStep[29, 1] = 0.0056f * initMeshScale;

        // Must run after HRStep is fully filled, since the mesh is created from the profile just
        // built.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height-to-volume table: each row pairs a height scaled by initOtherScale with a volume
        // scaled by capacity / 500; for "250" the volumes run 0, 50, 100, 125, 150, 200, 250, 300.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0253f* initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[2, 0] = 0.0435f* initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[3, 0] = 0.0535f* initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[4, 0] = 0.0635f* initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[5, 0] = 0.0839f* initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 400f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[6, 0] = 0.1041f* initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 500f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[7, 0] = 0.203f* initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 600f * float.Parse(mlType) / 500f;

        // Seven pouring steps pair a fixed value in column 0 with a volume in column 1 that uses
        // the same capacity / 500 scaling, and column 2 is zeroed for every row by the loop.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        int i;
        for (i = 0; i < labObj.labRongQi.QDCount; i++)
        {
            labObj.labRongQi.QDStep[i, 2] = 0f;
        }
        labObj.labRongQi.QDStep[0, 0] = 105f;
        labObj.labRongQi.QDStep[1, 0] = 98f;
        labObj.labRongQi.QDStep[2, 0] = 90f;
        labObj.labRongQi.QDStep[3, 0] = 83f;
        labObj.labRongQi.QDStep[4, 0] = 78f;
        labObj.labRongQi.QDStep[5, 0] = 73f;
        labObj.labRongQi.QDStep[6, 0] = 30f;

        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[1, 1] = 100f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[2, 1] = 200f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[3, 1] = 300f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[4, 1] = 400f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[5, 1] = 500f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[6, 1] = 600f * float.Parse(mlType) / 500f;

        // Three solid pouring steps at -105, 0 and 105 in column 0, all with 0 in column 1.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 105f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0f;

        // Pouring geometry uses initOtherScale, except daoGuanAxisMin, which uses initMeshScale;
        // maxHeightQD adds a fixed 0.05 above the scaled top of 0.203.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0115f * initOtherScale, 0.203f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.203f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f* initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.203f* initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initOtherScale;
        // The maximum volume is the last HVStep volume times 0.000001; for "250" that is 300 ×
        // 0.000001 = 0.0003.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1]*0.000001f;

        // Called after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition= new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each particle system's emission and shape modules are cached on labRongQi and the system
        // is stopped, so nothing emits until the draw calls decide to.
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

        // Restores the pose saved in Awake, applying eulerAngles0 to an identity rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic  = labObj.isKinematic;
        }

        // Limits are applied and link positions refreshed before the first manual Update call, so
        // that first pass starts from clamped, current values.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Running Update once here draws the contents and applies the link logic before the first
        // rendered frame.
        Update();
    }

    void LateUpdate()
    {
        // Runs after Update each frame; the solid and liquid systems pass mode 0 and
        // FennerelDianTypeA passes mode 1, and FennerelDianTypeB is not corrected here.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    void Update()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // The flag is cleared every frame and set again only by a qualifying link, so it drops as
        // soon as that link is gone.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject locatedObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // Only a linked object whose position lies within 0.001 of linkByCenter is considered;
            // any other link is skipped.
            if (!(Vector3.Distance(locatedObject.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
            {
                continue;
            }

            // The first matching Trolley prefix ends the loop: TrolleyA always sets the flag,
            // while TrolleyB, TrolleyC and TrolleyD need more than 0, 1 or 2 of their own
            // linkedBys respectively.
            if (locatedObject.name.StartsWith("TrolleyA"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            else if (locatedObject.name.StartsWith("TrolleyB"))
            {
                if (locatedObject.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            else if (locatedObject.name.StartsWith("TrolleyC"))
            {
                if (locatedObject.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            else if (locatedObject.name.StartsWith("TrolleyD"))
            {
                if (locatedObject.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // A state of -1 is left alone; otherwise entry 0 becomes 1 and drops to 0 if the flag is
        // set, a pour or the isDaoZhi state is active, or anything is linked to this object.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            // Entry 1 is 1 only while a pour or the isDaoZhi state is active, and 0 otherwise.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Contents, bubbles and the other particle effects are redrawn every frame from labObj's
        // current state, after the menu update.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // While the flag is set the steam system is stopped; otherwise DrawZhengQi controls it.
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

        // Mass is rebuilt from scratch each frame: Rigidbody mass (0 without one), plus
        // all_zhi_liang × 0.001, minus all_fuli.
        labObj.mass = 0;
        Rigidbody rigidbodying = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodying != null)
        {
            labObj.mass = rigidbodying.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Adds the mass of each object linked to this one, except an object on the ObjectDrag
        // layer while mouseState is 1.
        foreach (Lab3D.LinkedBy lInkedBy in labObj.linkedBys)
        {
            LabObject mixObject = Lab3D.FindLabObjectByGuid(lInkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || mixObject.gmeObj.layer != LayerMask.NameToLayer("ObjectDrag"))
            {
                labObj.mass = labObj.mass + mixObject.mass;
            }
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position 
                = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While dragged with mouseState 1, or while pouring, the body is made non-kinematic with
        // gravity off, put to sleep and its velocity zeroed.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("ObjectDrag") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            // The screen label is destroyed at that point unless Ctrl is held.
            if (Lab3D.isMouseCtrlButton == false && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows stay on while isAlwaysShowShadow is set or while the object is on the ObjectDrag
        // layer, and are off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("ObjectDrag"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link points are refreshed, links are updated and the transform is snapped to its parent,
        // then limits and link points are applied again so the final transform and link positions
        // agree with each other.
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
    /// Entry 0 gets the current world position of linkByCenter on each call.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// Entries at index 0 and 1 take linkToCenter's world position, and every later entry takes
    /// this object's own position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        int i = 0;
        foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
        {
            if (i < 2)
            {
                linkTo.position = linkToCenter.transform.position;
            }
            else
            {
                linkTo.position = gameObject.transform.position;
            }
            i++;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Does nothing while the object is being dragged with mouseState 1, so the drag controls
        // the transform.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ObjectDrag") && Lab3D.mouseState == 1)
        { 
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject locatedObject;

            // For any link other than "Car", the body is made kinematic and moved to the parent's
            // link-by position plus relativePosition.
            if (linkedTo.linkType != "Car")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // GravityUp and TransFormAppend links also subtract linkToCenter's local offset,
                // so that child point, not the object's origin, lands on the target.
                if (linkedTo.linkToProperty.linkType == "GravityUp" || linkedTo.linkToProperty.linkType == "TransFormAppend")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
            }
            else
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("ObjectDrag") || labObj.linkedTos.Count == 1)
                {
                    locatedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, locatedObject.transform.position.z);
                }
            }
        }
    }
}
