/*
 * Sets up and runs one chemistry container in the 3D lab scene. Awake reads the size from the
 * object's name prefix, finds the child meshes, particle systems and link anchors, and adds a
 * LabObjectChem with limits, link rules and an eleven-entry menu to Lab3D.labObjs. Start runs
 * after every Awake, so it can find the paired layer object among the registered objects; it then
 * fills the labRongQi shape and pour tables, scaled from the body's size, and stops the particle
 * systems. Each Update runs in a fixed order: layer syncing, seal detection, menu states, forced
 * tilt, drawing, rigidbody and shadow handling, shaking, link switching and link positions.
 * LateUpdate then tints the liquid and corrects particle positions.
 */
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_zenvano_110_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Pose saved when a shake starts and written back when it ends, because the object is
    /// reparented under a temporary pivot while it shakes.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    #region 冶具初始参数
    /// <summary>
    /// Its local scale sets initMeshScaleX and initMeshScaleY, and Update switches its renderer's
    /// shadow mode each frame.
    /// </summary>
    GameObject gmeBody;//体
    /// <summary>
    /// World position feeds the Center-based link-to entries, and its local offset is subtracted
    /// when the object snaps onto a link.
    /// </summary>
    GameObject linkToCenter;//相对底部中心
    /// <summary>
    /// Feeds both link-by positions and the distance test that decides whether the container is
    /// sealed.
    /// </summary>
    GameObject linkByCenterShiGuanKou;//相对试管口中心
    #endregion

    #region 透明模型冶具需要变量
    /// <summary>
    /// Pivot created from the Shake resource for a single shake and destroyed when that shake's
    /// lifetime runs out.
    /// </summary>
    GameObject gmeShake;//晃动对象
    /// <summary>
    /// Passed by ref to DrawAll, and its MeshFilter is rebuilt by the two-plane cut in Update.
    /// </summary>
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 0.024, so every horizontal size in Start follows the body's width: a
    /// body x scale of 0.048 gives 2 and doubles each radius.
    /// </summary>
    float initMeshScaleX;
    /// <summary>
    /// Body y scale divided by 0.02146; it multiplies every height in the Start tables.
    /// </summary>
    float initMeshScaleY;
    /// <summary>
    /// fml divided by 98.125, so the largest size gives 1 and the volume entries shrink with
    /// capacity: fml 6.28 gives 0.064.
    /// </summary>
    float initmlScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes, one per slot, found in Awake by the prefix VYeTKLGt plus the index; the
    /// array is passed by ref to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    #endregion

    #region 气泡效果
    GameObject gmePSQiPaoTypeA;//气泡类型A
    GameObject gmePSQiPaoTypeB;//气泡类型B
    /// <summary>
    /// Must be set in the inspector, because Start calls Stop on it directly; after that, Update
    /// stops it while sealed and otherwise hands it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;//蒸气效果
    #endregion

    #region 沉淀效果
    GameObject gmePSFennerelDianTypeA;//沉淀类型A
    GameObject gmePSFennerelDianTypeB;//沉淀类型B
    #endregion

    #region 非共通冶具模型需要变量
    LabObjectChem labObj;
    /// <summary>
    /// Size key taken from the name prefix in Awake; it picks the prefab, type and link ranges, and
    /// stays null when no prefix matches.
    /// </summary>
    string mlType;//容量类型
    /// <summary>
    /// Capacity for the size; it scales the volume tables through initmlScale and sets the height
    /// of the shake pivot.
    /// </summary>
    float fml;//容量
    /// <summary>
    /// Inset taken off the desktop x and z limits; every size sets it to 0.03.
    /// </summary>
    float halfR = 0.03f;

    /// <summary>
    /// Time.time when the current shake began; Update compares the elapsed time with lifeTimeZD.
    /// </summary>
    float startTimeZD;//振荡开始的时间

    /// <summary>
    /// Set from the start of a shake until its lifetime ends, so a second pivot is not created
    /// while labRongQi.isZhenDang stays set.
    /// </summary>
    bool isShaking;//试管是否有正在振荡
    #endregion

    #region 分层

    /// <summary>
    /// Set in the inspector. Start looks up its LabObjectChem, and Update reads activeSelf and the
    /// layer container every frame, so it must be a registered container.
    /// </summary>
    public GameObject gmeFenCengShape;
    //分层实体
    LabObjectChem labFenCengShape;
    //分层的试管中的最大体积（到达此阈值，都显示为分层）
    float vFenCeng;
    //液体网格
    MeshFilter mesh;
    //液体材料
    Material liquidMaterial;
    //分层里面的形状材料
    Material fenCengMaterial;
    #endregion

    bool isShaked;

    /// <summary>
    /// Awake on every container runs before any Start, so each LabObjectChem is already in
    /// Lab3D.labObjs when Start searches that list.
    /// </summary>
    private void Awake()
    {
        #region 获取渲染体
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuanKB");
        #endregion

        #region 气泡效果
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        #endregion

        #region 沉淀效果
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        #endregion

        #region 与中心连接的游戏对象
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "Center");
        #endregion

        #region 与试管口中心连接的游戏对象
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "CenterShiGuanKou");
        #endregion

        #region 按名称确定规格
        // The first matching prefix fixes capacity and renames the object with a shared running
        // number taken before the increment. If no prefix matches, the name stays, mlType stays
        // null and the switch below logs an error.
        if (gameObject.name.StartsWith("NAME_PREFIX_1"))
        {
            mlType = "ML_TYPE_1";
            fml = 6.28f;
            gameObject.name = "OBJ_NAME_1" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NAME_PREFIX_2"))
        {
            mlType = "ML_TYPE_2";
            fml = 10.85f;
            gameObject.name = "OBJ_NAME_2" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NAME_PREFIX_3"))
        {
            mlType = "ML_TYPE_3";
            fml = 21.2f;
            gameObject.name = "OBJ_NAME_3" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NAME_PREFIX_4"))
        {
            mlType = "ML_TYPE_4";
            fml = 36.6f;
            gameObject.name = "OBJ_NAME_4" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NAME_PREFIX_5"))
        {
            mlType = "ML_TYPE_5";
            fml = 50.24f;
            gameObject.name = "OBJ_NAME_5" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NAME_PREFIX_6"))
        {
            mlType = "ML_TYPE_6";
            fml = 98.125f;
            gameObject.name = "OBJ_NAME_6" + Lab3D.ObjNameNO++;
        }
        #endregion

        #region 透明冶具各个部分Mesh
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "VYeTLF");
        mesh = gmeLiquidMesh.GetComponent<MeshFilter>();
        liquidMaterial = gmeLiquidMesh.GetComponent<MeshRenderer>().material;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "VYeTQiTi");

        // The divisors are the reference body scale, so a body at that scale gives 1 on both axes.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "VYeTGt");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "VYeTFMGt");
        // Fills exactly the ten slots of gmeSolidMeshKeLi.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "VYeTKLGt" + i);
        }
        #endregion

        #region 非共通冶具的属性设置
        // Record that Lab3D reads and writes; this component syncs it with the scene object every
        // frame.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;

        // ObjNameNO was already incremented during the rename, so minus one gives the number
        // appended to the name: a tube renamed with 7 leaves the counter at 8 and is shown with 7.
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);//器皿显示名称

        labObj.parentName = string.Empty;

        // Back-reference so code that holds the chemistry container can reach the object that owns
        // it.
        labObj.chemContainer.labObj = labObj;

        // Only the prefab and type strings differ between sizes, and halfR is 0.03 in each case;
        // the default case just logs and leaves those strings unset.
        switch (mlType)
        {
            case "ML_TYPE_1":
                labObj.prefabName = "PREFAB_NAME_1";
                labObj.type = "OBJ_TYPE_1";
                halfR = 0.03f;
                break;
            case "ML_TYPE_2":
                labObj.prefabName = "PREFAB_NAME_2";
                labObj.type = "OBJ_TYPE_2";
                halfR = 0.03f;
                break;
            case "ML_TYPE_3":
                labObj.prefabName = "PREFAB_NAME_3";
                labObj.type = "OBJ_TYPE_3";
                halfR = 0.03f;
                break;
            case "ML_TYPE_4":
                labObj.prefabName = "PREFAB_NAME_4";
                labObj.type = "OBJ_TYPE_4";
                halfR = 0.03f;
                break;
            case "ML_TYPE_5":
                labObj.prefabName = "PREFAB_NAME_5";
                labObj.type = "OBJ_TYPE_5";
                halfR = 0.03f;
                break;
            case "ML_TYPE_6":
                labObj.prefabName = "PREFAB_NAME_6";
                labObj.type = "OBJ_TYPE_6";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("ML_TYPE_ERROR");
                break;
        }

        // Initial pose saved here is applied again in Start.
        labObj.position0 = transform.position;

        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.scale0 = transform.localScale;

        #region Object的关联属性
        // The rigidbody is non-kinematic with no gravity; Update restores these flags whenever the
        // object is not being dragged.
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass is 1 when the object has no Rigidbody.
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            labObj.mass = body.mass;
        }
        else
        {
            labObj.mass = 1f;
        }
        #endregion

        #region 限制属性
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Desktop bounds pulled in by halfR on x and z, with y left as is: desktopMin.x of -0.5
        // gives a limit of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);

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

        #region 被连接属性
        // Two link-by entries with the same box around the CenterShiGuanKou anchor (x and z within
        // ±0.02, y from -0.05 to 0.03), each taking one link. UpdateLinkByPropertys writes their
        // positions by index 0 and 1, so their order matters.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "LINK_BY_TYPE_1";
        linkBy.linkNameSW = "CenterShiGuanKou";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);

        linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "LINK_BY_TYPE_2";
        linkBy.linkNameSW = "CenterShiGuanKou";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);
        #endregion

        #region 连接属性
        // First link-to entry, at index 0. Its y range grows with capacity, from ±0.04 for the
        // first size to ±0.1 for the sixth, and is set the same on rangeMin/rangeMax and the
        // underscore copies.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "LINK_TO_TYPE_1";
        linkTo.linkNameSW = "Center";
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (mlType == "ML_TYPE_1")
        {
            linkTo.rangeMin.y = -0.04f;
            linkTo.rangeMax.y = 0.04f;
            linkTo._rangeMin.y = -0.04f;
            linkTo._rangeMax.y = 0.04f;
        }
        else if (mlType == "ML_TYPE_2")
        {
            linkTo.rangeMin.y = -0.048f;
            linkTo.rangeMax.y = 0.048f;
            linkTo._rangeMin.y = -0.048f;
            linkTo._rangeMax.y = 0.048f;
        }
        else if (mlType == "ML_TYPE_3")
        {
            linkTo.rangeMin.y = -0.06f;
            linkTo.rangeMax.y = 0.06f;
            linkTo._rangeMin.y = -0.06f;
            linkTo._rangeMax.y = 0.06f;
        }
        else if (mlType == "ML_TYPE_4")
        {
            linkTo.rangeMin.y = -0.072f;
            linkTo.rangeMax.y = 0.072f;
            linkTo._rangeMin.y = -0.072f;
            linkTo._rangeMax.y = 0.072f;
        }
        else if (mlType == "ML_TYPE_5")
        {
            linkTo.rangeMin.y = -0.08f;
            linkTo.rangeMax.y = 0.08f;
            linkTo._rangeMin.y = -0.08f;
            linkTo._rangeMax.y = 0.08f;
        }
        else if (mlType == "ML_TYPE_6")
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

        // Same ranges as the first entry under a different link type; it sits at index 1.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "LINK_TO_TYPE_2";
        linkTo.linkNameSW = "Center";
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (mlType == "ML_TYPE_1")
        {
            linkTo.rangeMin.y = -0.04f;
            linkTo.rangeMax.y = 0.04f;
            linkTo._rangeMin.y = -0.04f;
            linkTo._rangeMax.y = 0.04f;
        }
        else if (mlType == "ML_TYPE_2")
        {
            linkTo.rangeMin.y = -0.048f;
            linkTo.rangeMax.y = 0.048f;
            linkTo._rangeMin.y = -0.048f;
            linkTo._rangeMax.y = 0.048f;
        }
        else if (mlType == "ML_TYPE_3")
        {
            linkTo.rangeMin.y = -0.06f;
            linkTo.rangeMax.y = 0.06f;
            linkTo._rangeMin.y = -0.06f;
            linkTo._rangeMax.y = 0.06f;
        }
        else if (mlType == "ML_TYPE_4")
        {
            linkTo.rangeMin.y = -0.072f;
            linkTo.rangeMax.y = 0.072f;
            linkTo._rangeMin.y = -0.072f;
            linkTo._rangeMax.y = 0.072f;
        }
        else if (mlType == "ML_TYPE_5")
        {
            linkTo.rangeMin.y = -0.08f;
            linkTo.rangeMax.y = 0.08f;
            linkTo._rangeMin.y = -0.08f;
            linkTo._rangeMax.y = 0.08f;
        }
        else if (mlType == "ML_TYPE_6")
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

        // Third entry, at index 2, anchored at the object's own position instead of Center.
        // UpdateTransFormForLink places the object for this type without subtracting the Center
        // offset, and it is not checked by collider triggers.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "LINK_TO_TYPE_3";
        linkTo.linkNameSW = "LINK_NAME_SW_3";
        linkTo.position = gameObject.transform.position;
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0, 0, 0);
        linkTo.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkTo);
        #endregion

        //容器
        Lab3D.AddTCBoxA(labObj, "Center");

        // intDates[0] holds the commanded tilt in degrees and starts upright at 0; Update acts on
        // the values 0, -45, -95 and 180.
        labObj.intDates.Add(0);

        #region 菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Menu offset grows with body width through initMeshScaleX.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        // Eleven entries that start at 1 or 2; Update rewrites only entries 0, 1, 2, 5 and 6, and
        // skips any entry set to -1.
        labObj.labMenu.iCount = 11;
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];
        labObj.labMenu.strMenu[0] = "固体";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "液体";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "气体";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "加热";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "振荡";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "分层";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "密封";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "匀速振荡";
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "放气完毕";
        labObj.labMenu.iMenuState[8] = 2;
        labObj.labMenu.strMenu[9] = "真空检测完毕";
        labObj.labMenu.iMenuState[9] = 2;
        labObj.labMenu.strMenu[10] = "清倒";
        labObj.labMenu.iMenuState[10] = 2;
        #endregion

        labObj.settingDialogName = "SETTING_DIALOG_NAME";

        // Added last, so the record is complete when other components search Lab3D.labObjs.
        Lab3D.labObjs.Add(labObj);
        #endregion
    }

    private void Start()
    {
        #region 获取分层对象
        // Linear search by GameObject; Update uses labFenCengShape without a check, so
        // gmeFenCengShape must be among the registered objects.
        foreach (LabObject g in Lab3D.labObjs)
        {
            if (g.gmeObj == gmeFenCengShape)
            {
                labFenCengShape = g as LabObjectChem;
                fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(gmeFenCengShape, "VYeTLF").GetComponent<MeshRenderer>().material;
            }
        }
        psParticleSteam.Stop();
        #endregion

        #region labRongQi的属性设置
        // Ten-row profile: column 0 scales with initMeshScaleY and column 1 with initMeshScaleX.
        // The heights rise from 0.002 to 0.1991 while column 1 widens to 0.0113 and then holds.
        // CreatInitMesh is called only after every row is filled.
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

        // Two rows that pair a height (scaled by initMeshScaleY) with a volume (scaled by
        // initmlScale): 0 at the bottom and 98 × initmlScale at 0.198. That top volume is 98 for
        // the largest size and about 6.27 for fml 6.28.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows of angle, volume and a zero third column. As the angle falls from 90 to 30 the
        // volume rises from 0 to 98 × initmlScale; 85 pairs with 30 × initmlScale.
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

        // Three rows that mirror about 0: -95.1 and 95.1 carry x offsets of opposite sign, 0.0115
        // × initMeshScaleX.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Update also halves qingDaoPoint.y to get the pivot height for forced tilts.
        labObj.labRongQi.qingDaoPoint =
            new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Maximum volume comes from the last HVStep volume times 1e-06, so it follows the table:
        // 98 gives 9.8e-05. initGasDX is called only after it is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        #endregion

        #region 气体
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each particle system is cached with its shape and emission modules and then stopped, so
        // none is playing when the scene starts.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.psLiquidQiPao.Stop();
        #endregion

        #region 沉淀
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.psFennerelDianTypeB.Stop();
        #endregion

        #region 初始变换
        // Rotation is reset to identity before Rotate, so the saved Euler angles are applied from
        // scratch and not on top of the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // isRigidbody was set true in Awake, so this branch always runs here and needs a Rigidbody
        // component.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        #endregion

        #region 更新联动信息
        // Writes the link positions and then calls Update by hand, so the first frame already has
        // layer, menu, mesh and link state.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
        #endregion
    }

    /// <summary>
    /// Collects overlapping colliders on the RongQiCollider layer and ignores other layers; a
    /// repeated enter adds a second entry for the same object.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("RongQiCollider"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("RongQiCollider"))
        {
            // Removes only the first match, so each exit cancels one enter; the break stops the
            // loop after the list has shifted.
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
    /// Runs after every Update, so the tint and particle correction see this frame's transforms and
    /// contents.
    /// </summary>
    private void LateUpdate()
    {
        // The tint is applied only while all three species are present, and nothing here resets
        // it, so the colour stays after one of them leaves.
        if (labObj.chemContainer.GetYPIndex("iN") != -1
            && labObj.chemContainer.GetYPIndex("NW") != -1
            && labObj.chemContainer.GetYPIndex("JJ") != -1)
        {
            liquidMaterial.color = new Color32(178, 198, 204, 51);
        }

        // Only the last argument differs: 0 for both bubble systems, and 1 and 2 for the two
        // deposit systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    private void Update()
    {
        #region 分层
        // Setting local values pins the layer object to this object's origin only if it is
        // parented here.
        if (gmeFenCengShape.activeSelf)
        {
            gmeFenCengShape.transform.localPosition = Vector3.zero;
            gmeFenCengShape.transform.localEulerAngles = Vector3.zero;
        }

        // While both iN and NW are present, every other species is mirrored into the layer
        // container. A missing species is added with this container's amount, and a differing one
        // gets the difference: 0.2 here and 0.05 there passes 0.15. iN itself is skipped.
        if (labObj.chemContainer.GetYPIndex("iN") != -1 && labObj.chemContainer.GetYPIndex("NW") != -1)
        {
            for (int a = 0; a < labObj.chemContainer.yp.Count; a++)
            {
                string symbol = labObj.chemContainer.yp[a].symbol;
                if (symbol == "iN")
                {
                    continue;
                }
                int index = labFenCengShape.chemContainer.GetYPIndex(symbol);
                if (index == -1)
                {
                    labFenCengShape.chemContainer.AddYP(symbol, labObj.chemContainer.yp_mol[a]);
                }
                else if (labFenCengShape.chemContainer.yp_mol[index] != labObj.chemContainer.yp_mol[a])
                {
                    labFenCengShape.chemContainer.AddYP(symbol, labObj.chemContainer.yp_mol[a] - labFenCengShape.chemContainer.yp_mol[index]);
                }
            }
        }
        #endregion

        #region 密封
        // Rebuilt from scratch each frame: cleared here, then set only if the first linked object
        // with the seal prefix is itself linked by something and lies within 0.001 of the
        // CenterShiGuanKou anchor. The loop stops at that first seal object whether or not it is
        // close enough.
        labObj.chemContainer.isMiFeng = false;
        for (int b = 0; b < labObj.linkedBys.Count; b++)
        {
            LabObject linkedLabObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[b].linkByGuid);
            if (linkedLabObj.name.StartsWith("SEAL_NAME_PREFIX") && linkedLabObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedLabObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }
        #endregion

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        #region 菜单状态
        // Runs only with auto control on; each handled entry starts from its base value and drops
        // to 0 when any blocking condition holds.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is blocked when sealed, when isQingDao or isDaoZhi is set, when anything is
            // linked to it, or when it is linked to more than one object or to a single one that
            // is not a Yoke.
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Yoke")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Entry 5 is blocked when upright (tilt 0) or when linked to more than one object.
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
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "Yoke")
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
            }

            // Entry 6 is blocked at a tilt of -45 or when linked to more than one object.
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
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "Yoke")
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
            }

            // Entry 1 stays enabled only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            // Entry 2 uses the same link rule as entry 0: free, or resting on one Yoke only.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Yoke")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }
        #endregion

        #region 倾倒角度
        // Pouring forces 180 with isForceDeg off. Otherwise, when not shaking and forceDeg is more
        // than 1 degree from the commanded tilt, the object turns to that tilt: intDates[0] = -45
        // with forceDeg 0 gives |0 + 45| = 45 > 1, so it rotates. Commanded values other than the
        // four listed never trigger this.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang &&
            ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
            || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg + 45f) > 1f)
            || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg + 95f) > 1f)
            || (labObj.intDates[0] == 180 && Mathf.Abs(labObj.labRongQi.forceDeg - 180f) > 1f)))
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = labObj.intDates[0];
            // Pivot halfway up qingDaoPoint.y, taken in world space from the pose the object has
            // before it turns.
            Vector3 rotateCenterLocal = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
            Vector3 rotateCenter = gameObject.transform.TransformPoint(rotateCenterLocal);
            // First undoes the current z angle about the pivot so the position swings back, then
            // clears rotation and swings by the commanded angle. Turning about a fixed world pivot
            // keeps the pivot in place instead of turning about the object's origin.
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
        }

        // While resting at -95 without pouring and with nothing linked to it, the liquid is
        // cleared on every such frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }
        #endregion

        #region 绘制
        // Mesh objects go by ref, so DrawAll may replace them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // The liquid mesh is rebuilt from initMesh each time, so the cuts do not pile up across
        // frames: first cut with direction 1 at this container's plane, then that result cut with
        // direction -1 at the layer object's plane.
        if (vFenCeng != labObj.chemContainer.all_yeti_tiji)
        {
            mesh.mesh = LabMesh.CreatCutMesh(1, 0f, labObj.labRongQi.cutPlanePosition, labObj.labRongQi.initMesh, mesh.mesh);
            mesh.mesh = LabMesh.CreatCutMesh(-1, 0f, labFenCengShape.labRongQi.cutPlanePosition, mesh.mesh, mesh.mesh);
        }

        // Bubbles and deposits are drawn after the liquid mesh is rebuilt, and pouring and
        // overflow are handled after all drawing.
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // A sealed container shows no steam; otherwise DrawZhengQi controls it.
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
        #endregion

        #region 刚体
        // While the object is on the Removable layer and mouseState is 1, it is held still every
        // frame: no gravity, asleep, zero velocity. Otherwise its flags come from labObj and
        // horizontal velocity is zeroed, which leaves only vertical motion.
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gameObject.layer == LayerMask.NameToLayer("Removable") && Lab3D.mouseState == 1)
        {
            if (body != null)
            {
                body.useGravity = false;
                body.isKinematic = false;
                body.Sleep();
                body.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (body != null)
        {
            body.useGravity = labObj.isUseGravity;
            body.isKinematic = labObj.isKinematic;
            body.WakeUp();
            body.velocity = new Vector3(0f, body.velocity.y, 0f);
        }
        #endregion

        #region 阴影
        // The body casts shadows only when shadows are forced on globally or the object is on the
        // Removable layer.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Removable"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }
        #endregion

        #region 震荡效果
        // A shake starts only when isZhenDang is set and nothing is linked to the object, except
        // one Yoke it rests on; otherwise the request is cancelled by clearing isZhenDang.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "Yoke")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The shake pivot is raised 0.0075 per whole millilitre of the tube's size, as the
                // twin tubes do.
                Vector3 shakePosition = gameObject.transform.position
                    + new Vector3(0f, (int)fml * 0.0075f, 0f);
                // The object becomes a child of the new pivot, so turning the pivot swings it
                // about that raised point.
                gmeShake = Instantiate(Resources.Load("Shake"), shakePosition, Quaternion.identity) as GameObject;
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
            // When the lifetime is over, the saved pose is restored and the pivot destroyed. The
            // object was detached at the end of the previous frame, so destroying the pivot does
            // not take the object with it.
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
                // Attached again every frame because the end of this block detaches it.
                gameObject.transform.parent = gmeShake.transform;

                #region 匀速振荡
                // currentRadZD swings between minRadZD and maxRadZD at speedZD degrees per second.
                // At a turning point it steps back once, so the new direction shows at once:
                // speedZD 90 at deltaTime 0.02 moves 1.8 a frame. Values above 180 are first made
                // negative.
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
                // The swing angle is applied to the pivot only; the object follows because it is
                // the pivot's child at this point.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                #endregion

                // Zeroing the local rotation gives the object the pivot's angle; detaching keeps
                // that swung world pose until the next frame.
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }
        #endregion

        #region 联动开关
        // While pouring, shaking or tilted to -45, every link-by entry and every non-Yoke link-to
        // entry is switched off, so only Yoke entries stay enabled; otherwise every entry is
        // switched back on.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang || labObj.intDates[0] == -45)
        {
            foreach (Lab3D.LinkByProperty eachLinkBy in labObj.linkByPropertys)
            {
                eachLinkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty eachLinkTo in labObj.linkToPropertys)
            {
                if (eachLinkTo.linkType != "Yoke")
                {
                    eachLinkTo.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty eachLinkBy in labObj.linkByPropertys)
            {
                eachLinkBy.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty eachLinkTo in labObj.linkToPropertys)
            {
                eachLinkTo.isEnable = true;
            }
        }
        #endregion

        #region 更新联动信息
        // Positions are written before UpdateLinkTos so it sees this frame's anchors, and again
        // after the snap and clamps move the object, so other objects read the final positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        #endregion
    }

    #region 共通部分
    /// <summary>
    /// Both link-by entries sit at the CenterShiGuanKou anchor.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }

    /// <summary>
    /// Indices 0, 1 and 3 follow the Center anchor and index 2 follows the object itself, so the
    /// list must hold at least four entries.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Skipped while the object is dragged (Removable layer with mouseState 1), so the dragged pose
    /// wins over any link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer("Removable") && Lab3D.mouseState == 1)
        {
            return;
        }

        // For a non-Yoke link the rigidbody turns kinematic and the object goes to the link-by
        // position plus the stored offset. For types other than LINK_TO_TYPE_3, the Center offset
        // in world space is subtracted so Center lands there: Center at local (0, 0.05, 0) on an
        // upright body of unit scale moves it down 0.05.
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "Yoke")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (lt.linkType == "LINK_TO_TYPE_3")
                {
                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition
                        - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);//局部向量转世界空间
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Removable") || labObj.linkedTos.Count == 1)
            {
                // Reached for a Yoke link only on the Removable layer or when it is the sole link;
                // only z is copied from the linked object, so x and y stay free. The object is
                // looked up twice, and a missing one leaves the position unchanged.
                if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
                {
                    GameObject linkedObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        linkedObj.transform.position.z);
                }
            }
        }
    }
    #endregion
}
