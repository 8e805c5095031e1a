/*
 * Registers a simulated glass container with the shared Lab3D scene and drives it every frame.
 * Awake picks a size variant from the object's name prefix, renames the object, and builds a
 * LabObjectChem with its movement limits, link points and menu, then adds it to Lab3D.labObjs.
 * Start needs that object: it fills the labRongQi geometry tables, binds the particle systems,
 * restores the pose captured in Awake and runs Update once. Each Update recomputes the sealed flag
 * and menu states, snaps the tilt angle, draws the contents, runs the shake animation through a
 * temporary pivot object, and re-applies link positions. The trigger callbacks keep
 * labObj.gmeLinkByColliders current, and LateUpdate corrects the particle systems after movement.
 */
using UnityEngine;

public class chm_zenvano_015_ShiGuan : MonoBehaviour
{
    #region transform
    GameObject gmeBody;
    GameObject gmeBody_Break;
    GameObject linkToCenter;
    /// <summary>
    /// Child marking the mouth point; the linkBy properties follow it, and Update measures seal
    /// distance from it.
    /// </summary>
    GameObject linkByCenterShiGuanKou;
    GameObject gmeShake;//震荡--反应结束时消失
    #endregion

    #region Awake_param
    
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratios of the body child's scale to the reference sizes 0.024 (x) and 0.02146 (y). All fixed
    /// offsets in Start are multiplied by them, so a body scaled to 0.048 in x doubles every x
    /// offset.
    /// </summary>
    float initMeshScaleX;
    float initMeshScaleY;
    #endregion

    #region Start_param
    /// <summary>
    /// Ratio of this variant's fml to the largest variant's 98.125, used to scale the pour table in
    /// Start; it is exactly 1 for type "C".
    /// </summary>
    float initmlScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child slots filled in Awake from children named "SolidMeshKeLi0" to "SolidMeshKeLi9"; a
    /// slot stays null when no such child exists.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned outside this class; Start calls Stop on it unguarded, so it must be set before
    /// Start runs.
    /// </summary>
    public ParticleSystem psParticleSteam;

    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    #endregion
    #region Update_param
    /// <summary>
    /// Pose saved when a shake starts and written back when it ends, so the swinging leaves no
    /// lasting offset.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    #endregion

    #region int
    /// <summary>
    /// Registered in Lab3D.labObjs at the end of Awake; every other method reads or writes scene
    /// state through it.
    /// </summary>
    LabObjectChem labObj;
    string mlType;
    /// <summary>
    /// Size of the variant, set only by the name-prefix branch in Awake; it stays 0 when no prefix
    /// matches.
    /// </summary>
    float fml;
    /// <summary>
    /// Margin kept from the desktop edges on x and z; all six variants use 0.03.
    /// </summary>
    float halfR;
    float startTimeZD;//起始振荡时间
    #endregion

    #region bool
    /// <summary>
    /// True from the frame a shake begins until lifeTimeZD has passed; it keeps a second pivot from
    /// being spawned while one exists.
    /// </summary>
    bool isShaking;
    #endregion

    /// <summary>
    /// Reads the prefab's name before renaming it, so the size variant must be chosen first. It
    /// then captures the starting pose and builds the registered LabObjectChem: desktop limits, two
    /// linkBy entries at the mouth, three linkTo entries, a trigger box and the menu.
    /// </summary>
    private void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");
        gmeBody_Break = Lab3D.GetChildGameObjectByName(gameObject, "guan_break");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psSolidQiPao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psLiquidQiPao");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "center");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "shiGuanKou");

