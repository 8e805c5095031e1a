/*
 * Drives one test tube in a 3D chemistry lab scene through a LabObjectChem record that every step
 * reads and writes. Awake takes the size code and fml from the object's name prefix and builds
 * that record (pose snapshot, desktop limits, link points, menu entries) before adding it to
 * Lab3D.labObjs. Start depends on those values: it fills the labRongQi geometry tables scaled to
 * the body's size, caches the bubble and precipitate particle systems, restores the pose and runs
 * one Update. Each Update then detects sealing, sets menu states, snaps the tilt to intDates[0],
 * moves the lowest-midu liquid between this tube and two child tubes, draws the contents, runs the
 * timed shake and places the tube along its links.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class _ShiGuan_S055 : MonoBehaviour
{
    private GameObject gmeBody; //试管

    private GameObject linkToCenter; //链接中心
    private GameObject linkByCenterShiGuanKou; //试管口链接器中心

    private GameObject gmeShake; //旋转节点

    private GameObject gmeLayeredShiGuan;//分层的试管
    private GameObject gmeTiDaiShiGuan;
    private GameObject gmeOtherLiquidMesh; //导管连接的物质mesh
    /// <summary>
    /// Records for the two child tubes, looked up each frame in Update while isNeedLayer is set and
    /// null until then.
    /// </summary>
    private LabObjectChem labShiGuanLayer;
    private LabObjectChem labTiDaiShiGuan;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratios of the body's local scale to 0.024 on x and 0.02146 on y; a body at exactly that
    /// scale gives 1, and every geometry value built in Start is multiplied by one of them so the
    /// tables follow the model's size.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// fml divided by 98.125, the fml of the F tube, so F gives 1 and A gives 6.28 / 98.125 =
    /// 0.064; the volume-like table entries in Start are multiplied by it.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo; //固体粉末
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10]; //颗粒固体

    private GameObject gmePSQiPaoTypeA; //固体气泡
    private GameObject gmePSQiPaoTypeB; //液体气泡
    public ParticleSystem psParticleSteam; //蒸汽喷出粒子碰撞器
    private GameObject gmePSFennerelDianTypeA; //固体沉淀
    private GameObject gmePSFennerelDianTypeB; //液体沉淀

    private LabObjectChem labObj;
    /// <summary>
    /// Two-digit code from "01" to "06" chosen from the name prefix in Awake; it stays null when no
    /// prefix matches, and the shake start parses its two characters as a number.
    /// </summary>
    private string mlType;
    private float fml;
    /// <summary>
    /// Margin taken off the desktop bounds on x and z in Awake; every tube size sets 0.03.
    /// </summary>
    private float halfR;
    private float startTimeZD;
    /// <summary>
    /// isShaking stays true from the moment the shake node is created until lifeTimeZD seconds have
    /// passed since startTimeZD.
    /// </summary>
    private bool isShaking;
    Vector3 backupPosition, backupeulerAngles; // pose kept while shaking

    /// <summary>
    /// When true, Update splits the lowest-midu liquid between this tube and the ShiGuanType_D and
    /// TiDaiShiGuan children; when false it removes that liquid from all three containers.
    /// </summary>
    public bool isNeedLayer;

    private GameObject otherShiGuan;
    private GameObject gmeRongQi;
    /// <summary>
    /// Liquid-phase entries seen in the container so far; Update appends new ones and never removes
    /// any here, so a liquid that has left the container still counts toward the
    /// more-than-one-liquid checks.
    /// </summary>
    private List<ChemYP> liquidYPs = new List<ChemYP>();
    private List<GameObject> LiquidMeshObjs = new List<GameObject>();
    /// <summary>
    /// Guards the one-time copy of the TiDai liquid mesh: set to 1 once the copy exists and reset
    /// to 0 only when the TiDai child has no shigankou_M child.
    /// </summary>
    private int iCreateCount;
    private int iState;

    void Awake()
    {
        #region 初始赋值
        {
            // Child lookups come first because later lines read gmeBody's scale, and the link
            // steps read linkToCenter and the mouth centre.
            gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "试管_药包_");
            gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQipao_A_pre");
            gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQipao_B_pre");
            gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDian_A_pre");
            gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDian_B_pre");
            gmeRongQi = Lab3D.GetChildGameObjectByName(gameObject, "rongqi");
            linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
            linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "lbCenter_shigankou_");
        }
        #endregion

        // The name prefix picks the size code and fml, then the object is renamed to 试管 plus a
        // letter and the shared counter Lab3D.ObjNameNO, which the post-increment advances once
        // per matched tube. If no prefix matches, mlType stays null, the counter is unchanged and
        // the switch below logs an error.
        if (name.StartsWith("ShiGuan_A_"))
        {
            mlType = "01";
            fml = 6.28f;
            name = "试管A" + Lab3D.ObjNameNO++;
        }
        else if (name.StartsWith("ShiGuan_B_"))
        {
            mlType = "02";
            fml = 10.85f;
            name = "试管B" + Lab3D.ObjNameNO++;
        }
        else if (name.StartsWith("ShiGuan_C_"))
        {
            mlType = "03";
            fml = 21.2f;
            name = "试管C" + Lab3D.ObjNameNO++;
        }
        else if (name.StartsWith("ShiGuan_D_"))
        {
            mlType = "04";
            fml = 36.6f;
            name = "试管D" + Lab3D.ObjNameNO++;
        }
        else if (name.StartsWith("ShiGuan_E_"))
        {
            mlType = "05";
            fml = 50.24f;
            name = "试管E" + Lab3D.ObjNameNO++;
        }
        else if (name.StartsWith("ShiGuan_F_"))
        {
            mlType = "06";
            fml = 98.125f;
            name = "试管F" + Lab3D.ObjNameNO++;
        }

        // The liquid and gas meshes found here are handed to DrawAll by ref every frame; the
        // liquid mesh is also the first entry of LiquidMeshObjs.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "ML_QT17R10_H10_");
        LiquidMeshObjs.Add(gmeLiquidMesh);
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "气体120x10");
        // Example: a body with localScale.x 0.048 gives initMeshScaleX = 0.048 / 0.024 = 2, which
        // doubles every x-scaled entry built in Start.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "S17R河沙");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "Powder_玻璃_");
        // Fills the fixed ten-slot granule array with children ZN017_0 to ZN017_9; the array is
        // later passed to DrawAll.
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "ZN017_" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO has already been advanced by the rename, so subtracting 1 gives the same
        // number as in the name; with the counter at 7, the name becomes 试管A7 and showName 试管7.
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Gives the container a back-reference to the record that owns it.
        labObj.chemContainer.labObj = labObj;

        // Every size shares the same halfR; only the prefab and type strings differ between cases.
        switch (mlType)
        {
            case "01":
                labObj.prefabName = "ShiGuanPrefab_A";
                labObj.type = "ShiGuanType_A";
                halfR = 0.03f;
                break;
            case "02":
                labObj.prefabName = "ShiGuanPrefab_B";
                labObj.type = "ShiGuanType_B";
                halfR = 0.03f;
                break;
            case "03":
                labObj.prefabName = "ShiGuanPrefab_C";
                labObj.type = "ShiGuanType_C";
                halfR = 0.03f;
                break;
            case "04":
                labObj.prefabName = "ShiGuanPrefab_D";
                labObj.type = "ShiGuanType_D";
                halfR = 0.03f;
                break;
            case "05":
                labObj.prefabName = "ShiGuanPrefab_E";
                labObj.type = "ShiGuanType_E";
                halfR = 0.03f;
                break;
            case "06":
                labObj.prefabName = "ShiGuanPrefab_F";
                labObj.type = "ShiGuanType_F";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("Unknown test tube type");
                break;
        }

        // Pose snapshot that Start writes back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass falls back to 1 when the object has no Rigidbody.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The bounds are the desktop box shrunk by halfR on x and z, while y keeps the desktop
        // limits; with halfR 0.03, a desktop x range of -1 to 1 becomes -0.97 to 0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // A single typeBy link point matched by the lbCenter_shigankou_ prefix, taking at most one
        // link, with an offset box of ±0.02 on x and z and -0.05 to 0.03 on y;
        // UpdateLinkByPropertys keeps its position on the mouth child.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "typeBy";
        linkBy.linkNameSW = "lbCenter_shigankou_";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);

        // typeTo1 and typeTo2 are built the same way except for linkType; their y range grows with
        // tube size, from ±0.04 for A to ±0.1 for F, and rangeMin/rangeMax and _rangeMin/_rangeMax
        // get the same values.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "typeTo1";
        linkTo.linkNameSW = "linkToCenter";
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (mlType == "01")
        {
            linkTo.rangeMin.y = -0.04f;
            linkTo.rangeMax.y = 0.04f;
            linkTo._rangeMin.y = -0.04f;
            linkTo._rangeMax.y = 0.04f;
        }
        else if (mlType == "02")
        {
            linkTo.rangeMin.y = -0.048f;
            linkTo.rangeMax.y = 0.048f;
            linkTo._rangeMin.y = -0.048f;
            linkTo._rangeMax.y = 0.048f;
        }
        else if (mlType == "03")
        {
            linkTo.rangeMin.y = -0.06f;
            linkTo.rangeMax.y = 0.06f;
            linkTo._rangeMin.y = -0.06f;
            linkTo._rangeMax.y = 0.06f;
        }
        else if (mlType == "04")
        {
            linkTo.rangeMin.y = -0.072f;
            linkTo.rangeMax.y = 0.072f;
            linkTo._rangeMin.y = -0.072f;
            linkTo._rangeMax.y = 0.072f;
        }
        else if (mlType == "05")
        {
            linkTo.rangeMin.y = -0.08f;
            linkTo.rangeMax.y = 0.08f;
            linkTo._rangeMin.y = -0.08f;
            linkTo._rangeMax.y = 0.08f;
        }
        else if (mlType == "06")
        {
            linkTo.rangeMin.y = -0.1f;
            linkTo.rangeMax.y = 0.1f;
            linkTo._rangeMin.y = -0.1f;
            linkTo._rangeMax.y = 0.1f;
        }
        linkTo.ryRevType = 1;
        linkTo.ry = 0f;
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "typeTo2";
        linkTo.linkNameSW = "linkToCenter";
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (mlType == "01")
        {
            linkTo.rangeMin.y = -0.04f;
            linkTo.rangeMax.y = 0.04f;
            linkTo._rangeMin.y = -0.04f;
            linkTo._rangeMax.y = 0.04f;
        }
        else if (mlType == "02")
        {
            linkTo.rangeMin.y = -0.048f;
            linkTo.rangeMax.y = 0.048f;
            linkTo._rangeMin.y = -0.048f;
            linkTo._rangeMax.y = 0.048f;
        }
        else if (mlType == "03")
        {
            linkTo.rangeMin.y = -0.06f;
            linkTo.rangeMax.y = 0.06f;
            linkTo._rangeMin.y = -0.06f;
            linkTo._rangeMax.y = 0.06f;
        }
        else if (mlType == "04")
        {
            linkTo.rangeMin.y = -0.072f;
            linkTo.rangeMax.y = 0.072f;
            linkTo._rangeMin.y = -0.072f;
            linkTo._rangeMax.y = 0.072f;
        }
        else if (mlType == "05")
        {
            linkTo.rangeMin.y = -0.08f;
            linkTo.rangeMax.y = 0.08f;
            linkTo._rangeMin.y = -0.08f;
            linkTo._rangeMax.y = 0.08f;
        }
        else if (mlType == "06")
        {
            linkTo.rangeMin.y = -0.1f;
            linkTo.rangeMax.y = 0.1f;
            linkTo._rangeMin.y = -0.1f;
            linkTo._rangeMax.y = 0.1f;
        }
        linkTo.ryRevType = 1;
        linkTo.ry = 0f;
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        // Third link-to entry, of type er, tracked at the tube's own position;
        // UpdateTransFormForLink places an er link without the linkToCenter offset.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "er";
        linkTo.linkNameSW = "linkName";
        linkTo.position = gameObject.transform.position;
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0f, 0f, 0f);
        linkTo.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, "linkToCenter");
        // intDates[0] starts at 0 and serves as the target tilt in Update: 0, -45 and -95 snap the
        // tube to that z angle, and any value other than 0 or 180 disables link-to entry 0.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        // menuPosition is scaled only by initMeshScaleX, on both x and y.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        // Entries 0, 1, 3, 4, 8 and 9 start at -1, which Update's auto-control leaves untouched;
        // entry 2 starts at 1 and entries 5, 6 and 7 at 2.
        labObj.labMenu.strMenu[0] = "取出试管";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "取出混合液你来";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "倾倒试管中上层液体";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "过滤试管中的大颗粒";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "蒸发/浓缩试管中的液体";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "灼烧试管";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "测量沉淀";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "倾倒试管中下层液体";
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "销毁我自己";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "查看我自己";
        labObj.labMenu.iMenuState[9] = -1;

        labObj.settingDialogName = "ShiGuanSetting";
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after this object's Awake, so labObj, the scale ratios and the pose snapshot are
    /// already set.
    /// </summary>
    void Start()
    {
        // psParticleSteam is public and has to be assigned, because it is stopped here and then
        // either stopped or drawn every frame.
        psParticleSteam.Stop();

        // Update's isNeedLayer-false branch also reads both children, so they need to exist
        // whichever way isNeedLayer is set.
        gmeLayeredShiGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuanType_D");
        gmeTiDaiShiGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "TiDaiShiGuan");

        // A ten-row table of pairs: column 0 is scaled by initMeshScaleY, column 1 by
        // initMeshScaleX. Column 0 rises from 0.002 to 0.01 in steps of 0.001 and then jumps to
        // 0.1991 in the last row, while column 1 levels off at 0.0113; the table is complete
        // before CreatInitMesh is called.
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

        // Two rows: column 0 is scaled by Y, and column 1 goes from 0 to 98 * initmlScale; the
        // last row's column 1 becomes fMaxV below.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

        // Six rows in which column 0 falls through 90, 85, 80, 75, 70, 30 and column 1 rises
        // through 0, 30, 60, 80, 90, 98 times initmlScale; column 2 is 0 in every row. For tube A,
        // row 1 column 1 is 30 * 0.064 = 1.92.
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

        // Three rows, symmetric about the middle row of zeros: ±95.1 in column 0 paired with
        // ∓0.0115 * initMeshScaleX.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // qingDaoPoint.y equals the top HRStep height of 0.1991 * initMeshScaleY, and its x lies
        // just inside the last radius of 0.0113; the tilt pivot in Update uses half of this y.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // fMaxV is the last HVStep column-1 value times 1e-6, so about 98 * 0.064 * 1e-6 ≈ 6.27e-6
        // for A and 98e-6 for F; it is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        // Emission and shape modules are cached before stopping, so DrawQiPao and DrawFennerelDian can
        // drive them later.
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

        // The pose captured in Awake is reapplied, with rotation cleared to identity first so
        // Rotate applies eulerAngles0 from a clean orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody to true, so this branch needs a Rigidbody on the object.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Position and velocity are clamped to the Awake limits, link positions are synced, and
        // one Update runs so the first frame already shows drawn contents and link state.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Records every LinkBy-layer collider that enters the trigger; the same object entering twice
    /// is added twice.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkBy"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry, so each exit undoes exactly one enter.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkBy"))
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
    }

    /// <summary>
    /// Runs after Update in each frame, so the particle systems set up by DrawQiPao and
    /// DrawFennerelDian are already current; the last argument is 0 for both bubble systems and 1
    /// or 2 for the two precipitate systems.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        // isMiFeng is recomputed from false every frame. It becomes true only when the first
        // linked-by object whose name starts with LinkByObj and which has its own linked-bys sits
        // within 0.001 of the mouth centre; the loop stops at that first such object even when it
        // is too far away.
        labObj.chemContainer.isMiFeng = false;
        for (int a = 0; a < labObj.linkedBys.Count; a++)
        {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[a].linkByGuid);
            if (linkedByObj.name.StartsWith("LinkByObj") && linkedByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // The link block near the end of Update repeats this after re-enabling every entry.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Auto-control only rewrites entries that are not -1; each one starts from 1, and any
        // single blocking condition drops it to 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is blocked by a seal, pouring, isDaoZhi, any linked-by, more than one
            // link-to, or a single link-to whose type is not et.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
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
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "et")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Entry 1 stays 1 only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            // Entry 2 also needs eulerAngles.z to be exactly 0; since Unity reports angles from 0
            // to 360, a tilt in either direction, however small, blocks it.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "et")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (gameObject.transform.eulerAngles.z != 0f)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }

            // Entries 4, 5 and 6 are pinned to 2 whenever they are not -1.
            if (labObj.labMenu.iMenuState[4] != -1)
            {
                labObj.labMenu.iMenuState[4] = 2;
            }
            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;
            }
            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;
            }
        }

        // While pouring, forceDeg is parked at 180 with forcing off; otherwise, unless shaking,
        // the tube is snapped to the target in intDates[0].
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // The snap happens only when forceDeg is more than 1 away from the target, and setting
            // forceDeg to the target stops it repeating. Example: target -45 with forceDeg 0 gives
            // |0 - (-45)| = 45 > 1, so the tube turns; the next frame forceDeg is -45 and nothing
            // happens. Targets other than 0, -45 and -95 never snap.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - (-45f)) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - (-95f)) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // The pivot is halfway up qingDaoPoint.y on the tube's own axis. The tube is
                // turned back by its current z angle about that point, all rotation is cleared (x
                // and y as well), and the tube is then turned by the target about world z, so it
                // swings about the pivot rather than its origin.
                Vector3 v3Dao = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0));
                labObj.gmeObj.transform.RotateAround(v3Dao, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(v3Dao, Vector3.forward, labObj.intDates[0]);
            }
        }

        // With the target at -95, no pouring and nothing linked-by, the container's liquid is
        // cleared every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "液相" && !liquidYPs.Contains(labObj.chemContainer.yp[i]))
            {
                liquidYPs.Add(labObj.chemContainer.yp[i]);
            }
        }

        // The j = 0 pass lets k visit every later index, so afterwards liquidYPs[0] holds the
        // lowest midu, which is the only index the layering code reads. Example: midu 1.0, 0.8,
        // 1.2 becomes 0.8, 1.0, 1.2.
        for (int j = 0; j < liquidYPs.Count - 1; j++)
        {
            for (int k = j + 1; k < liquidYPs.Count - j; k++)
            {
                if (liquidYPs[k].midu < liquidYPs[j].midu)
                {
                    ChemYP m = liquidYPs[k];
                    liquidYPs[k] = liquidYPs[j];
                    liquidYPs[j] = m;
                }
            }
        }

        if (isNeedLayer)
        {
            if (gmeLayeredShiGuan != null)
            {
                labShiGuanLayer = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
            }
            if (gmeTiDaiShiGuan != null)
            {
                labTiDaiShiGuan = Lab3D.FindLabObjectByGameObject(gmeTiDaiShiGuan) as LabObjectChem;
            }

            // Needs at least two distinct liquids. When tilted (z not 0), the lowest-midu liquid
            // moves from this tube and the layered tube into TiDai and is drawn as a cut slice;
            // when upright, it moves back from TiDai into the layered tube.
            if (liquidYPs.Count > 1)
            {
                if (labObj.gmeObj.transform.eulerAngles.z != 0f)
                {
                    if (labShiGuanLayer != null)
                    {
                        Lab3D.GetChildGameObjectByName(gmeLayeredShiGuan, "ML_QT17R10_H10_").SetActive(false);
                    }

                    // The copy of TiDai's liquid mesh is made once, parented and placed like the
                    // original, and kept hidden until a slice is drawn.
                    if (iCreateCount == 0)
                    {
                        gmeOtherLiquidMesh = Instantiate(Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_"));
                        gmeOtherLiquidMesh.transform.parent = Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_").transform.parent;
                        gmeOtherLiquidMesh.transform.localPosition = Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_").transform.localPosition;
                        gmeOtherLiquidMesh.transform.localEulerAngles = Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_").transform.localEulerAngles;
                        gmeOtherLiquidMesh.SetActive(false);
                        iCreateCount = 1;
                    }

                    // GetYPIndex returns -1 when the symbol is absent, so each transfer runs only
                    // when there is something to send, and it sends the full mole amount.
                    if (labObj.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1)
                    {
                        LabRongQi.SendYPBySymbol(liquidYPs[0].symbol, labObj.chemContainer, labTiDaiShiGuan.chemContainer, labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(liquidYPs[0].symbol)], true);
                    }

                    if (labShiGuanLayer.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1)
                    {
                        LabRongQi.SendYPBySymbol(liquidYPs[0].symbol, labShiGuanLayer.chemContainer, labTiDaiShiGuan.chemContainer, labShiGuanLayer.chemContainer.yp_mol[labShiGuanLayer.chemContainer.GetYPIndex(liquidYPs[0].symbol)], true);
                    }

                    // The slice is drawn only if the lightest liquid exists in the TiDai
                    // container.
                    if (labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1
                        && labTiDaiShiGuan.chemContainer.yp_tiji[labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol)] > 0.001f)
                    {
                        // The copy's mesh is cut twice, both times with minus TiDai's forceDeg:
                        // first with sign 1 at TiDai's cut plane from TiDai's initial mesh, then
                        // with sign -1 at this tube's cut plane raised by 8e-05 from the first
                        // result. The original TiDai liquid mesh is then hidden so only the slice
                        // shows.
                        Mesh cutMesh = LabMesh.CreatCutMesh(1, -labTiDaiShiGuan.labRongQi.forceDeg, labTiDaiShiGuan.labRongQi.cutPlanePosition, labTiDaiShiGuan.labRongQi.initMesh, gmeOtherLiquidMesh.GetComponent<MeshFilter>().mesh);
                        LabMesh.CreatCutMesh(-1, -labTiDaiShiGuan.labRongQi.forceDeg, labObj.labRongQi.cutPlanePosition + new Vector3(0f, 8e-05f, 0f), cutMesh, gmeOtherLiquidMesh.GetComponent<MeshFilter>().mesh);
                        if (!gmeOtherLiquidMesh.activeInHierarchy)
                        {
                            gmeOtherLiquidMesh.SetActive(true);
                        }
                        Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_").SetActive(false);
                    }
                }
                else
                {
                    // When upright, TiDai's liquid mesh and the copy are hidden and the layered
                    // tube's liquid mesh is shown again.
                    if (labTiDaiShiGuan != null)
                    {
                        Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_").SetActive(false);
                        if (gmeOtherLiquidMesh != null)
                        {
                            gmeOtherLiquidMesh.SetActive(false);
                        }
                    }

                    // Resetting to 0 lets the next tilt make a fresh copy.
                    if (Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "shigankou_M") == null)
                    {
                        iCreateCount = 0;
                    }

                    Lab3D.GetChildGameObjectByName(gmeLayeredShiGuan, "ML_QT17R10_H10_").SetActive(true);

                    if (labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1)
                    {
                        LabRongQi.SendYPBySymbol(liquidYPs[0].symbol, labTiDaiShiGuan.chemContainer, labShiGuanLayer.chemContainer, labTiDaiShiGuan.chemContainer.yp_mol[labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol)], true);
                    }

                    // Places the layered child 0.0008 below this tube's cut plane height.
                    gmeLayeredShiGuan.transform.localPosition = new Vector3(0f, labObj.labRongQi.cutPlanePosition.y - 0.0008f, 0f);
                }
            }
        }
        else
        {
            // With layering off, both child liquid meshes are hidden, and the lowest-midu liquid
            // is taken out of the layered, this and TiDai containers by adding its negative mole
            // amount; each container is then refreshed with UpdateChemContainer.
            Lab3D.GetChildGameObjectByName(gmeLayeredShiGuan, "ML_QT17R10_H10_").SetActive(false);
            Lab3D.GetChildGameObjectByName(gmeTiDaiShiGuan, "ML_QT17R10_H10_").SetActive(false);

            if ((object)liquidYPs != null && liquidYPs.Count > 1)
            {
                if (labShiGuanLayer != null
                    && labShiGuanLayer.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1
                    && labShiGuanLayer.chemContainer.yp_mol[labShiGuanLayer.chemContainer.GetYPIndex(liquidYPs[0].symbol)] > 0f)
                {
                    labShiGuanLayer.chemContainer.AddYP(liquidYPs[0].symbol, -labShiGuanLayer.chemContainer.yp_mol[labShiGuanLayer.chemContainer.GetYPIndex(liquidYPs[0].symbol)]);
                    LabRongQi.UpdateChemContainer(labShiGuanLayer.chemContainer, 0f);
                }

                if (labObj.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1
                    && labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(liquidYPs[0].symbol)] > 0f)
                {
                    labObj.chemContainer.AddYP(liquidYPs[0].symbol, -labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(liquidYPs[0].symbol)]);
                    LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);
                }

                if (labTiDaiShiGuan != null
                    && labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol) != -1
                    && labTiDaiShiGuan.chemContainer.yp_mol[labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol)] > 0f)
                {
                    labTiDaiShiGuan.chemContainer.AddYP(liquidYPs[0].symbol, -labTiDaiShiGuan.chemContainer.yp_mol[labTiDaiShiGuan.chemContainer.GetYPIndex(liquidYPs[0].symbol)]);
                    LabRongQi.UpdateChemContainer(labTiDaiShiGuan.chemContainer, 0f);
                }
            }
        }

        // Drawing follows all transfers, so meshes and particles show this frame's contents; the
        // objects are passed by ref, so the calls can replace the stored references.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed tube shows no steam.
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

        // While the tube is in the Gmes layer and mouseState is 1, the body is held still: gravity
        // off, put to sleep, velocity zeroed. Otherwise the labObj settings are restored and x and
        // z velocity are zeroed, keeping only vertical motion.
        if (gameObject.layer == LayerMask.NameToLayer("Gmes") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // Shadows are on when the global flag is set or the tube is in the Gmes layer, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("Gmes"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake request starts only for a free tube, meaning nothing linked-by and either no
        // link-to or a single et link-to; otherwise the request is dropped.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "et")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The shake node spawns above the tube by the size number times 0.0075, which is
                // 0.0075 for 01 and 0.045 for 06; the pose is saved first so it can be restored
                // when the shake ends.
                Vector3 pos = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("线变形"), pos, Quaternion.identity) as GameObject;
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
            // After lifeTimeZD seconds, the saved pose is restored, the node is destroyed and
            // isZhenDang is cleared.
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
                // Each frame the tube is parented to the node, the node's z angle is set, the
                // tube's local rotation is zeroed so it takes the node's rotation, and the tube is
                // unparented, keeping that world pose and swinging about the node.
                gameObject.transform.parent = gmeShake.transform;

                // currentRadZD moves back and forth between minRadZD and maxRadZD at speedZD per
                // second, and boolZD flips at each end. With speedZD 100 and deltaTime 0.02 it
                // moves 2 per frame; a value above 180 is negated first, so 190 becomes -190.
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

                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }

        // During pouring or shaking, every link-by entry and every link-to entry except et is
        // disabled; otherwise all are re-enabled and entry 0 follows the intDates[0] rule.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty item in labObj.linkByPropertys)
            {
                item.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
            {
                if (item.linkType != "et")
                {
                    item.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty item in labObj.linkByPropertys)
            {
                item.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
            {
                item.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Link positions are refreshed before UpdateLinkTos and again after placement and
        // clamping, so the stored positions match the final pose of the frame.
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
    /// Copies the mouth child's world position into link-by entry 0, and does nothing if that child
    /// was not found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }

    }

    /// <summary>
    /// Entries 0, 1 and 3 follow linkToCenter, while entry 2, the er entry, follows the tube's own
    /// position; linkToPropertys needs at least four entries here.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;

        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Moves the tube to follow its links, and is skipped entirely while the tube is in the Gmes
    /// layer with mouseState 1.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer("Gmes"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any non-et link makes the body kinematic and places it at the link-by position plus
            // relativePosition. For er that is the tube origin; for other types, linkToCenter's
            // offset in world space is subtracted so linkToCenter lands on the target. With
            // linkToCenter at local y 0.05 on an upright tube of unit scale, the origin sits 0.05
            // below the target.
            if (linkedTo.linkType != "et")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (linkedTo.linkType == "er")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
                continue;
            }

            // An et link acts only when the tube is in the Gmes layer or that link is its only
            // one, and it is skipped when the guid finds no record; it then copies the other
            // object's z, leaving x and y free.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Gmes") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject otherObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherObj.transform.position.z);
        }
    }
}
