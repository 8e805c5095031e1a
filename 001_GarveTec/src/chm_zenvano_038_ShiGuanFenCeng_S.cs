/*
 * Simulates one layered test tube in a 3D chemistry lab scene and keeps it in step with the shared
 * Lab3D object list. Awake reads the object's name prefix to choose one of six sizes, renames the
 * object and finds its child parts. It then builds and registers a LabObjectChem with desktop
 * movement limits and a ten-item menu. Start must run after Awake because it scales the container
 * geometry tables by the ratios Awake computed, wires the particle systems and restores the saved
 * transform. Each Update works out the sealed state, menu states and tilt, draws the contents,
 * runs a timed shake and clamps motion; the public Update* methods move link points and snap the
 * tube to its partners.
 */
using UnityEngine;

public partial class chm_zenvano_038_ShiGuanFenCeng_S : MonoBehaviour
{
    /// <summary>
    /// World position and Euler angles captured when a shake starts; they are written back when the
    /// shake ends.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    GameObject gmeBody;
    GameObject linkToCenter;
    GameObject linkByCenterShiGuanKou;
    GameObject gmeShake;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratio of the body's local x scale to 0.024, used to scale every radius-like constant; a body
    /// x scale of 0.048 gives 2 and doubles them all.
    /// </summary>
    float initMeshScaleX = 0;
    /// <summary>
    /// Ratio of the body's local y scale to 0.02146, used to scale every height-like constant.
    /// </summary>
    float initMeshScaleY = 0;
    /// <summary>
    /// Size factor relative to the largest tube F (98.125); for tube A it is 6.28 / 98.125 ≈ 0.064,
    /// so a table entry of 98 becomes about 6.27.
    /// </summary>
    float initmlScale = 0;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes, filled from children named solidMeshKeLi0 to solidMeshKeLi9 and handed
    /// to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Set from the name prefix in Awake and used by the switch that picks prefab and type; with no
    /// matching prefix it stays null, the switch logs an error and fml stays 0.
    /// </summary>
    string mlType;
    /// <summary>
    /// Per-size number that sets initmlScale and the height of the shake pivot.
    /// </summary>
    float fml;
    /// <summary>
    /// Margin kept from the desktop edges on x and z; every size uses 0.03.
    /// </summary>
    float halfR;
    /// <summary>
    /// Time.time when the current shake began; a shake ends once lifeTimeZD seconds have passed
    /// since then.
    /// </summary>
    float startTimeZD;
    /// <summary>
    /// True while a shake is running and gmeShake exists; it keeps the shake setup from running
    /// again each frame.
    /// </summary>
    bool isShaking;

