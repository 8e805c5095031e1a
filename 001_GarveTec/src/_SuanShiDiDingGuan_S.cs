/*
 * Builds and runs one lab object in the scene. Awake registers a LabObjectChem with Lab3D, setting
 * its physics flags, desktop position limits, one link point and a four-entry menu. Start fills
 * the labRongQi shape tables, caches and stops four particle systems, and snaps the transform to
 * its stored start pose. Each Update redraws the contents and reads fSwitch2: below 0.5 it
 * releases timed drops onto an object below, otherwise it drives continuous outflow. Update also
 * recomputes mass including linked objects and sets rigidbody and shadow state. LateUpdate then
 * corrects particle placement and reapplies the limits.
 */
using UnityEngine;
using UnityEngine.UI;

public class _SuanShiDiDingGuan_S : MonoBehaviour {
    private GameObject gmeObjMain;

    /// <summary>
    /// Inspector-assigned parts; Awake reads gmeLinkToCenter's world position, so it must be set
    /// before the component wakes.
    /// </summary>
    public GameObject gmeInnerMeshGuan;
    public GameObject gmeBody;
    public GameObject gmeShapeKaiGuan;
    public GameObject gmeLinkToCenter;
    private GameObject gmeQingDaoPoint;

    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child meshes, looked up in Awake by the KeLi name prefix with the suffixes 0 to 9.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;
    /// <summary>
    /// Time of the last drop attempt; Update compares Time.time against it to space out drops.
    /// </summary>
    private float dropTime;

    private GameObject gmeSlider_VR;


