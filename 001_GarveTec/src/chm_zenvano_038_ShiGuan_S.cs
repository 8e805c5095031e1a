/*
 * Drives one simulated lab container: it sets up its lab-object record, its mesh and volume
 * tables, and its particle effects, then keeps its visuals, physics and links in step each frame.
 * Awake derives a size from the object's name, builds the LabObjectChem with movement limits, link
 * points and a ten-entry menu, and adds it to Lab3D.labObjs. Start, which runs once every active
 * object's Awake has registered, finds the paired layer object and fills the labRongQi tables.
 * Update then applies preset angles, sealing, the shake animation, layer meshes, effects and link
 * snapping. LateUpdate blends colours and corrects particle systems.
 */
using UnityEngine;


public partial class chm_zenvano_038_ShiGuan_S: MonoBehaviour
{
    /// <summary>
    /// Pose saved when a shake starts and put back when it ends, so the swing leaves the object
    /// where it began.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    private GameObject gmeBody;
    private GameObject linkToCenter;
    private GameObject linkByCenterShiGuanKou;
    private GameObject gmeShake;

    private GameObject gmeLiquidMesh;//液体
    /// <summary>
    /// Body scale relative to a reference scale: a body x-scale of 0.024 gives 1, and 0.048 gives
    /// 2. The X factor scales widths and radii and the Y factor scales heights in every table built
    /// in Start.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the largest size: for "05ml", fml 6.28 / 98.125 ≈ 0.064. Every volume
    /// entry written in Start is multiplied by this factor.
    /// </summary>
    private float initmlScale;

    private GameObject gmeGasMesh;//气体

