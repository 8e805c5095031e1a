/*
 * Sets up and runs one test tube object in the lab scene. Awake reads the size variant from the
 * GameObject name, then builds its LabObjectChem record with limits, connection points and menu,
 * and adds it to Lab3D.labObjs. Start fills the labRongQi geometry, pour and particle tables,
 * scaled to that size. Each Update recomputes sealing, menu states and tilt, draws contents and
 * particles through labRongQi, runs the shake animation, and re-applies link positions and limits.
 * LateUpdate passes the four particle systems to LabRongQi.PSXiuZheng, and the trigger callbacks
 * keep labObj.gmeLinkByColliders in step with nearby objects.
 */
using UnityEngine;

public partial class chm_chu_050_ShiGuan : MonoBehaviour
{
    /// <summary>
    /// World pose saved when a shake starts and written back when it ends, so the shake leaves the
    /// tube where it was.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    //初始设置
    GameObject gmeBody;
    /// <summary>
    /// Child used as the reference point for link-to entries 0, 1 and 3. UpdateTransFormForLink
    /// also uses its local offset to place the tube so that this child, not the tube's origin,
    /// lands on a partner.
    /// </summary>
    GameObject linkToCenter;
    /// <summary>
    /// Child at the tube mouth. It supplies the position of the single link-by entry and the
    /// distance check that decides whether the mouth is sealed.
    /// </summary>
    GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Temporary pivot created for each shake. The tube is parented to it only for the part of each
    /// frame that reads the pivot's rotation.
    /// </summary>
    GameObject gmeShake;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratios of this tube to the reference size, set in Awake. If the body's localScale.x is
    /// 0.048, initMeshScaleX is 2 and every X-scaled table value doubles. initmlScale is fml /
    /// 98.125, so it is 1 for the F tube and about 0.064 for the A tube.
    /// </summary>
    float initMeshScaleX, initMeshScaleY, initmlScale;

    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children named "d d d solid KeLi 0" to "... 9". A missing
    /// child leaves its slot null.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public field that must be assigned on the component, because Start calls Stop on it without
    /// a null check.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    //临时变量
    LabObjectChem labObj;
    /// <summary>
    /// Size key chosen from the name prefix in Awake. The switch and the two range chains below
    /// match on it. If the name fits no prefix, it stays null, the switch logs an error and no
    /// range is set.
    /// </summary>
    string mlType;
    /// <summary>
    /// fml is the capacity figure for the variant and feeds initmlScale. halfR is the inset kept
    /// from the desktop edges in x and z. It is 0.03 for every variant and stays 0 when no variant
    /// matches.
    /// </summary>
    float fml, halfR;
    /// <summary>
    /// Time.time when the current shake started, compared against labRongQi.lifeTimeZD.
    /// </summary>
    float startTimeZD;
    /// <summary>
    /// True only while the pivot exists. It stops a second pivot from being created while
    /// isZhenDang stays set.
    /// </summary>
    bool isShaking;