    // Use this for initialization
    void Awake()
    {
        // Children are found by name prefix, so these lookups depend on the prefab's child naming.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "fennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "fennerelDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "xyzBackup");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "shiGuanKou");

        // The prefixes shiGuanA to shiGuanF do not overlap, so the order of checks does not
        // matter. Each branch takes the global counter and then increments it: with ObjNameNO at 7
        // the name becomes shiGuanFenCengA7 and the counter 8.
        if (gameObject.name.StartsWith("shiGuanA"))
        {
            mlType = "mlTypeA";
            fml = 6.28f;
            gameObject.name = "shiGuanFenCengA" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("shiGuanB"))
        {
            mlType = "mlTypeB";
            fml = 10.85f;
            gameObject.name = "shiGuanFenCengB" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("shiGuanC"))
        {
            mlType = "mlTypeC";
            fml = 21.2f;
            gameObject.name = "shiGuanFenCengC" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("shiGuanD"))
        {
            mlType = "mlTypeD";
            fml = 36.6f;
            gameObject.name = "shiGuanFenCengD" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("shiGuanE"))
        {
            mlType = "mlTypeE";
            fml = 50.24f;
            gameObject.name = "shiGuanFenCengE" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("shiGuanF"))
        {
            mlType = "mlTypeF";
            fml = 98.125f;
            gameObject.name = "shiGuanFenCengF" + Lab3D.ObjNameNO++;
        }

        // These lookups run after the rename, which is harmless because only child names are
        // searched.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeLiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gasMesh");
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Must follow the size selection because it reads fml.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Uses ObjNameNO - 1 because the rename above has already incremented the counter, so the
        // display number matches the one in the object name.
        labObj.showName = "shiGuanFenCeng" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Gives the chemistry container a link back to its owner.
        labObj.chemContainer.labObj = labObj;

        switch (mlType)
        {
            case "mlTypeA":
                labObj.prefabName = "shiGuanPrefabA";
                labObj.type = "rongQiTypeA";
                halfR = 0.03f;
                break;
            case "mlTypeB":
                labObj.prefabName = "shiGuanPrefabB";
                labObj.type = "rongQiTypeB";
                halfR = 0.03f;
                break;
            case "mlTypeC":
                labObj.prefabName = "shiGuanPrefabC";
                labObj.type = "rongQiTypeC";
                halfR = 0.03f;
                break;
            case "mlTypeD":
                labObj.prefabName = "shiGuanPrefabD";
                labObj.type = "rongQiTypeD";
                halfR = 0.03f;
                break;
            case "mlTypeE":
                labObj.prefabName = "shiGuanPrefabE";
                labObj.type = "rongQiTypeE";
                halfR = 0.03f;
                break;
            case "mlTypeF":
                labObj.prefabName = "shiGuanPrefabF";
                labObj.type = "rongQiTypeF";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("mlType error");
                break;
        }

        // Snapshot of the placed transform; Start writes it back to the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass comes from the Rigidbody when there is one; otherwise it defaults to 1.
        Rigidbody tmpRB = labObj.gmeObj.GetComponent<Rigidbody>();

        if (tmpRB != null)
        {
            labObj.mass = tmpRB.mass;
        }
        else
        {
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed position box is the desktop box shrunk by halfR on x and z only; with
        // desktopMin.x = -1 the limit is -0.97. The y bounds are the desktop's own.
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

        Lab3D.AddTCBoxA(labObj, "xyzBackup");
        // intDates[0] holds the target tilt angle in degrees; Update reacts to 0, -45, -95 and
        // 180, and the tube starts upright at 0.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body's width; with initMeshScaleX 2 it is (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "添加/删除一对操纵杆";
        // Update recomputes only items whose state is not -1. Items 0–2 start at -1 and are left
        // alone until other code changes them. Items 5 and 6 start at -2 and are recomputed each
        // frame, while items 3, 4 and 7–9 are never touched here.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "左划：添加酒精灯/中划：改变温度80；右划：删除酒精灯";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "左划：干馏/右划：蒸馏";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "左划：显示/右划：隐藏";
        labObj.labMenu.iMenuState[3] = -2;
        labObj.labMenu.strMenu[4] = "左划：制止沉淀/右划：制止沉淀";
        labObj.labMenu.iMenuState[4] = -2;
        labObj.labMenu.strMenu[5] = "左划：制止任何结晶/左划：制止任何结晶";
        labObj.labMenu.iMenuState[5] = -2;
        labObj.labMenu.strMenu[6] = "左划：动画演示/右划：取消";
        labObj.labMenu.iMenuState[6] = -2;
        labObj.labMenu.strMenu[7] = "左划：动画演示/右划：取消";
        labObj.labMenu.iMenuState[7] = -2;
        labObj.labMenu.strMenu[8] = "左划：动画演示/右划：取消";
        labObj.labMenu.iMenuState[8] = -2;
        labObj.labMenu.strMenu[9] = "双击鼠标左键，查看实验视频";
        labObj.labMenu.iMenuState[9] = -2;

        labObj.settingDialogName = "DialogSettingRongQi";

        // From here on the global list holds this object, so lookups such as FindLabObjectByGuid
        // can reach it.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        psParticleSteam.Stop();

        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;
        // Profile table of ten rows. Column 0 is scaled by initMeshScaleY and column 1 by
        // initMeshScaleX. Rows 0–8 rise 0.001 at a time while the second value widens to 0.0113,
        // and the last row jumps to 0.1991 at that same width.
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

        // Must run after HRStep is filled, since the mesh is built from that table.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 2;
        // Two-row table pairing a height with a volume-like value: 0 at 0.001 and 98 * initmlScale
        // at 0.198, so the top value is about 6.27 for tube A and 98 for tube F.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

        labObj.labRongQi.QDCount = 6;
        // Six rows. Column 0 falls from 90 to 30 while column 1 rises from 0 to 98 * initmlScale,
        // and column 2 is zero in every row.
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

        labObj.labRongQi.QDSolidCount = 3;
        // Symmetric three-row table: -95.1 pairs with +0.0115 * X, 0 with 0, and 95.1 with -0.0115
        // * X.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Its y component also sets the pivot height for forced rotations in Update, which turns
        // about half this height.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Reads the last HVStep row, so it must follow that table; for tube F, 98 * 0.000001 gives
        // 9.8e-5. initGasDX runs only after fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // For each particle system, the emission and shape modules are cached on labRongQi and the
        // system is stopped so nothing shows until drawing starts it.
        labObj.labRongQi.psSolidQiPao = this.gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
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

        // Resetting to identity before Rotate makes the result the saved angles alone, not the
        // saved angles added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to true, so this applies gravity off and non-kinematic to the
        // body.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored pose and velocity to the limits built in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Calling Update directly draws the contents and applies links once during Start.
        Update();
    }
    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the pads layer are tracked; each enter adds one entry, even for an
        // object already listed.
        if (other.gameObject.layer == LayerMask.NameToLayer("pads"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("pads"))
        {
            int i;
            // Removes just the first matching entry, so each enter/exit pair removes exactly what
            // it added.
            for (i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject) break;
            }
            if (i < labObj.gmeLinkByColliders.Count)
            {
                labObj.gmeLinkByColliders.RemoveAt(i);
            }
        }
    }
    void LateUpdate()
    {
        // Runs in LateUpdate, after Update has moved and rotated the tube this frame. The last
        // argument is 0 for both bubble systems and 1 or 2 for the two precipitation systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        // The sealed flag is rebuilt every frame. It becomes true only when the first miFeng
        // object linked onto this tube has links of its own and sits within 0.001 of the tube
        // mouth. The loop stops at that first miFeng object whether or not it is close.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkByObj.name.StartsWith("miFeng") && linkByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Any tilt other than upright or inverted turns off link slot 0. Later in this method
        // every slot's flag is set again, except spJSD slots while pouring, shaking or at -45.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        if (labObj.isMenuEnable == true && labObj.isMenuAutoControl == true)
        {
            // Each item is first set to its enabled value, and any blocking condition then forces
            // 0; later checks never turn it back on. Item 0 stays 1 only when the tube is
            // unsealed, neither pouring nor inverted, has nothing linked onto it, and has either
            // no link or one spJSD link.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "spJSD")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Item 5 uses the value 2 and is blocked when upright or when linked to more than one
            // object.
            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;
                if (labObj.intDates[0] == 0)
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "spJSD")
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
            }