        // Prefixes are tested in this order and the first match wins. A name that matches none
        // leaves mlType null and fml 0, keeps the original name, and falls to the default branch
        // of the switch below.
        if (gameObject.name.StartsWith("ShiGuanA"))
        {
            mlType = "ShiGuanA";
            fml = 6.28f;
            // Post-increment: with Lab3D.ObjNameNO at 5, the object becomes "chemLoadObj5" and the
            // counter moves to 6.
            gameObject.name = "chemLoadObj" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanB"))
        {
            mlType = "ShiGuanB";
            fml = 10.85f;
            gameObject.name = "chemLoadObj" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("E"))
        {
            mlType = "E";
            fml = 21.2f;
            gameObject.name = "chemLoadObj" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("YuanZiMianMo"))
        {
            mlType = "YuanZiMianMo";
            fml = 36.6f;
            gameObject.name = "chemLoadObj" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("YuanZiGouGai"))
        {
            mlType = "YuanZiGouGai";
            fml = 50.24f;
            gameObject.name = "chemLoadObj" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("C"))
        {
            mlType = "C";
            fml = 98.125f;
            gameObject.name = "chemLoadObj" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "qieJieLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "qieJieGas");

        // Needs gmeBody to exist, so Awake fails here if no child name starts with "body".
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Example: ShiGuanA gives 6.28 / 98.125 ≈ 0.064, and YuanZiGouGai gives 50.24 / 98.125 ≈
        // 0.512.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "qieJieSolid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshKeLi" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO - 1 is the number just used in the rename, so the display suffix matches the
        // "chemLoadObj" suffix (5 in the example above).
        labObj.showName = "鹅颈长柄管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        Lab3D.LinkByProperty linkByProperty;
        Lab3D.LinkToProperty linkToProperty;

        // Every branch sets the same prefab path, type and halfR. Only the null or unknown case
        // differs: it logs an error and leaves halfR at 0.
        switch (mlType)
        {
            case "ShiGuanA":
                labObj.prefabName = "guanshi/chm_zenvano_015_ShiGuan";
                labObj.type = "add";
                halfR = 0.03f;
                break;
            case "ShiGuanB":
                labObj.prefabName = "guanshi/chm_zenvano_015_ShiGuan";
                labObj.type = "add";
                halfR = 0.03f;
                break;
            case "E":
                labObj.prefabName = "guanshi/chm_zenvano_015_ShiGuan";
                labObj.type = "add";
                halfR = 0.03f;
                break;
            case "YuanZiMianMo":
                labObj.prefabName = "guanshi/chm_zenvano_015_ShiGuan";
                labObj.type = "add";
                halfR = 0.03f;
                break;
            case "YuanZiGouGai":
                labObj.prefabName = "guanshi/chm_zenvano_015_ShiGuan";
                labObj.type = "add";
                halfR = 0.03f;
                break;
            case "C":
                labObj.prefabName = "guanshi/chm_zenvano_015_ShiGuan";
                labObj.type = "add";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("Unknown mlType");
                break;
        }

        #region lab_param
        // The pose captured here is what Start writes back to the transform before physics begins.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Uses the prefab's Rigidbody mass when one is attached, otherwise 1.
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
        // Shrinks the desktop box by halfR on x and z only. With halfR 0.03, a desktop spanning x
        // from -0.5 to 0.5 allows the position to range from -0.47 to 0.47; y keeps the desktop
        // bounds.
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
        #endregion

        #region linkByProperty
        // Two identical mouth link points, each accepting at most one object within x and z ±0.02
        // and y from -0.05 to 0.03. UpdateLinkByPropertys moves both to the mouth child every
        // frame.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "dragTransForm";
        linkByProperty.linkNameSW = "shiGuanKou";
        linkByProperty.maxLinkCount = 1;

        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;

        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;

        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;

        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "dragTransForm";
        linkByProperty.linkNameSW = "shiGuanKou";
        linkByProperty.maxLinkCount = 1;

        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;

        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;

        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;

        labObj.linkByPropertys.Add(linkByProperty);
        #endregion

        #region linkToProperty
        // The first two linkTo entries attach this object by its "center" child with a y range set
        // per variant. Update refreshes their positions from linkToCenter, not from this starting
        // position.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "dragTransForm";
        linkToProperty.linkNameSW = "center";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;

        // Must come after mlType is set, because the y window depends on the variant.
        SetLinkToRangeY(linkToProperty);

        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "dragTransForm";
        linkToProperty.linkNameSW = "center";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;

        SetLinkToRangeY(linkToProperty);

        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Third entry anchors at the mouth with a zero minimum range and no trigger check;
        // UpdateLinkToPropertys pins it to the object's origin each frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "dragTransForm";
        linkToProperty.linkNameSW = "shiGuanKou";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);
        #endregion

        Lab3D.AddTCBoxA(labObj, "center");

        // intDates[0] holds the target tilt in degrees; it starts at 0. Update snaps to it, the
        // menu states compare against it, and a dragTransForm link resets it to 0.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // Menu offset grows with the body width: 30 in x and y at initMeshScaleX 1, 60 at 2.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0.0f);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        // The last number on each line is the entry's starting state. Update rewrites entries 0,
        // 1, 2, 5, 6 and 7 while auto control is on, but only when an entry is not -1; entry 8
        // starts at -1, so Update leaves it alone.
        labObj.labMenu.strMenu[0] = "正当"; labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "倾到"; labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "新旧替换"; labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "排除异除"; labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "排除占气"; labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "全部收集"; labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "异除"; labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "占气"; labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "Setting"; labObj.labMenu.iMenuState[8] = -1;

        labObj.settingDialogName = "SettingDialog";

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Sets a symmetric y window on both the rangeMin/rangeMax pair and the _rangeMin/_rangeMax
    /// pair. The window widens with size, from ±0.04 for ShiGuanA to ±0.1 for C. An unrecognised
    /// mlType leaves the property's existing values.
    /// </summary>
    void SetLinkToRangeY(Lab3D.LinkToProperty linkToProperty)
    {
        if (this.mlType == "ShiGuanA")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (this.mlType == "ShiGuanB")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (this.mlType == "E")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (this.mlType == "YuanZiMianMo")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (this.mlType == "YuanZiGouGai")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (this.mlType == "C")
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
    }

    /// <summary>
    /// Relies on labObj from Awake. It configures container geometry and particles, resets the
    /// transform and Rigidbody to the captured state, then calls Update directly, so contents, menu
    /// and links are computed before the first rendered frame.
    /// </summary>
    void Start()
    {
        // Steam starts stopped; from then on Update either stops it or hands it to DrawZhengQi.
        psParticleSteam.Stop();

        #region start_move
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 3f;
        // Two-row tables: each row is a height followed by a second value. CreatInitMesh runs
        // after the HR table is set and before the HV table is assigned.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0f; labObj.labRongQi.HRStep[0, 1] = 0.0f;
        labObj.labRongQi.HRStep[1, 0] = 0.02f; labObj.labRongQi.HRStep[1, 1] = 0.0f;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0f; labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.02f; labObj.labRongQi.HVStep[1, 1] = 25.0f;

        labObj.labRongQi.SQXb2 = 1.5f;

        // Six rows of angle and amount, with angles falling from 90 to 30 as the amount rises. The
        // amounts scale with initmlScale, so for ShiGuanB (≈0.1106) the last row is 98 × 0.1106 ≈
        // 10.84, just under its fml of 10.85.
        labObj.labRongQi.QDCount = 6; labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90.0f; labObj.labRongQi.QDStep[0, 1] = 0.0f; labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 85.0f; labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale; labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80.0f; labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale; labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 75.0f; labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale; labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70.0f; labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale; labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30.0f; labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale; labObj.labRongQi.QDStep[5, 2] = 0;

        // Mirror-image rows: at -95.1 and 95.1 degrees the offset is ±0.0115 scaled by width, and
        // it is zero when upright.
        labObj.labRongQi.QDSolidCount = 3; labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f; labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0f; labObj.labRongQi.QDSolidStep[1, 1] = 0.0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f; labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 1.5f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.002f * initMeshScaleY, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.1988f * initMeshScaleY, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Capacity is the last HV row's second value times 1e-6: 25 × 0.000001 = 0.000025,
        // whatever the variant.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each system's emission and shape modules are stored next to it, and the system is
        // stopped until the draw calls in Update drive it. Each GetComponent here requires the
        // matching child found in Awake.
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
        #endregion

        // Rebuilds the rotation from identity plus the Euler angles captured in Awake, so any
        // rotation applied since Awake is discarded.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // The flags come from Awake, so the body starts without gravity and non-kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Direct call, so all per-frame logic, including the shake check and link placement, also
        // runs once at startup.
        Update();
    }

    /// <summary>
    /// Only colliders on the "CHEMADDED" layer are tracked. A collider that enters twice is added
    /// twice, matching one removal per exit below.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("CHEMADDED"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("CHEMADDED"))
        {
            return;
        }

        // Removes only the first matching entry, so each exit cancels exactly one earlier enter.
        for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
        {
            if (labObj.gmeLinkByColliders[i] == other.gameObject)
            {
                labObj.gmeLinkByColliders.RemoveAt(i); break;
            }
        }
    }
    
