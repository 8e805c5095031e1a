/*
 * Builds a lab vessel object from a prefab instance and drives it every frame. Awake picks a size
 * from the object's name prefix and registers a LabObjectChem in Lab3D.labObjs with its pose,
 * desktop limits, link properties and menu. Start fills the labRongQi step tables, scaled from the
 * body mesh, and hooks up the particle systems. Update works out the sealed flag from linked
 * objects, sets menu states, draws contents and effects, sums mass, locks or frees the rigidbody,
 * runs a timed shake and refreshes links, and LateUpdate then moves the particle systems. All of
 * these share state through labObj, so Awake must run before Start, and Start calls Update once
 * itself.
 */
using System;
using UnityEngine;

public partial class _ZhuiXingPing_S : MonoBehaviour
{
    //对象
    private GameObject gmeObjMain;
    /// <summary>
    /// Found by the "S_BodyMesh" prefix; its localScale.x sets initMeshScale and initOtherScale,
    /// and Update sets its renderer's shadow mode each frame.
    /// </summary>
    private GameObject gmeBody;
    //上层显示的文字
    private GameObject gmeTextNoraml, gmePointText;
    //绑定的中心点
    private GameObject linkByCenter;
    //表面的Mesh
    private GameObject gmeLiquidMesh;
    //用来控制大小缩放的变量
    private float initMeshScale, initOtherScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten region points, filled in Awake and passed by ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    //控制气泡的粒子体对象
    private GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Public and not set in Awake; Start calls Stop on it, so it must be assigned before Start
    /// runs.
    /// </summary>
    public ParticleSystem psParticleSteam;
    //控制沉淀的粒子对象
    private GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;
    //LabObject
    private LabObjectChem labObj;
    /// <summary>
    /// One of "100", "150", "250", "500" or "1000", taken from the name prefix in Awake; Start
    /// parses it as a number and the shake reads its first two characters, so the name must match
    /// one of the five prefixes.
    /// </summary>
    private string mlType;
    //可以运动的距离是item的一半
    private float halfR;
    //震荡控制的游戏体对象
    private GameObject gmeShake;
    /// <summary>
    /// Time.time when the current shake began, compared with labRongQi.lifeTimeZD to end it.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True from the frame a shake starts until lifeTimeZD has passed; while true, the object is
    /// swung around gmeShake.
    /// </summary>
    private bool isShaking;
    Vector3 backupPosition, backupeulerAngles; // pose kept while shaking

    /// <summary>
    /// Runs before Start; it must leave labObj fully set up, because Start and every later method
    /// read it without checks.
    /// </summary>
    void Awake()
    {
        gmeObjMain = this.gameObject;
        // Each child lookup matches by name prefix, so the prefab's child names must start with
        // these strings.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "S_BodyMesh");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_QiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_FennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_FennerelDianTypeB");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");
        // Anchor for the sealing check in Update and for the position of the first LinkByProperty.
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "IK_center");

