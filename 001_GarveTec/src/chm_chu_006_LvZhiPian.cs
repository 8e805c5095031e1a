/*
 * Builds a LabObjectChem record for this scene object and registers it with Lab3D, then keeps it
 * in step with physics, its contents and its links every frame. Awake finds child meshes and
 * particle objects by name prefix, and sets movement limits, link points and a seven-entry menu
 * before adding the record to Lab3D.labObjs. Start fills the labRongQi lookup tables, wires the
 * particle systems and restores the transform saved in Awake. Update redraws contents, handles
 * pouring and overflow, rebuilds mass, switches rigidbody physics off while dragged or pouring,
 * and re-settles link points; LateUpdate then corrects the four particle systems.
 */
using UnityEngine;

public class chm_chu_006_LvZhiPian : MonoBehaviour {

    /// <summary>
    /// Set to 1 in Awake; every length in Start and the menu position is multiplied by it, so those
    /// literals are currently used unscaled.
    /// </summary>
    private float initMeshScale;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by the prefixes "MeshSolidBod0" to "MeshSolidBod9", passed by ref to
    /// DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;

    private string mlType;

    /// <summary>
    /// Inset applied to the desktop bounds in x and z only, so the object's limits stay halfR
    /// inside the desktop edges.
    /// </summary>
    private float halfR;