    private GameObject gmeSolidMesh;//蒸馏水等比固体
    private GameObject gmeSolidMeshFenMo;//粉末状固体
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];//块状颗粒

    private GameObject gmePSQiPaoTypeA;//固体气泡
    private GameObject gmePSQiPaoTypeB;//液体气泡
    public ParticleSystem psParticleSteam;//蒸汽

    private GameObject gmePSFennerelDianTypeA;//固体沉淀
    private GameObject gmePSFennerelDianTypeB;//胶体沉淀

    LabObjectChem labObj;

    /// <summary>
    /// Size key taken from the object name in Awake. It picks the per-size constants, and its first
    /// two characters are parsed as a number for the shake pivot height.
    /// </summary>
    private string mlType;
    private float fml;
    /// <summary>
    /// Inset from the desktop bounds on x and z, so the allowed position stays that far inside the
    /// table edges.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current shake began. Both the shake timeout and the colour blend in
    /// LateUpdate measure from it.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True while this script is animating a shake with a temporary pivot. It is separate from
    /// labRongQi.isZhenDang, which only requests a shake.
    /// </summary>
    private bool isShaking = false;

    //分层相关参数
    public  GameObject gmeFenCengShape=null;
    /// <summary>
    /// Record of the layer object, found in Start by matching gmeFenCengShape. Update writes volume
    /// into its container, so it must be found before any YaoZhi volume appears.
    /// </summary>
    LabObjectChem labFenCengShape;
    /// <summary>
    /// YaoZhi volume last copied to the layer object. Update sends only the difference since this
    /// value.
    /// </summary>
    private float vFenCeng;

    MeshFilter mesh;
    Material liquidMaterial;
    Material fenCengMaterial;

    /// <summary>
    /// Set once shaking has happened while YaoZhi and I2 or Br2 are present. This lets the colour
    /// blend continue after the shake flag clears.
    /// </summary>
    bool isShaked;
	/// <summary>
	/// Runs once before Start. It locates the child parts and maps the name prefix to a size. It
	/// renames the object with an increasing counter and builds the LabObjectChem record with
	/// limits, link definitions and a menu. Last, it registers the record in Lab3D.labObjs so that
	/// Start methods elsewhere can find it.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake ()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "HR");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQIPAO-TypeA");//固体气泡
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPao-TypeB");//液体气泡
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA"); //固体沉淀
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");//胶体沉淀
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenterShiGuanKou");

        // Only the first matching prefix applies. If none matches, mlType stays null, fml stays 0,
        // the counter is not advanced and the switch below logs an error.
        if (gameObject.name.StartsWith("chm_zenvano_038_ShiGuan_05ml"))
        {
            mlType = "05ml";
            fml = 6.28f;
            gameObject.name = "chm_zenvano_038_ShiGuan_05ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_038_ShiGuan_10ml"))
        {
            mlType = "10ml";
            fml = 10.85f;
            gameObject.name = "chm_zenvano_038_ShiGuan_10ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_038_ShiGuan_20ml"))
        {
            mlType = "20ml";
            fml = 21.2f;
            gameObject.name = "chm_zenvano_038_ShiGuan_20ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_038_ShiGuan_35ml"))
        {
            mlType = "35ml";
            fml = 36.6f;
            gameObject.name = "chm_zenvano_038_ShiGuan_35ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_038_ShiGuan_50ml"))
        {
            mlType = "50ml";
            fml = 50.24f;
            gameObject.name = "chm_zenvano_038_ShiGuan_50ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_038_ShiGuan_98ml"))
        {
            mlType = "98ml";
            fml = 98.125f;
            gameObject.name = "chm_zenvano_038_ShiGuan_98ml_" + Lab3D.ObjNameNO++;
        }

        // The liquid mesh filter and its material instance are kept so that Update can replace the
        // mesh and LateUpdate can recolour the liquid.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "ML");
        mesh = gmeLiquidMesh.GetComponent<MeshFilter>();
        liquidMaterial = gmeLiquidMesh.GetComponent<MeshRenderer>().material;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MQ");

        // These ratios must be computed before the menu position and every table in Start that
        // multiplies by them.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MC");//蒸馏水等比固体
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "BFMFenMo");//粉末状固体
        // Looks up child parts named with the suffixes 0 to 9, one per slot of the ten-element
        // array, which DrawAll receives by reference.
        int i = 0;
        while (i < 10)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "BFMKeLi-" + i);//块状颗粒
            i++;
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was incremented during the rename above, so subtracting 1 gives the same
        // number that was appended to the object's name.
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        switch (mlType)
        {
            case "05ml":
                labObj.prefabName = "chm_zenvano_038_ShiGuan_05ml_S";
                labObj.type = "ShiGuan05ml";
                halfR = 0.03f;
                break;
            case "10ml":
                labObj.prefabName = "chm_zenvano_038_ShiGuan_10ml_S";
                labObj.type = "ShiGuan10ml";
                halfR = 0.03f;
                break;
            case "20ml":
                labObj.prefabName = "chm_zenvano_038_ShiGuan_20ml_S";
                labObj.type = "ShiGuan20ml";
                halfR = 0.03f;
                break;
            case "35ml":
                labObj.prefabName = "chm_zenvano_038_ShiGuan_35ml_S";
                labObj.type = "ShiGuan35ml";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "chm_zenvano_038_ShiGuan_50ml_S";
                labObj.type = "ShiGuan50ml";
                halfR = 0.03f;
                break;
            case "98ml":
                labObj.prefabName = "chm_zenvano_038_ShiGuan_98ml_S";
                labObj.type = "ShiGuan98ml";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("试管规格未定义");
                break;
        }

        // Initial pose saved here is re-applied in Start, which resets the transform to it.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // The mass is copied from the Rigidbody when one exists, and defaults to 1 otherwise.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Desktop bounds are narrowed by halfR on x and z only. For example, a desktopMin.x of 0
        // gives a minimum x of 0.03, while y keeps the raw desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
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

        // Two attach points, identical except for their link type. Each accepts one link within a
        // box that spans ±0.02 on x and z and −0.05 to 0.03 on y. UpdateLinkByPropertys moves both
        // to the LinkByCenterShiGuanKou child.
        Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
        lbp.linkType = "LinkByTypeA";
        lbp.linkNameSW = "LinkByCenterShiGuanKou";
        lbp.maxLinkCount = 1;
        lbp.rangeMin.x = -0.02f;
        lbp.rangeMax.x = 0.02f;
        lbp.rangeMin.y = -0.05f;
        lbp.rangeMax.y = 0.03f;
        lbp.rangeMin.z = -0.02f;
        lbp.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(lbp);

        lbp = new Lab3D.LinkByProperty();
        lbp.linkType = "LinkByTypeB";
        lbp.linkNameSW = "LinkByCenterShiGuanKou";
        lbp.maxLinkCount = 1;
        lbp.rangeMin.x = -0.02f;
        lbp.rangeMax.x = 0.02f;
        lbp.rangeMin.y = -0.05f;
        lbp.rangeMax.y = 0.03f;
        lbp.rangeMin.z = -0.02f;
        lbp.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(lbp);

        // Vertical link tolerance grows with size. For example, "20ml" gives ±0.06, which is
        // written to both the rangeMin/rangeMax and _rangeMin/_rangeMax pairs. An unknown size
        // leaves those ranges untouched.
        bool hasLinkRange = true;
        float linkRangeY = 0f;
        switch (mlType)
        {
            case "05ml":
                linkRangeY = 0.04f;
                break;
            case "10ml":
                linkRangeY = 0.048f;
                break;
            case "20ml":
                linkRangeY = 0.06f;
                break;
            case "35ml":
                linkRangeY = 0.072f;
                break;
            case "50ml":
                linkRangeY = 0.08f;
                break;
            case "98ml":
                linkRangeY = 0.1f;
                break;
            default:
                hasLinkRange = false;
                break;
        }

        // Entries 0 and 1 follow the LinkToCenter child and entry 2 follows the object origin.
        // UpdateLinkToPropertys refers to these by index, so the order of the Add calls matters.
        Lab3D.LinkToProperty lc = new Lab3D.LinkToProperty();
        lc.linkType = "LinkToTypeA";
        lc.linkNameSW = "LinkToCenter";
        lc.position = gameObject.transform.position;
        lc.yRevType = 2;
        if (hasLinkRange)
        {
            lc.rangeMin.y = -linkRangeY;
            lc.rangeMax.y = linkRangeY;
            lc._rangeMin.y = -linkRangeY;
            lc._rangeMax.y = linkRangeY;
        }
        lc.ryRevType = 1;
        lc.ry = 0f;
        lc.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lc);

        lc = new Lab3D.LinkToProperty();
        lc.linkType = "LinkToTypeB";
        lc.linkNameSW = "LinkToCenter";
        lc.position = gameObject.transform.position;
        lc.yRevType = 2;
        if (hasLinkRange)
        {
            lc.rangeMin.y = -linkRangeY;
            lc.rangeMax.y = linkRangeY;
            lc._rangeMin.y = -linkRangeY;
            lc._rangeMax.y = linkRangeY;
        }
        lc.ryRevType = 1;
        lc.ry = 0f;
        lc.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lc);

        lc = new Lab3D.LinkToProperty();
        lc.linkType = "LinkToTypeC";
        lc.linkNameSW = "LinkToBottom";
        lc.position = gameObject.transform.position;
        lc.xRevType = 1;
        lc.yRevType = 1;
        lc.zRevType = 1;
        lc.rangeMin = new Vector3(0f, 0f, 0f);
        lc.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(lc);

        Lab3D.AddTCBoxA(labObj, "LinkToCenter");

        // First int slot holds the preset angle that Update reads. It starts at 0, which is one of
        // the four angles Update snaps to.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body width, so a scale factor of 1 gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        labObj.labMenu.iCount = 10;
        // Ten entries are created, each with state −1 except index 2, which starts at 1. Update
        // recomputes only the entries whose state is not −1.
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "中和酸碱性";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "胶体沉淀";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "分层";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "分馏";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "震荡";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "停止震荡";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "取消分层";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "精确称量";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "照亮黑暗";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "谁台下用手电爆照？";
        labObj.labMenu.iMenuState[9] = -1;
        labObj.settingDialogName = "DialogSetChemContentShiGuan";

        // Registering here, in Awake, makes the record visible to every Start that scans
        // Lab3D.labObjs, including the one below.
        Lab3D.labObjs.Add(labObj);
    }

	/// <summary>
	/// Completes setup once every Awake has run. It links to the layer object, builds the shape,
	/// volume, pour and solid tables scaled by the size ratios, and wires the particle systems. It
	/// then restores the initial pose and runs one Update directly, so the first frame is drawn
	/// already configured.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
    {
        // Matching is by GameObject reference against the inspector-assigned gmeFenCengShape. If
        // nothing matches, labFenCengShape and fenCengMaterial stay null.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeFenCengShape)
            {
                labFenCengShape = labObject as LabObjectChem;
                fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(gmeFenCengShape, "ML").GetComponent<MeshRenderer>().material;
            }
        }

        psParticleSteam.Stop();

        // Ten rows of (height, width), with column 0 scaled by the Y ratio and column 1 by the X
        // ratio. CreatInitMesh reads this table, so the table must be filled before that call.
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

        // Two-row height-to-volume table. The top row's volume, 98 × initmlScale, also sets the
        // container capacity below.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows pair descending angles from 90 to 30 with increasing volumes, scaled by
        // initmlScale, plus a third column that is 0 in every row.
        labObj.labRongQi.QDCount = 6;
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

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // Capacity is the last volume entry times 1e-6. For "05ml", 98 × 0.064 ≈ 6.27 gives about
        // 6.27e-6.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        // Emitter offsets are set before the systems are wired. Each system's emission and shape
        // modules are cached, and the system is stopped so no effect shows until DrawQiPao or
        // DrawFennerelDian starts it.
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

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

        // The rotation is reset to identity and then rotated by the saved Euler angles, so the
        // starting pose matches what Awake recorded.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The initial pose is clamped to the limits set in Awake, and the link points are moved to
        // the current child positions before the first Update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("ParticleCollider"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    //如果物体通过瓶口离开了，要删掉 gmeLinkByColliders 列表里的引用
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("ParticleCollider"))
        {
            int i = 0;
            while (true)
            {
                if (i >= labObj.gmeLinkByColliders.Count)
                {
                    break;
                }
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
                i++;
            }
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void LateUpdate()
    {
        if (labObj.chemContainer.GetYPIndex("YaoZhi") != -1)
        {
            if (labObj.chemContainer.GetYPIndex("I2") != -1)
            {
                if (labObj.labRongQi.isZhenDang)
                {
                    isShaked = true;
                }
                if (isShaked)
                {
                    // Color.Lerp clamps its factor to 0–1, so the blend weight rises with the
                    // elapsed shake time. Once lifeTimeZD has passed, the weight is 1 and the
                    // colour sits on the target. Each frame blends from the current colour, so the
                    // approach compounds.
                    liquidMaterial.color = Color.Lerp(liquidMaterial.color, new Color(0.7058824f, 0.7764706f, 0.8000000f, 0.1960784f), (Time.time - startTimeZD) / labObj.labRongQi.lifeTimeZD);
                    fenCengMaterial.color = Color.Lerp(liquidMaterial.color, new Color(0.56862745098f, 0.0f,0.56862745098f, 0.5882353f), (Time.time - startTimeZD) / labObj.labRongQi.lifeTimeZD);
                }
            }
            else if (labObj.chemContainer.GetYPIndex("Br2") != -1)
            {
                if (labObj.labRongQi.isZhenDang)
                {
                    isShaked = true;
                }
                if (isShaked)
                {
                    liquidMaterial.color = Color.Lerp(liquidMaterial.color, new Color(0.7058824f, 0.7764706f, 0.8000000f, 0.1960784f), (Time.time - startTimeZD) / labObj.labRongQi.lifeTimeZD);
                    fenCengMaterial.color = Color.Lerp(liquidMaterial.color, new Color(1.0f, 0.41568627451f, 0.13333333333f, 0.5882353f), (Time.time - startTimeZD) / labObj.labRongQi.lifeTimeZD);
                }
            }
        }

        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
    {
        // Reads gmeFenCengShape without a null check, so the field must be assigned. While it is
        // active it is held at the parent's origin with zero rotation.
        if (gmeFenCengShape.activeSelf)
        {
            gmeFenCengShape.transform.localPosition = Vector3.zero;
            gmeFenCengShape.transform.localEulerAngles = Vector3.zero;
        }

        if (labObj.labRongQi.isZhenDang)
        {
            labObj.chemContainer.fanYingSpeed = 1f;
        }

        // Sealing is recomputed from scratch each frame. Only the first linked object whose name
        // starts with "XiangPiSai" and that has links of its own is checked; it seals the
        // container if it sits within 0.001 of the mouth point.
        labObj.chemContainer.isMiFeng = false;
        int i = 0;
        while (i < labObj.linkedBys.Count)
        {
            LabObject anotherObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (anotherObj.name.StartsWith("XiangPiSai") && anotherObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, anotherObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            i++;
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu states are recomputed only when auto control is on. Entry 0 starts each frame at 1
        // and is set to 0 by any blocking condition. Entries 5 and 6 use 2 as their enabled value.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "ShiGuan")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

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
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "ShiGuan")
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
            }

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
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "ShiGuan")
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "ShiGuan")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // While pouring, forced rotation is released and forceDeg is parked at 180. Otherwise,
        // unless shaking, the object snaps to one of the preset angles 0, −45, −95 or 180.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            int deg = labObj.intDates[0];
            // The 1-degree tolerance makes the snap happen once. For example, with intDates[0] =
            // −45 and forceDeg = 0, the difference of 45 triggers a rotation. On the next frame
            // forceDeg is −45 and the check is false.
            if ((deg == 0 || deg == -45 || deg == -95 || deg == 180) && Mathf.Abs(labObj.labRongQi.forceDeg - deg) > 1f)
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = deg;

                // The pivot sits at half the height of qingDaoPoint in local space. The current z
                // angle is undone about it, the rotation is cleared, and the object is then
                // rotated by the target angle about the same point, so its position swings around
                // the pivot.
                Vector3 rotateCenterLocal = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0);
                Vector3 rotateCenter = gameObject.transform.TransformPoint(rotateCenterLocal);
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, deg);
            }
        }

        // At the −95 preset, with nothing linked and no pour in progress, the liquid is cleared on
        // every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // Keeps the layer object's YaoZhi volume equal to this container's. For example, vFenCeng
        // 0 and volume 2 adds 2 there, and vFenCeng becomes 2. The liquid mesh is then rebuilt by
        // cutting the initial mesh at this container's plane and cutting the result at the layer
        // object's plane in the opposite direction.
        if (labObj.chemContainer.GetYPIndex("YaoZhi") != -1)
        {
            if (vFenCeng != labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("YaoZhi")])
            {
                labFenCengShape.chemContainer.AddYP_By_ml("YaoZhi", labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("YaoZhi")] - vFenCeng);
                vFenCeng = labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("YaoZhi")];
                mesh.mesh = LabMesh.CreatCutMesh(1, 0, labObj.labRongQi.cutPlanePosition, labObj.labRongQi.initMesh, mesh.mesh);
                mesh.mesh = LabMesh.CreatCutMesh(-1, 0, labFenCengShape.labRongQi.cutPlanePosition, mesh.mesh, mesh.mesh);
            }
        }

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed container shows no steam. Otherwise DrawZhengQi controls the steam system.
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

        // While the object is on the HiddenBlock layer with mouseState 1, the body is held
        // weightless, asleep and still. At all other times the flags from labObj are restored and
        // only vertical velocity is kept: (0.3, −1, 0.2) becomes (0, −1, 0).
        if (gameObject.layer == LayerMask.NameToLayer("HiddenBlock") && Lab3D.mouseState == 1)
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
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("HiddenBlock"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake request starts only when nothing is linked to this object and it is linked to
        // nothing, or only to a single "ShiGuan" link. Any other case cancels the request.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "ShiGuan")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The pivot height comes from the size key: "05ml" parses to 5, giving 5 × 0.0075
                // = 0.0375 above the object. "98ml" gives 0.735.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("ZhenDang"), shakePosition, Quaternion.identity) as GameObject;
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
            // When lifeTimeZD has passed, the saved pose is restored, the temporary pivot is
            // destroyed and the request flag is cleared.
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
                // Each frame the object is parented to the pivot, the pivot's z angle steps by
                // speedZD × deltaTime toward maxRadZD or minRadZD, and boolZD flips at each limit.
                // The object then takes the pivot's rotation and is unparented, which leaves it
                // swung around the pivot in world space.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // Angles above 180 are negated before the limit check.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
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
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring, shaking or at the −45 preset, every link-by point is disabled, along with
        // every link-to point whose type is not "ShiGuan". Otherwise all of them are re-enabled,
        // which also overrides the earlier disable of entry 0 in this frame.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang || labObj.intDates[0] == -45)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != "ShiGuan")
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                ltp.isEnable = true;
            }
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos reads them. They are refreshed
        // again after snapping and clamping move the transform, so they end the frame at the final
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
	/// Moves both link-by points to the mouth child's world position. It does nothing if that child
	/// was not found.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
            labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
        }
    }

	/// <summary>
	/// Uses fixed indices: entries 0, 1 and 3 follow the LinkToCenter child and entry 2 follows the
	/// object origin. The list must hold at least four entries. Awake adds three itself before it
	/// calls Lab3D.AddTCBoxA.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
    }

	/// <summary>
	/// Snaps the object to the things it is linked to. It is skipped while the object is on the
	/// HiddenBlock layer with mouseState 1. A "ShiGuan" link only copies the other object's z, and
	/// only when the object is on HiddenBlock or has exactly one link. Any other link makes the
	/// body kinematic and places it at the link point plus the stored offset.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("HiddenBlock") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            if (link.linkType == "ShiGuan")
            {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("HiddenBlock") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                if (Lab3D.FindLabObjectByGuid(link.guid) == null)
                {
                    continue;
                }
                GameObject anotherObj = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, anotherObj.transform.position.z);
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (link.linkType == "LinkToTypeC")
                {
                    labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                }
                else
                {
                    // Subtracting the LinkToCenter child's offset, converted to world space, puts
                    // that child point rather than the object origin on the target. LinkToTypeC
                    // places the origin itself.
                    labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
        }
    }
}
