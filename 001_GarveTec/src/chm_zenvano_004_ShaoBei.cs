/*
 * Builds and drives one container object in the 3D chemistry lab scene. Awake reads its variant
 * from the prefab name, renames the object, and registers a LabObjectChem with its physics limits
 * in Lab3D.labObjs. Start needs the variant and scale factors set in Awake. It fills the labRongQi
 * tables for heating steps, liquid height against volume, QDStep and solid placement, caches and
 * stops the particle systems, restores the saved transform and runs Update once. Each frame Update
 * redraws the contents, recomputes mass and switches physics and shadows, and LateUpdate then
 * adjusts the particle systems.
 */
using UnityEngine;

public class chm_zenvano_004_ShaoBei : MonoBehaviour
{
    #region 机体成员 mark
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeScreen2DCenter;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;

    /// <summary>
    /// Body x-scale divided by 0.300, so a body at scale 0.3 gives 1 and one at 0.6 gives 2.
    /// Heights taken from the mesh are multiplied by it.
    /// </summary>
    private float initMeshScale;            //2022.01.18随机机体
    /// <summary>
    /// Body x-scale divided by 0.513. Heights and radii near the rim use this factor instead of
    /// initMeshScale.
    /// </summary>
    private float initOtherScale;           //2022.08.20机体折流管煤气管尺寸

    //2020.12.24通用部分
    private GameObject gmeQingDaoPoint;

    //制取和收集网格：液体，固体，气体
    private GameObject gmeLiquidMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by the prefixes "Mesh_Solid_KeLi0" through "Mesh_Solid_KeLi9" and passed
    /// by ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    //气泡---------------------
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public and never assigned in this class, so it must be set from outside before Start, which
    /// calls Stop on it.
    /// </summary>
    public ParticleSystem psParticleSteam;
    //沉淀---------------------
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// 该物体是交给'3D实验构造器'管理的，所以以下物体是该物体专属的
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// Holds "500", "30" or "100", set in Awake from the prefab name. Start's switch and
    /// float.Parse calls depend on it, as do halfR and the QDStep volume scaling.
    /// </summary>
    private string mlType;//磨砂烧杯粒度

