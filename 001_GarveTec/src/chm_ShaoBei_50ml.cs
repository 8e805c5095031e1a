/*
 * Sets up and runs one beaker in a Unity lab scene. Awake reads the object's name prefix to pick
 * one of six sizes and renames the object. It then finds the child meshes and particle systems,
 * fills a LabObjectChem with movement limits, link points and a menu, and adds it to
 * Lab3D.labObjs. Start uses the size and scale factors from Awake to fill the geometry and volume
 * tables on labObj.labRongQi, stops the particle systems and restores the saved transform. Each
 * Update handles QingDao alignment, menu states, content drawing, mass, physics while dragged,
 * shadows and link positions, and LateUpdate then corrects the particle systems.
 */
using System;
using UnityEngine;

public class chm_ShaoBei_50ml : MonoBehaviour
{
    //声明变量
    private GameObject gmeObjMain = null;
    private GameObject gmeBody = null;
    private GameObject gmeScreen2DCenter=null;//UI菜单中心

    private GameObject gmeTextNoraml;
    private GameObject gmePointText;

    //设置标签
    private GameObject linkByCenter;

    private float initMeshScale = 0;//此mesh相对原始mesh的缩放大小
    private float initOtherScale = 0;//导管等其它模型的缩放大小

    //清道点位置
    private GameObject gmeQingDaoPoint;

    //所有组合mesh
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;

    //固体颗粒
    private GameObject[] gmeSolidMeshKeLi;
    
    //气泡对象，拖曳生成
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;

    //沉淀对象，拖曳生成
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    //规格类型
    private string mlType;

    /// <summary>
    /// Margin taken off the desktop bounds on x and z so the beaker's edge stays on the desk; set
    /// per size in Awake and left at 0 when the size is unknown, so the limits then equal the
    /// desktop bounds.
    /// </summary>
    private float halfR;

    /// <summary>
    /// The record shared with Lab3D and labRongQi; every method here reads or writes it, and it is
    /// created in Awake, so Start, Update and LateUpdate all assume Awake has run.
    /// </summary>
    private LabObjectChem labObj;

