/*
 * Sets up and runs one test-tube lab object. Awake reads the size from the scene name and renames
 * the object. It then builds a LabObjectChem with link points, desktop limits and a context menu,
 * and registers it in Lab3D.labObjs. Start fills the labRongQi shape, volume and pouring tables
 * scaled to this size, caches and stops the particle systems, and restores the initial pose. Each
 * Update recomputes the sealed flag, menu states and tilt, redraws the contents, runs the shake
 * animation and toggles link points, then moves the tube to follow its links and clamps it. Every
 * method reads and writes the labObj built in Awake, so Awake must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class chm_chu_ShiGuan_S : MonoBehaviour {//模型
    /// <summary>
    /// Pose saved when a shake starts and put back when the shake time runs out.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    GameObject gmeBody;
    /// <summary>
    /// Child markers whose world positions are copied into the link properties each frame;
    /// linkToCenter also offsets the tube when it snaps to a non-C link.
    /// </summary>
    GameObject linkToCenter;
    GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Pivot instantiated for a shake; the tube is swung around it, and it is destroyed when the
    /// shake ends.
    /// </summary>
    GameObject gmeShake;
    //水
    GameObject gmeLiquidMesh;
    //1mm模型三个参数
    float initMeshScaleX;
    /// <summary>
    /// Ratios of the body child's local scale to fixed reference scales; the size tables in Start
    /// and the menu position are multiplied by them, e.g. a body x scale of 0.048 gives
    /// initMeshScaleX 2.
    /// </summary>
    float initMeshScaleY;
    //选择的ML对应模型体积倍数
    float initmlScale;
    //气体
    GameObject gmeGasMesh;
    //固体
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake with the children whose names start with FenMoParticle0 to FenMoParticle9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    //粉末
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// Set only by the name prefixes in Awake; stays null when no prefix matches, which sends the
    /// later switch to its error branch.
    /// </summary>
    string mlType;//选择的ML
    float fml;//选择体积
    /// <summary>
    /// Margin pulled in from the desktop bounds on x and z; it is 0.03 for every size.
    /// </summary>
    float halfR;
    //animation
    float startTimeZD;
    /// <summary>
    /// True from shake start until lifeTimeZD seconds after startTimeZD; while it is set, no second
    /// pivot is created.
    /// </summary>
    bool isShaking;

    void Awake() {
        // Children are found by name prefix, so the prefab's child names must start with these
        // strings.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuanBody");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_FenMo");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_Steam");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_XiaoLiuA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_XiaoLiuB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "ByCenterExit");

        //规格
        if (name.StartsWith("ShiGuanS_A")) {
            // The size letter in the scene name picks the nominal volume fml, and each branch
            // renames the object with a running number. If no prefix matches, the name and the
            // counter are left unchanged and fml stays 0.
            mlType = "mlTypeA";
            fml = 6.28f;
            // The scene name is replaced before labObj.name copies it. ObjNameNO is
            // post-incremented, so showName below uses ObjNameNO - 1 to reuse the same number.
            name = "ShiGuanA_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("ShiGuanS_B")) {
            mlType = "mlTypeB";
            fml = 10.85f;
            name = "ShiGuanB_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("ShiGuanS_C")) {
            mlType = "1mM";//选择的ML
            fml = 21.2f;//选择体积
            name = "ShiGuanC_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("ShiGuanS_D")) {
            mlType = "mlTypeD";
            fml = 36.6f;
            name = "ShiGuanD_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("ShiGuanS_E")) {
            mlType = "mlTypeE";
            fml = 50.24f;
            name = "ShiGuanE_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("ShiGuanS_F")) {
            mlType = "mlTypeF";
            fml = 98.125f;
            name = "ShiGuanF_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "shuimian");

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "qitilongzhao");
        // The scale factors come from the body child's local scale, not from the root's.
        Vector3 backVec = gmeBody.transform.localScale;
        initMeshScaleX = backVec.x / 0.0240f;
        //1mM 模型三个参数
        initMeshScaleY = backVec.y / 0.02146f;
        // For size F this is 1; for size A it is 6.28 / 98.125 ≈ 0.064, and for size C about
        // 0.216. The volume entries in Start are multiplied by it.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "FenMo");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "FenMoP");
        // All ten slots are assigned, and the array is later passed by ref to DrawAll.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "FenMoParticle" + i);
        }

        //start
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = name;
        labObj.showName = "He_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // Half-height of the y range given to both center link points. It grows with size: e.g.
        // 0.06 for size C gives a y range of -0.06 to 0.06.
        float linkRangeY = 0f;//连接点的放大区域
        switch (mlType) {
            case "mlTypeA":
                labObj.prefabName = "PrefabHuaXue/chm_chu_ShiGuan_S_A";
                labObj.type = "chm_chu_ShiGuan_S_A";
                halfR = 0.03f;
                linkRangeY = 0.04f;
                break;
            case "mlTypeB":
                labObj.prefabName = "PrefabHuaXue/chm_chu_ShiGuan_S_B";
                labObj.type = "chm_chu_ShiGuan_S_B";
                halfR = 0.03f;
                linkRangeY = 0.048f;
                break;
            // Size C uses the tag "1mM" and the prefab and type names without a letter suffix.
            case "1mM":
                labObj.prefabName = "PrefabHuaXue/chm_chu_ShiGuan_S";
                labObj.type = "chm_chu_ShiGuan_S";
                halfR = 0.03f;
                linkRangeY = 0.06f;
                break;
            case "mlTypeD":
                labObj.prefabName = "PrefabHuaXue/chm_chu_ShiGuan_S_D";
                labObj.type = "chm_chu_ShiGuan_S_D";
                halfR = 0.03f;
                linkRangeY = 0.072f;
                break;
            case "mlTypeE":
                labObj.prefabName = "PrefabHuaXue/chm_chu_ShiGuan_S_E";
                labObj.type = "chm_chu_ShiGuan_S_E";
                halfR = 0.03f;
                linkRangeY = 0.08f;
                break;
            case "mlTypeF":
                labObj.prefabName = "PrefabHuaXue/chm_chu_ShiGuan_S_F";
                labObj.type = "chm_chu_ShiGuan_S_F";
                halfR = 0.03f;
                linkRangeY = 0.1f;
                break;
            default:
                Debug.LogError("chm_chu_ShiGuan_S unknown mlType");
                break;
        }

        // The scene pose becomes the initial pose, and Start moves the object back to it.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass is copied from an existing Rigidbody; without one it is 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.mass = rigidbody.mass;
        } else {
            labObj.mass = 1f;
        }

        //桌面范围限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Desktop bounds are shrunk by halfR on x and z, e.g. a desktop x range of -1 to 1 becomes
        // -0.97 to 0.97. The y bounds are used unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        // The x and y rotation limits use type 1 and z uses type 0, so rotation around z is
        // treated apart from the other two axes. Every velocity and angular velocity component
        // uses type 1 with a zero minimum.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // The only link-by point is at the opening. UpdateLinkByPropertys keeps it at the
        // ByCenterExit marker, and the seal check in Update measures a stopper against the same
        // marker.
        Lab3D.LinkByProperty linkByPropertyCenterShiGuanKou = new Lab3D.LinkByProperty() {
            linkType = "Q",                                                         //连接类型(母连接)
            linkNameSW = "ByCenterExit",                                 //可连接的绝对坐标名称
            maxLinkCount = 1,                               //最大连接数量
            rangeMin = new Vector3(-0.02f, -0.05f, -0.02f),							//连接点的放大区域
            rangeMax = new Vector3(0.02f, 0.03f, 0.02f),
        };
        labObj.linkByPropertys.Add(linkByPropertyCenterShiGuanKou);

        // Link points A and B both attach at LinkToCenter with the same y range. A is index 0,
        // which Update disables whenever intDates[0] is not 0 or 180.
        Lab3D.LinkToProperty linkToPropertyCenter = new Lab3D.LinkToProperty() {
            linkType = "A",                                                         //连接类型
            linkNameSW = "LinkToCenter",                                 //可连接的相对坐标名称
            position = gameObject.transform.position,                       //绝对坐标
            yRevType = 2,                                                      //Y轴类型
            ryRevType = 1,
            ry = 0f,                                               //Y轴替代值
            isCheckByColliderTrigger = true,
        };
        // Both the rangeMin/rangeMax pair and the _rangeMin/_rangeMax pair get the same y bounds.
        if (linkRangeY != 0f) {
            linkToPropertyCenter.rangeMin.y = -linkRangeY;
            linkToPropertyCenter.rangeMax.y = linkRangeY;
            linkToPropertyCenter._rangeMin.y = -linkRangeY;
            linkToPropertyCenter._rangeMax.y = linkRangeY;
        }
        labObj.linkToPropertys.Add(linkToPropertyCenter);

        Lab3D.LinkToProperty linkToPropertyCenterSecond = new Lab3D.LinkToProperty() {
            linkType = "B",                                                         //连接类型
            linkNameSW = "LinkToCenter",                                 //可连接的相对坐标名称
            position = gameObject.transform.position,                       //绝对坐标
            yRevType = 2,                                                      //Y轴类型
            ryRevType = 1,
            ry = 0f,                                               //Y轴替代值
            isCheckByColliderTrigger = true,
        };
        if (linkRangeY != 0f) {
            linkToPropertyCenterSecond.rangeMin.y = -linkRangeY;
            linkToPropertyCenterSecond.rangeMax.y = linkRangeY;
            linkToPropertyCenterSecond._rangeMin.y = -linkRangeY;
            linkToPropertyCenterSecond._rangeMax.y = linkRangeY;
        }
        labObj.linkToPropertys.Add(linkToPropertyCenterSecond);

        // Link point C sits at the object origin and is not checked by trigger. When the tube is
        // linked through it, UpdateTransFormForLink places the tube by its origin rather than by
        // LinkToCenter.
        Lab3D.LinkToProperty linkToPropertyExit = new Lab3D.LinkToProperty() {
            linkType = "C",                                                         //连接类型
            linkNameSW = "ByExit",                                 //可连接的相对坐标名称
            position = gameObject.transform.position,                       //绝对坐标
            xRevType = 1,  										//X轴类型                  (子连接)
            yRevType = 1,                                                      //Y轴类型
            zRevType = 1,  										//Z轴类型
            rangeMin = new Vector3(0f, 0f, 0f),
            isCheckByColliderTrigger = false,
        };
        labObj.linkToPropertys.Add(linkToPropertyExit);

        Lab3D.AddTCBoxA(labObj, "LinkToCenter");
        // intDates[0] is the tilt target in degrees read by Update. The values 0, -45 and -95 are
        // snapped to, and only 0 and 180 keep link point A enabled.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body: at initMeshScaleX 1 it is (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30.0f * initMeshScaleX, 30.0f * initMeshScaleX, 0.0f);
        // Ten slots are allocated but only entries 0 to 8 are filled, leaving slot 9 at null and
        // 0.
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];

        // Each entry starts at state 1 or 2. Update rewrites only entries 0 to 2, and only while
        // menu auto control is on, so the others keep these values.
        labObj.labMenu.strMenu[0] = "加热";
        labObj.labMenu.iMenuState[0] = 1;

        labObj.labMenu.strMenu[1] = "倒置";
        labObj.labMenu.iMenuState[1] = 1;

        labObj.labMenu.strMenu[2] = "搅拌";
        labObj.labMenu.iMenuState[2] = 1;

        labObj.labMenu.strMenu[3] = "重置";
        labObj.labMenu.iMenuState[3] = 2;

        labObj.labMenu.strMenu[4] = "隔绝空气";
        labObj.labMenu.iMenuState[4] = 2;

        labObj.labMenu.strMenu[5] = "火焰检验";
        labObj.labMenu.iMenuState[5] = 1;

        labObj.labMenu.strMenu[6] = "倾倒气体";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.labMenu.strMenu[7] = "倾倒液体";
        labObj.labMenu.iMenuState[7] = 1;

        labObj.labMenu.strMenu[8] = "倾倒固体";
        labObj.labMenu.iMenuState[8] = 2;

        labObj.settingDialogName = "DialogChemShiGuanS";

        // The object is registered with Lab3D only after every property above has been set.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// 监控喷射区域内其他物体
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other) {
        // Only colliders on the CheckCollider layer are tracked. An object that enters twice is
        // added twice.
        if (other.gameObject.layer == LayerMask.NameToLayer("CheckCollider")) {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry, so each exit undoes one enter.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("CheckCollider")) {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++) {
                if (labObj.gmeLinkByColliders[i] == other.gameObject) {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    //-------------------------------Start-------------------------------
    void Start() {
        // Steam starts stopped. Each Update then either stops it again while the tube is sealed or
        // hands it to DrawZhengQi.
        psParticleSteam.Stop();

        // Ten rows of pairs. Column 0 is scaled by the Y factor and rises row by row, and column 1
        // is scaled by the X factor. The table is filled before CreatInitMesh is called.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3.0f;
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

        //模型参数
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //气流
        labObj.labRongQi.HVCount = 2;
        // Two rows, each pairing a Y-scaled value with a volume: 0 at the bottom row and 98 *
        // initmlScale at the top row.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScaleY;
            labObj.labRongQi.HVStep[0, 1] = 0f;

            labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
            // The last volume entry is the full capacity. fMaxV, set after the tables, reads it
            // back through index HVCount - 1.
            labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;
        //
        labObj.labRongQi.QDCount = 6;
        // Six rows of angle, volume and a zero third column. The angles fall from 90 to 30 while
        // the volumes rise to the same 98 * initmlScale as the gas table; e.g. for size F, row 3
        // pairs 75 with 80.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
            labObj.labRongQi.QDStep[0, 0] = 90f;
            labObj.labRongQi.QDStep[0, 1] = 0f;
            labObj.labRongQi.QDStep[0, 2] = 0f;
            labObj.labRongQi.QDStep[1, 0] = 85f;
            labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
            labObj.labRongQi.QDStep[1, 2] = 0f;
            labObj.labRongQi.QDStep[2, 0] = 80f;
            labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
            labObj.labRongQi.QDStep[2, 2] = 0f;
            labObj.labRongQi.QDStep[3, 0] = 75f;
            labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
            labObj.labRongQi.QDStep[3, 2] = 0f;
            labObj.labRongQi.QDStep[4, 0] = 70f;
            labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
            labObj.labRongQi.QDStep[4, 2] = 0f;
            labObj.labRongQi.QDStep[5, 0] = 30f;
            labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
            labObj.labRongQi.QDStep[5, 2] = 0f;
        //
        labObj.labRongQi.QDSolidCount = 3;
        // Three rows that are symmetric around zero: -95.1 and 95.1 with mirrored X-scaled
        // offsets, and a zero middle row.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
            labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
            labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;

            labObj.labRongQi.QDSolidStep[1, 0] = 0f;
            labObj.labRongQi.QDSolidStep[1, 1] = 0f;

            labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
            labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // These points reuse the Y-scaled 0.002 bottom value and 0.1991 top value from the shape
        // table.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;//最上面可倾斜的高度差
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Scales the top volume entry by 1e-6. For size C, 98 * 0.216 ≈ 21.17 gives about 2.12e-5.
        // The value is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;//气体体积容积
        //气体扩散轮廓
        LabRongQi.initGasDX(labObj.chemContainer);

        //附件的调整
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // For each particle system, the emission and shape modules are cached on labRongQi and the
        // system is stopped, so none of them plays from the start.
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

        //初始位置
        labObj.gmeObj.transform.position = labObj.position0;
        // Restores the pose stored in Awake, rebuilding the rotation from identity plus the stored
        // Euler angles.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to true, so this branch always runs and needs a Rigidbody on the
        // object.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the restored pose and the velocity to the limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Copies the marker positions into the link properties; the per-frame Update then runs
        // once from Start, in addition to Unity's own Update calls.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        ////
        Update();
    }
    //-------------------------------LateUpdate-------------------------------

    void LateUpdate() {
        // After all Update calls, each particle system is passed to PSXiuZheng with its child's
        // local position and an index argument of 0, 0, 1 or 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    //-------------------------------Update-------------------------------
    void Update() {
        //密封检测
        labObj.chemContainer.isMiFeng = false;
        // The sealed flag is recomputed from false each frame. Guids that no longer resolve are
        // skipped. The first linked object whose name starts with Stopper and which itself has
        // linked-by entries decides the result, and it counts only when within 0.001 of the
        // opening marker.
        for (int i = 0; i < labObj.linkedBys.Count; i++) {
            if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null) {
                continue;
            }
            LabObject labObjLinkBy = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (labObjLinkBy.name.StartsWith("Stopper") && labObjLinkBy.linkedBys.Count > 0) {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObjLinkBy.gmeObj.transform.position) < 0.001f) {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Link point A is off while the tilt target is anything other than 0 or 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180) {
            labObj.linkToPropertys[0].isEnable = false;
        }

        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            // Entries with state -1 are left alone. Entries 0 to 2 are reset to 1 and then dropped
            // to 0 by any blocking condition, so the last matching condition does not matter.
            if (labObj.labMenu.iMenuState[0] != -1) {//加热
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
                // Entry 0 is blocked when anything is linked onto the tube, or when it is linked
                // to more than one object or to a single non-H link.
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "H") labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1) {//倒置
                labObj.labMenu.iMenuState[1] = 1;
                // Entry 1 stays enabled only while the tube is inverted or pouring.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1) {//搅拌
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[2] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "H") labObj.labMenu.iMenuState[2] = 0;
            }
        }

        //倾斜角度
        if (labObj.labRongQi.isQingDao) {
            // Pouring overrides the tilt with 180 and releases the forced angle. Otherwise, when
            // not shaking, a target of 0, -45 or -95 that is more than 1 degree from forceDeg
            // snaps the tube: e.g. target -45 with forceDeg 0 differs by 45, so forceDeg becomes
            // -45.
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        } else if (!labObj.labRongQi.isZhenDang) {
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f)) {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot lies on the tube axis at half the pour point's height. The tube is
                // first turned back by its current z angle, reset to identity, then turned by the
                // target angle around world z.
                Vector3 objShuiGuanKouCenter = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0));
                labObj.gmeObj.transform.RotateAround(objShuiGuanKouCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(objShuiGuanKouCenter, Vector3.forward, labObj.intDates[0]);
            }
        }
        // Holding -95 while not pouring and with nothing linked onto the tube empties the liquid
        // every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0) {
            labObj.chemContainer.ClearLiquid();
        }

        //模型调整
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // The drawing calls run after the tilt has been settled. Steam is stopped while sealed and
        // otherwise handed to DrawZhengQi, and DealQingDao and DealYiChu follow the drawing.
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (labObj.chemContainer.isMiFeng) {
            psParticleSteam.Stop();
        } else {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // While the tube is dragged with mouse state 1, physics is paused with zero velocity.
        // Otherwise the stored gravity and kinematic flags return and the horizontal velocity is
        // cut, keeping only y.
        if (gameObject.layer == LayerMask.NameToLayer("CarriedObj") && Lab3D.mouseState == 1) {//left
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The body casts shadows when the global flag is set or while the tube is carried.
        if (Lab3D.isAlwaysShowShadow) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        } else {
            if (gameObject.layer == LayerMask.NameToLayer("CarriedObj")) {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            } else {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        //振荡
        if (labObj.labRongQi.isZhenDang && !isShaking) {
            // A shake starts only with nothing linked onto the tube and at most one H link;
            // otherwise the request is cancelled. The pivot goes (int)fml * 0.0075 above the tube,
            // e.g. 21 * 0.0075 = 0.1575 for size C.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "H"))) {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, (int)fml * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("Model3DLab/PrefabHuaXue/shakingCenter"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            } else {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }
        if (isShaking) {
            // After lifeTimeZD seconds the saved pose is restored, the pivot is destroyed and the
            // request is cleared.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            } else {
                // Each frame the tube is reparented to the pivot, the pivot's z angle is set and
                // the tube's local rotation is zeroed. The tube is then detached and keeps the
                // swung world pose.
                gameObject.transform.parent = gmeShake.transform;
                // currentRadZD swings between minRadZD and maxRadZD at speedZD per second. boolZD
                // holds the direction and flips at each end, and values above 180 are wrapped to
                // negative.
                if (labObj.labRongQi.boolZD) {
                    if (labObj.labRongQi.currentRadZD > 180f) {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    } else {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                } else {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    } else {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every link-by point and every non-H link-to point is disabled.
        // Otherwise all of them are enabled again, and point A is turned off again for tilts other
        // than 0 and 180.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
            foreach (var property in labObj.linkByPropertys) {//Disable 自身连接
                property.isEnable = false;
            }
            foreach (var property in labObj.linkToPropertys) {
                if (property.linkType != "H") {
                    property.isEnable = false;
                }
            }
        } else {
            foreach (var property in labObj.linkByPropertys) {//Able 自身连接
                property.isEnable = true;
            }
            foreach (var property in labObj.linkToPropertys) {
                property.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180) {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Positions are pushed to the link properties before Lab3D.UpdateLinkTos reads them. The
        // tube is then moved and clamped, and the positions are pushed again to match the final
        // pose.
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
    /// Copies the opening marker's world position into link-by index 0; skipped when the marker was
    /// not found.
    /// </summary>
    public void UpdateLinkByPropertys() {
        if (linkByCenterShiGuanKou != null) {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Indices 0, 1 and 3 take LinkToCenter's world position and index 2 takes the object origin,
    /// which is where link point C is placed.
    /// </summary>
    public void UpdateLinkToPropertys() {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink() {
        // Following links is skipped while the tube is being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("CarriedObj") && Lab3D.mouseState == 1) return;//被鼠标控制
        foreach (var item in labObj.linkedTos) {
            if (item.linkType != "H") {
                // Any non-H link makes the body kinematic, so the physics engine no longer moves
                // it.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (item.linkType == "C") {
                    Vector3 backLocalEulerAngles = base.transform.localEulerAngles;
                    // A C link first clears any local z rotation; the tube is placed only on a
                    // later frame, once that rotation is already zero.
                    if (backLocalEulerAngles.z != 0) {
                        base.transform.localEulerAngles = new Vector3(0, 0, 0);
                    } else {
                        labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                    }
                } else {
                    // For other links the world-space offset of LinkToCenter is subtracted, so the
                    // center marker, not the origin, lands on the target plus relativePosition.
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer("CarriedObj") || labObj.linkedTos.Count == 1) {
                // An H link, used only while carried or when it is the sole link, copies just the
                // linked object's z coordinate and skips guids that no longer resolve.
                if (Lab3D.FindLabObjectByGuid(item.guid) == null) {
                    continue;
                }
                var gmeObjLinkBy = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinkBy.transform.position.z);
            }
        }
    }
}