        //根据名称确定规格
        if (gmeObjMain.name.StartsWith("ZhuiXingPingA"))
        {
            mlType = "100";
            // ObjNameNO is read and then incremented: with ObjNameNO at 7 the name becomes
            // "ZhuiXingPingA_7" and the counter moves to 8, which is why showName below uses
            // ObjNameNO - 1.
            gmeObjMain.name = "ZhuiXingPingA_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ZhuiXingPingB"))
        {
            mlType = "150";
            gmeObjMain.name = "ZhuiXingPingB_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ZhuiXingPingC"))
        {
            mlType = "250";
            gmeObjMain.name = "ZhuiXingPingC_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ZhuiXingPingD"))
        {
            mlType = "500";
            gmeObjMain.name = "ZhuiXingPingD_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ZhuiXingPingE"))
        {
            mlType = "1000";
            gmeObjMain.name = "ZhuiXingPingE_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        // Scale factors compared with the prefab's body: a body localScale.x of 2.751778 gives
        // initMeshScale 1, and twice that gives 2; every step table in Start is multiplied by one
        // of these two factors.
        initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
        initOtherScale = gmeBody.transform.localScale.x / 4.70577f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FM_Bottom");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Names run from "SD_RegionPoint0" to "SD_RegionPoint9".
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SD_RegionPoint" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Gives the same number as the renamed object, because the counter was already incremented
        // above.
        labObj.showName = "ZhuiXingPing" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // Each size gets its prefab, type and halfR here; any other mlType hits the default
        // branch and keeps halfR at 0, so its desktop limits are not inset.
        switch (mlType)
        {
            case "100":
                labObj.prefabName = "Prefabs/ZhuiXingPingA";
                labObj.type = "ZhuiXingPing";
                // halfR insets the x and z desktop limits below, so a wider size is kept further
                // from the edge.
                halfR = 0.03f;
                break;
            case "150":
                labObj.prefabName = "Prefabs/ZhuiXingPingB";
                labObj.type = "ZhuiXingPingTypeB";
                halfR = 0.034f;
                break;
            case "250":
                labObj.prefabName = "Prefabs/ZhuiXingPingC";
                labObj.type = "ZhuiXingPingTypeC";
                halfR = 0.04f;
                break;
            case "500":
                labObj.prefabName = "Prefabs/ZhuiXingPingD";
                labObj.type = "ZhuiXingPingD";
                halfR = 0.05f;
                break;
            case "1000":
                labObj.prefabName = "Prefabs/ZhuiXingPingE";
                labObj.type = "ZhuiXingPingE";
                halfR = 0.063f;
                break;
            default:
                Debug.LogError("Unknown mlType");
                break;
        }

        // Initial pose, written back onto the transform in Start.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the prefab's Rigidbody; the object must have one, or this line fails in Awake.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        //坐标限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are inset; with desktopMin.x of -0.5 and halfR of 0.03 the lowest x is
        // -0.47, while y uses the desktop limits as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        // The z angle is given type 0 while x and y use 1; only a minimum of zero is set here.
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        //绑定 仪器关联信息
        Lab3D.LinkByProperty linkToGeShengXianPropertyL = new Lab3D.LinkByProperty();
        // The single LinkByProperty is added first, so it sits at index 0, which is where
        // UpdateLinkByPropertys writes the IK_center position.
        linkToGeShengXianPropertyL.linkType = "LinkByInstrumentA";
        linkToGeShengXianPropertyL.linkNameSW = "IK_center";
        // Only one object can link onto this point, within ±0.03 in x and z and ±0.05 in y.
        linkToGeShengXianPropertyL.maxLinkCount = 1;
        linkToGeShengXianPropertyL.rangeMin.x = -0.03f;
        linkToGeShengXianPropertyL.rangeMax.x = 0.03f;
        linkToGeShengXianPropertyL.rangeMin.y = -0.05f;
        linkToGeShengXianPropertyL.rangeMax.y = 0.05f;
        linkToGeShengXianPropertyL.rangeMin.z = -0.03f;
        linkToGeShengXianPropertyL.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkToGeShengXianPropertyL);

        // Seven LinkToProperty entries follow, all matched by the "IK_" prefix; their zero
        // positions are overwritten with the object's position by UpdateLinkToPropertys.
        Lab3D.LinkToProperty linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentCenterA";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.xRevType = 1;
        linkToGeShengXianProperty.rangeMin.x = 0f;
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        linkToGeShengXianProperty.zRevType = 1;
        linkToGeShengXianProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentBottomA";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.ryRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        // The 100 size gets ry 0.02 for the bottom link, and every other size gets 0.01.
        if (mlType == "100")
        {
            linkToGeShengXianProperty.ry = 0.02f;
        }
        else
        {
            linkToGeShengXianProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentC";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentD";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.xRevType = 1;
        linkToGeShengXianProperty.rangeMin.x = 0f;
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        linkToGeShengXianProperty.zRevType = 1;
        linkToGeShengXianProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentE";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.xRevType = 1;
        linkToGeShengXianProperty.rangeMin.x = 0f;
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        linkToGeShengXianProperty.zRevType = 1;
        linkToGeShengXianProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentF";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.xRevType = 1;
        linkToGeShengXianProperty.rangeMin.x = 0f;
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        linkToGeShengXianProperty.zRevType = 1;
        linkToGeShengXianProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        linkToGeShengXianProperty = new Lab3D.LinkToProperty();
        linkToGeShengXianProperty.linkType = "LinkToInstrumentG";
        linkToGeShengXianProperty.linkNameSW = "IK_"; //前缀
        linkToGeShengXianProperty.position = new Vector3(0f, 0f, 0f);
        linkToGeShengXianProperty.yRevType = 1;
        linkToGeShengXianProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToGeShengXianProperty);

        // Called after all link properties are in place, with the same "IK_" prefix.
        Lab3D.AddTCBoxA(labObj, "IK_");

        labObj.isMenuEnable = true;

        //菜单
        labObj.labMenu = new LabMenu();
        // Scales with the body; initMeshScale 1 puts the menu at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0f);
        labObj.labMenu.iCount = 8;
        labObj.labMenu.strMenu = new string[8];
        labObj.labMenu.strMenu[0] = "点击停止运动";
        labObj.labMenu.strMenu[1] = "开始运动";
        labObj.labMenu.strMenu[2] = "数组";
        labObj.labMenu.strMenu[3] = "整理";
        labObj.labMenu.strMenu[4] = "变成滴入瓶";
        labObj.labMenu.strMenu[5] = "震荡";
        labObj.labMenu.strMenu[6] = "分离与连接";
        labObj.labMenu.strMenu[7] = "点击彩色效果";
        // Update rewrites entries 0 and 1 while isMenuAutoControl is set, unless an entry is -1;
        // entries 2 to 7 keep these starting values.
        labObj.labMenu.iMenuState = new int[8];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.iMenuState[7] = 2;

        labObj.settingDialogName = "ZhuiXingPingSettingDialog";

        // Registers the object; it can be found by guid by other objects from now on.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after Awake, so labObj, mlType and the two scale factors are already set.
    /// </summary>
    void Start()
    {
        // Throws if psParticleSteam was never assigned.
        psParticleSteam.Stop();

        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        // Nine rows of two columns; every row is given its final values below, with both columns
        // scaled by initMeshScale.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int i = 0; i < labObj.labRongQi.HRCount; i++)
        {
            labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HRStep[i, 1] = 0;
        }
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0241f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0272f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0286f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0298f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0305f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.012f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0308f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0783f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.011f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.095f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.011f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.1005f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0125f * initMeshScale;
        // Called only after all nine HRStep rows are written.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 10;
        // Ten rows; column 0 is scaled by initOtherScale, except row 0, which uses initMeshScale,
        // and column 1 scales with the size as value × mlType / 500.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0203f * initOtherScale;
        // For mlType "250" this gives 100 × 250 / 500 = 50, and row 9 gives 580 × 250 / 500 = 290.
        labObj.labRongQi.HVStep[1, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[2, 0] = 0.0372f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[3, 0] = 0.0474f * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[4, 0] = 0.0603f * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[5, 0] = 0.0732f * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 350 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[6, 0] = 0.0889f * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[7, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 450 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[8, 0] = 0.1232f * initOtherScale;
        labObj.labRongQi.HVStep[8, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[9, 0] = 0.172f * initOtherScale;
        labObj.labRongQi.HVStep[9, 1] = 580 * float.Parse(mlType) / 500;

        labObj.labRongQi.QDCount = 7;
        // Seven rows of three columns; column 0 falls from 105 to 30, column 1 uses the same
        // mlType / 500 scaling as HVStep, and column 2 is zero in every row.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        for (int i = 0; i < labObj.labRongQi.QDCount; i++)
        {
            labObj.labRongQi.QDStep[i, 2] = 0;
        }
        labObj.labRongQi.QDStep[0, 0] = 105;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[1, 0] = 92;
        labObj.labRongQi.QDStep[1, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[2, 0] = 83.43069f;
        labObj.labRongQi.QDStep[2, 1] = 200 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[3, 0] = 76.8317f;
        labObj.labRongQi.QDStep[3, 1] = 300 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[4, 0] = 70.9f;
        labObj.labRongQi.QDStep[4, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[5, 0] = 61;
        labObj.labRongQi.QDStep[5, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[6, 0] = 30;
        labObj.labRongQi.QDStep[6, 1] = 580 * float.Parse(mlType) / 500;

        labObj.labRongQi.QDSolidCount = 3;
        // Three rows at -105, 0 and 105 in column 0, with ±0.04 × initOtherScale at the two ends
        // and zero in the middle.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (int i = 0; i < labObj.labRongQi.QDSolidCount; i++)
        {
            labObj.labRongQi.QDSolidStep[i, 1] = 0f;
        }
        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        //青岛圆心
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218f * initOtherScale, 0.1715f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // 0.05 is added unscaled, so the margin does not grow with the body size.
        labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1719f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

        // Uses the last HVStep row, then × 1e-06; mlType "100" gives 580 × 100 / 500 = 116, so
        // fMaxV is 1.16e-4. initGasDX is called after fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //初始化PS
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // Each of the four systems is fetched, its emission and shape modules are cached on
        // labRongQi, and it is stopped, so no effect plays until the draw calls in Update start
        // it.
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

        // Restores the pose saved in Awake: position, then rotation reset to identity and turned
        // by the saved euler angles, then scale.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody was set true in Awake, so gravity and kinematic flags are always applied
        // here.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update is called directly once, so the first frame begins with a computed state before
        // Unity's own first Update.
        Update();
    }

    /// <summary>
    /// Runs after every Update, so the particle systems follow the pose left by links and shaking;
    /// the last argument is 0 for both bubble systems and 1 and 2 for the two precipitate systems.
    /// </summary>
    void LateUpdate()
    {
        //PS刷新位置:
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        // Position and velocity are fixed first, again after link moves at the end of Update, and
        // once more in between.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        #region 密封状态
        // Reset each frame and worked out again from linked objects; only a linked object within
        // 0.001 of IK_center counts.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkedObjectL = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (!(Vector3.Distance(linkedObjectL.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
            {
                continue;
            }
            // The first object at the centre whose name matches one of the four prefixes decides
            // the result and ends the loop: A always seals, and B, C and D need more than 0, 1 or
            // 2 linkedBys of their own. A "LinkedObjectC" object with 2 linkedBys seals, and with
            // 1 it does not. Objects with other names are skipped.
            if (linkedObjectL.name.StartsWith("LinkedObjectA"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (linkedObjectL.name.StartsWith("LinkedObjectB"))
            {
                if (linkedObjectL.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkedObjectL.name.StartsWith("LinkedObjectC"))
            {
                if (linkedObjectL.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkedObjectL.name.StartsWith("LinkedObjectD"))
            {
                if (linkedObjectL.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }
        #endregion

        #region 菜单状态
        // A state of -1 is left untouched; otherwise the states are rebuilt every frame.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                // Entry 0 is 1 only when the vessel is unsealed, neither isQingDao nor isDaoZhi is
                // set, and nothing is linked onto it; any one of these drops it to 0.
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
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Entry 1 is the reverse case: 1 only while isDaoZhi or isQingDao is set.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        #endregion

        #region  气液表面绘制
        // The mesh objects are passed by ref, so labRongQi can replace the objects these fields
        // point to.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        //气泡、滴落、沉淀效果绘制
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        // The A and B objects are passed for the two precipitate systems.
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // While sealed, the steam is stopped rather than drawn.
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
        #endregion

        #region 质量
        // Mass is the rigidbody mass plus all_zhi_liang × 0.001 minus all_fuli; rigidbody mass
        // 0.1, all_zhi_liang 50 and all_fuli 0.01 give 0.14.
        labObj.mass = 0f;
        Rigidbody rigidbodyMain = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyMain != null)
        {
            labObj.mass = rigidbodyMain.mass;
        }
        labObj.mass = labObj.mass + labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy pp in labObj.linkedBys)
        {
            LabObject tempObjectL = Lab3D.FindLabObjectByGuid(pp.linkByGuid);
            // Each object linked onto this one adds its stored mass, unless the mouse is in state
            // 1 and that object is on the "LAB" layer.
            if (Lab3D.mouseState != 1 || tempObjectL.gmeObj.layer != LayerMask.NameToLayer("LAB"))
            {
                labObj.mass = labObj.mass + tempObjectL.mass;
            }
        }
        #endregion

        //设置显示的文字的位置
        if (gmeTextNoraml != null)
        {
            // The label is placed at the screen-space projection of the PointText child.
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        #region 锁定
        // The object is locked while it is dragged (LAB layer with mouseState 1), while it shakes
        // and while isQingDao is set.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("LAB") && Lab3D.mouseState == 1) || labObj.labRongQi.isZhenDang || labObj.labRongQi.isQingDao)
        {
            //锁定的状态
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // Gravity is turned off and velocity is zeroed each frame, so the body stays where
                // the drag or the tilt puts it.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                // The label is removed unless the Ctrl button state is set.
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            //非锁定状态
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Horizontal velocity is cleared every frame and only the vertical part is kept,
                // so the body can fall but not slide.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }
        #endregion

        #region 阴影
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("LAB"))
        {
            // Shadows are on while the object is on the "LAB" layer or while the global
            // always-show flag is set.
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        #endregion

        #region 震荡
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake request is dropped at once if anything is linked onto this object.
            if (labObj.linkedBys.Count != 0)
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
            else
            {
                if (labObj.linkedTos.Count > 1)
                {
                    // With more than one linkedTo, all are removed and the object is lifted 0.01
                    // so it clears what it sat on.
                    Lab3D.RemoveLinkTos(labObj, true);
                    base.transform.position = base.transform.position + new Vector3(0f, 0.01f, 0f);
                }
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The pivot height comes from the first two characters of mlType × 0.0075: "100"
                // and "1000" both give 10 × 0.0075 = 0.075, and "500" gives 0.375.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                gmeShake = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ShakeCenter"), shakePosition, Quaternion.identity) as GameObject;
                // Parenting to the pivot here lets the rotation below swing the object around that
                // point.
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
        }

        if (isShaking)
        {
            if (base.gameObject.layer == LayerMask.NameToLayer("LAB"))
            {
                // Moves a "LAB" object to "TmpLab" for the shake; this block does not set it back.
                base.gameObject.layer = LayerMask.NameToLayer("TmpLab");
            }

            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                //运动结束
                isShaking = false;
                // On timeout the saved pose is restored and the pivot is destroyed; the object is
                // already unparented from the previous frame.
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                UnityEngine.Object.Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the object is parented, the pivot is turned, and the object is
                // unparented, so it keeps the swung world pose without staying a child.
                base.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // A value above 180 is negated, so 190 becomes -190 before it is compared with
                    // maxRadZD.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        // currentRadZD moves by speedZD per second, rising to maxRadZD, then
                        // falling to minRadZD, flipping boolZD at each end.
                        labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD + labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD - labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD - labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD + labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                // Clears the local rotation so the object's orientation is exactly the pivot's z
                // angle.
                base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                base.gameObject.transform.parent = null;
            }
        }
        #endregion

        #region 连接状态
        // During a tilt or a shake every link property is disabled, except LinkTo entries of type
        // "PATH_LinkToPositionA"; otherwise all of them are enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType != "PATH_LinkToPositionA")
                {
                    linkTo.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                linkTo.isEnable = true;
            }
        }
        #endregion

        // Link positions are refreshed before and after the link-driven move, so the last values
        // match the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        //气泡、沉淀、滴落粒子体位置旋转控制
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    #region 方法

    /// <summary>
    /// Writes only index 0, the LinkByProperty added first in Awake; it needs at least one entry in
    /// the list.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// Every LinkToProperty takes the object's position, replacing the zero vectors set in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty cc in labObj.linkToPropertys)
        {
            cc.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Does nothing while the object is being dragged, so the drag is not overridden by links.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("LAB") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "PATH_LinkToPositionA")
            {
                // For every other link type the body is made kinematic and snapped to the link
                // point plus relativePosition; if there are several, the last one wins.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else
            {
                // A "PATH_LinkToPositionA" link changes only z, copying the linked object's z, and
                // only on the "LAB" layer or when it is the sole linkedTo; a guid that finds no
                // object is skipped.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("LAB") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                    {
                        continue;
                    }
                    GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
                }
            }
        }
    }
    #endregion
}
