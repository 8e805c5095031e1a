/*
 * Turns one beaker prefab into a registered lab object: Awake reads the capacity from the object
 * name, gives it a numbered name and fills a LabObjectChem with movement limits, link properties
 * and an eight-item menu, then adds it to Lab3D.labObjs. Start fills the container tables in
 * labRongQi, builds the meshes, stores the particle systems and puts back the transform saved in
 * Awake. Each frame, Update draws the contents, sets the particle speed, adds the contents and
 * linked objects to the mass, switches physics between held and free, and follows links.
 * LateUpdate then calls PSXiuZheng on the four particle systems. Awake must run before Start,
 * because Start reads mlType, the scale factors and the child objects that Awake looks up.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_chu_006_ShaoBei : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeScreen2DCenter;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    /// <summary>
    /// Size factor taken from the body's x scale, with 0.3 counted as 1: a scale of 0.6 gives 2. It
    /// multiplies the bottom heights and the HRStep table.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// The same body scale with 0.513 counted as 1. It scales the pour point, the upper heights and
    /// the tube axis.
    /// </summary>
    private float initOtherScale;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children whose names start with "KeLi0" to "KeLi9".
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public and never set in this class, so it has to be assigned from outside before Start,
    /// which calls Stop on it.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Capacity text "100", "150", "200", "250" or "500", taken from the name prefix. It chooses
    /// the table branches and is parsed as a number for QDStep.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Set per capacity in Awake. It moves the allowed x and z range in from each desktop edge.
    /// </summary>
    private float halfR;

    private GameObject gmePS;
    /// <summary>
    /// Filled in Start with one entry per child of the "PS" object. Index counts how many are
    /// filled, and Update loops over that count.
    /// </summary>
    private ParticleSystem[] PaS;
    private int Index;
    /// <summary>
    /// When true, Update sets every playing system in PaS to speed 0, even while the beaker is
    /// upside down.
    /// </summary>
    public bool _Stop;

    /// <summary>
    /// Finds the child objects, fixes the capacity and a unique name, and fills labObj with limits,
    /// links and the menu before adding it to the shared list. Start depends on all of it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        Lab3D.LinkToProperty linkToProperty;
        Rigidbody rigidBody;

        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "圆柱");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPao_1");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDian_1");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDian");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // Only these five prefixes are handled. With any other name, mlType stays null, the later
        // chain logs an error and halfR stays 0. The counter is read and then incremented: if
        // ObjNameNO is 5, the name becomes "nSB_1005" and the counter becomes 6.
        if (gmeObjMain.name.StartsWith("nSB_100"))
        {
            mlType = "100";
            gmeObjMain.name = "nSB_100" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("nSB_150"))
        {
            mlType = "150";
            gmeObjMain.name = "nSB_150" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("nSB_200"))
        {
            mlType = "200";
            gmeObjMain.name = "nSB_200" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("nSB_250"))
        {
            mlType = "250";
            gmeObjMain.name = "nSB_250" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("nSB_500"))
        {
            mlType = "500";
            gmeObjMain.name = "nSB_500" + Lab3D.ObjNameNO++;
        }

        // Reads the body scale before any children are looked up, so gmeBody has to be found by
        // the "圆柱" prefix.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Fenmo");
        // Every prefix from "KeLi0" to "KeLi9" is looked up, whether or not such a child exists.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + i);
        }
        gmePS = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS");

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        // Read after the rename, so the registered name carries the counter suffix.
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just appended to the name, so the shown label and the object
        // name share that number.
        labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        string sType = mlType;
        if (sType == "100")
        {
            labObj.prefabName = "nShaoBei100";
            labObj.type = "100mL烧杯";
            halfR = 0.025f;
        }
        else if (sType == "150")
        {
            labObj.prefabName = "nShaoBei150";
            labObj.type = "150mL烧杯";
            halfR = 0.03f;
        }
        else if (sType == "200")
        {
            labObj.prefabName = "nShaoBei200";
            labObj.type = "200mL烧杯";
            halfR = 0.0325f;
        }
        else if (sType == "250")
        {
            labObj.prefabName = "nShaoBei250";
            labObj.type = "250mL烧杯";
            halfR = 0.035f;
        }
        else if (sType == "500")
        {
            labObj.prefabName = "nShaoBei500";
            labObj.type = "500mL烧杯";
            halfR = 0.0425f;
        }
        else
        {
            Debug.LogError("脚本名与模型名不一致！");
        }

        // Saves the transform as it is in Awake. Start writes it back after its setup.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Without a Rigidbody, the physics flags are stored as false and the mass defaults to 1.
        rigidBody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidBody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigidBody.useGravity;
            labObj.isKinematic = rigidBody.isKinematic;
            labObj.mass = rigidBody.mass;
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
        // Pulls x and z in by halfR from the desktop bounds, with y unchanged. For the 250 type,
        // 0.035 is trimmed from each x and z edge.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Together with the type codes above, this range allows only a downward y velocity of up
        // to 10, with 0 for x and z.
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        // Six link properties follow, each tied to the "圆柱" child. UpdateLinkToPropertys later
        // writes the object position into all of them.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "体柱范围坐标";
        linkToProperty.linkNameSW = "圆柱";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "体柱范围旋转";
        linkToProperty.linkNameSW = "圆柱";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        // Only the 100 type uses ry 0.02. Every other capacity uses 0.01.
        if (mlType == "100")
        {
            linkToProperty.ry = 0.02f;
        }
        else
        {
            linkToProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "底面范围坐标";
        linkToProperty.linkNameSW = "圆柱";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "体柱范围坐标A";
        linkToProperty.linkNameSW = "圆柱";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "体柱范围坐标B";
        linkToProperty.linkNameSW = "圆柱";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "底面范围坐标A";
        linkToProperty.linkNameSW = "圆柱";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "圆柱");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body scale: at initMeshScale 2 it is (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 8;
        labObj.labMenu.strMenu = new string[8];
        // One state per entry in strMenu, index for index. Update rewrites entries 1 and 7 when
        // menu auto control is on.
        labObj.labMenu.iMenuState = new int[8];
        labObj.labMenu.strMenu[0] = "删除";
        labObj.labMenu.strMenu[1] = "移动";
        labObj.labMenu.strMenu[2] = "显示名称";
        labObj.labMenu.strMenu[3] = "显示仪器信息";
        labObj.labMenu.strMenu[4] = "操作提示";
        labObj.labMenu.strMenu[5] = "参数设置";
        labObj.labMenu.strMenu[6] = "碰撞体";
        labObj.labMenu.strMenu[7] = "设为缓慢运动";
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.iMenuState[6] = 0;
        labObj.labMenu.iMenuState[7] = 1;
        labObj.settingDialogName = "ContainerSetting";

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Finishes setup that needs Awake's results: particle arrays, the container tables, the
    /// default particle systems stopped, the saved transform restored, and one Update run.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        psParticleSteam.Stop();

        // The array size is the child count of the "PS" object. Index grows once per child, so
        // after this loop it equals that count.
        PaS = new ParticleSystem[gmePS.transform.childCount];
        foreach (Transform go in gmePS.transform)
        {
            PaS[Index] = go.GetComponent<ParticleSystem>();
            Index++;
        }

        // Nine rows of two values, both multiplied by initMeshScale. At scale 1, row 0 is (0.002,
        // 0.0159).
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

        // Runs after HRStep is filled and gets the same scale factor.
        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);

        // Three symmetric rows: -90 gives +0.04 scaled, 0 gives 0, and 90 gives -0.04 scaled.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // The 0.05 is added after scaling: at initOtherScale 1 the value is 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Each branch lists pairs from the bottom height with 0 up to a top entry past the nominal
        // capacity. For the 100 type the pairs are 20, 100 and then 125 at height 0.1172 *
        // initOtherScale. Other names fall through to the error log and leave HVStep unset.
        string sType = mlType;
        if (sType == "500")
        {
            labObj.labRongQi.HVCount = 7;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;
            labObj.labRongQi.HVStep[1, 0] = 0.0262f;
            labObj.labRongQi.HVStep[1, 1] = 100f;
            labObj.labRongQi.HVStep[2, 0] = 0.04419f;
            labObj.labRongQi.HVStep[2, 1] = 200f;
            labObj.labRongQi.HVStep[3, 0] = 0.0622f;
            labObj.labRongQi.HVStep[3, 1] = 300f;
            labObj.labRongQi.HVStep[4, 0] = 0.0802f;
            labObj.labRongQi.HVStep[4, 1] = 400f;
            labObj.labRongQi.HVStep[5, 0] = 0.0982f;
            labObj.labRongQi.HVStep[5, 1] = 500f;
            labObj.labRongQi.HVStep[6, 0] = 0.1172f;
            labObj.labRongQi.HVStep[6, 1] = 650f;
        }
        else if (sType == "250")
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;
            labObj.labRongQi.HVStep[1, 0] = 0.0216f;
            labObj.labRongQi.HVStep[1, 1] = 50f;
            labObj.labRongQi.HVStep[2, 0] = 0.0789f;
            labObj.labRongQi.HVStep[2, 1] = 250f;
            labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
            labObj.labRongQi.HVStep[3, 1] = 310f;
        }
        else if (sType == "200")
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;
            labObj.labRongQi.HVStep[1, 0] = 0.01937f;
            labObj.labRongQi.HVStep[1, 1] = 40f;
            labObj.labRongQi.HVStep[2, 0] = 0.0724f;
            labObj.labRongQi.HVStep[2, 1] = 200f;
            labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
            labObj.labRongQi.HVStep[3, 1] = 250f;
        }
        else if (sType == "150")
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;
            labObj.labRongQi.HVStep[1, 0] = 0.01882f;
            labObj.labRongQi.HVStep[1, 1] = 30f;
            labObj.labRongQi.HVStep[2, 0] = 0.06692f;
            labObj.labRongQi.HVStep[2, 1] = 150f;
            labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
            labObj.labRongQi.HVStep[3, 1] = 185f;
        }
        else if (sType == "100")
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;
            labObj.labRongQi.HVStep[1, 0] = 0.01475f;
            labObj.labRongQi.HVStep[1, 1] = 20f;
            labObj.labRongQi.HVStep[2, 0] = 0.05693f;
            labObj.labRongQi.HVStep[2, 1] = 100f;
            labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
            labObj.labRongQi.HVStep[3, 1] = 125f;
        }
        else
        {
            Debug.LogError("烧杯容量未设置！");
        }

        // Eight rows. Column 0 falls from 90 to 15, column 2 stays 0, and column 1 scales a
        // 500-based figure by capacity/500. For the 250 type, row 1 is 20 * 250 / 500 = 10 and row
        // 7 is 650 * 250 / 500 = 325. mlType has to hold a number here.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 70;
        labObj.labRongQi.QDStep[1, 1] = 20 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 100 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[3, 1] = 250 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[4, 1] = 350 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 400 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 20;
        labObj.labRongQi.QDStep[6, 1] = 500 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0;
        labObj.labRongQi.QDStep[7, 0] = 15;
        labObj.labRongQi.QDStep[7, 1] = 650 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[7, 2] = 0;

        // Takes the volume in the last HVStep row and multiplies it by 1e-6: for the 500 type, 650
        // gives 6.5e-4. HVStep must already be filled for this capacity.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // Each default system keeps its emission and shape modules in labRongQi and starts
        // stopped. The Draw calls in Update decide when they play.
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

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity and then rotating by the saved Euler angles gives the rotation
        // from Awake again, so earlier setup cannot leave a changed pose.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored pose to the limits set in Awake before the first link update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame's drawing, physics and link logic at once, so contents and links are in
        // place before the first frame.
        Update();
    }

    /// <summary>
    /// Runs after every Update, so PSXiuZheng sees this frame's final transforms. Each system is
    /// passed with its child's local position and a mode of 0, 0, 1 or 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Order matters here: particle speed, orientation and menu state first, then drawing, mass,
    /// the physics mode and shadows, and links last.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        Rigidbody rigidBody;

        // Systems that are playing get speed 0.02 first. The next block sets them to 0 unless the
        // beaker is upside down and _Stop is false, so they only run slowly when upside down.
        if (gmePS.activeSelf)
        {
            for (int i = 0; i < Index; i++)
            {
                if (PaS[i].isPlaying)
                {
                    PaS[i].playbackSpeed = 0.02f;
                }
            }
        }

        if (!labObj.labRongQi.isDaoZhi || _Stop)
        {
            for (int j = 0; j < Index; j++)
            {
                if (PaS[j].isPlaying)
                {
                    PaS[j].playbackSpeed = 0f;
                }
            }
        }

        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // While upside down, menu item 7 is turned off, the rotation is held at z = 180 by
            // both the limit and the transform, gravity is turned off, and the height is kept at
            // least 0.0724.
            if (labObj.labRongQi.isDaoZhi)
            {
                labObj.labMenu.iMenuState[7] = 0;
                labObj.limitMinEulerAngles = new Vector3(0, 0, 180);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
                labObj.isUseGravity = false;

                if (gmeObjMain.transform.position.y < 0.0724f)
                {
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, 0.0724f, gmeObjMain.transform.position.z);
                }

                // GetYPIndex gives -1 when the substance is absent, so the amount is read only
                // when it is present. Above 0.1, both FennerelDian systems are stopped and cleared
                // and the YP list is emptied.
                if (labObj.chemContainer.GetYPIndex("NaCl") != -1 && labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("NaCl")] > 0.1f)
                {
                    gmePSFennerelDianTypeA.GetComponent<ParticleSystem>().Stop();
                    gmePSFennerelDianTypeA.GetComponent<ParticleSystem>().Clear();
                    gmePSFennerelDianTypeB.GetComponent<ParticleSystem>().Stop();
                    gmePSFennerelDianTypeB.GetComponent<ParticleSystem>().Clear();
                    labObj.chemContainer.ClearYP();
                }
            }
            else
            {
                // When upright, gravity is back on, menu item 7 is enabled and the rotation is
                // reset to zero.
                labObj.labMenu.iMenuState[7] = 1;
                labObj.isUseGravity = true;
                labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        // Reset every frame before the three Draw calls. The steam is drawn only if it is still
        // false after them.
        labObj.chemContainer.isMiFeng = false;

        // A state of -1 is never changed here. Otherwise move item 1 gets state 1 while upside
        // down or pouring, and 0 otherwise.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl && labObj.labMenu.iMenuState[1] != -1)
        {
            labObj.labMenu.iMenuState[1] = 1;
            if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
            {
                labObj.labMenu.iMenuState[1] = 0;
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // The mass is rebuilt every frame instead of accumulated: the Rigidbody mass (or 0 without
        // one), plus all_zhi_liang * 0.001, minus all_fuli, plus each linked object's mass. With a
        // Rigidbody mass of 1 and all_zhi_liang of 200, the first part is 1.2.
        labObj.mass = 0f;
        rigidBody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidBody != null)
        {
            labObj.mass = rigidBody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // Linked objects on the HideObj3D layer are left out of the mass while mouseState is
            // 1.
            if (Lab3D.mouseState == 1 && linkObj.gmeObj.layer == LayerMask.NameToLayer("HideObj3D"))
            {
                continue;
            }
            labObj.mass += linkObj.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While dragged on the hide layer or while pouring, the body sleeps with no gravity and no
        // velocity. Otherwise the saved gravity and kinematic flags are put back and only the
        // vertical velocity is kept, which stops sideways drift.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("HideObj3D") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            // The text object is destroyed unless the Ctrl button flag is set. Destroy takes
            // effect at the end of the frame.
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are on when always-show is set or the object is on the hide layer, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("HideObj3D"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // The link properties are refreshed before and after the links move and the limits clamp
        // the pose, so any object that reads them this frame sees the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Saves the screen-centre child position for the menu after the transform has settled this
        // frame.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Every link property gets the object's current world position, with no offset for its link
    /// type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Moves this object to follow the objects it is linked to. Nothing moves while it is being
    /// dragged on the hide layer.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("HideObj3D") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject gmeObj;

            // Any link type other than "绝对偏移" makes the body kinematic and places it at the linked
            // property's position plus the stored offset.
            if (linkedTo.linkType != "绝对偏移")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // The "绝对偏移" type is applied only on the hide layer or when it is the only link. It
            // then copies only the z coordinate of the linked object and keeps x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("HideObj3D") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            // Links whose guid no longer matches a registered object are skipped.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
        }

        // Set again here because this method can move the object after Update has saved the
        // position.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
