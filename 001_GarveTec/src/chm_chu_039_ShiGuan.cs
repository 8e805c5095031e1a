/*
 * Drives one simulated test tube in a Unity lab scene. Awake picks a preset from the object's
 * name, renames it, builds its LabObjectChem record with movement limits, link points and a
 * context menu, and registers it with Lab3D. Start fills the container's shape, volume and pour
 * tables, then wires up and stops the particle systems. Each Update then works out sealing and
 * menu state, applies forced tilt angles, redraws the contents, runs the shake animation and
 * re-syncs link points around Lab3D's link solver. UpdateLinkToPropertys relies on the order in
 * which Awake adds the link-to entries.
 */
using UnityEngine;
using System;

public partial class chm_chu_039_ShiGuan : MonoBehaviour
{
    /// <summary>
    /// World pose saved when a shake starts and put back when it ends.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    private GameObject gmeBody;
    private GameObject linkToCenter;
    private GameObject linkByCenterShiGuanKou;
    private GameObject gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratios of the glass body's local scale to a reference size (0.024 wide, 0.02146 tall); every
    /// mesh and table dimension in Start is multiplied by them.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Preset capacity divided by the 98.125 reference; volume columns in Start are scaled by it.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten sub-meshes, found by the shared prefix with suffixes 0 to 9.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    private string mlType;
    /// <summary>
    /// Capacity of the chosen preset; it sets initmlScale and the height of the shake pivot.
    /// </summary>
    private float fml;
    /// <summary>
    /// Inset kept between the tube's centre and the desktop edge in x and z.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current shake began; compared with lifeTimeZD.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True while the tube is parented to the temporary shake pivot.
    /// </summary>
    private bool isShaking;
    /// <summary>
    /// When true, a link of the waiting type must first settle (see UpdateTransFormForLink);
    /// dragging sets it back to true.
    /// </summary>
    private bool isFirstShiGuanJia;
    /// <summary>
    /// Seconds counted toward the 2.8 s settle wait.
    /// </summary>
    private float timeJiShi;
    // Use this for initialization
    void Awake()
    {
        // 共用父项
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "硬质玻璃试管");
        // 子项
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "水试管粒子气泡");
        // Each child is looked up by name prefix; the particle children here are read with
        // GetComponent in Start, so they must exist.
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "酒精试管粒子气泡");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "水试管粒子沉淀");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "酒精试管粒子沉淀");
        // The centre marker drives most link-to positions, and the mouth marker drives the link-by
        // position.
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "中心");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "试管口");

        // Each branch sets the contents label and capacity, then renames the object to the next
        // global number; the value is taken before the increment, so a counter of 5 gives name 5
        // and leaves it at 6.
        if (gameObject.name.StartsWith(""))
        {
            mlType = "硫酸铜溶液";
            fml = 6.28f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 10.85f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "酒精";
            fml = 21.2f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "硫磺粉末";
            fml = 36.6f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "碘溶液";
            fml = 50.24f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "蒸馏水";
            fml = 98.125f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }

        // The scale ratios are read from the body after the preset is chosen, so the mesh and
        // volume tables depend on both the model's scale and the preset.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "液体Mesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "气体Mesh");
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // With the largest preset (98.125) this is 1; with 6.28 it is 0.064, so that tube's table
        // volumes are 6.4% of the reference.
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "固体Mesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "固气爆炸式混合Mesh");
        for (int i = 0; i < 10; i++)
        {
            // Children are matched as the shared prefix plus the digit, so index 3 finds the first
            // child whose name starts with that prefix followed by 3.
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "碘与碘颗粒共容Mesh" + i);
        }
        // CreatLabConObj
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was bumped during the rename, so subtracting one gives back the number just
        // assigned.
        labObj.showName = "" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // Every listed preset uses the same 0.03 inset; an unmatched label only logs an error and
        // leaves halfR at 0.
        switch (mlType)
        {
            case "硫酸铜溶液":
                labObj.prefabName = "";
                labObj.type = "";
                halfR = 0.03f;
                break;
            case "":
                labObj.prefabName = "";
                labObj.type = "";
                halfR = 0.03f;
                break;
            case "酒精":
                labObj.prefabName = "";
                labObj.type = "";
                halfR = 0.03f;
                break;
            case "硫磺粉末":
                labObj.prefabName = "";
                labObj.type = "";
                halfR = 0.03f;
                break;
            case "碘溶液":
                labObj.prefabName = "";
                labObj.type = "";
                halfR = 0.03f;
                break;
            case "蒸馏水":
                labObj.prefabName = "";
                labObj.type = "";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("修改参数未设定液体的密度！");
                break;
        }

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Falls back to mass 1 when the object has no Rigidbody.
        labObj.mass = (labObj.gmeObj.GetComponent<Rigidbody>() != null) ? labObj.gmeObj.GetComponent<Rigidbody>().mass : 1f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z bounds shrink by halfR on each side while y keeps the full desktop range;
        // for example desktop x from 0 to 1 becomes 0.03 to 0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f,0f,0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // Vertical slack for the three centre link targets, larger for bigger presets; when no
        // preset matches it stays 0 and those y ranges are left as they were.
        float rangeY = 0f;
        if (mlType == "硫酸铜溶液")
        {
            rangeY = 0.04f;
        }
        else if (mlType == "")
        {
            rangeY = 0.048f;
        }
        else if (mlType == "酒精")
        {
            rangeY = 0.06f;
        }
        else if (mlType == "硫磺粉末")
        {
            rangeY = 0.072f;
        }
        else if (mlType == "碘溶液")
        {
            rangeY = 0.08f;
        }
        else if (mlType == "蒸馏水")
        {
            rangeY = 0.1f;
        }

        // Single link-by point at the tube mouth, accepting one partner inside a box of ±0.02 in x
        // and z and −0.05 to 0.03 in y around it.
        Lab3D.LinkByProperty lbCenter = new Lab3D.LinkByProperty();
        lbCenter.linkType = "";
        lbCenter.linkNameSW = "试管口";
        lbCenter.maxLinkCount = 1;
        lbCenter.rangeMin.x = -0.02f;
        lbCenter.rangeMax.x = 0.02f;
        lbCenter.rangeMin.y = -0.05f;
        lbCenter.rangeMax.y = 0.03f;
        lbCenter.rangeMin.z = -0.02f;
        lbCenter.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(lbCenter);

        // The link-to entries are added in a fixed order (centre, second centre, telescoping,
        // centre again); UpdateLinkToPropertys refreshes them by index, so reordering these blocks
        // changes which point each one follows.
        Lab3D.LinkToProperty ltpCenter = new Lab3D.LinkToProperty();
        ltpCenter.linkType = "";
        ltpCenter.linkNameSW = "中心";
        // The first three start at the object origin; UpdateLinkToPropertys moves them to their
        // tracked points on the first call.
        ltpCenter.position = gameObject.transform.position;
        ltpCenter.yRevType = 2;
        if (rangeY > 0f)
        {
            ltpCenter.rangeMin.y = -rangeY;
            ltpCenter.rangeMax.y = rangeY;
            ltpCenter._rangeMin.y = -rangeY;
            ltpCenter._rangeMax.y = rangeY;
        }
        ltpCenter.ryRevType = 1;
        ltpCenter.ry = 0f;
        ltpCenter.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(ltpCenter);

        Lab3D.LinkToProperty ltpCenterSecond = new Lab3D.LinkToProperty();
        ltpCenterSecond.linkType = "";
        ltpCenterSecond.linkNameSW = "中心";
        ltpCenterSecond.position = gameObject.transform.position;
        ltpCenterSecond.yRevType = 2;
        if (rangeY > 0f)
        {
            ltpCenterSecond.rangeMin.y = -rangeY;
            ltpCenterSecond.rangeMax.y = rangeY;
            ltpCenterSecond._rangeMin.y = -rangeY;
            ltpCenterSecond._rangeMax.y = rangeY;
        }
        ltpCenterSecond.ryRevType = 1;
        ltpCenterSecond.ry = 0f;
        ltpCenterSecond.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(ltpCenterSecond);

        // Telescoping link tracked at the object's own origin and not checked by collider trigger,
        // unlike the others.
        Lab3D.LinkToProperty ltpShenSuo = new Lab3D.LinkToProperty();
        ltpShenSuo.linkType = "伸缩联动";
        ltpShenSuo.linkNameSW = "";
        ltpShenSuo.position = gameObject.transform.position;
        ltpShenSuo.xRevType = 1;
        ltpShenSuo.yRevType = 1;
        ltpShenSuo.zRevType = 1;
        ltpShenSuo.rangeMin = new Vector3(0f, 0f, 0f);
        ltpShenSuo.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(ltpShenSuo);

        Lab3D.LinkToProperty ltpShiGuanJia = new Lab3D.LinkToProperty();
        ltpShiGuanJia.linkType = "";
        ltpShiGuanJia.linkNameSW = "中心";
        ltpShiGuanJia.position = linkToCenter.transform.position;
        ltpShiGuanJia.yRevType = 2;
        if (rangeY > 0f)
        {
            ltpShiGuanJia.rangeMin.y = -rangeY;
            ltpShiGuanJia.rangeMax.y = rangeY;
            ltpShiGuanJia._rangeMin.y = -rangeY;
            ltpShiGuanJia._rangeMax.y = rangeY;
        }
        ltpShiGuanJia.ryRevType = 1;
        ltpShiGuanJia.ry = 0f;
        ltpShiGuanJia.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(ltpShiGuanJia);

        Lab3D.AddTCBoxA(labObj, "中心");
        // intDates[0] holds the requested tilt angle; Update compares it with 0, −45, −95 and 180.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0f);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body's width, so a tube at twice the reference width gets
        // its menu at (60, 60).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        // Only entries 0 to 3 are filled; the rest keep null labels and state 0. Update overwrites
        // states each frame unless an entry holds −1.
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "固体回试管";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "液体回试管";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "固液同入试管";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "液固共热气化";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.settingDialogName = "实验设置窗口名：实验仪器窗口";
        // Registration happens in Awake so the record exists before any Start or Update touches
        // it.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // Steam starts off; Update turns it on only through DrawZhengQi when the tube is not
        // sealed.
        psParticleSteam.Stop();

        // Ten rows of (height, radius) describing the inner profile from bottom to rim; the radius
        // widens quickly near the bottom and flattens to 0.0113 at the top.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0020f * initMeshScaleY;
        labObj.labRongQi.HRStep[1, 0] = 0.0030f * initMeshScaleY;
        labObj.labRongQi.HRStep[2, 0] = 0.0040f * initMeshScaleY;
        labObj.labRongQi.HRStep[3, 0] = 0.0050f * initMeshScaleY;
        labObj.labRongQi.HRStep[4, 0] = 0.0060f * initMeshScaleY;
        labObj.labRongQi.HRStep[5, 0] = 0.0070f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 0] = 0.0080f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 0] = 0.0090f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 0] = 0.0100f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;

        labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 1] = 0.0100f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        // The initial mesh is built only after the profile table is filled, since it reads those
        // rows.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two-row height-to-volume table: 0 at the bottom, 98 × initmlScale at the rim height.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Pour table of (angle, volume, third column); the angle drops from 90 to 30 as the volume
        // rises from 0 to 98 × initmlScale, so a fuller tube reaches its pour point at a smaller
        // angle.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 90.0000f; labObj.labRongQi.QDStep[0, 1] = 0.0000f; labObj.labRongQi.QDStep[0, 2] = 0.0000f;
        labObj.labRongQi.QDStep[1, 0] = 85.0000f; labObj.labRongQi.QDStep[1, 1] = 30.0000f * initmlScale; labObj.labRongQi.QDStep[1, 2] = 0.0000f;
        labObj.labRongQi.QDStep[2, 0] = 80.0000f; labObj.labRongQi.QDStep[2, 1] = 60.0000f * initmlScale; labObj.labRongQi.QDStep[2, 2] = 0.0000f;
        labObj.labRongQi.QDStep[3, 0] = 75.0000f; labObj.labRongQi.QDStep[3, 1] = 80.0000f * initmlScale; labObj.labRongQi.QDStep[3, 2] = 0.0000f;
        labObj.labRongQi.QDStep[4, 0] = 70.0000f; labObj.labRongQi.QDStep[4, 1] = 90.0000f * initmlScale; labObj.labRongQi.QDStep[4, 2] = 0.0000f;
        labObj.labRongQi.QDStep[5, 0] = 30.0000f; labObj.labRongQi.QDStep[5, 1] = 98.0000f * initmlScale; labObj.labRongQi.QDStep[5, 2] = 0.0000f;

        // Solid pour table pairs ±95.1 degrees with a horizontal offset of ∓0.0115 scaled by
        // width, and 0 with 0.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -95.1000f; labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0000f; labObj.labRongQi.QDSolidStep[1, 1] = 0.0000f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1000f; labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // The pour point sits at the rim (height 0.1991) on the −x side; Update also uses half its
        // height as the pivot for forced rotation.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.0020f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.0020f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009000f * initMeshScaleX;
        // Maximum volume is the last row of the volume table times 1e-6; for the 98.125 preset
        // that is 98 × 1 × 1e-6 = 9.8e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        // Runs after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.0010f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.0010f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.0100f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.0100f, 0);

        // Each particle system is cached with its emission and shape modules and stopped, so
        // nothing emits until the draw calls in Update start it.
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

        // Reapplies the pose captured in Awake, rotating from identity by the stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps to the limits set in Awake, then seeds the link points and runs one Update so the
        // first frame already shows the contents.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    //Lab物体碰撞触发器
    void OnTriggerEnter(Collider other)
    {
        // Collects partners in the named layer; every enter adds an entry, even for an object
        // already listed.
        if (other.gameObject.layer == LayerMask.NameToLayer("XiangMuCai"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }

    }
    //Lab物体碰撞触发器
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("XiangMuCai"))
        {
            // Removes only the first matching entry, so each enter is balanced by exactly one
            // exit.
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update so the particle corrections use this frame's final pose; the last argument
    /// is 0 for both bubble systems and 1 or 2 for the sediment systems.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    // Update is called once per frame
    void Update()
    {
        // Sealing is recomputed from scratch every frame.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject labObjFriend = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // Looks at the first linked partner whose name has this prefix and that is itself
            // linked to something; the tube counts as sealed only if that partner sits within
            // 0.001 of the tube mouth, and the search stops at that partner either way.
            if (labObjFriend != null && labObjFriend.name.StartsWith("实验儿童锥形瓶") && labObjFriend.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObjFriend.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Auto control rewrites each menu state every frame, skipping any entry set to −1.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                // Entry 0 is offered only when the tube is unsealed, not pouring or inverted,
                // linked by nothing, and has no link-to or just one rigid one.
                bool canMenu0 = !labObj.chemContainer.isMiFeng
                    && !labObj.labRongQi.isQingDao
                    && !labObj.labRongQi.isDaoZhi
                    && labObj.linkedBys.Count == 0
                    && labObj.linkedTos.Count <= 1
                    && !(labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "刚体联动");
                labObj.labMenu.iMenuState[0] = canMenu0 ? 1 : 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                // Entry 2 is 0 at angle 0 and 2 otherwise; entry 3 is 0 at angle −45 and 2
                // otherwise.
                labObj.labMenu.iMenuState[2] = (labObj.intDates[0] == 0) ? 0 : 2;
            }
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = (labObj.intDates[0] == -45) ? 0 : 2;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                // Entry 1 is offered only while pouring or inverted.
                labObj.labMenu.iMenuState[1] = (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao) ? 1 : 0;
            }
        }

        // While pouring, the forced angle is pinned at 180 and forcing is switched off.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            int deg = labObj.intDates[0];
            // Forcing happens only for the angles 0, −45 and −95 and only when forceDeg is more
            // than 1 degree away; for example a stored −45 with forceDeg 0 differs by 45, so the
            // tube is rotated.
            bool needForce = (deg == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (deg == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - (-45f)) > 1f)
                || (deg == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - (-95f)) > 1f);
            if (needForce)
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = deg;
                // The pivot is on the tube axis at half the pour-point height; the tube is turned
                // back by its current z angle, reset to identity, then turned to the stored angle
                // about that pivot.
                Vector3 pivot = gameObject.transform.TransformPoint(new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f));
                labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, deg);
            }
        }

        // At −95 with nothing linked, the liquid is emptied every frame while not pouring.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }
        // Meshes, bubbles and sediment are drawn first; steam is stopped while sealed; pouring and
        // overflow run afterwards.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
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

        // Rigidbody本体处理
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the object is in the named layer and the mouse state is 1, the body is frozen in
        // place without gravity.
        if (gameObject.layer == LayerMask.NameToLayer("") && Lab3D.mouseState == 1)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (rb != null)
        {
            // Otherwise the stored physics flags are restored and horizontal velocity is cleared
            // each frame, keeping only the fall speed.
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0f, rb.velocity.y, 0f);
        }

        // The body casts shadows when the global setting asks for it or while the object is in the
        // named layer.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer(""))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake may start only when nothing is linked to the tube and it has at most one
        // link-to, which must be rigid; otherwise the request is cancelled.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            bool canShake = labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "刚体联动"));
            if (canShake)
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The pivot is raised 0.0075 per whole millilitre of the tube's size, as the twin tubes do.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0f, (int)fml * 0.0075f, 0f);
                // A pivot object is created from a resource and the tube is parented to it; the
                // shake turns the pivot, not the tube.
                gmeShake = Instantiate(Resources.Load(""), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking)
        {
            // When the shake time is over, the saved pose is restored and the pivot destroyed.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Reparented each frame because the end of this branch unparents the tube.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // The angle moves back and forth between minRadZD and maxRadZD at speedZD per
                    // second, reversing at each limit; above 180 it is negated, so 190 becomes
                    // −190.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                // The pivot takes the new angle, the tube's local rotation is zeroed, and
                // unparenting leaves the tube at the world pose the pivot gives it.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every link-by point and every non-rigid link-to point is
        // disabled; otherwise all of them are enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            for (int i = 0; i < labObj.linkByPropertys.Count; i++)
            {
                labObj.linkByPropertys[i].isEnable = false;
            }
            for (int i = 0; i < labObj.linkToPropertys.Count; i++)
            {
                if (labObj.linkToPropertys[i].linkType != "刚体联动")
                {
                    labObj.linkToPropertys[i].isEnable = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < labObj.linkByPropertys.Count; i++)
            {
                labObj.linkByPropertys[i].isEnable = true;
            }
            for (int i = 0; i < labObj.linkToPropertys.Count; i++)
            {
                labObj.linkToPropertys[i].isEnable = true;
            }
        }

        // Link points are refreshed before the solver and again after the tube is moved and
        // clamped, so partners read positions from the final pose.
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
    /// Keeps link-by entry 0 on the tube mouth; it is skipped if that child was not found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Indices 0, 1, 3 and 4 follow the centre marker and index 2 follows the object origin,
    /// matching the order Awake adds them in.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        for (int i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        labObj.linkToPropertys[i].position = linkToCenter.transform.position;
                    }
                    break;
                case 1:
                    {
                        labObj.linkToPropertys[i].position = linkToCenter.transform.position;
                    }
                    break;
                case 2:
                    {
                        labObj.linkToPropertys[i].position = gameObject.transform.position;
                    }
                    break;
                case 3:
                    {
                        labObj.linkToPropertys[i].position = linkToCenter.transform.position;
                    }
                    break;
                case 4:
                    {
                        labObj.linkToPropertys[i].position = linkToCenter.transform.position;
                    }
                    break;
            }
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is in the named layer and the mouse state is 1, nothing is snapped and
        // the settle wait is reset for the next link.
        if (gameObject.layer == LayerMask.NameToLayer("") && Lab3D.mouseState == 1)
        {
            isFirstShiGuanJia = true;
            timeJiShi = 0;
            return;
        }
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "刚体联动")
            {
                // Any non-rigid link makes the body kinematic so its position can be set directly.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (lt.linkType == "伸缩联动")
                {
                    // If the tube has a local z tilt, that frame only clears it; the snap to the
                    // partner point plus the stored offset waits for a frame with no tilt.
                    Vector3 childEulerAngles = base.transform.localEulerAngles;
                    if (childEulerAngles.z != 0)
                    {
                        base.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    }
                }
                else if (lt.linkType == "")
                {
                    // On a first link of this type, 2.8 s must pass; then the tube switches to
                    // following once the partner point is within 0.001 of a point 4/3 of the way
                    // from the origin to the centre marker.
                    if (isFirstShiGuanJia)
                    {
                        if (timeJiShi < 2.8f)
                        {
                            timeJiShi += Time.deltaTime;
                        }
                        else if (Vector3.Distance(lt.linkByProperty.position, base.transform.position + (linkToCenter.transform.position - base.transform.position) * 4f / 3f) < 0.001f)
                        {
                            isFirstShiGuanJia = false;
                        }
                    }
                    else
                    {
                        // Places the origin 4/3 of the centre offset below the partner point; with
                        // the centre 0.03 above the origin, the tube sits 0.04 below it.
                        labObj.gmeObj.transform.position = lt.linkByProperty.position - (linkToCenter.transform.position - base.transform.position) * 4f / 3f;
                    }
                }
                else
                {
                    // Other link types put the centre marker, not the origin, at the partner point
                    // plus the stored offset.
                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("") || labObj.linkedTos.Count == 1)
            {
                LabObject labFriend = Lab3D.FindLabObjectByGuid(lt.guid);
                if (labFriend != null)
                {
                    GameObject fGme = labFriend.gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, fGme.transform.position.z);
                }
            }
        }
    }
}