    //2020.04.09
    private float halfR;
    #endregion

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "yqDao_Body");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "I_2Dlab_Screen_2DCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_QiPao_TypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_QiPao_TypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_FennerelDian_TypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_FennerelDian_TypeB");

        /*2020.05.11*/
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "yqYaoPinDi_PointText");

        // The variant test must run before the rename below, because the new name drops the
        // "I_3Dlab_" prefix these checks look for.
        if (gmeObjMain.name.StartsWith("I_3Dlab_chm_zenvano_004_010_1"))
        {
            mlType = "500";
            // Post-increment: with Lab3D.ObjNameNO at 7 the object becomes
            // "chm_zenvano_004_010_1_7" and the counter moves to 8.
            gmeObjMain.name = "chm_zenvano_004_010_1_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("I_3Dlab_chm_zenvano_004_010_2"))
        {
            mlType = "30";
            gmeObjMain.name = "chm_zenvano_004_010_2_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("I_3Dlab_chm_zenvano_004_010_3"))
        {
            mlType = "100";
            gmeObjMain.name = "chm_zenvano_004_010_3_" + Lab3D.ObjNameNO++;
        }

        // Both factors are read from the body before Start, which scales every table from them.
        initMeshScale = gmeBody.transform.localScale.x / 0.300f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;//2022.08.20

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Mesh_Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Mesh_Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Mesh_Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Mesh_Solid_FenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Mesh_Solid_KeLi" + i.ToString());
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Subtracts 1 to reuse the number just taken by the rename, so the example above gives
        // "ShaoBei_7".
        labObj.showName = "ShaoBei_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        switch (mlType)
        {
            case "500":
                labObj.prefabName = "I_3Dlab_chm_zenvano_004_010_1";
                labObj.type = "chm_zenvano_004_010_1_0";
                // halfR insets the allowed desktop area on x and z. For this variant
                // limitMinPosition.x is desktopMin.x + 0.025.
                halfR = 0.025f;
                break;
            case "30":
                labObj.prefabName = "I_3Dlab_chm_zenvano_004_010_2";
                labObj.type = "chm_zenvano_004_010_2_0";
                halfR = 0.030f;
                break;
            case "100":
                labObj.prefabName = "I_3Dlab_chm_zenvano_004_010_3";
                labObj.type = "chm_zenvano_004_010_3_0";
                halfR = 0.0325f;
                break;
            default:
                Debug.LogError("chm_zenvano_004_ShaoBei: unknown beaker type");
                break;
        }

        // Snapshot of the spawn transform. Start writes these values back onto the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Rigidbody settings are saved here so Update can restore gravity and kinematic state
        // after dragging or isQingDao ends.
        Rigidbody rgb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rgb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rgb.useGravity;
            labObj.isKinematic = rgb.isKinematic;
            labObj.mass = rgb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        //新加-3 基本，视稳定性(限定＊位置)
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        //球的坐标基于中心，所以需要规划范围坐标为球心所能移动的范围
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        // Only x and z are shrunk by halfR. The y bounds are the desktop's own.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
                Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        //新加-1 基本，视离散性(限定是否可以离支架否)
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        //新加-2 基本，视重力影响(限定＊速度)
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // The velocity range runs from -10 to 0 on y, with 0 on both x and z.
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        // Registering the object is the last step, so it only joins Lab3D.labObjs once its limits
        // are filled in.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        psParticleSteam.Stop();

        /*水浴加热高度步进*/
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        // Nine rows of two values, each scaled by initMeshScale. At scale 1 row 0 is (0.002,
        // 0.0159) and row 8 is (0.0688, 0.0267).
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.010f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale; labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale; labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

        /*初始制取和收集网格*/
        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.060f * initOtherScale, 0.11752f * initOtherScale, 0f);

        //小型固体颗粒物制备[2020.04.14]
        labObj.labRongQi.QDSolidCount = 3; labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Three rows, symmetric about the middle: -90 with +0.04, 0 with 0, and 90 with -0.04, the
        // offsets scaled by initOtherScale.
        labObj.labRongQi.QDSolidStep[0, 0] = -90f; labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.00f; labObj.labRongQi.QDSolidStep[1, 1] = 0.00f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90.0f; labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // A fixed 0.05 is added on top of the scaled rim height and is not scaled itself.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.040f * initOtherScale;

        //*粒度类型*==>液面高度与体积
        switch (mlType)
        {
            // Each variant uses four rows of height and volume, both rising. Row 0 is the scaled
            // bottom at volume 0, the middle heights are unscaled constants, and the last height
            // equals 0.1172 * initOtherScale.
            case "100":
                labObj.labRongQi.HVCount = 4; labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f; labObj.labRongQi.HVStep[1, 1] = 40f;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f; labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 250f;
                break;
            case "30":
                labObj.labRongQi.HVCount = 4; labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f; labObj.labRongQi.HVStep[1, 1] = 30f;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f; labObj.labRongQi.HVStep[2, 1] = 150f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 185f;
                break;
            case "500":
                labObj.labRongQi.HVCount = 4; labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f; labObj.labRongQi.HVStep[1, 1] = 20f;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f; labObj.labRongQi.HVStep[2, 1] = 100f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f; labObj.labRongQi.HVStep[3, 1] = 125f;
                break;
            default:
                Debug.LogError("chm_zenvano_004_ShaoBei: unknown beaker type");
                break;
        }

        /*先排气法收集，后带火星收集*/
        labObj.labRongQi.QDCount = 8; labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f; labObj.labRongQi.QDStep[0, 1] = 0f; labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 70f; labObj.labRongQi.QDStep[1, 1] = 20f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 60f; labObj.labRongQi.QDStep[2, 1] = 100f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 50f; labObj.labRongQi.QDStep[3, 1] = 250f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 40f; labObj.labRongQi.QDStep[4, 1] = 350f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30f; labObj.labRongQi.QDStep[5, 1] = 400f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[5, 2] = 0f;
        labObj.labRongQi.QDStep[6, 0] = 20f; labObj.labRongQi.QDStep[6, 1] = 500f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[6, 2] = 0f;
        labObj.labRongQi.QDStep[7, 0] = 15f; labObj.labRongQi.QDStep[7, 1] = 650f * float.Parse(mlType) / 500f; labObj.labRongQi.QDStep[7, 2] = 0f;

        // The last HVStep volume times 1e-6. For "100" that is 250 * 1e-6 = 0.00025. Must follow
        // the switch that fills HVStep.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        // Called after fMaxV is set, so the gas setup sees this container's capacity.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

        /*22.气泡粒子获取，默认关闭*/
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
        // Rotation is reset to identity before Rotate so the saved Euler angles are applied from
        // scratch rather than added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Runs one Update pass during Start so meshes, mass and physics state are set before the
        // first frame.
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so this sees the particle systems after Update has
        // drawn them. Both bubble systems pass 0 as the last argument, and the other two pass 1
        // and 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    // Update is called once per frame
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        labObj.chemContainer.isMiFeng = false;

        /*1.半自动菜单状态*/
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A slot already at -1 is left alone. Slot 0 becomes 1 unless isQingDao, isDaoZhi or
            // any linked-by entry sets it to 0.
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
                // Slot 1 is enabled only while isDaoZhi or isQingDao is set.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
        }

        /*2.显示制取网格与粒子效果*/
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        /*3.质量描述*/
        labObj.mass = 0f;
        Rigidbody rgb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rgb != null) labObj.mass = rgb.mass;
        // Total mass is the body mass plus all_zhi_liang * 0.001 minus all_fuli. A body of 0.2
        // with all_zhi_liang 50 and all_fuli 0 gives 0.25.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linked in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(linked.linkByGuid);
            // Linked objects being dragged (layer "Z_Ignore" while mouseState is 1) are left out
            // of the sum.
            if (Lab3D.mouseState == 1 && linkedObj.gmeObj.layer == LayerMask.NameToLayer("Z_Ignore"))
                continue;
            labObj.mass += linkedObj.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        /*4.移动或清道时关闭动力学*/
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Z_Ignore") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (rgb != null)
            {
                rgb.useGravity = false;
                rgb.isKinematic = false;
                rgb.Sleep();
                rgb.velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (rgb != null)
        {
            // Otherwise the settings saved in Awake come back, and only vertical velocity is kept,
            // so the object can fall but not slide.
            rgb.useGravity = labObj.isUseGravity;
            rgb.isKinematic = labObj.isKinematic;
            rgb.WakeUp();
            rgb.velocity = new Vector3(0f, rgb.velocity.y, 0f);
        }

        /*5.阴影*/
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Z_Ignore"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
    }
    /*2.被关联对象的处理方法*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Link following is skipped while this object is being dragged. The 2D screen position
        // below is then left unchanged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Z_Ignore") && Lab3D.mouseState == 1)
            return;
        foreach (Lab3D.LinkedTo linked in labObj.linkedTos)
        {
            if (linked.linkType != "Link_Absolute")
            {
                // For any link type other than "Link_Absolute", the body is made kinematic and
                // placed at the linked property's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linked.linkByProperty.position + linked.relativePosition;
                continue;
            }
            // Absolute links are applied only while on the "Z_Ignore" layer or when there is
            // exactly one link. Targets that cannot be found are skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Z_Ignore") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(linked.guid) == null) continue;
            GameObject gmeObjTo = Lab3D.FindLabObjectByGuid(linked.guid).gmeObj;
            // Only z is copied from the target, while x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y, gmeObjTo.transform.position.z);/*锁定XY*/
        }
        // Runs after the loop even when there are no links, keeping the menu's 2D anchor at the
        // child's current position.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;/*2018.07.30挂载网格*/
    }
}
