/*
 * Simulates one test tube in a Unity lab scene. Awake reads the prefab name to pick a capacity and
 * renames the object. It then finds the tube's child parts and builds a LabObjectChem record with
 * motion limits, link points and an 11-entry menu, which it adds to Lab3D.labObjs. Start fills the
 * container's wall, volume, pour and solid tables from scale factors computed in Awake, hooks up
 * the particle effects and calls Update once. Each frame Update tests whether the mouth is sealed,
 * recalculates menu states, forces the tilt angle, draws the contents, runs a timed shake on a
 * spawned stand and re-solves links and limits; LateUpdate then runs CheckState, which sets the
 * liquid color from the amounts of C6H5OH, JJL and NaOH, and realigns the effects.
 */
using UnityEngine;
using DG.Tweening;

public partial class chm_zenvano_117_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Pose saved when a shake starts and written back when it ends, because the tube is repeatedly
    /// parented to the spawned shaker while the shake runs.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    #region 全局对象
    /// <summary>
    /// 机身
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// 中点连线
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// 试管口连线
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// 击中点
    /// </summary>
    private GameObject hitPoint;
    /// <summary>
    /// 放置震荡器
    /// </summary>
    private GameObject gmeShake;
    /// <summary>
    /// 液体
    /// </summary>
    private GameObject gmeLiquidMesh;

    /// <summary>
    /// Renderer.material gives this renderer its own material instance, so the color changes made
    /// in CheckState affect only this tube.
    /// </summary>
    private Material liquidMaterial;

    /// <summary>
    /// Body x scale relative to the reference 0.024; every radius in Start and the menu offset are
    /// multiplied by it, so a body x scale of 0.048 doubles them all.
    /// </summary>
    private float initMeshScaleX;
    /// <summary>
    /// Body y scale relative to the reference 0.02146; multiplies every height in the shape tables
    /// built in Start.
    /// </summary>
    private float initMeshScaleY;

    /// <summary>
    /// Capacity relative to the 98ml tube, used to scale the volume columns of the tables in Start.
    /// </summary>
    private float initmlScale;


    /// <summary>
    /// 气体
    /// </summary>
    private GameObject gmeGasMesh;
    /// <summary>
    /// 固体
    /// </summary>
    private GameObject gmeSolidMesh;
    /// <summary>
    /// 固体粉末
    /// </summary>
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// 固体颗粒
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// 固体气泡特效
    /// </summary>
    private GameObject gmePSQiPaoTypeA;
    /// <summary>
    /// 液体气泡特效
    /// </summary>
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// 蒸汽特效
    /// </summary>
    public ParticleSystem psParticleSteam;
    /// <summary>
    /// 沉淀特效
    /// </summary>
    private GameObject gmePSFennerelDianTypeA;
    /// <summary>
    /// 沉淀特效
    /// </summary>
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// 实验对象
    /// </summary>
    private LabObjectChem labObj;


    /// <summary>
    /// Size label chosen in Awake from the prefab name; it stays null when no prefix matches, which
    /// sends both switches in Awake to their default branches. Its first two characters are also
    /// parsed as a number to place the shaker.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Nominal capacity for the chosen size; it feeds only initmlScale.
    /// </summary>
    private float fml;
    #endregion

    #region 对中和返回用
    /// <summary>
    /// Margin kept between the tube and the desktop edges in x and z when the position limits are
    /// built; every size sets 0.03.
    /// </summary>
    private float halfR;
    #endregion

    #region 震荡用户
    /// <summary>
    /// Time.time at the start of a shake; the shake ends once more than lifeTimeZD has passed since
    /// this value.
    /// </summary>
    private float startTimeZD;

    /// <summary>
    /// True while a shaker instance exists for this tube; set when a shake starts and cleared when
    /// its time runs out.
    /// </summary>
    private bool isShaking;
    #endregion

    #region 秒表区
    /// <summary>
    /// Stopwatch child; it is shown, detached and started when a shake begins with all three
    /// reagents present, and stopped by CheckState when a fade finishes.
    /// </summary>
    private GameObject gmeMiaoBiao;
    #endregion

    #region 全局数据
    /// <summary>
    /// 计时器
    /// </summary>
    private float timer;
    /// <summary>
    /// Indices returned by GetYPIndex and refreshed at the top of CheckState each frame; -1 means
    /// the substance is absent.
    /// </summary>
    private int indexC6H5OH;
    private int indexJJL;
    private int indexNaOH;
    /// <summary>
    /// Target fade duration in timer units, where timer advances at twice real time. CheckState
    /// assigns 27 for a full tube, 59 for a shake of a linked tube, 18 or 30 at wendu of 30 or
    /// more, and 15 or 8 for a high JJL ratio.
    /// </summary>
    private int changeColorTime;
    /// <summary>
    /// Becomes true on the first shake that does not find the tube full; later shakes of a tube
    /// with something at the mouth then select the 59 duration.
    /// </summary>
    private bool hasZhenDang;
    /// <summary>
    /// Last color written during a fade; a shake that finds the tube full freezes the liquid at
    /// this value.
    /// </summary>
    private Color color;
    /// <summary>
    /// Set once a shake finds the liquid within 1 of the top table volume while something sits at
    /// the mouth; it is never cleared in this class.
    /// </summary>
    private bool isFull;
    /// <summary>
    /// Set by CheckState when the volume of a tube already marked full drops below half the top
    /// volume plus 2.
    /// </summary>
    private bool isHalf;
    /// <summary>
    /// When true, the next high-JJL fade restarts timer at 0 and clears this flag; while false, a
    /// non-full shake may set hasZhenDang.
    /// </summary>
    private bool isFirstAddJJL;
    /// <summary>
    /// Color a fade starts from; it is recomputed from the JJL ratio on each non-full shake, and
    /// the low and high ratio fades both lerp away from it.
    /// </summary>
    private Color startColor;
    /// <summary>
    /// When true, CheckState copies the scene's liq_ZXP color into startColor once and then clears
    /// this flag.
    /// </summary>
    private bool isFirstAddYeTi;
    #endregion


	void Awake ()
    {
        //秒表
        gmeMiaoBiao = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "MiaoBiao");
        // Speed 2 is the same factor by which CheckState advances timer, so the stopwatch and the
        // fades move at one rate.
        gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().speed = 2f;
        gmeMiaoBiao.SetActive(false);
        //获取机身
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "jiStopper"); //机身
        //固体特效
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSSQiPaoTypeA");
        //气体特效
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSSQiPaoTypeB");
        //沉淀
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSFennerelDianTypeB");
        //获取中心点连线
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuan"); //中点连线
        // Mouth marker: both link-by points follow it, and the seal test in Update measures
        // partner distances from it.
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ShiGuanKou");
        // Marker that the LPInTheSGK link point follows; UpdateTransFormForLink also subtracts its
        // offset when aligning the tube to such a partner.
        hitPoint = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "hitPoint");

        //根据预制体确定规格
        if (gameObject.name.StartsWith("Prefab_chm_zenvano_117_ShiGuan06ml"))
        {
            // The rename uses the shared Lab3D.ObjNameNO counter with a post-increment, so each
            // tube gets the next number and the counter is left one higher.
            mlType = "06ml";
            fml = 6.28f;
            gameObject.name = "试管06ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("Prefab_chm_zenvano_117_ShiGuan10ml"))
        {
            mlType = "10ml";
            fml = 10.85f;
            gameObject.name = "试管10ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("Prefab_chm_zenvano_117_ShiGuan21ml"))
        {
            mlType = "21ml";
            fml = 21.2f;
            gameObject.name = "试管21ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("Prefab_chm_zenvano_117_ShiGuan36ml"))
        {
            mlType = "36ml";
            fml = 36.6f;
            gameObject.name = "试管36ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("Prefab_chm_zenvano_117_ShiGuan50ml"))
        {
            mlType = "50ml";
            fml = 50.24f;
            gameObject.name = "试管50ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("Prefab_chm_zenvano_117_ShiGuan98ml"))
        {
            mlType = "98ml";
            fml = 98.125f;
            gameObject.name = "试管98ml_" + Lab3D.ObjNameNO++;
        }

        //获取液体网格体
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "liquid"); //液体网格体
        liquidMaterial = gmeLiquidMesh.GetComponent<MeshRenderer>().material;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "gas");
        // Scale factors relative to the reference body: a body of scale 0.024 by 0.02146 gives 1
        // and 1, and the shape tables then keep their base values.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Example: the 10ml tube gives 10.85 / 98.125 ≈ 0.1106, so its top volume in Start becomes
        // 98 × 0.1106 ≈ 10.84; the 98ml tube gives exactly 1.
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "fenMo");
        // Fills the fixed ten-slot array with children found by the prefixes keLi0 to keLi9; the
        // array is later passed by ref to DrawAll.
        for (int i = 0; i < 10; ++i)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "keLi" + i);
        }

        //实例化基础数据
        labObj = new LabObjectChem();
        //填充基础数据
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        // Shows the same number used in the rename above, because that rename already moved the
        // counter one past it.
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference so the container holds its owning record.
        labObj.chemContainer.labObj = labObj;

        // Second switch on the same label sets the prefab name, the type and halfR. An unmatched
        // label only logs an error and leaves halfR at 0, so the position limits below reach the
        // desktop edges exactly.
        switch (mlType)
        {
            case "06ml":
                labObj.prefabName = "Prefab_chm_zenvano_117_ShiGuan06ml_S";
                labObj.type = "ShiGuan06ml";
                halfR = 0.03f;
                break;
            case "10ml":
                labObj.prefabName = "Prefab_chm_zenvano_117_ShiGuan10ml_S";
                labObj.type = "ShiGuan10ml";
                halfR = 0.03f;
                break;
            case "21ml":
                labObj.prefabName = "Prefab_chm_zenvano_117_ShiGuan21ml_S";
                labObj.type = "ShiGuan21ml";
                halfR = 0.03f;
                break;
            case "36ml":
                labObj.prefabName = "Prefab_chm_zenvano_117_ShiGuan36ml_S";
                labObj.type = "ShiGuan36ml";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "Prefab_chm_zenvano_117_ShiGuan50ml_S";
                labObj.type = "ShiGuan50ml";
                halfR = 0.03f;
                break;
            case "98ml":
                labObj.prefabName = "Prefab_chm_zenvano_117_ShiGuan98ml_S";
                labObj.type = "ShiGuan98ml";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("试管规格未定义");
                break;
        }

        // Spawn pose saved here; Start restores the tube to it before the first update.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        // 修改状态
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;//可运动学
        // Mass comes from the Rigidbody when one exists and falls back to 1 otherwise.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        //运动限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // 连接对象定义 二级对象列表
        Lab3D.LinkByProperty lBPro = new Lab3D.LinkByProperty();
        lBPro.linkType = "Hole";
        lBPro.linkNameSW = "ShiGuanKou";
        lBPro.maxLinkCount = 1;
        lBPro.rangeMin.x = -0.02f;
        lBPro.rangeMax.x = 0.02f;
        lBPro.rangeMin.y = -0.05f;
        lBPro.rangeMax.y = 0.03f;
        lBPro.rangeMin.z = -0.02f;
        lBPro.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(lBPro);

        lBPro = new Lab3D.LinkByProperty();
        lBPro.linkType = "LiPing";
        lBPro.linkNameSW = "ShiGuanKou";
        lBPro.maxLinkCount = 1;
        lBPro.rangeMin.x = -0.02f;
        lBPro.rangeMax.x = 0.02f;
        lBPro.rangeMin.y = -0.05f;
        lBPro.rangeMax.y = 0.03f;
        lBPro.rangeMin.z = -0.02f;
        lBPro.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(lBPro);

        //按规格确定连接范围
        float rangeY = 0f;
        bool hasRange = true;
        switch (mlType)
        {
            case "06ml":
                rangeY = 0.04f;
                break;
            case "10ml":
                rangeY = 0.048f;
                break;
            case "21ml":
                rangeY = 0.06f;
                break;
            case "36ml":
                rangeY = 0.072f;
                break;
            case "50ml":
                rangeY = 0.08f;
                break;
            case "98ml":
                rangeY = 0.1f;
                break;
            default:
                hasRange = false;
                break;
        }

        // 连接对象定义 一级对象列表
        Lab3D.LinkToProperty lPro = new Lab3D.LinkToProperty();
        lPro.linkType = "ShiGuanLow";
        lPro.linkNameSW = "ShiGuan";
        lPro.position = this.gameObject.transform.position;
        lPro.yRevType = 2;
        if (hasRange)
        {
            lPro.rangeMin.y = -rangeY;
            lPro.rangeMax.y = rangeY;
            lPro._rangeMin.y = -rangeY;
            lPro._rangeMax.y = rangeY;
        }
        lPro.ryRevType = 1;
        lPro.ry = 0f;
        lPro.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lPro);

        lPro = new Lab3D.LinkToProperty();
        lPro.linkType = "ShiGuanMid";
        lPro.linkNameSW = "ShiGuan";
        lPro.position = this.gameObject.transform.position;
        lPro.yRevType = 2;
        if (hasRange)
        {
            lPro.rangeMin.y = -rangeY;
            lPro.rangeMax.y = rangeY;
            lPro._rangeMin.y = -rangeY;
            lPro._rangeMax.y = rangeY;
        }
        lPro.ryRevType = 1;
        lPro.ry = 0f;
        lPro.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lPro);

        lPro = new Lab3D.LinkToProperty();
        lPro.linkType = "HitPoint";
        lPro.linkNameSW = "boliping";
        lPro.position = this.gameObject.transform.position;
        lPro.xRevType = 1;
        lPro.yRevType = 1;
        lPro.zRevType = 1;
        lPro.rangeMin = new Vector3(0, 0, 0);
        lPro.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(lPro);

        lPro = new Lab3D.LinkToProperty();
        lPro.linkType = "LPInTheSGK";
        lPro.linkNameSW = "boliping";
        lPro.position = this.gameObject.transform.position;
        lPro.xRevType = 1;
        lPro.yRevType = 1;
        lPro.zRevType = 1;
        lPro.rangeMin = new Vector3(0, 0, 0);
        lPro.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lPro);

        // intDates[0] holds the target tilt in degrees and starts at 0, meaning upright. Update
        // rotates the tube toward this value and sets it back to 0 when a HitPoint link
        // straightens the tube.
        Lab3D.AddTCBoxA(labObj, "ShiGuan");
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        //自动加载一个菜单
        labObj.labMenu = new LabMenu();
        // Menu anchor grows with the body's x scale, so larger tubes place the menu farther out.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        // Eleven entries, each given an initial state of 1 or 2 here. When isMenuAutoControl is
        // on, Update recalculates entries 0, 1, 2, 5, 6 and 7 each frame, writing 0 when a
        // condition blocks one, and leaves any entry set to -1 untouched.
        labObj.labMenu.iCount = 11;
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];
        //菜单
        {
            labObj.labMenu.strMenu[0] = "bobianxulie_xiugai";
            labObj.labMenu.iMenuState[0] = 1;
            labObj.labMenu.strMenu[1] = "xiangxiangjingxiang";
            labObj.labMenu.iMenuState[1] = 1;
            labObj.labMenu.strMenu[2] = "boxinggouzao";
            labObj.labMenu.iMenuState[2] = 1;
            labObj.labMenu.strMenu[3] = "chenjiagousheng";
            labObj.labMenu.iMenuState[3] = 2;
            labObj.labMenu.strMenu[4] = "banfangsunshibijiao";
            labObj.labMenu.iMenuState[4] = 2;
            labObj.labMenu.strMenu[5] = "lizizhuangtaibianhua";
            labObj.labMenu.iMenuState[5] = 2;
            labObj.labMenu.strMenu[6] = "jinbanfanyingguocheng";
            labObj.labMenu.iMenuState[6] = 2;
            labObj.labMenu.strMenu[7] = "wu";
            labObj.labMenu.iMenuState[7] = 2;
            labObj.labMenu.strMenu[8] = "yanyuangousheng";
            labObj.labMenu.iMenuState[8] = 2;
            labObj.labMenu.strMenu[9] = "WW2";
            labObj.labMenu.iMenuState[9] = 2;
            labObj.labMenu.strMenu[10] = "maozhusunshibijiao";
            labObj.labMenu.iMenuState[10] = 2;
        }
        labObj.settingDialogName = "锥形瓶";
        Lab3D.labObjs.Add(labObj);
	}

    void Start()
    {
        // Steam starts stopped; Update drives it only while the mouth is unsealed.
        psParticleSteam.Stop();

        //半径变化
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        //画水
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        //清道变化率
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        //固体的变化率
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;

        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;

        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        //初始时清道的点
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        //清道情况
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        //玻璃管坐标
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);//玻璃管的纵坐标线
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);//玻璃管的纵坐标线
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;//玻璃管的横坐标

        // Maximum volume is the last HVStep volume times 1e-06, so the volume table must be filled
        // before this line; for the 98ml tube this gives 98 × 1e-06 = 9.8e-05.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //特效位置
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        //固体气泡
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        //气泡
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

        //还原初始位置
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamp the pose, place the link points, then run one Update so the contents are drawn
        // before the first regular frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the LabCube layer are recorded. The list can hold the same object more
        // than once, and each exit removes only the first matching entry.
        if (other.gameObject.layer == LayerMask.NameToLayer("LabCube"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LabCube"))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; ++i)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    void LateUpdate()
    {
        // Runs after Update each frame: first the color logic, then the four effects are realigned
        // to their markers, mode 0 for both bubble effects and modes 1 and 2 for the two
        // precipitate effects.
        CheckState();
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psSolidQiPao, this.labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psLiquidQiPao, this.labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeA, this.labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeB, this.labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// 本对象虚拟更新函数
    /// </summary>
    void Update ()
    {
        //放在支架上时角度复位
        Vector3 localAngles = this.transform.localEulerAngles;
        // When the tube is tilted and has more than one link, a HitPoint link snaps it upright:
        // target and forced angles go to 0 and a full redraw is requested.
        if (localAngles.z != 0 && labObj.linkedTos.Count > 1)
        {
            for (int i = 0; i < labObj.linkedTos.Count; ++i)
            {
                if (labObj.linkedTos[i].linkType == "HitPoint")
                {
                    labObj.intDates[0] = 0;
                    labObj.labRongQi.forceDeg = 0f;
                    labObj.labRongQi.isReDrawAll = true;
                    this.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }

        //检查试管口是否密封
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; ++i)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkedObj.name.StartsWith("DaoGuan") && linkedObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (Vector3.Distance(linkedObj.gmeObj.transform.position, linkByCenterShiGuanKou.transform.position) < 0.001)
            {
                if (linkedObj.name.StartsWith("SaiZi0"))
                {
                    labObj.chemContainer.isMiFeng = true;
                    break;
                }
                if (linkedObj.name.StartsWith("SaiZi1"))
                {
                    if (linkedObj.linkedBys.Count > 0)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (linkedObj.name.StartsWith("SaiZi2"))
                {
                    if (linkedObj.linkedBys.Count > 1)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (linkedObj.name.StartsWith("SaiZi3"))
                {
                    if (linkedObj.linkedBys.Count > 2)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
            }
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is enabled unless the tube is sealed, pouring or inverted, has anything at
            // the mouth, or has any link other than a single FreeObject.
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
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "FreeObject")
                    labObj.labMenu.iMenuState[0] = 0;
            }
            // Entries 5, 6 and 7 are blocked when the target tilt already equals 0, -45 or -90
            // respectively, or when the tube has more than one link.
            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;
                if (labObj.intDates[0] == 0)
                    labObj.labMenu.iMenuState[5] = 0;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[5] = 0;
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "FreeObject")
                    labObj.labMenu.iMenuState[5] = 0;
            }
            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;
                if (labObj.intDates[0] == -45)
                    labObj.labMenu.iMenuState[6] = 0;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[6] = 0;
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "FreeObject")
                    labObj.labMenu.iMenuState[6] = 0;
            }
            if (labObj.labMenu.iMenuState[7] != -1)
            {
                labObj.labMenu.iMenuState[7] = 2;
                if (labObj.intDates[0] == -90)
                    labObj.labMenu.iMenuState[7] = 0;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[7] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "FreeObject")
                    labObj.labMenu.iMenuState[7] = 0;
            }
            // Entry 1 is available only while the tube is inverted or pouring.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
            // Entry 2 is blocked by any link other than a single FreeObject.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[2] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "FreeObject")
                    labObj.labMenu.iMenuState[2] = 0;
            }
        }

        //倾倒角度
        if (labObj.labRongQi.isQingDao)
        {
            // Pouring overrides the tilt: the forced angle is 180 with isForceDeg off, and the
            // stopwatch is hidden.
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
            gmeMiaoBiao.SetActive(false);
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // A target of 0, -45 or -95 is applied only when forceDeg differs from it by more than
            // 1 degree. Example: target -45 with forceDeg 0 gives |0 + 45| = 45 > 1, so the tube
            // is turned; once forceDeg matches, the tube is left alone. No forced tilt is applied
            // while shaking.
            bool needForceDeg = (labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - (-45f)) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - (-95f)) > 1f);
            if (needForceDeg)
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is computed once before the turns, so undoing the current z angle and
                // turning to the target both use the same world point.
                Vector3 rotateCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0);
                Vector3 worldCenter = this.gameObject.transform.TransformPoint(rotateCenter);
                labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, labObj.intDates[0]);
            }
        }

        // At a forced angle of -95 with nothing at the mouth, the liquid is cleared every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // Redraw liquid, gas, powder and particles, bubbles and precipitate from the container
        // state each frame.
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
        // Pouring and overflow are then processed by the shared LabRongQi routines.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the tube is held (DiZuo layer and mouseState 1) the body floats: gravity off,
        // asleep, zero velocity. Otherwise the flags come from the record, and horizontal velocity
        // is zeroed every frame so only vertical motion remains.
        if (this.gameObject.layer == LayerMask.NameToLayer("DiZuo") && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        // Shadows are cast when the scene always shows them or while the tube is held.
        if (Lab3D.isAlwaysShowShadow || this.gameObject.layer == LayerMask.NameToLayer("DiZuo"))
        gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
        gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        //开始震荡
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // The stopwatch starts only when C6H5OH, JJL and NaOH are all present with a nonzero
            // liquid volume. It is detached so it stays in place while the tube moves, and the
            // menu stays locked until CheckState finishes a fade.
            if (labObj.chemContainer.GetYPIndex("C6H5OH") != -1
                && labObj.chemContainer.GetYPIndex("JJL") != -1
                && labObj.chemContainer.GetYPIndex("NaOH") != -1
                && labObj.chemContainer.all_yeti_tiji > 0f)
            {
                labObj.isMenuEnable = false;
                gmeMiaoBiao.SetActive(true);
                gmeMiaoBiao.transform.SetParent(null);
                gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().startRun = true;
                gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().timer = 0f;
            }
            // A shake runs only when the tube is free or linked to a single FreeObject. The pose
            // is saved and a shaker is spawned above the tube at the size times 0.0075: "06ml"
            // parses to 6, giving 0.045. Otherwise the request is cancelled.
            if (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "FreeObject"))
            {
                backupPosition = this.gameObject.transform.position;
                backupeulerAngles = this.gameObject.transform.eulerAngles;
                Vector3 point = this.gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0,2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("chm/Equipment/TuoLuoYi2_S"), point, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        //震荡过程
        if (isShaking)
        {
            // When the time runs out the pose is restored, the shaker destroyed, the request
            // cleared and the stopwatch reattached 0.17 above the tube origin.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
                gmeMiaoBiao.transform.SetParent(base.gameObject.transform);
                gmeMiaoBiao.transform.localPosition = new Vector3(0, 0.17f, 0);
            }
            else
            {
                // Each frame the tube is parented to the shaker, whose angle moves toward maxRadZD
                // or minRadZD at speedZD per second, with boolZD as the direction and reversing at
                // each end; a value above 180 is negated first. The tube's local rotation is
                // zeroed so it takes the shaker's tilt, then it is unparented, keeping that world
                // pose.
                base.gameObject.transform.parent = gmeShake.transform;
                //方向翻转
                if (labObj.labRongQi.boolZD)
                {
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
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }

        //倾倒或震荡时禁止连接
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByPro in labObj.linkByPropertys)
            {
                linkByPro.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToPro in labObj.linkToPropertys)
            {
                if (linkToPro.linkType != "FreeObject")
                {
                    linkToPro.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByPro in labObj.linkByPropertys)
            {
                linkByPro.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToPro in labObj.linkToPropertys)
            {
                linkToPro.isEnable = true;
            }
        }

        // Link solve order: place the link points, let Lab3D update the links, snap to linked
        // partners, clamp position and velocity, then place the points again so they match the
        // final pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    #region 本对象函数
    /// <summary>
    /// 根据条件修正连接点
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Both link-by entries follow the mouth marker; the step is skipped when that marker was
        // not found.
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
            labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// 根据条件修正连接点
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Indexes 0 to 4 must exist when this runs; Awake adds 0 to 3 before AddTCBoxA.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = this.gameObject.transform.position;
        labObj.linkToPropertys[3].position = hitPoint.transform.position;
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// 特殊情况的坐标修正
    /// </summary>
    public void UpdateTransFormForLink()
    {
        //如果已经被控制了则不进行旋转修正
        if (this.gameObject.layer == LayerMask.NameToLayer("DiZuo") && Lab3D.mouseState == 1)
        {
            return;
        }
        for (int i = 0; i < labObj.linkedTos.Count; ++i)
        {
            switch (labObj.linkedTos[i].linkType)
            {
                case "FreeObject":
                    {
                        // A FreeObject link changes only z, copying the partner's z, and only
                        // while the tube is held or when this is its only link.
                        if (labObj.gmeObj.layer != LayerMask.NameToLayer("DiZuo") && labObj.linkedTos.Count != 1)
                            break;
                        LabObject freeObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid);
                        if (freeObj == null)
                            break;
                        GameObject freeGme = freeObj.gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, freeGme.transform.position.z);
                    }
                    break;
                case "HitPoint":
                    // HitPoint: the body turns kinematic and sits at the partner's point plus the
                    // stored offset.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    //固定
                    labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition;
                    break;
                case "LPInTheSGK":
                    {
                        // Like HitPoint, but the world-space offset of the hitPoint marker is
                        // subtracted so the marker lands on the point. The partner's rotation is
                        // copied when the z angles differ by more than 1 degree.
                        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                        labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition
                        - this.gameObject.transform.TransformVector(hitPoint.transform.localPosition);
                        Vector3 linkedAngles = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj.transform.eulerAngles;
                        if (Mathf.Abs(linkedAngles.z - this.transform.eulerAngles.z) > 1)
                        {
                            labObj.gmeObj.transform.eulerAngles = linkedAngles;
                        }
                    }
                    break;
                default:
                    //约束与其中心对齐
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition
                       - this.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                    break;
            }
        }
        
    }
    #endregion

    /// <summary>
    /// Runs from LateUpdate. With C6H5OH and JJL both present, the liquid holds startColor while
    /// NaOH is absent. During a shake it either freezes a full tube or recomputes startColor from
    /// the JJL ratio. Otherwise it fades toward a pale color over changeColorTime. With JJL alone,
    /// the color follows the JJL ratio directly.
    /// </summary>
    void CheckState() //判断有没有倒入
    {
        //检查苯酚混入
        indexC6H5OH = labObj.chemContainer.GetYPIndex("C6H5OH");
        //检查精酒精混入
        indexJJL = labObj.chemContainer.GetYPIndex("JJL");
        //检查NaOH混入
        indexNaOH = labObj.chemContainer.GetYPIndex("NaOH");

        if (indexC6H5OH != -1 && indexJJL != -1)
        {
            if (isFirstAddYeTi)
            {
                isFirstAddYeTi = false;
                // Copied once from the scene controller's liq_ZXP color, so the first fade starts
                // from it.
                startColor = chm_zenvano_117_S._instance.liq_ZXP.color;
            }

            if (indexNaOH == -1)
            {
                liquidMaterial.color = startColor;
            }
            else if (labObj.labRongQi.isZhenDang)
            {
                // A full tube needs the volume within 1 of the top table volume (at least 97 for
                // the 98ml tube) and something at the mouth. It then stops the stopwatch, unlocks
                // the menu and sets duration 27.
                if (labObj.chemContainer.all_yeti_tiji >= labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] - 1f && labObj.linkedBys.Count > 0)
                {
                    isFull = true;
                    gmeMiaoBiao.SetActive(false);
                    liquidMaterial.color = color;
                    labObj.isMenuEnable = true;
                    changeColorTime = 27;
                    gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().startRun = false;
                }
                else
                {
                    // Lerp factor = JJL amount / liquid volume / 0.00030476192; a ratio of
                    // 0.00015238096 gives 0.5, and Color.Lerp clamps anything above 1. The tween
                    // lasts 0.5 s, and timer resets so the fade after the shake starts from zero.
                    startColor = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(0f, 0.627451f, 0.9019608f, 0.5f), labObj.chemContainer.yp_zhiliang[indexJJL] / labObj.chemContainer.all_yeti_tiji / 0.00030476192f);
                    liquidMaterial.DOColor(startColor, 0.5f);
                    timer = 0;
                    if (hasZhenDang && labObj.linkedBys.Count > 0)
                    {
                        changeColorTime = 59;
                    }
                    if (!isFirstAddJJL && !hasZhenDang)
                    {
                        hasZhenDang = true;
                    }
                }
            }
            else
            {
                // Low ratio branch, below 0.0006. Duration 27 becomes 18 at wendu 30 or more, and
                // any duration other than 18 becomes 30 at that temperature. Example: duration 30
                // after 3 s of real time gives timer 6 and lerp factor 0.2.
                if (labObj.chemContainer.yp_zhiliang[indexJJL] / labObj.chemContainer.all_yeti_tiji < 0.0006f)
                {
                    timer += Time.deltaTime * 2f;
                    if (changeColorTime == 27)
                    {
                        if (labObj.chemContainer.wendu >= 30)
                        {
                            changeColorTime = 18;
                        }
                        else
                        {
                            changeColorTime = 27;
                        }
                    }
                    else if (changeColorTime != 18)
                    {
                        if (labObj.chemContainer.wendu >= 30)
                        {
                            changeColorTime = 30;
                        }
                    }
                    liquidMaterial.color = Color.Lerp(startColor, new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), timer / changeColorTime);
                    color = liquidMaterial.color;
                    // When the fade completes, the stopwatch stops and the menu unlocks; for
                    // duration 59 in scene state 2 a message appears and the scene moves to state
                    // 3.
                    if (timer >= changeColorTime)
                    {
                        gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().startRun = false;
                        labObj.isMenuEnable = true;
                        if (changeColorTime == 43)
                        {
                            hasZhenDang = true;
                        }
                        else if (changeColorTime == 59 && chm_zenvano_117_S._instance.state == 2)
                        {
                            _MessageTiShi_S._instance.ShowMessage("提示：溶液混杂苯酚", "溶液需纯苯酚加水组成");
                            chm_zenvano_117_S._instance.state = 3;
                        }
                    }
                }
                else if (labObj.chemContainer.yp_zhiliang[indexJJL] / labObj.chemContainer.all_yeti_tiji > 0.0006f)
                {
                    // High ratio branch, above 0.0006: duration 15, or 8 at wendu 30 or more. A
                    // ratio of exactly 0.0006 matches neither branch and leaves the color as it
                    // was.
                    if (isFirstAddJJL)
                    {
                        timer = 0;
                        isFirstAddJJL = false;
                    }
                    timer += Time.deltaTime * 2f;
                    changeColorTime = 15;
                    if (labObj.chemContainer.wendu >= 30)
                    {
                        changeColorTime = 8;
                    }
                    liquidMaterial.color = Color.Lerp(startColor, new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), timer / changeColorTime);
                    color = liquidMaterial.color;
                    if (timer >= changeColorTime)
                    {
                        gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().startRun = false;
                        labObj.isMenuEnable = true;
                        // After a completed high-ratio fade, a tube that was already shaken moves
                        // the scene from state 3 to 4 and shows a message.
                        if (hasZhenDang && chm_zenvano_117_S._instance.state == 3)
                        {
                            _MessageTiShi_S._instance.ShowMessage("提示：溶液颜色已恢复", "可再次振荡观察现象");
                            chm_zenvano_117_S._instance.state = 4;
                        }
                    }
                }
            }
        }
        else if (indexJJL != -1)
        {
            // JJL without C6H5OH: lerp factor = ratio / 0.00076190475, so a ratio of 0.00038095238
            // gives 0.5.
            liquidMaterial.color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(0.07450981f, 0.08235294f, 0.7921569f, 0.45490196f), labObj.chemContainer.yp_zhiliang[indexJJL] / labObj.chemContainer.all_yeti_tiji / 0.00076190475f);
        }

        if (isFull)
        {
            // Example: the 98ml tube's top volume is 98, so after a full shake isHalf is set once
            // the volume drops below 98 / 2 + 2 = 51.
            if (labObj.chemContainer.all_yeti_tiji < labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] / 2f + 2f)
            {
                isHalf = true;
            }
        }
    }


}
