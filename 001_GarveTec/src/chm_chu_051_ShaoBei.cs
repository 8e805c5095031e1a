/*
 * Builds and drives one lab container object whose capacity type and size tables are chosen from
 * the name prefix of the GameObject it sits on. Awake creates the LabObjectChem and sets up its
 * limits, output links and menu, then registers it in Lab3D.labObjs. Start fills the labRongQi
 * tables from that capacity type and from scale factors taken from the Body child, and caches the
 * particle systems. Update then refreshes the menu, draws contents, recomputes mass, switches
 * physics on or off while the object is dragged or pouring, and moves the object along its links
 * before clamping it. Awake must run before Start and Update, because both use the labObj that
 * Awake creates.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
//没有数据存在层，一切都从模型中获得
public class chm_chu_051_ShaoBei : MonoBehaviour
{
    /// <summary>
    /// The GameObject this component is on. Awake appends a counter to its name, so each copy gets
    /// a distinct name.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeScreen2DCenter;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    /// <summary>
    /// Body's x scale divided by 0.300. For example, a Body x scale of 0.3 gives 1 and 0.6 gives 2.
    /// It multiplies the HRStep rows, the menu position and the small bottom offsets.
    /// </summary>
    private float initMeshScale;//初始化网格的大小
    /// <summary>
    /// Body's x scale divided by 0.513. It multiplies the pour point, the QDSolidStep offsets and
    /// the upper heights and radii set in Start.
    /// </summary>
    private float initOtherScale;//其他物体的大小
    //倾倒
    private GameObject gmeQingDaoPoint;
    //液体
    private GameObject gmeLiquidMesh;
    //气体
    private GameObject gmeGasMesh;
    //固体
    private GameObject gmeSolidMesh;
    /// <summary>
    /// Passed by ref to DrawAll together with the liquid, gas and KeLi meshes.
    /// </summary>
    private GameObject gmeSolidMeshFenMo;//粉末
    /// <summary>
    /// Has room for 20 entries, but Awake fills only indices 0 to 9, from children named "KeLi0" to
    /// "KeLi9". The rest stay null.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[20];//颗粒
    //沸腾
    private GameObject gmePSQiPaoTypeA;
    /// <summary>
    /// In Start, type A becomes psSolidQiPao and type B becomes psLiquidQiPao.
    /// </summary>
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Stopped in Start, then passed to DrawZhengQi on each Update in which chemContainer.isMiFeng
    /// is false.
    /// </summary>
    public ParticleSystem psParticleSteam;
    //沉淀
    private GameObject gmePSFennerelDianTypeA;
    /// <summary>
    /// LateUpdate passes type A to PSXiuZheng with mode 1 and type B with mode 2. The two bubble
    /// systems use mode 0.
    /// </summary>
    private GameObject gmePSFennerelDianTypeB;
    //实体类
    LabObjectChem labObj;

    //定义物体类型
    string mlType;
    //定义外圆半径
    float halfR;
    /// <summary>
    /// Finds the child objects, chooses mlType from the name prefix, and creates and configures
    /// labObj. Start reads every field set here, so this must run first.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        //2D屏幕中心
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");
        //沸腾
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "sysaowdia_cp1");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "sysaowdib_cp1");
        //沉淀
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "chendian_typea");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "chendian_typeb");
        //获取gmePoint
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GemePoint");
        //转化
        if (gmeObjMain.name.StartsWith("gme_ta_051_shaobei"))
        {
            // Each prefix maps to one mlType and renames the object with the current
            // Lab3D.ObjNameNO before incrementing it. For example, if ObjNameNO is 5, the name
            // becomes "gme_ta_051_shaobei5" and the counter becomes 6. A renamed copy still starts
            // with the same prefix, so it keeps its type. If no prefix matches, mlType stays null
            // and both switches fall through to their error-logging default.
            mlType = "100";
            gmeObjMain.name = "gme_ta_051_shaobei" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("gme_ta_052_shaobei"))
        {
            mlType = "150";
            gmeObjMain.name = "gme_ta_052_shaobei" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("gme_ta_153_xueping"))
        {
            mlType = "200";
            gmeObjMain.name = "gme_ta_153_xueping" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("gme_ta_046_dianhuaichi"))
        {
            mlType = "250";
            gmeObjMain.name = "gme_ta_046_dianhuaichi" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("gme_ta_076_qixiaoping"))
        {
            mlType = "500";
            gmeObjMain.name = "gme_ta_076_qixiaoping" + Lab3D.ObjNameNO++;
        }
        //获取初始尺寸
        initMeshScale = gmeBody.transform.localScale.x / 0.300f; //除以原始尺寸再乘以当前尺寸获得其他尺寸
        initOtherScale = gmeBody.transform.localScale.x / 0.513f; //除以原始尺寸再乘以当前尺寸获得其他尺寸

        #region //内部状态
        //液体
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMeshes");
        //气体
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMeshes");
        //固体
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshes");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FenMo");
        // Looks up children "KeLi0" to "KeLi9" by name prefix.
        for (int iCount = 0; iCount < 10; iCount++)
        {
            gmeSolidMeshKeLi[iCount] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + iCount);
        }
        #endregion

        // labObj is the record that the rest of Lab3D reads. Its chemContainer gets a
        // back-reference to it a few lines below.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just appended to the object's name, but only when one of the
        // prefixes matched.
        labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        //标记物体类型
        switch (mlType)
        {
            // Every case sets the same prefabName and type. Only halfR differs, and it shrinks the
            // allowed desktop box in Awake.
            case "100":
                labObj.prefabName = "CHEM_CHU_051_SHAOBEI";
                labObj.type = "CHEM_CHU_051_SHAOBEI";
                halfR = 0.025f;
                break;
            case "150":
                labObj.prefabName = "CHEM_CHU_051_SHAOBEI";
                labObj.type = "CHEM_CHU_051_SHAOBEI";
                halfR = 0.03f;
                break;
            case "200":
                labObj.prefabName = "CHEM_CHU_051_SHAOBEI";
                labObj.type = "CHEM_CHU_051_SHAOBEI";
                halfR = 0.0325f;
                break;
            case "250":
                labObj.prefabName = "CHEM_CHU_051_SHAOBEI";
                labObj.type = "CHEM_CHU_051_SHAOBEI";
                halfR = 0.035f;
                break;
            case "500":
                labObj.prefabName = "CHEM_CHU_051_SHAOBEI";
                labObj.type = "CHEM_CHU_051_SHAOBEI";
                halfR = 0.0425f;
                break;
            default:
                Debug.LogError("chm_chu_051_ShaoBei: unknown mlType in Awake");
                break;
        }

        #region //输入控件
        //初始位置
        labObj.position0 = transform.position;
        //原始欧拉角
        labObj.eulerAngles0 = transform.eulerAngles;
        //原始的缩放
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        //可以设定xz位置
        labObj.isSeparateXZ = true;
        //是否有刚体
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // Copies the Rigidbody's current settings when one exists. Otherwise it records no
        // rigidbody, no gravity, not kinematic and a mass of 1.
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
            //初始是否使用重力
            labObj.isUseGravity = false;
            //初始是否设定为运动学状态
            labObj.isKinematic = false;
            //初始 质量
            labObj.mass = 1f;
        }
        #endregion

        #region//位置限制
        //位置 是否有坐标轴限制：0：无限制；1：小于等于某值（max）；2：大于等于某值（min）
        labObj.limitPXType = 2;
        // The min/max box is the desktop bounds inset by halfR on x and z. For example, with halfR
        // 0.025 and desktopMin.x -0.5, the minimum x is -0.475. The y bounds are not inset.
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        //欧拉角 是否有坐标轴限制：0：无限制；1：小于等于某值（max）；2：大于等于某值（min）
        labObj.limitEXType = 1;
        // By the legend above, X and Y angles use type 1 (at most max) and Z is unrestricted. Only
        // limitMinEulerAngles is set here.
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //速度 是否有坐标轴限制：0：无限制；1：小于等于某值（max）；2：大于等于某值（min）
        labObj.limitVXType = 1;
        // By the same legend, x and z velocity are capped at 0 from above, and y velocity is
        // floored at -10.
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        #endregion

        #region //输出控件
        //控制水
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ControlWater";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        //控制酸
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ControlH";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        // Only the "100" type uses ry 0.02. Every other type uses 0.01.
        if (mlType == "100")
        {
            linkToProperty.ry = 0.02f;
        }
        else
        {
            linkToProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty);

        //控制碱
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ControlOH";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        //输出空气
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ControlQiQi";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        //输出热气
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ControlZhengQi";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        //控制固体
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ControlGu";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);
        #endregion

        // Called after the link entries and limits are set on labObj, with "Body" as the child
        // name.
        Lab3D.AddTCBoxA(labObj, "Body");

        //菜单
        labObj.isMenuEnable = true;
        // The menu has seven entries, and its position grows with initMeshScale. For example, a
        // factor of 1 gives (30, 30, 0) and 1.5 gives (45, 45, 0). Entries 0 and 1 start at state
        // 1 and the rest at 2. Update rewrites entries 0 and 1 when isMenuAutoControl is set.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "输出水";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "输出酸";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "输出碱";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "输出空气";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "输出热气";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "输出固体";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "输出其他液体";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.settingDialogName = "SettingDialogCHEMShaoBei";

        //加入化学物品集合
        Lab3D.labObjs.Add(labObj);
    }
    /// <summary>
    /// Fills the labRongQi tables from initMeshScale, initOtherScale and mlType, and caches the
    /// particle systems. It then reapplies the stored transform and runs the link, clamp and Update
    /// steps once.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        psParticleSteam.Stop();

        // HRStep holds HRCount = 9 rows of two values, each multiplied by initMeshScale. Column 0
        // rises from 0.002 to 0.0688 and column 1 from 0.0159 to 0.0267. The array is sized from
        // HRCount, so the two must agree.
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
        // Called only after every HRStep row is filled.
        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        // Offsets like this use initOtherScale, while the bottom offsets use initMeshScale.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.117520f * initOtherScale, 0);
        //输出固体
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Only the 0.1172 part is scaled. The extra 0.05 is a fixed amount.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        //输出气体
        switch (mlType)
        {
            case "500":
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
                break;
            case "250":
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
                break;
            case "200":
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
                break;
            case "150":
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
                break;
            case "100":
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
                break;
            default:
                Debug.LogError("chm_chu_051_ShaoBei: unknown mlType in Start");
                break;
        }

        //输出液体
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 70f;
        labObj.labRongQi.QDStep[1, 1] = 20 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 60f;
        labObj.labRongQi.QDStep[2, 1] = 100 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 50f;
        labObj.labRongQi.QDStep[3, 1] = 250 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 40f;
        labObj.labRongQi.QDStep[4, 1] = 350 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 400 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0f;
        labObj.labRongQi.QDStep[6, 0] = 20f;
        labObj.labRongQi.QDStep[6, 1] = 500 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0f;
        labObj.labRongQi.QDStep[7, 0] = 15f;
        labObj.labRongQi.QDStep[7, 1] = 650 * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[7, 2] = 0f;

        // fMaxV is the last HVStep column-1 value times 1e-6, so "100" gives 125e-6 and "500"
        // gives 650e-6. It must run after the HVStep switch, and initGasDX runs after fMaxV is
        // set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);
        //沸腾
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();
        //沉淀
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Reapplies the transform recorded in Awake. Rotation is reset to identity before Rotate
        // adds eulerAngles0, so no earlier rotation accumulates.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps position and velocity, then refreshes the link data. Update is also called
        // directly here, so its drawing and link steps run once during Start as well as each
        // frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    /// <summary>
    /// Runs after Update each frame and calls PSXiuZheng for all four particle systems, passing
    /// each one's local position and a mode of 0, 0, 1 or 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        //沸腾
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        //沉淀
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Per-frame order: menu state, drawing, pouring and overflow handling, mass, physics toggle,
    /// shadows, then links and clamping.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        labObj.chemContainer.isMiFeng = false;
        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entries set to -1 are left alone. Entry 0 is set to 1, then cleared to 0 if the
            // container is sealed, pouring, isDaoZhi is set, or anything is linked to it.
            if (labObj.labMenu.iMenuState[0] != -1)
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
                // Entry 1 stays at 1 only while isDaoZhi or isQingDao is set.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // The meshes and particle objects are passed by ref to the labRongQi drawing methods.
        // DealQingDao and DealYiChu run after the drawing.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        //质量
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjLinked = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object is left out of the sum only while it is on the RelatedObject layer
            // and mouseState is 1.
            if (Lab3D.mouseState != 1 || labObjLinked.gmeObj.layer != LayerMask.NameToLayer("RelatedObject"))
            {
                labObj.mass += labObjLinked.mass;
            }
        }

        //界面
        if (gmeTextNoraml != null)
        {
            // Places the text at the screen point of the GemePoint child. This is skipped while
            // the text object is null.
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is on the RelatedObject layer with mouseState 1, or is pouring, gravity
        // is turned off and the body is stopped and put to sleep. Otherwise the stored gravity and
        // kinematic settings are restored and horizontal velocity is cleared while y velocity is
        // kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("RelatedObject") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }
            // The text object is destroyed here unless Lab3D.isMouseCtrlButton is set.
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }

        // Body casts shadows when isAlwaysShowShadow is set or the object is on the RelatedObject
        // layer. Otherwise shadows are off.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("RelatedObject"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link data is refreshed, linked objects are updated, and then this object follows its
        // links. Position and velocity are clamped after that, and link data is refreshed again so
        // link positions match the clamped transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Stored on the menu every frame so it follows the object's current position.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
    /// <summary>
    /// Has an empty body and does nothing when Start and Update call it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// The switch has only a default branch, so every entry's position is set to the object's world
    /// position whatever its linkType.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            switch (linkToProperty.linkType)
            {
                default:
                    linkToProperty.position = labObj.gmeObj.transform.position;
                    break;
            }
        }
    }
    /// <summary>
    /// Moves this object to follow its links, except while it is on the RelatedObject layer with
    /// mouseState 1. For a link that is not ControlLiquid, the body becomes kinematic and the
    /// position snaps to the link position plus relativePosition. A ControlLiquid link copies only
    /// the linked object's z, and only when this object is on RelatedObject or has exactly one
    /// link. For example, (0.1, 0.8, 0.2) linked to an object at z 0.35 becomes (0.1, 0.8, 0.35).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("RelatedObject") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "ControlLiquid")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("RelatedObject") || labObj.linkedTos.Count == 1)
            {
                LabObject labObjLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                // A link whose guid no longer finds an object is skipped.
                if (labObjLinked == null) continue;
                GameObject gmeLinked = labObjLinked.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
        // Updated here as well because the position may have just changed.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