    // Use this for initialization
    void Awake()
    {
        // Start and LateUpdate read these four objects without null checks, so the prefab needs
        // children with these name prefixes.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");

        // Post-increment: the name takes the current counter value and the shared counter moves on
        // by one.
        gameObject.name = "滤纸片" + Lab3D.ObjNameNO++;

        initMeshScale = 1f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshLiquidThing");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshGasThing");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolidThing2");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolidThing1");

        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolidBod" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Subtracting 1 recovers the number used in the name above, e.g. a counter of 5 gives a
        // name ending in 5, leaves the counter at 6, and the show name also ends in 5.
        labObj.showName = "圆柱体" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // Back-reference so the container can reach its owning record.
        labObj.chemContainer.labObj = labObj;

        labObj.prefabName = "vc_chu_006_LvZhiPian";
        labObj.type = "框塑料";

        halfR = 0.05f;

        // Snapshot of the Awake transform; Start writes these values back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Rigidbody settings are copied so Update can restore them after suspending physics; with
        // no Rigidbody the flags stay false and mass defaults to 1.
        Rigidbody thisRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

        if (thisRigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = thisRigidbody.useGravity;
            labObj.isKinematic = thisRigidbody.isKinematic;
            labObj.mass = thisRigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Example: with desktopMin.x at -0.5 the minimum x becomes -0.45, while y is taken from
        // the desktop unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        // Velocity bounds: y may range from -10 to 0, while x and z have both bounds at zero.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        //关联组件
        Lab3D.LinkByProperty lbpTmp = new Lab3D.LinkByProperty();

        // The single "脚本" attach point accepts up to two links inside a box of ±0.09 in x, -0.05
        // to 0.03 in y and ±0.02 in z. UpdateLinkByPropertys indexes entry 0 directly, so this
        // must stay the first entry.
        lbpTmp.linkType = "脚本";
        lbpTmp.linkNameSW = "无";

        lbpTmp.maxLinkCount = 2;

        lbpTmp.rangeMin.x = -0.09f;
        lbpTmp.rangeMax.x = 0.09f;
        lbpTmp.rangeMin.y = -0.05f;
        lbpTmp.rangeMax.y = 0.03f;
        lbpTmp.rangeMin.z = -0.02f;
        lbpTmp.rangeMax.z = 0.02f;

        labObj.linkByPropertys.Add(lbpTmp);

        Lab3D.LinkToProperty linkToPropertyTmp;

        // Five link targets follow ("气体", "倾倒", "导管", "液体", "滴管"); their zero positions are
        // placeholders that UpdateLinkToPropertys overwrites with the object's world position on
        // every call.
        linkToPropertyTmp = new Lab3D.LinkToProperty();
        linkToPropertyTmp.linkType = "气体";
        linkToPropertyTmp.linkNameSW = "无";

        linkToPropertyTmp.position = new Vector3(0, 0, 0);

        linkToPropertyTmp.xRevType = 1;
        linkToPropertyTmp.rangeMin.x = 0;
        linkToPropertyTmp.yRevType = 1;
        linkToPropertyTmp.rangeMin.y = 0;
        linkToPropertyTmp.zRevType = 1;
        linkToPropertyTmp.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkToPropertyTmp);

        linkToPropertyTmp = new Lab3D.LinkToProperty();
        linkToPropertyTmp.linkType = "倾倒";
        linkToPropertyTmp.linkNameSW = "无";

        linkToPropertyTmp.position = new Vector3(0, 0, 0);

        linkToPropertyTmp.yRevType = 1;
        linkToPropertyTmp.ryRevType = 1;
        linkToPropertyTmp.rangeMin.y = 0.002f;

        labObj.linkToPropertys.Add(linkToPropertyTmp);

        linkToPropertyTmp = new Lab3D.LinkToProperty();
        linkToPropertyTmp.linkType = "导管";
        linkToPropertyTmp.linkNameSW = "无";

        linkToPropertyTmp.position = new Vector3(0, 0, 0);

        linkToPropertyTmp.yRevType = 1;
        linkToPropertyTmp.rangeMin.y = 0;

        labObj.linkToPropertys.Add(linkToPropertyTmp);

        linkToPropertyTmp = new Lab3D.LinkToProperty();
        linkToPropertyTmp.linkType = "液体";
        linkToPropertyTmp.linkNameSW = "无";

        linkToPropertyTmp.position = new Vector3(0, 0, 0);

        linkToPropertyTmp.xRevType = 1;
        linkToPropertyTmp.rangeMin.x = 0;
        linkToPropertyTmp.yRevType = 1;
        linkToPropertyTmp.rangeMin.y = 0.0005f;
        linkToPropertyTmp.zRevType = 1;
        linkToPropertyTmp.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkToPropertyTmp);

        linkToPropertyTmp = new Lab3D.LinkToProperty();
        linkToPropertyTmp.linkType = "滴管";
        linkToPropertyTmp.linkNameSW = "无";

        linkToPropertyTmp.position = new Vector3(0, 0, 0);

        linkToPropertyTmp.yRevType = 1;
        linkToPropertyTmp.rangeMin.y = 0;

        labObj.linkToPropertys.Add(linkToPropertyTmp);

        Lab3D.AddTCBoxA(labObj, "无");

        labObj.isMenuEnable = false;

        //菜单
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1 this gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount must equal the length of the two parallel arrays below; entries 0 and 1 get state
        // 1 and entries 2 to 6 get state 2.
        labObj.labMenu.iCount = 7;

        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];

        labObj.labMenu.strMenu[0] = "整体属性";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "位置属性";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "体检";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "探测器";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "取样";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "液体";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "气体";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "Dialog_yuanzhuti_plastic";

        // Only once added here is the record in Lab3D.labObjs alongside the other registered
        // records.
        Lab3D.labObjs.Add(labObj);
    }


    void Start()
    {
        // Three rows of two values; the second column is 0.04 in every row while the first rises
        // from 0.00005 to 0.00007.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 3.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.00005f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.04f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00006f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.04f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00007f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.04f * initMeshScale;

        // Called after HRCount, degStep and HRStep are filled, so those values are in place when
        // the initial mesh is created.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.04f * initMeshScale, 0.00005f * initMeshScale, 0);

        // Symmetric rows: -30 pairs with 0.02, 0 with 0, and 30 with -0.02.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -30;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 30;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.02f * initMeshScale;

        labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
        // Only the bottom term is scaled; at scale 1 this is 0.00105 + 0.05 = 0.05105.
        labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.007185f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

        // Both columns rise row by row: the first from 0.00105 (equal to yBottomQD) to 0.05, the
        // second from 0 to 200. Row 6 at 0.007185 matches daoGuanAxisMax.y.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1f;
        labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 2f;
        labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 5f;
        labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 8f;
        labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 10f;
        labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
        labObj.labRongQi.HVStep[6, 1] = 15.05f;
        labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
        labObj.labRongQi.HVStep[7, 1] = 200;

        // Five rows of three: the first column falls from 30 to 6 in steps of 6, the second rises
        // from 0.02 to 0.1 in steps of 0.02, the third is zero.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 30;
        labObj.labRongQi.QDStep[0, 1] = 0.02f;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 24;
        labObj.labRongQi.QDStep[1, 1] = 0.04f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 18;
        labObj.labRongQi.QDStep[2, 1] = 0.06f;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 12;
        labObj.labRongQi.QDStep[3, 1] = 0.08f;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 6;
        labObj.labRongQi.QDStep[4, 1] = 0.1f;
        labObj.labRongQi.QDStep[4, 2] = 0;

        // fMaxSolidV is 500 times fMaxV (0.00005 / 0.0000001).
        labObj.chemContainer.fMaxV = 0.0000001f;
        labObj.chemContainer.fMaxSolidV = 0.00005f;

        // Runs after the container limits above are set, so those values are already in place when
        // it is called.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.005f, 0f);

        // Each system is cached with its emission and shape modules, then stopped so all four
        // begin without emitting.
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

        // Rotation is reset to identity before Rotate, so the saved Euler angles are applied
        // absolutely rather than added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps and link points are settled, then Update is called once so contents and mass
        // exist before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }



    void LateUpdate()
    {
        // Both bubble systems use mode 0 and the two others use 1 and 2, each passed its own
        // child's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
    }


    // Update is called once per frame
    void Update()
    {
        // Cleared at the start of every frame.
        labObj.chemContainer.isMiFeng = false;

        // Drawing runs before DealQingDao and DealYiChu in the same frame.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero each frame. Example: rigidbody mass 0.01, all_zhi_liang 20 and
        // all_fuli 0.002 give 0.01 + 0.02 - 0.002 = 0.028, before linked objects are added.
        labObj.mass = 0;
        Rigidbody thisRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (thisRigidbody != null)
        {
            labObj.mass = thisRigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Objects linked onto this one add their mass, except those on the "物理引擎" layer while
        // mouseState is 1.
        foreach (Lab3D.LinkedBy lk in labObj.linkedBys)
        {
            LabObject linkedByOne = Lab3D.FindLabObjectByGuid(lk.linkByGuid);
            if (Lab3D.mouseState == 1 && linkedByOne.gmeObj.layer == LayerMask.NameToLayer("物理引擎"))
                continue;

            labObj.mass += linkedByOne.mass;
        }

        bool isPhysicsLayer = gameObject.layer == LayerMask.NameToLayer("物理引擎");

        // While dragged on the physics layer or while pouring, the body is put to sleep with
        // gravity off and zero velocity; otherwise the flags saved in Awake are restored, it
        // wakes, and only vertical velocity is kept.
        if ((isPhysicsLayer && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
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

        // Link points are refreshed before UpdateLinkTos sees them, then again after the transform
        // is moved and clamped, so other objects read the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }


    public void UpdateLinkByPropertys()
    {
        // Attach point sits 0.0038 above the pivot; relies on the entry added in Awake being at
        // index 0.
        labObj.linkByPropertys[0].position = transform.position + new Vector3(0, 0.0038f, 0);
    }


    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lbp in labObj.linkToPropertys)
        {
            // Every target point follows the object's world position with no offset.
            lbp.position = labObj.gmeObj.transform.position;
        }
    }


    public void UpdateTransFormForLink()
    {
        // Skipped while the object is being dragged on the physics layer.
        if (gameObject.layer == LayerMask.NameToLayer("物理引擎") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // Any link other than "脚本" makes the body kinematic and snaps it to the parent's
            // attach point plus the stored relative offset.
            if (lt.linkType != "脚本")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }

            // A "脚本" link is followed only on the physics layer or when it is the object's sole
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("物理引擎") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
                continue;

            //获得液体位置
            GameObject gmeQing = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
            // Only z is copied from the linked object; x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeQing.transform.position.z);
        }
    }
}