    void Awake()
    {
        // Awake finds children by name prefix before the object's own name is rewritten below, so
        // the lookups do not depend on the new name.
        gmeObjMain = this.gameObject;

        int i;

        //获取子集对象
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, ResString.sQiPaoAChildNameStartsWith);
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, ResString.sQiPaoBChildNameStartsWith);
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, ResString.sFennerelDianAChildNameStartsWith);
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, ResString.sFennerelDianBChildNameStartsWith);

        gmeSlider_VR = Lab3D.GetChildGameObjectStartsWith(this.gameObject, ResString.sSlider_VRChildNameStartsWith);

        gmeObjMain.name = ResString.sLabelObjNameNO + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ResString.sLiquidMeshChildNameStartsWith);
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ResString.sGasMeshChildNameStartsWith);
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ResString.sSolidMeshChildNameStartsWith);
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ResString.sSolidFenMoChildNameStartsWith);
        gmeSolidMeshKeLi = new GameObject[10];
        for (i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ResString.sSolidKeLiChildNameStartsWith + i);
        }

        //实验对象初始化
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = ResString.sLabelObjNameNO + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        //组件容器
        labObj.chemContainer.labObj = labObj;

        labObj.prefabName = ResString.sPrefabBoTongGuan;
        labObj.type = ResString.sNameTypeZhiLiu;

        //初始Transform包含缩放
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        //阴影
        labObj.isCastShadows = true;

        //控制轴
        labObj.isSeparateXZ = true;

        //刚体
        labObj.isRigidbody = true;
        // The rigidbody flags are copied into labObj here; Start and Update later write them back,
        // so Inspector settings become the defaults. Without a Rigidbody the object is flagged
        // non-physical and given a mass of 1.
        Rigidbody rb = gmeObjMain.GetComponent<Rigidbody>();
        if(rb != null)
        {
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position bounds copy the scene's desktop min and max box component by component.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity limits allow y down to -10 with a maximum of 0 on every axis.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // The single link point sits at gmeLinkToCenter and allows a y range of -0.2 to 0.2. Both
        // the range and _range pairs get the same values, and UpdateLinkToPropertys keeps its
        // position current.
        Lab3D.LinkToProperty linkToP = new Lab3D.LinkToProperty();
        linkToP.linkType = ResString.sNameTypeGuan;
        linkToP.linkNameSW = ResString.sLabelObjGuanSW;
        linkToP.position = gmeLinkToCenter.transform.position;
        linkToP.yRevType = 2;
        linkToP.rangeMin.y = -0.2f;
        linkToP.rangeMax.y = 0.2f;
        linkToP._rangeMin.y = -0.2f;
        linkToP._rangeMax.y = 0.2f;
        linkToP.ryRevType = 1;
        linkToP.ry = 0;
        labObj.linkToPropertys.Add(linkToP);

        //addToActor
        Lab3D.AddTCBoxA(labObj, ResString.sNameTypeZhiLiu);

        //菜单初始化
        labObj.isMenuEnable = true;
        // Four menu entries, each built by joining a solid or liquid prefix with a QiPao or
        // FennerelDian suffix, all starting in state 2; iCount must match the array length.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = ResString.sMenuSolidTuiChu + ResString.sMenuPrefixQiPao;
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = ResString.sMenuSolidTuiChu + ResString.sMenuPrefixFennerelDian;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = ResString.sMenuLiquidTuiChu + ResString.sMenuPrefixQiPao;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = ResString.sMenuLiquidTuiChu + ResString.sMenuPrefixFennerelDian;
        labObj.labMenu.iMenuState[3] = 2;

        labObj.settingDialogName = ResString.sSettingDialogNameDiDingGuan;

        //addToScene
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Twelve rows of two columns; column 0 rises steadily from 0.0003 to 0.56518, and the last
        // row repeats row 10's column 1 value, 0.00591.
        labObj.labRongQi.HRCount = 12;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];//位置 进度
        for (int i = 0; i < labObj.labRongQi.HRCount; i++)
        {
            if (0 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.0003f;
                labObj.labRongQi.HRStep[i, 1] = 0.00095f;
            }
            else if (1 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.0546f;
                labObj.labRongQi.HRStep[i, 1] = 0.00133f;
            }
            else if (2 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.06928f;
                labObj.labRongQi.HRStep[i, 1] = 0.00169f;
            }
            else if (3 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.07635f;
                labObj.labRongQi.HRStep[i, 1] = 0.00237f;
            }
            else if (4 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.08114f;
                labObj.labRongQi.HRStep[i, 1] = 0.00308f;
            }
            else if (5 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.085930005f;
                labObj.labRongQi.HRStep[i, 1] = 0.0041f;
            }
            else if (6 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.09f;
                labObj.labRongQi.HRStep[i, 1] = 0.00488f;
            }
            else if (7 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.09426f;
                labObj.labRongQi.HRStep[i, 1] = 0.00542f;
            }
            else if (8 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.09754f;
                labObj.labRongQi.HRStep[i, 1] = 0.00567f;
            }
            else if (9 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.10065f;
                labObj.labRongQi.HRStep[i, 1] = 0.00588f;
            }
            else if (10 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.109960005f;
                labObj.labRongQi.HRStep[i, 1] = 0.00591f;
            }
            else if (11 == i)
            {
                labObj.labRongQi.HRStep[i, 0] = 0.56518f;
                labObj.labRongQi.HRStep[i, 1] = 0.00591f;
            }
        }

        //创建基板网格物体
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // The x value is the negative of the last HRStep column 1 entry (0.00591), and y equals
        // the last HRStep column 0 entry (0.56518).
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.00591f, 0.56518f, 0);

        labObj.labRongQi.speedXiShuQD = 10f;
        labObj.labRongQi.isFaMenOpen = true;

        labObj.labRongQi.QDSolidCount = 3;
        // Three symmetric rows: (-90, 0.005), (0, 0) and (90, -0.005).
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];//位置 角度
        for (int i = 0; i < labObj.labRongQi.QDSolidCount; i++)
        {
            if (0 == i)
            {
                labObj.labRongQi.QDSolidStep[i, 0] = -90f;
                labObj.labRongQi.QDSolidStep[i, 1] = 0.005f;
            }
            else if (1 == i)
            {
                labObj.labRongQi.QDSolidStep[i, 0] = 0;
                labObj.labRongQi.QDSolidStep[i, 1] = 0;
            }
            else if (2 == i)
            {
                labObj.labRongQi.QDSolidStep[i, 0] = 90f;
                labObj.labRongQi.QDSolidStep[i, 1] = -0.005f;
            }
        }

        labObj.labRongQi.yBottomQD = 0.002f;
        // maxHeightQD is 0.56518 + 0.05; Update also uses this field on the object being dripped
        // into.
        labObj.labRongQi.maxHeightQD = 0.61518f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.56518f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.001f;

        labObj.labRongQi.HVCount = 5;
        // Five rows; column 0 rises to 0.56515 while column 1 rises 0, 1, 6, 106, 116.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];//位置 进度
        for (int i = 0; i < labObj.labRongQi.HVCount; i++)
        {
            if (0 == i)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.0003f;
                labObj.labRongQi.HVStep[i, 1] = 0;
            }
            else if (1 == i)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.08f;
                labObj.labRongQi.HVStep[i, 1] = 1;
            }
            else if (2 == i)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.11273f;
                labObj.labRongQi.HVStep[i, 1] = 6;
            }
            else if (3 == i)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.4857f;
                labObj.labRongQi.HVStep[i, 1] = 106;
            }
            else if (4 == i)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.56515f;
                labObj.labRongQi.HVStep[i, 1] = 116;
            }
        }

        labObj.labRongQi.QDCount = 8;
        // Eight rows: column 0 falls from 90 to 15, column 1 rises from 0 to 115, and column 2 is
        // zero in every row.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];//位置 角度 备用
        for (int i = 0; i < labObj.labRongQi.QDCount; i++)
        {
            if (0 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 90f;
                labObj.labRongQi.QDStep[i, 1] = 0f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (1 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 70f;
                labObj.labRongQi.QDStep[i, 1] = 4f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (2 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 60f;
                labObj.labRongQi.QDStep[i, 1] = 20f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (3 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 50f;
                labObj.labRongQi.QDStep[i, 1] = 50f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (4 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 40f;
                labObj.labRongQi.QDStep[i, 1] = 70f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (5 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 30f;
                labObj.labRongQi.QDStep[i, 1] = 80f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (6 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 20f;
                labObj.labRongQi.QDStep[i, 1] = 100f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
            else if (7 == i)
            {
                labObj.labRongQi.QDStep[i, 0] = 15f;
                labObj.labRongQi.QDStep[i, 1] = 115f;
                labObj.labRongQi.QDStep[i, 2] = 0;
            }
        }

        // The capacity comes from the last HVStep column 1 entry: 116 * 0.000001 = 0.000116. This
        // must run after HVStep is filled and before initGasDX reads the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //粒子系统初始化并停止
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.002f, 0);

        // For each of the four particle systems, the emission and shape modules are cached into
        // labRongQi and the system is stopped, so nothing plays until the draw methods start it.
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

        // Starting the drop timer here makes the first drop wait a full interval after Start.
        dropTime = UnityEngine.Time.time;

        // Resets to the pose captured in Awake: identity rotation first, then Rotate by the stored
        // Euler angles, then the stored scale.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is true only if a Rigidbody was found in Awake, so GetComponent here returns
        // that component.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // UpdateLinkByPropertys is empty; UpdateLinkToPropertys moves link 0 to the current link
        // center.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update directly draws the contents and applies physics state once before Unity's
        // first regular Update.
        Update();
    }

    void LateUpdate()
    {

        // The last argument is 0 for both QiPao systems and 1 and 2 for the two FennerelDian
        // systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

        // Limits are reapplied after Update and physics have moved the object, so the final pose
        // each frame stays inside the desktop bounds.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    void Update()
    {
        GameObject t, m;
        Ray ray;
        RaycastHit hit;
        int layerMask;
        LabObjectChem objHit;
        _ShuiDi_S s;
        Vector3 v3;
        float maxY;

        // The flag is cleared every frame before the draw and outflow calls below run.
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.DealQingDao(labObj, 0);
        }
        labObj.labRongQi.DealYiChu(labObj);

        //开关角度
        gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
        // Switch angle is 90 - 90 * fSwitch2: closed (0) gives 90 degrees, fully open (1) gives 0.
        gmeShapeKaiGuan.transform.Rotate(90f - 90f * labObj.fSwitch2, 0, 0);

        float v;
        // Below half-open the valve releases single drops and the continuous stream object, if
        // any, is hidden; at 0.5 and above, outflow is continuous.
        if (labObj.fSwitch2 < 0.5f)
        {
            if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
            {
                labObj.gmeLiuShui.SetActive(false);
            }

            // Drop interval in seconds: at fSwitch2 0.3, v = (0.53 - 0.3) * 5 = 1.15; at 0.49, v =
            // 0.2. Values of 0.1 or less release no drops at all.
            v = (0.53f - labObj.fSwitch2) * 5.0f;

            //滴液
            if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > v)
            {
                v3 = labObj.gmeObj.transform.position;
                ray = new Ray(v3, Vector3.down);
                // The ray starts at the object's pivot, points straight down, reaches at most 0.5
                // units and hits only the lab-object layer.
                layerMask = 1 << LayerMask.NameToLayer(ResString.sLayerNameLabObject);
                if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
                {
                    m = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                    objHit = Lab3D.FindLabObjectByGameObject(m) as LabObjectChem;
                    // maxY is the world height of the target's bottom; when the hit is not a
                    // LabObjectChem it falls back to 0, and the null check on the next line
                    // rejects the drop.
                    maxY = objHit != null ? m.transform.TransformPoint(0, objHit.labRongQi.yBottomQD, 0).y : 0f;

                    // A drop spawns only if the pivot is above the target's cut plane, no more
                    // than maxHeightQD above the target's bottom, and this object still holds more
                    // than 0.001 of liquid.
                    if (objHit != null && v3.y > objHit.gmeObj.transform.TransformPoint(objHit.labRongQi.cutPlanePosition).y
                        && v3.y - maxY < objHit.labRongQi.maxHeightQD
                        && labObj.chemContainer.all_yeti_tiji > 0.001f)
                    {
                        GameObject drop = Instantiate(Resources.Load(ResString.sPrefabShuiDi), v3, Quaternion.identity) as GameObject;
                        // The drop takes the liquid color at half alpha and falls from the pivot
                        // to the hit's x and z at the target's cut-plane height. It carries both
                        // objects so the drop script knows its source and destination.
                        drop.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                        s = drop.GetComponent<_ShuiDi_S>();
                        s.startPosition = v3;
                        s.endPosition = new Vector3(hit.point.x, objHit.gmeObj.transform.TransformPoint(objHit.labRongQi.cutPlanePosition).y, hit.point.z);
                        s.from = labObj;
                        s.to = objHit;
                    }
                }
                // The timer resets whether or not anything was hit, so a missed ray still waits a
                // full interval before the next try.
                dropTime = UnityEngine.Time.time;
            }
        }
        else
        {
            // Outflow speed rises linearly with the switch: 0.5 at fSwitch2 0.5 and 0.5 + 0.5 * 9
            // = 5.0 at fully open.
            labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9.0f;
            labObj.labRongQi.DealLouDouShuChu(labObj, 0, 1);
        }

        //液体已放完，关闭开关
        if (labObj.labRongQi.liquidV <= 0)
        {
            // Closing the switch here also resets the shared floor slider, but only when this
            // object is the last selected one, and the VR slider only while it is active.
            labObj.fSwitch2 = 0f;

            if (Lab3D.lastSelectedGmeObjName == labObj.name)
            {
                t = GameObject.Find(ResString.sFloorName);
                if(t != null)
                {
                    t.GetComponentInChildren<Slider>().value = 0;
                }
            }

            if (gmeSlider_VR.activeSelf)
            {
                gmeSlider_VR.GetComponentInChildren<Slider>().value = 0;
            }
        }

        //质量
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject lbj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While the mouse is in state 1, linked objects on the packer layer are left out of
            // the sum.
            if (Lab3D.mouseState == 1 && lbj.gmeObj.layer == LayerMask.NameToLayer(ResString.sLayerNameInPacker))
            {
                continue;
            }
            labObj.mass += lbj.mass;
        }

        // While being handled on the packer layer, or while isQingDao is set, the body is made
        // non-gravity, non-kinematic, put to sleep and stopped so it holds its pose.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(ResString.sLayerNameInPacker) && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Otherwise the stored flags are restored and horizontal velocity is zeroed,
                // keeping only the vertical fall speed.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        //显示/隐藏阴影
        if(Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            // When shadows are not forced on, only objects on the packer layer cast them.
            if (gmeObjMain.layer == LayerMask.NameToLayer(ResString.sLayerNameInPacker))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link properties are refreshed, links are resolved, the transform follows them, and the
        // properties are refreshed again so link 0 matches the moved position at frame end.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Index 0 is the only link point, added in Awake, so this must not run before Awake.
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // No snapping while the object is on the packer layer in mouse state 1.
        if (gmeObjMain.layer == LayerMask.NameToLayer(ResString.sLayerNameInPacker) && Lab3D.mouseState == 1)
        {
            return;
        }

        int i;
        // Each link overwrites the position, so with several non-LouDou links the last one in the
        // list decides.
        for (i = 0; i < labObj.linkedTos.Count; i++)
        {
            Lab3D.LinkedTo linkedTo = labObj.linkedTos[i];

            if (linkedTo.linkType != ResString.sNameTypeLouDou)
            {
                // The target position is the linked object's link point plus the stored offset,
                // minus the link center's local offset within this object.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition
                    - gmeLinkToCenter.transform.localPosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(ResString.sLayerNameInPacker) || labObj.linkedTos.Count == 1)
            {
                GameObject t = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, t.transform.position.z);
            }
        }
    }
}