    //Awake is called when the script instance is being loaded
    void Awake()
    {
        //声明变量
        gmeObjMain = gameObject;

        // Both scale factors below are read from this child's localScale.x, and Update sets its
        // Renderer's shadow mode every frame.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mesh");//mesh名称也是个特征参考
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");//方便缩放时scale

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");

        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeB");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        //设置标签
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

        //根据对象名称确定规格并重新命名
        if (gmeObjMain.name.StartsWith("ShaoBeiSizeA"))
        {
            mlType = "lin";
            gmeObjMain.name = "chem_ShaoBei_50ml" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiSizeB"))
        {
            mlType = "mlTypeB";
            gmeObjMain.name = "ShaoBeiNameB" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiSizeC"))
        {
            mlType = "mlTypeC";
            gmeObjMain.name = "ShaoBeiNameC" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiSizeD"))
        {
            mlType = "mlTypeD";
            gmeObjMain.name = "ShaoBeiNameD" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiSizeE"))
        {
            mlType = "mlTypeE";
            gmeObjMain.name = "ShaoBeiNameE" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiSizeF"))
        {
            mlType = "mlTypeF";
            gmeObjMain.name = "ShaoBeiNameF" + Lab3D.ObjNameNO++;
        }

        //初始化mesh相对原始mesh的缩放比例
        this.initMeshScale = gmeBody.transform.localScale.x / 0.3f;

        //初始化导管及其它模型的缩放比例
        this.initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");

        // Ten slots are filled from children with prefixes SolidMeshKeLi0 to SolidMeshKeLi9, and
        // the array is passed by ref to DrawAll each frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();

        //初始化环境参数
        labObj.gmeObj = gmeObjMain;//这个需要赋值
        labObj.name = gmeObjMain.name;

        // ObjNameNO - 1 is used because the rename above has already advanced the counter, so the
        // shown number matches the number in the new name.
        labObj.showName = "烧杯_" + (Lab3D.ObjNameNO-1);

        labObj.parentName = "";

        labObj.chemContainer.labObj = labObj;//回指现有对象

        // Each size sets the prefab name, the type string and halfR, which grows from 0.02 for the
        // first size to 0.0425 for mlTypeF; the default branch only logs, so prefabName, type and
        // halfR keep their defaults.
        switch (mlType)
        {
            case "lin":
                labObj.prefabName = "ShaoBeiPrefabA";
                labObj.type = "solid|liquid|gas|FennerelDian|QiPao";
                halfR = 0.02f;
                break;
            case "mlTypeB":
                labObj.prefabName = "ShaoBeiPrefabB";
                labObj.type = "ChemTypeB";
                halfR = 0.025f;
                break;
            case "mlTypeC":
                labObj.prefabName = "ShaoBeiPrefabC";
                labObj.type = "ChemTypeC";
                halfR = 0.03f;
                break;
            case "mlTypeD":
                labObj.prefabName = "ShaoBeiPrefabD";
                labObj.type = "ChemTypeD";
                halfR = 0.0325f;
                break;
            case "mlTypeE":
                labObj.prefabName = "ShaoBeiPrefabE";
                labObj.type = "ChemTypeE";
                halfR = 0.035f;
                break;
            case "mlTypeF":
                labObj.prefabName = "ShaoBeiPrefabF";
                labObj.type = "ChemTypeF";
                halfR = 0.0425f;
                break;
            default:
                Debug.LogError("Unknown beaker type");
                break;
        }

        labObj.position0 = base.transform.position;//使用世界坐标
        labObj.eulerAngles0 = base.transform.eulerAngles;//使用世界坐标
        labObj.scale0 = base.transform.localScale;//父节点的localScale

        labObj.isCastShadows = true;

        labObj.isSeparateXZ = true;

        Rigidbody gmeObjRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gmeObjRigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = gmeObjRigidbody.useGravity;
            labObj.isKinematic = gmeObjRigidbody.isKinematic;
            labObj.mass = gmeObjRigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Example: with desktopMin.x = -0.5 and halfR = 0.02 the lowest allowed x is -0.48, and
        // the highest is desktopMax.x - 0.02; y uses the desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+ halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // The two link-by entries sit at index 0 and index 1, and UpdateLinkByPropertys writes
        // their positions by those indices, so the order of the two Add calls must stay as it is.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "altar";
        //可连接的类型
        linkByProperty.linkNameSW = "LinkByCenter";
        linkByProperty.maxLinkCount = 1;
        // The "altar" entry accepts a range of ±0.03 on every axis around its point.
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = -0.03f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = "LinkByCenter";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.linkType = "mesh";
        // The "mesh" entry spans ±0.04 on x and z but 0 to 0.15 on y, so its range lies only above
        // the beaker's origin.
        linkByProperty.rangeMin.x = -0.04f;
        linkByProperty.rangeMax.x = 0.04f;
        linkByProperty.rangeMin.y = 0f;
        linkByProperty.rangeMax.y = 0.15f;
        linkByProperty.rangeMin.z = -0.04f;
        linkByProperty.rangeMax.z = 0.04f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Five link-to entries follow, all on "mesh"; UpdateLinkToPropertys overwrites their
        // positions with the root position, so the zero positions set here hold only until Start.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "x轴方向作动画";
        linkToProperty.linkNameSW = "mesh";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeB";
        linkToProperty.linkNameSW = "mesh";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        // Only mlTypeB gets ry 0.02; every other size, the first one included, gets 0.01.
        if (mlType == "mlTypeB")
        {
            linkToProperty.ry = 0.02f;
        }
        else
        {
            linkToProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeC";
        linkToProperty.linkNameSW = "mesh";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeD";
        linkToProperty.linkNameSW = "mesh";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeE";
        linkToProperty.linkNameSW = "mesh";
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "mesh");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();//普通对象菜单
        // The menu position scales with initMeshScale: 30 on both axes at scale 1, 45 at scale
        // 1.5.
        labObj.labMenu.menuPosition = new Vector3(30 * this.initMeshScale, 30 * this.initMeshScale, 0);//这是界面中心坐标
        // Slots 0 and 1 start in state 1 and are recomputed each frame in Update; slots 2 to 5
        // start in state 2, and nothing in this class changes them.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "固体排空";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "液体排空";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "增大";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "减小";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "气泡生成";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "气泡消失";
        labObj.labMenu.iMenuState[5] = 2;

        labObj.settingDialogName = "PopShaoBeiSetting";

        // The object is registered only at the end, after every field above has been filled.
        Lab3D.labObjs.Add(labObj);
    }

    //Start is called just before any of the Update methods is called the first time.
    void Start()
    {
        // psParticleSteam is a public field set from outside this code; it is stopped here, and
        // Update passes it to DrawZhengQi only while isMiFeng is false.
        psParticleSteam.Stop();

        // HRCount must equal the row count of HRStep. All nine rows have both columns scaled by
        // initMeshScale; the first column rises from 0.002 to 0.0688 and the second from 0.0159 to
        // 0.0267, so at scale 1 row 0 is (0.002, 0.0159).
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale; labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale; labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

        // CreatInitMeshShaoBei is called only after HRCount, degStep and HRStep have been set, and
        // it receives the same initMeshScale.
        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        // This point is local to the beaker and scaled by initOtherScale; Update turns it into a
        // world point with TransformPoint and casts its ray from there. At a scale of 0.585 it is
        // (-0.0351, 0.0688, 0).
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Three rows, each pairing an angle with an offset: -90 gives +0.04·s, 0 gives 0, and 90
        // gives -0.04·s, where s is initOtherScale.
        labObj.labRongQi.QDSolidStep[0, 0] = -90.0f; labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0f; labObj.labRongQi.QDSolidStep[1, 1] = 0.0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90.0f; labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        // The bottom height matches the first row of HVStep below, which has volume 0.
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;//刚好触底的高度

        // Only the 0.1172 term is scaled: at initOtherScale 1 the result is 0.1672, and at 0.585
        // it is about 0.1186.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        // The axis runs from 0.002·initMeshScale up to 0.123·initOtherScale, with radius
        // 0.04·initOtherScale, so the two ends use different scale factors.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.002f * initMeshScale, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.123f * initOtherScale, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        //高度与体积关系
        switch (mlType)
        {
            case "lin":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0126f; labObj.labRongQi.HVStep[1, 1] = 10f;
                labObj.labRongQi.HVStep[2, 0] = 0.04881f; labObj.labRongQi.HVStep[2, 1] = 50f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 70f;
                break;
            case "mlTypeB":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f; labObj.labRongQi.HVStep[1, 1] = 20f;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f; labObj.labRongQi.HVStep[2, 1] = 100f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 125f;
                break;
            case "mlTypeC":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f; labObj.labRongQi.HVStep[1, 1] = 30f;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f; labObj.labRongQi.HVStep[2, 1] = 150f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 185f;
                break;
            case "mlTypeD":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f; labObj.labRongQi.HVStep[1, 1] = 40f;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f; labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 250f;
                break;
            case "mlTypeE":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f; labObj.labRongQi.HVStep[1, 1] = 50f;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f; labObj.labRongQi.HVStep[2, 1] = 250f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 310f;
                break;
            case "mlTypeF":
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0262f; labObj.labRongQi.HVStep[1, 1] = 100f;
                labObj.labRongQi.HVStep[2, 0] = 0.04419f; labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.0622f; labObj.labRongQi.HVStep[3, 1] = 300f;
                labObj.labRongQi.HVStep[4, 0] = 0.0802f; labObj.labRongQi.HVStep[4, 1] = 400f;
                labObj.labRongQi.HVStep[5, 0] = 0.0982f; labObj.labRongQi.HVStep[5, 1] = 500f;
                labObj.labRongQi.HVStep[6, 0] = 0.1172f; labObj.labRongQi.HVStep[6, 1] = 650f;
                break;
            default:
                Debug.LogError("Unknown beaker volume");
                break;
        }

        // QDStep has eight rows of three columns. The first column falls from 90 to 15, the second
        // scales a fixed series by mlValue/500, and the third stays 0.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];//起于3维
        // The nominal size stands in the row below the brim: 50 for the 70 ml brim of the smallest size.
        float mlValue = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 2, 1];
        // Example for the first size: mlValue is 50, so row 1 gets 20·50/500 = 2 and row 7 gets
        // 650·50/500 = 65; for mlTypeF mlValue is 500, so the series is used as written.
        labObj.labRongQi.QDStep[0, 0] = 90.0f; labObj.labRongQi.QDStep[0, 1] = 0.0f; labObj.labRongQi.QDStep[0, 2] = 0.0f;
        labObj.labRongQi.QDStep[1, 0] = 70.0f; labObj.labRongQi.QDStep[1, 1] = 20.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[1, 2] = 0.0f;
        labObj.labRongQi.QDStep[2, 0] = 60.0f; labObj.labRongQi.QDStep[2, 1] = 100.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[2, 2] = 0.0f;
        labObj.labRongQi.QDStep[3, 0] = 50.0f; labObj.labRongQi.QDStep[3, 1] = 250.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[3, 2] = 0.0f;
        labObj.labRongQi.QDStep[4, 0] = 40.0f; labObj.labRongQi.QDStep[4, 1] = 350.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[4, 2] = 0.0f;
        labObj.labRongQi.QDStep[5, 0] = 30.0f; labObj.labRongQi.QDStep[5, 1] = 400.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[5, 2] = 0.0f;
        labObj.labRongQi.QDStep[6, 0] = 20.0f; labObj.labRongQi.QDStep[6, 1] = 500.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[6, 2] = 0.0f;
        labObj.labRongQi.QDStep[7, 0] = 15.0f; labObj.labRongQi.QDStep[7, 1] = 650.0f * mlValue / 500.0f; labObj.labRongQi.QDStep[7, 2] = 0.0f;

        // The brim volume from the last HVStep row is multiplied by 1e-06: 70 for the first size
        // gives 7e-05, and 650 for mlTypeF gives 6.5e-04.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

        // For each of the four particle systems, the emission and shape modules are stored on
        // labRongQi and the system is stopped.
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

        //恢复初始位置、角度和缩放
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The position and velocity limits and both link refreshes run once before the first
        // Update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update directly runs the per-frame work once here; Unity then calls it again on
        // every frame.
        Update();
    }

    //Every frame Update is called just before rendering the frame.
    void Update()
    {
        if (base.gameObject.GetComponent<iTween>() != null)
        {
            base.gameObject.layer = LayerMask.NameToLayer("UI");
            if (ShowLine.UseObj == base.gameObject)
            {
                ShowLine.IsResUse = true;
            }
        }

        //清道时查找前方的接收对象并对齐
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.all_yeti_tiji > 0f)
        {
            Vector3 qingDaoPoint = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
            // The ray starts at the world QingDao point, points toward world -x and is 0.05 long;
            // only a collider named exactly "QingDaoCollider" is taken as the target.
            Ray ray = new Ray(qingDaoPoint, Vector3.left);
            GameObject gmeQingDaoTarget = null;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 0.05f))
            {
                if (hit.collider.gameObject.name == "QingDaoCollider")
                {
                    gmeQingDaoTarget = hit.collider.gameObject;
                }
            }
            // localEulerAngles.x is reported between 0 and 360, so a value above 270 means the
            // target is turned by a negative angle of up to 90 degrees about its x axis.
            if (gmeQingDaoTarget != null && gmeQingDaoTarget.transform.localEulerAngles.x > 270f)
            {
                if (base.gameObject.GetComponent<iTween>() == null)
                {
                    // The root moves by (target + offset) minus the QingDao point. Example: with
                    // the point at (0.1, 0.2, 0), the target at (0.06, 0.1, 0) and the root at (0,
                    // 0.1, 0), the root goes to (-0.05, 0.05, 0) over 0.5, which puts the point at
                    // (0.05, 0.15, 0).
                    iTween.MoveTo(base.gameObject, gmeQingDaoTarget.transform.position + new Vector3(-0.01f, 0.05f, 0f) - qingDaoPoint + base.transform.position, 0.5f);
                }
            }
        }

        // isMiFeng is set to false here on each frame, before the menu check at slot 0 and the
        // steam check below read it.
        labObj.chemContainer.isMiFeng = false;

        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // This block runs only when isMenuAutoControl is on. Slot 0 is 1 unless isMiFeng,
            // isQingDao or isDaoZhi is set or any object is linked by this one, in which case it
            // is 0; slot 1 is 1 only while isDaoZhi or isQingDao is set. A slot holding -1 is left
            // as it is.
            if (labObj.labMenu.iMenuState[0] != -1)//-1表示点开过
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // The contents are drawn first, then the bubbles, then FennerelDian and then the steam;
        // after that, QingDao and YiChu processing runs on the same frame's state.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0.0f);
        labObj.labRongQi.DealYiChu(labObj);

        //质量：自身质量 + 容器内物质质量 - 浮力 + 连接对象质量
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object's mass is added unless mouseState is 1 and that object is on the
            // Default layer.
            if (Lab3D.mouseState != 1 || linkedObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
            {
                labObj.mass += linkedObj.mass;
            }
        }

        if (gmeTextNoraml != null)
        {
            // The text is placed at the screen position of the PointText child.
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is on the Default layer with mouseState 1, or during QingDao, the body
        // is made non-kinematic with no gravity, put to sleep and stopped. Otherwise the flags
        // saved in Awake come back and the x and z velocity is cleared.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            //拖动或清道时停止物理运动
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                // The text is removed unless Lab3D.isMouseCtrlButton is set.
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            //恢复物理属性，只保留y方向速度
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // Shadows are on when isAlwaysShowShadow is set or the object is on the Default layer, and
        // off on any other layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;//适用于移动状态
        }

        // The link refresh runs twice. The first run lets UpdateLinkTos read this frame's
        // position; the second runs after UpdateTransFormForLink and the two Fix calls have moved
        // the object, so the link data ends the frame at the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();//作用在gmeObjMain

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    void LateUpdate()
    {
        // LateUpdate runs after every Update. Each system is corrected using its own child's
        // localPosition and a mode of 0 for both bubble systems, 1 for FennerelDian type A and 2
        // for type B.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    public void UpdateLinkByPropertys()
    {
        // Index 0 follows the LinkByCenter child and index 1 follows the root; both entries come
        // from Awake.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = this.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        // Every link-to entry takes the root's world position, which replaces the positions given
        // in Awake.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // The method does nothing while the object is on the Default layer with mouseState 1; the
        // menu center line at its end is skipped too, but Update sets the same value anyway.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            if (Lab3D.mouseState == 1) return;
        }

        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // For any link that is not "fixedLink", the body becomes kinematic and the root snaps
            // to the linked property's position plus relativePosition; when several such links
            // exist, the last one handled decides the position.
            if (linkedTo.linkType != "fixedLink")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For a "fixedLink" off the Default layer, only a single link is followed, and a guid
            // that finds no object is skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
            {
                if (labObj.linkedTos.Count != 1) continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;

            GameObject linkedGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            //仅保留z方向跟随
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGameObject.transform.position.z);
        }

        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;//菜单中心实时读取
    }
}