    /// <summary>
    /// All children are found by name prefix before the variant is chosen. The later steps read
    /// gmeBody's scale and the link children, so those children must exist in the prefab.
    /// </summary>
    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "t21ZYGuan");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps 气泡TypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps 气泡TypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps 沉淀TypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps 沉淀TypeB");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "shi guan shuiwei jizhun zhu"); //脚本的参考坐标值
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "shoggloss");

        //根据物体名称确定试管规格
        if (gameObject.name.StartsWith("chm_chu_050_ShiGuanA"))
        {
            mlType = "098-03-04-98l NaOH";
            fml = 6.28f;
            gameObject.name = "ShiGuanA_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_chu_050_ShiGuanB"))
        {
            mlType = "098-05-04-98l NaOH";
            fml = 10.85f;
            gameObject.name = "ShiGuanB_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_chu_050_ShiGuanC"))
        {
            mlType = "098-09-04-98l NaOH";
            fml = 21.2f;
            gameObject.name = "ShiGuanC_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_chu_050_ShiGuanD"))
        {
            mlType = "098-15-04-98l NaOH";
            fml = 36.6f;
            gameObject.name = "ShiGuanD_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_chu_050_ShiGuanE"))
        {
            mlType = "098-20-04-98l NaOH";
            fml = 50.24f;
            gameObject.name = "ShiGuanE_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_chu_050_ShiGuanF"))
        {
            mlType = "098-40-04-98l NaOH";
            fml = 98.125f;
            gameObject.name = "ShiGuanF_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "d d d liquid ZhuSui");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "d d d gas ZhuSui");

        // Reference sizes: 0.024 in x and 0.02146 in y give scale factors of 1. All later mesh,
        // menu and pour values are multiplied by these factors.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Worked value for the A tube: 6.28 / 98.125 ≈ 0.064. This makes the Start tables give 98
        // * 0.064 ≈ 6.27 as the full amount, against 98 for the F tube.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "t22 dai dao di");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "d d d solid FenMo");
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "d d d solid KeLi " + i);

        //定义物体本体
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "ShiGuan " + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference so the chemContainer can reach the LabObjectChem that owns it.
        labObj.chemContainer.labObj = labObj;

        switch (mlType)
        {
            case "098-03-04-98l NaOH":
                labObj.prefabName = "chm_chu_050_ShiGuanA_Prefab";
                labObj.type = "ShiGuan_TypeA";
                halfR = 0.03f;
                break;
            case "098-05-04-98l NaOH":
                labObj.prefabName = "chm_chu_050_ShiGuanB_Prefab";
                labObj.type = "ShiGuan_TypeB";
                halfR = 0.03f;
                break;
            case "098-09-04-98l NaOH":
                labObj.prefabName = "chm_chu_050_ShiGuanC_Prefab";
                labObj.type = "ShiGuan_TypeC";
                halfR = 0.03f;
                break;
            case "098-15-04-98l NaOH":
                labObj.prefabName = "chm_chu_050_ShiGuanD_Prefab";
                labObj.type = "ShiGuan_TypeD";
                halfR = 0.03f;
                break;
            case "098-20-04-98l NaOH":
                labObj.prefabName = "chm_chu_050_ShiGuanE_Prefab";
                labObj.type = "ShiGuan_TypeE";
                halfR = 0.03f;
                break;
            case "098-40-04-98l NaOH":
                labObj.prefabName = "chm_chu_050_ShiGuanF_Prefab";
                labObj.type = "ShiGuan_TypeF";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("Not defined Type !");
                break;
        }

        //创建初始数据
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // A tube without a Rigidbody still gets a mass of 1 here.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
            labObj.mass = rigidbody.mass;
        else
            labObj.mass = 1f;

        labObj.limitEXType = 1; labObj.limitPXType = 2; labObj.limitVXType = 1; labObj.limitAVXType = 1;
        labObj.limitEYType = 1; labObj.limitPYType = 2; labObj.limitVYType = 1; labObj.limitAVYType = 1;
        labObj.limitEZType = 0; labObj.limitPZType = 2; labObj.limitVZType = 1; labObj.limitAVZType = 1;
        // The x and z bounds are pulled in by halfR on both sides, so with halfR 0.03 the tube
        // origin stays 0.03 inside the desktop edges. The y bound is not inset.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMinVelocity = new Vector3(0, 0, 0); //线速度下限
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinAngleVelocity = new Vector3(0, 0, 0); //角速度下限

        //试管口的连接属性
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "ShiGuanKou";
        linkByProperty.linkNameSW = "shoggloss";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.3f;
        linkByProperty.rangeMax.y = 0f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Link-to entry 0, of type "转动". Its y range grows with the variant: ±0.04 for A, ±0.048
        // for B, ±0.06 for C, ±0.072 for D, ±0.08 for E and ±0.1 for F. Both rangeMin/Max and
        // _rangeMin/_Max get the same values.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "转动";
        linkToProperty.linkNameSW = "shi guan shuiwei jizhun zhu";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "098-03-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.04f; linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f; linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "098-05-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.048f; linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f; linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "098-09-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.06f; linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f; linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "098-15-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.072f; linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f; linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "098-20-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.08f; linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f; linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "098-40-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.1f; linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f; linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link-to entry 1 has the same reference child and the same per-variant y ranges as entry
        // 0, but a different linkType.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "isCheckByColliderTrigger";
        linkToProperty.linkNameSW = "shi guan shuiwei jizhun zhu";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "098-03-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.04f; linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f; linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "098-05-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.048f; linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f; linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "098-09-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.06f; linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f; linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "098-15-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.072f; linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f; linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "098-20-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.08f; linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f; linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "098-40-04-98l NaOH")
        {
            linkToProperty.rangeMin.y = -0.1f; linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f; linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link-to entry 2 snaps the tube by its own origin. UpdateTransFormForLink places
        // "Position" links without the linkToCenter offset.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Position";
        linkToProperty.linkNameSW = "shi guan center";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0f, 0f, 0f);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "shi guan shuiwei jizhun zhu");
        // intDates[0] holds the preset tilt angle that Update reads every frame, so this entry
        // must exist before the first Update. At 0, the tilt code and the checks that disable
        // entry 0 both leave the tube alone.
        labObj.intDates.Add(0);

        //菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with tube width: x and y are both 30 * initMeshScaleX, for
        // example 30 when the factor is 1.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "Option 0";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "Drip Adding";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "Show Loose Part (2%)";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "Drip Waiting";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "Remove a Drid";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "Clear Analysis";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "Option 6";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "Option 7";
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "Option 8";
        labObj.labMenu.iMenuState[8] = 2;
        labObj.labMenu.strMenu[9] = "98% NaOH (15%)";
        labObj.labMenu.iMenuState[9] = 2;
        labObj.settingDialogName = "ShiGuanSettingDialog";

        // After this line, Lab3D can reach the record. Update depends on it for guid lookups of
        // partners.
        Lab3D.labObjs.Add(labObj);
    }


    /// <summary>
    /// Runs after Awake has built labObj, and fills the labRongQi tables before the first Update
    /// draws anything.
    /// </summary>
    void Start()
    {
        psParticleSteam.Stop();

        //创建一个新的位置方向控制表
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;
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

        //创建一个新的液体顶部形成速度和方向控制表
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

        //创建倾倒角度和液体量控制表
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
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // Symmetric three-row table: -95.1 pairs with +0.0115 * X, 0 pairs with 0, and 95.1 pairs
        // with -0.0115 * X.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // The x value matches the 0.0111 width in HRStep row 7, and the y value matches the 0.1991
        // top height in row 9. Update rotates the tube around a point at half this y.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Read from the last HVStep row, so it must follow that table. For the A tube: 98 * 0.064
        // ≈ 6.27, times 0.000001 gives about 6.27e-6. For the F tube it gives 9.8e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        //创建气体和液体的流速
        LabRongQi.initGasDX(labObj.chemContainer);

        //创建沉淀粒子位置
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        //创建气泡和沉淀粒子初始设置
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

        //创建初始数据
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        //限制物体的移动范围
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Places the link points and calls Update directly, so the tube is drawn and linked once
        // before the engine's first Update call.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }



    /// <summary>
    /// Objects on the "YuanSu_Object" layer are added when they enter the trigger. Other layers are
    /// ignored.
    /// </summary>
    void OnTriggerEnter(Collider other) //若物体A穿过物体B，OnTriggerEnter在A刚刚接近B（初次发生碰撞检测）检测到OnTrigger碰撞的时候调用。
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("YuanSu_Object"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    } //碰撞了能够启用OnTriggerEnter(), OnTriggerStay() and OnTriggerExit(), 不启用OnCollisionEnter()
    /// <summary>
    /// Removes only the first matching entry and then stops. If an object was added twice, one
    /// entry stays after a single exit.
    /// </summary>
    void OnTriggerExit(Collider other) //OnTriggerExit在A真正离开B（碰撞盒不再接触）停止碰撞检测时调用
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("YuanSu_Object"))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    } //碰撞了能够启用OnTriggerEnter(), OnTriggerStay() and OnTriggerExit(), 不启用OnCollisionEnter()

    /// <summary>
    /// Runs after every Update. Each particle system is paired with its own child's local position
    /// and a mode number: 0 for both QiPao systems, 1 for type A and 2 for type B.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// The per-frame order is: sealing and menu, then tilt, drawing, pouring and overflow, then
    /// physics and shaking, then link enabling and placement, then clamping. The link points are
    /// refreshed again at the end, after the tube may have moved.
    /// </summary>
    void Update()
    {
        //判断试管口是否被密封，以及连接物体的沉淀粒子
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject labObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

            if (labObject.name.StartsWith("s04 CUcl2_") && labObject.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObject.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                // The loop stops at the first "s04 CUcl2_" object whether or not it seals, so
                // later linked-by entries are not checked for Al_S or Cu_S particles.
                break;
            }

            if (labObject.name.StartsWith("chm_chu_050_Al_S") && labObject.linkedBys.Count > 0)
            {
                // While the linked object's particle system is playing, the type A system is
                // re-run through PSXiuZheng with that object's particle position instead of its
                // own.
                if (labObject.gmeObj.GetComponent<chm_chu_050_Al_S>().gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, labObject.gmeObj.GetComponent<chm_chu_050_Al_S>().gmeParticleSystem.transform.localPosition, 1);
            }

            if (labObject.name.StartsWith("chm_chu_050_Cu_S") && labObject.linkedBys.Count > 0)
            {
                if (labObject.gmeObj.GetComponent<chm_chu_050_Cu_S>().gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
                    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, labObject.gmeObj.GetComponent<chm_chu_050_Cu_S>().gmeParticleSystem.transform.localPosition, 1);
            }
        }

        // Any stored angle other than 0 or 180 disables the first link-to property, the rotation
        // contact. The enabling loop further down disables it again after enabling the rest.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A state of -1 is never overwritten. Otherwise entry 0 starts at 1 and drops to 0 if
            // any blocking case holds: sealed, pouring, isDaoZhi, linked by anything, or linked to
            // something other than a single "2DArea".
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "2DArea") labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Entry 1 is 1 only while isDaoZhi or isQingDao is set.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[2] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "2DArea") labObj.labMenu.iMenuState[2] = 0;
            }
        }

        //倾倒角度
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Snaps only for the preset angles 0, -45 and -95, and only when forceDeg is more than
            // 1 degree away. For example, with intDates[0] = -45 and forceDeg 0, |0 + 45| = 45 >
            // 1, so forceDeg becomes -45 and the tube turns to -45. Any other stored value leaves
            // the pose as it is.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // Pivot on the tube axis at half of qingDaoPoint.y, converted to world space.
                Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 rotateCenter = gameObject.transform.TransformPoint(localCenter);
                // The first RotateAround undoes the current z tilt around the pivot, which moves
                // the position back. Setting identity then clears any leftover x and y rotation.
                // The last RotateAround applies the preset angle around the same pivot.
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
            }
        }

        // A tube held at -95 with nothing linked into it is emptied.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // Steam is shown only while the mouth is open.
        if (labObj.chemContainer.isMiFeng)
            psParticleSteam.Stop();
        else
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        // Pour and overflow handling run after drawing, so their changes show on the next frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        //拖动时停止刚体运动
        if (gameObject.layer == LayerMask.NameToLayer("ZY_Object") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // When not dragged, the flags from Awake come back. Horizontal velocity is cleared
            // every frame and only vertical motion is kept.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        //阴影
        if (Lab3D.isAlwaysShowShadow)
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else if (gameObject.layer == LayerMask.NameToLayer("ZY_Object"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        //振荡开始
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake starts only when nothing is linked into the tube and it is free or resting
            // on a single "2DArea". Otherwise the request is cancelled at once.
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "2DArea")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // Every mlType set in Awake begins with "09", so the parsed value is 9 and the
                // pivot sits 9 * 0.0075 = 0.0675 above the tube's position.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("chm_chu_050_ShiGuanShake"), shakePosition, Quaternion.identity) as GameObject;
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

        //振荡过程
        if (isShaking)
        {
            // When lifeTimeZD has passed, the saved pose is restored and the pivot destroyed. The
            // tube was unparented at the end of the previous frame, so it is not destroyed with
            // the pivot.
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
                // Reparented every frame, because it is detached again at the end of this branch.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // Angles above 180 are mirrored to negative, so the value stays in the signed
                    // range that the min/max comparison uses.
                    if (labObj.labRongQi.currentRadZD > 180f)
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;

                    // Swings up at speedZD degrees per second until maxRadZD, then reverses. For
                    // example, speedZD 90 at deltaTime 0.02 gives 1.8 degrees per frame.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }
                else
                {
                    // The downward half of the swing: it falls until minRadZD and then turns up
                    // again.
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }
                // Zeroing the local rotation makes the tube take the pivot's rotation. Unparenting
                // keeps that world pose, so the tube is free for the link and clamp code below.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        //倾倒或振荡时禁止连接
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != "2DArea")
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            // Enabling everything would also turn entry 0 back on, so the angle check that follows
            // switches it off again.
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }

            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                ltp.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos so it sees this frame's pose. They
        // are refreshed again after placement and clamping move the tube.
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
    /// Points the only link-by entry at the mouth child. Nothing changes if that child was not
    /// found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
    }

    /// <summary>
    /// Indexes entries 0 to 3 directly, so linkToPropertys must hold at least four entries or this
    /// throws. Entries 0, 1 and 3 follow linkToCenter, and entry 2 follows the tube origin.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    labObj.linkToPropertys[0].position = linkToCenter.transform.position;
                    break;
                case 1:
                    labObj.linkToPropertys[1].position = linkToCenter.transform.position;
                    break;
                case 2:
                    labObj.linkToPropertys[2].position = gameObject.transform.position;
                    break;
                case 3:
                    labObj.linkToPropertys[3].position = linkToCenter.transform.position;
                    break;
            }
        }
    }

    /// <summary>
    /// Does nothing while the tube is dragged, so the mouse position wins over links.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("ZY_Object") && Lab3D.mouseState == 1) { return; }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any real link makes the body kinematic and snaps the tube to the partner's point
            // plus the stored offset.
            if (linkedTo.linkType != "2DArea")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == "Position")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    // Subtracts the reference child's offset, turned into a world vector, so the
                    // reference child rather than the origin lands on the target, and the
                    // correction follows the tube's rotation and scale.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition
                        - gameObject.transform.TransformVector(linkToCenter.transform.localPosition); //这样位置的修正就有瓶的变化而变化。
                }
                continue;
            }
            // A "2DArea" link only aligns depth. It applies when the tube is on the "ZY_Object"
            // layer or this is its only link, and it is skipped if the partner guid no longer
            // resolves.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ZY_Object") && labObj.linkedTos.Count != 1) { continue; }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) { continue; }
            GameObject gmeObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Keeps x and y and copies only the partner's z.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObject.transform.position.z);
        }
    }
}