            // Item 6 follows the same pattern but is blocked at the -45 tilt instead of upright.
            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;
                if (labObj.intDates[0] == -45)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "spJSD")
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Item 1 is enabled only while the tube is inverted or pouring.
                if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "spJSD")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // Pouring pins forceDeg to 180 without forcing. Otherwise, when not shaking and forceDeg
        // is more than 1 degree from one of the four known targets, the tube is snapped. With
        // target -45 and forceDeg 0 the gap is 45, so it rotates to -45 and records -45, and the
        // next frame's gap is 0, so it does not snap again. Any other target value is never
        // snapped.
        if (labObj.labRongQi.isQingDao == true)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (labObj.labRongQi.isZhenDang == false
            && ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1)
            || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
            || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1)
            || (labObj.intDates[0] == 180 && Mathf.Abs(labObj.labRongQi.forceDeg - 180) > 1)))
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = labObj.intDates[0];
            // The pivot is computed before rotating, half the pour height up the tube axis. The
            // first RotateAround undoes the current z tilt about that pivot, and the second
            // applies the target, so the tube turns about its middle rather than its origin.
            Vector3 rotateCenter = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0));
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
        }

        // At the -95 tilt with nothing linked onto it and no pour running, the liquid is cleared
        // every frame.
        if (labObj.labRongQi.isQingDao == false && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // Meshes, bubbles and precipitation are drawn after the tilt is settled, so they use this
        // frame's angle.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed tube shows no steam; otherwise DrawZhengQi controls the steam particles.
        if (labObj.chemContainer.isMiFeng == true)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the tube is on the Table layer and mouseState is 1, the body is held still with no
        // gravity and no velocity. Otherwise its physics flags come from labObj and only vertical
        // velocity is kept, so it can fall but not slide.
        if (gameObject.layer == LayerMask.NameToLayer("Table") && Lab3D.mouseState == 1)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }

        // Shadows are cast either when shadows are always shown or while the tube is on the Table
        // layer.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Table"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        if (labObj.labRongQi.isZhenDang == true && isShaking == false)
        {
            // A shake starts only when nothing is linked onto the tube and it has no link or one
            // spJSD link; otherwise the request is cancelled on the spot.
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "spJSD")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The shake pivot is raised 0.0075 per whole millilitre of the tube's size, as the
                // twin tubes do.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, (int)fml * 0.0075f, 0);
                // The tube is parented to a temporary pivot object loaded from Resources, so
                // rotating the pivot swings the tube about a point above it.
                gmeShake = Instantiate(Resources.Load("gmeShake"), shakePosition, Quaternion.identity) as GameObject;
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

        if (isShaking == true)
        {
            // When the shake time runs out, the saved pose is restored and the pivot destroyed
            // before isZhenDang is cleared.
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
                // Re-parenting each frame is needed because the tube is unparented again at the
                // end of this branch.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD == true)
                {
                    // currentRadZD swings between minRadZD and maxRadZD at speedZD degrees per
                    // second; boolZD holds the direction. With speedZD 100 and a 0.02 s frame,
                    // each step is 2 degrees, and a value above 180 is first negated.
                    if (labObj.labRongQi.currentRadZD > 180)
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
                // The tube takes the pivot's rotation by zeroing its local angles. Clearing the
                // parent keeps its world pose, so between frames the tube is not a child of the
                // pivot.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring, shaking or tilted to -45, every link-by slot and every non-spJSD link-to
        // slot is disabled. In every other state all slots are enabled again.
        if (labObj.labRongQi.isQingDao == true || labObj.labRongQi.isZhenDang == true || labObj.intDates[0] == -45)
        {
            foreach (Lab3D.LinkByProperty tmp in labObj.linkByPropertys)
            {
                tmp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty tmp in labObj.linkToPropertys)
            {
                if (tmp.linkType == "spJSD") continue;
                tmp.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty tmp in labObj.linkByPropertys)
            {
                tmp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty tmp in labObj.linkToPropertys)
            {
                tmp.isEnable = true;
            }
        }

        // Links are updated before the final clamp, so a link-driven move is still held within the
        // position and velocity limits.
        Lab3D.UpdateLinkTos(labObj);

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            // Both link-by slots are placed at the tube mouth; the method writes slots 0 and 1.
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        // Slots 0, 1 and 3 follow the xyzBackup child, and slot 2 follows the tube's own origin;
        // the method writes slots 0 to 3.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Uses the same Table-layer, mouseState 1 check as Update, so links do not move the tube
        // while that condition holds.
        if (gameObject.layer == LayerMask.NameToLayer("Table") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo data in labObj.linkedTos)
        {
            if (data.linkType != "spJSD")
            {
                // Any non-spJSD link makes the body kinematic and snaps it to the partner's link
                // point plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (data.linkType == "spDHX")
                {
                    labObj.gmeObj.transform.position = data.linkByProperty.position + data.relativePosition;
                }
                else
                {
                    // For non-spDHX links, the world offset of the xyzBackup child is subtracted
                    // so that child lands on the target. With that child at local (0, 0.1, 0) and
                    // unit scale and no rotation, the origin ends 0.1 below the target.
                    labObj.gmeObj.transform.position = data.linkByProperty.position + data.relativePosition
                        - gameObject.transform.TransformVector(this.linkToCenter.transform.localPosition);
                }
                continue;
            }

            // An spJSD link is applied only when the tube is on the Table layer or has this single
            // link, and only if its partner is still registered.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Table") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(data.guid) == null)
            {
                continue;
            }
            GameObject go;
            go = Lab3D.FindLabObjectByGuid(data.guid).gmeObj;
            // An spJSD link aligns only z with the partner and leaves x and y free.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
        }
    }
}