    /// <summary>
    /// Runs after Update has moved the object, so each particle system is corrected against the
    /// final pose. The last argument is 0 for both bubble systems, 1 for type A and 2 for type B.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Order within a frame: seal state, menu, tilt snap, liquid clearing, drawing, steam, pour and
    /// overflow handling, Rigidbody state, shadows, shake, link enabling, and finally link
    /// placement with clamping.
    /// </summary>
    void Update()
    {
        // Reset each frame; the object counts as sealed only if the check below passes again this
        // frame.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject other = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // Only the first linked-by object whose name starts with "linkByObj" and which itself
            // has links is checked; it seals only if it sits within 0.001 of the mouth point. The
            // loop breaks after that object either way.
            if (other.name.StartsWith("linkByObj") && other.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, other.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // A visible broken body always overrides the seal.
        if (gmeBody_Break.activeInHierarchy)
        {
            labObj.chemContainer.isMiFeng = false;
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu states are rebuilt only while both flags are set; otherwise the values from the
        // last rebuild or from Awake remain.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 starts at 1 and drops to 0 if any blocking condition holds: sealed, pouring,
            // inverted, something linked in, more than one link, or a single link that is not
            // "transRotate".
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.labRongQi.isQingDao) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.labRongQi.isDaoZhi) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.linkedBys.Count > 0) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.linkedTos.Count > 1) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "transRotate") { labObj.labMenu.iMenuState[0] = 0; }
            }

            // Entries 5, 6 and 7 default to 2 and drop to 0 when intDates[0] already equals their
            // own angle (0, -45 or -90), or under the same link conditions as entry 0.
            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;
                if (labObj.intDates[0] == 0) { labObj.labMenu.iMenuState[5] = 0; }
                if (labObj.linkedTos.Count > 1) { labObj.labMenu.iMenuState[5] = 0; }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "transRotate") { labObj.labMenu.iMenuState[5] = 0; }
            }

            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;
                if (labObj.intDates[0] == -45) { labObj.labMenu.iMenuState[6] = 0; }
                if (labObj.linkedTos.Count > 1) { labObj.labMenu.iMenuState[6] = 0; }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "transRotate") { labObj.labMenu.iMenuState[6] = 0; }
            }

            if (labObj.labMenu.iMenuState[7] != -1)
            {
                labObj.labMenu.iMenuState[7] = 2;
                if (labObj.intDates[0] == -90) { labObj.labMenu.iMenuState[7] = 0; }
                if (labObj.linkedTos.Count > 1) { labObj.labMenu.iMenuState[7] = 0; }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "transRotate") { labObj.labMenu.iMenuState[7] = 0; }
            }

            // Entry 1 is 1 only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) { labObj.labMenu.iMenuState[1] = 0; }
            }

            // Entry 2 depends only on the links: it is 0 with more than one link, or with a single
            // link that is not "transRotate".
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) { labObj.labMenu.iMenuState[2] = 0; }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "transRotate") { labObj.labMenu.iMenuState[2] = 0; }
            }
        }

        // While pouring, the forced angle is released and forceDeg is parked at 180. That makes
        // the snap below fire again once pouring stops and intDates[0] is one of its three
        // targets.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Only the targets 0, -45 and -95 trigger a snap, and only when forceDeg is more than
            // 1 degree away. Example: intDates[0] = -45 and forceDeg = 0 gives |0 + 45| = 45 > 1,
            // so forceDeg becomes -45, and the next frame sees a difference of 0 and does nothing.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - (-45)) > 1)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - (-95)) > 1))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // Pivot at half the pour-point height on the local y axis, converted to world
                // space.
                Vector3 posQiPao = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 pos = gameObject.transform.TransformPoint(posQiPao);

                // First undoes the current z angle about the pivot, then clears any leftover
                // rotation, then rotates about the same pivot to the target, so the object swings
                // in place rather than around its origin.
                labObj.gmeObj.transform.RotateAround(pos, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(pos, Vector3.forward, labObj.intDates[0]);
            }
        }

        // At the -95 position with nothing linked in and no pour running, the liquid is emptied
        // every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Steam shows only when the container is open: a seal or any linked-by object stops it.
        if (labObj.chemContainer.isMiFeng || labObj.linkedBys.Count >= 1)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // While dragged (PLAYER layer and mouseState 1) the body is frozen: no gravity, asleep,
        // zero velocity. Otherwise the stored flags are restored and horizontal velocity is
        // cleared each frame, keeping only vertical motion.
        if (gameObject.layer == LayerMask.NameToLayer("PLAYER") && Lab3D.mouseState == 1)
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

        // With the global flag off, the body casts shadows only while it is on the PLAYER layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer != LayerMask.NameToLayer("PLAYER"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // A shake request starts only on a free object: nothing linked in, and either no link out
        // or a single "transRotate" link. Otherwise the request is dropped.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "transRotate")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The shake pivot is raised 0.0075 per whole millilitre of the tube's size, as the
                // twin tubes do from their "06ml" to "98ml" types.
                Vector3 pos = gameObject.transform.position + new Vector3(0, (int)fml * 0.0075f, 0);
                // Pivot height example: ShiGuanA gives (int)6.28 = 6, so 6 × 0.0075 = 0.045 above
                // the position; C gives 98 × 0.0075 = 0.735.
                gmeShake = Instantiate(Resources.Load("Prefabs/gmeShake"), pos, Quaternion.identity) as GameObject;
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
            // After lifeTimeZD seconds, the pose saved at start is restored and the pivot
            // destroyed. The object was unparented at the end of the previous shake frame, so the
            // restored values are world values.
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
                // Re-parents every frame so the pivot's new rotation carries the object around it.
                // Zeroing the local angles then gives it the pivot's exact tilt, and unparenting
                // keeps the resulting world pose.
                gameObject.transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD)
                {
                    // currentRadZD ping-pongs between minRadZD and maxRadZD at speedZD per second,
                    // with boolZD as the direction. Example: speed 100 and a 0.02 s frame move it
                    // 2 per frame. Values above 180 are negated first.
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
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // During a pour or shake, every linkBy point and every linkTo point except "transRotate"
        // is disabled, so nothing new can attach; otherwise all are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByP in labObj.linkByPropertys)
            {
                linkByP.isEnable = false;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                if (item.linkType != "transRotate")
                {
                    item.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByP in labObj.linkByPropertys)
            {
                linkByP.isEnable = true;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                item.isEnable = true;
            }
        }

        // Property positions are refreshed before Lab3D.UpdateLinkTos reads them. The object is
        // then moved along its links and clamped, which can change the transform, so the positions
        // are refreshed again at the end.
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
    /// Both mouth entries follow the mouth child's world position; nothing changes if that child
    /// was not found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
            labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Entries 0, 1 and 3 follow the center child, and entry 2 follows the object's own origin.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Moves the object to match its links unless it is being dragged. Every link that is not
    /// "transRotate" makes the Rigidbody kinematic and places the object from the partner's link
    /// point plus the stored relative offset.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("PLAYER") && Lab3D.mouseState == 1)
        {
            return;
        }

        GameObject gmeObjInLinkief = null;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "transRotate")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (linkedTo.linkType == "dragTransForm")
                {
                    // A drag link places the origin directly at the offset point and resets the
                    // target tilt to 0, so the next Update snaps upright.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    labObj.intDates[0] = 0;
                }
                else
                {
                    // Other link types subtract the world-space offset of the center child, so the
                    // center, not the origin, lands on the offset point.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else
            {
                // A "transRotate" link is applied only while on the PLAYER layer or when it is the
                // only link.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("PLAYER") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }

                LabObject other = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                if (other == null) { continue; }

                gmeObjInLinkief = other.gmeObj;
                // Only the depth (z) is copied from the partner; x and y keep their current
                // values.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjInLinkief.transform.position.z);
            }
        }
    }
}
