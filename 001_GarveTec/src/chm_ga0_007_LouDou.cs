/*
 * Sets up and runs a lab container object. Awake finds child nodes by name prefix, builds a
 * LabObjectChem record with placement limits, link points and a six-entry menu, and adds it to
 * Lab3D.labObjs. Start fills the container's shape and volume tables, attaches four particle
 * systems to labObj.labRongQi and snaps the transform. Each frame, Update redraws the contents,
 * handles pouring, filtering into the gmeLvZhi object, overflow, mass and rigidbody state, then
 * re-syncs the link points. LateUpdate releases stored gas as bubbles into whichever container's
 * liquid holds this object, and the trigger callbacks toggle canGuoLv, which gates filtering.
 */
using System;
using UnityEngine;

public class chm_ga0_007_LouDou : MonoBehaviour
{
    //主节点
    private GameObject gmeObjMain;
    //刚体节点
    private GameObject gmeBody;
    //受到中点影响节点
    private GameObject linkToCenter;
    //被中点影响的节点
    private GameObject linkByCenter;
    /// <summary>
    /// Assigned from outside the class, because Awake reads its emission module at once. LateUpdate
    /// emits its bubbles into the liquid of another container, not this one.
    /// </summary>
    public ParticleSystem psQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC1;
    //液体
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Multiplies the heights, radii and menu offset set in Awake and Start. Because it is fixed at
    /// 1, the table values are used exactly as written.
    /// </summary>
    private float initMeshScale = 1f;
    //gas物质
    private GameObject gmeGasMesh;
    //固体物质
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten nodes, found in Awake by one name prefix with the index 0 to 9 appended, and passed by
    /// ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    //二个粒子效果节点
    private GameObject gmePSQiPaoTypeA;//生成固体
    private GameObject gmePSQiPaoTypeB;//生成液体
    //两个沉淀节点
    private GameObject gmePSFennerelDianTypeA;//固体析出后的沉淀
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// The record registered with Lab3D; every method here reads or writes it, and other objects
    /// find this container through it.
    /// </summary>
    private LabObjectChem labObj;

    public GameObject gmeLvZhi;
    /// <summary>
    /// Resolved in Start from gmeLvZhi; Update sends labRongQi.solidV worth of material into its
    /// chemContainer.
    /// </summary>
    private LabObjectChem labLvZhi;

    /// <summary>
    /// Cleared while a trigger collider with the checked name prefix stays inside, and set again
    /// when it leaves; Update filters only while it is true.
    /// </summary>
    private bool canGuoLv = true;//能不能过滤
    private bool isFirstTiShi;//是不是第一次提示 

    void Awake()
    {
        // Every lookup below matches children by name prefix, so the prefab hierarchy must contain
        // these names or the fields stay unresolved.
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39190));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        // Reading emission throws if psQiPaoTypeC1 was not assigned before Awake.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014));
        // ObjNameNO is post-incremented, so showName below uses ObjNameNO - 1 to repeat the same
        // number: if the counter was 4, the name gets 4, the counter becomes 5, and showName again
        // gets 4.
        gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39216) + Lab3D.ObjNameNO++;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        gmeSolidMeshKeLi = new GameObject[10];
        for (int a = 0; a < 10; a++)
        {
            gmeSolidMeshKeLi[a] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + a);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39234) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39242);
        labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28738);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Base mass; Update resets it to this value each frame before adding the contents and any
        // attached objects.
        labObj.mass = 0.05f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed area is inset 0.03 on x and z from the desktop bounds, while y uses the
        // bounds unchanged; for example, a desktopMin.x of -0.5 gives a limit of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // A single attach point that accepts at most one other object, within ±0.03 on each axis.
        // UpdateLinkByPropertys moves its position to linkByCenter.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28738);
        linkBy.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014);
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.03f;
        linkBy.rangeMax.x = 0.03f;
        linkBy.rangeMin.y = -0.03f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.03f;
        linkBy.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkBy);

        // All three link-to entries use the same name key as linkToCenter and differ only in link
        // type and vertical ranges. The third uses yRevType 2 with a band of 0.0436 to 0.1236.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18784);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0f;
        linkTo._rangeMin.y = -0.02f;
        linkTo._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18816);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = -0.015f;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0f;
        linkTo._rangeMin.y = -0.02f;
        linkTo._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.yRevType = 2;
        linkTo.zRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.rangeMin.y = 0.0436f;
        linkTo.rangeMax.y = 0.1236f;
        linkTo._rangeMin.y = 0.0436f;
        linkTo._rangeMax.y = 0.1236f;
        linkTo.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        // floatDates[0] starts empty. LateUpdate reads it as the gas volume waiting to leave as
        // bubbles and writes back the part that was not released.
        labObj.floatDates.Add(0f);

        // The menu starts disabled. Its first two entries get state 1 and the other four get state
        // 2, and its offset (30, 30) is scaled by initMeshScale.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39310);
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39424);
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[5] = 2;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);

        // Registration makes the record findable through Lab3D lookups, such as the
        // FindLabObjectByGameObject call in Start.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // This lookup runs in Start, after every scene object's Awake has run, so gmeLvZhi's
        // record is already registered; if it is not, the as-cast leaves labLvZhi null.
        labLvZhi = Lab3D.FindLabObjectByGameObject(gmeLvZhi) as LabObjectChem;
        labObj.labRongQi.speedXiShuQD = 1f;

        // HRStep rows are (height, radius) pairs in ascending height: 0.005→0.002, 0.083→0.002,
        // 0.146→0.0433. The rows are filled before CreatInitMesh runs, while the HV table is only
        // filled after it.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.005f;
        labObj.labRongQi.HRStep[0, 1] = 0.002f;
        labObj.labRongQi.HRStep[1, 0] = 0.083f;
        labObj.labRongQi.HRStep[1, 1] = 0.002f;
        labObj.labRongQi.HRStep[2, 0] = 0.146f;
        labObj.labRongQi.HRStep[2, 1] = 0.0433f;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep rows are (height, volume) pairs: 0.005→0, 0.0831→3, 0.1→10, 0.125→50, 0.145→100.
        // The last volume sets fMaxV below.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int a = 0;
        labObj.labRongQi.HVStep[a, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[a, 1] = 0f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.08310013f * initMeshScale;
        labObj.labRongQi.HVStep[a, 1] = 3f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.1f * initMeshScale;
        labObj.labRongQi.HVStep[a, 1] = 10f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.125f * initMeshScale;
        labObj.labRongQi.HVStep[a, 1] = 50f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.145f * initMeshScale;
        labObj.labRongQi.HVStep[a, 1] = 100f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        a = 0;
        labObj.labRongQi.QDStep[a, 0] = 60f;
        labObj.labRongQi.QDStep[a, 1] = 0f;
        labObj.labRongQi.QDStep[a, 2] = 0f;
        a++;
        labObj.labRongQi.QDStep[a, 0] = 15f;
        labObj.labRongQi.QDStep[a, 1] = 100f;
        labObj.labRongQi.QDStep[a, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        a = 0;
        labObj.labRongQi.QDSolidStep[a, 0] = -90f;
        labObj.labRongQi.QDSolidStep[a, 1] = 0f;
        a++;
        labObj.labRongQi.QDSolidStep[a, 0] = 0f;
        labObj.labRongQi.QDSolidStep[a, 1] = 0f;
        a++;
        labObj.labRongQi.QDSolidStep[a, 0] = 90f;
        labObj.labRongQi.QDSolidStep[a, 1] = 0f;

        // A Vector2 cast to Vector3, so z is 0.
        labObj.labRongQi.qingDaoPoint = (Vector3)(new Vector2(-0.0434f, 0.1458f));
        labObj.labRongQi.speedXiShuQD = 10f;
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0f;
        // With a scale of 1 this gives 0.145 - 0.05 = 0.095.
        labObj.labRongQi.maxHeightQD = 0.145f * initMeshScale - 0.05f;
        // The axis runs from 0.083 to 0.145 with radius 0.01, matching the heights used in the HR
        // and HV tables.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.083f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.145f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;
        // The last HV volume times 1e-6 gives 100 × 0.000001 = 0.0001. initGasDX runs only after
        // fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // For each of the four systems, the emission and shape modules are cached and the system
        // is stopped at startup.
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

        // Reapplies the saved pose: the rotation is reset to identity and then rotated by
        // eulerAngles0. isRigidbody was set false in Awake, so the rigidbody block is skipped
        // here.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // After clamping and syncing the link points, Update is called directly once, so the
        // contents are drawn and links resolved during Start, before the first regular Update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Keeps ps's particles inside otherLabobj, working in that container's local space. Each
    /// particle is pushed outward horizontally from the emitter, then removed once it passes the
    /// liquid cut plane, held at the end cap, or pulled back to the wall radius interpolated from
    /// HRStep. The isDaoZhi branch tests a level plane and caps at the top height; the other branch
    /// tests a plane tilted by oldQingDaoDeg and floors at the bottom height.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        var rongQi = otherLabobj.labRongQi;
        Transform trans = otherLabobj.gmeObj.transform;
        Vector3 localPositionPS = trans.InverseTransformPoint(ps.transform.position);
        // The array is sized to the current count. GetParticles returns the number actually
        // filled, and SetParticles writes back exactly that many.
        ParticleSystem.Particle[] parSys = new ParticleSystem.Particle[ps.particleCount];
        int particleCount = ps.GetParticles(parSys);
        float topY = rongQi.HRStep[rongQi.HRCount - 1, 0];

        if (rongQi.isDaoZhi)
        {
            for (int ii = 0; ii < particleCount; ii++)
            {
                Vector3 localPosition = trans.InverseTransformPoint(parSys[ii].position);
                float localPositionY = localPosition.y;
                // A 0.0025 margin keeps particles that far inside the walls, caps and surface.
                float additional = 0.0025f;
                float dx = localPosition.x - localPositionPS.x;
                float dz = localPosition.z - localPositionPS.z;
                float len = Mathf.Sqrt(dx * dx + dz * dz);
                float rad = Math3D.XYToRad(dx, dz);
                // Radial spread of 0.01 units per second; at 60 fps that is about 0.000167 per
                // frame, measured from the emitter's XZ position.
                len += 0.01f * Time.deltaTime;
                float localPositionX = localPositionPS.x + len * Mathf.Cos(rad);
                float localPositionZ = localPositionPS.z + len * Mathf.Sin(rad);
                bool isFixed = false;

                if (localPositionY - additional < rongQi.cutPlanePosition.y)
                {
                    // The particle is moved far away and its lifetime zeroed, so the system drops
                    // it instead of drawing it above the surface.
                    parSys[ii].position = new Vector3(0f, 1e+30f, 0f);
                    parSys[ii].remainingLifetime = 0f;
                    isFixed = true;
                }
                else if (localPositionY + additional > topY)
                {
                    // At the cap the particle is held to HRStep[0,1] minus the margin. Its
                    // vertical velocity is zeroed so it does not keep driving through the cap.
                    float rangeDis = Mathf.Sqrt(localPositionX * localPositionX + localPositionZ * localPositionZ);
                    float radXZ = Math3D.XYToRad(localPositionX, localPositionZ);
                    float radius = rongQi.HRStep[0, 1] - additional;
                    Vector3 target;
                    if (rangeDis > radius)
                        target = new Vector3(radius * Mathf.Cos(radXZ), topY - additional, radius * Mathf.Sin(radXZ));
                    else
                        target = new Vector3(localPositionX, topY - additional, localPositionZ);
                    parSys[ii].position = trans.TransformPoint(target);
                    isFixed = true;
                    parSys[ii].velocity = new Vector3(parSys[ii].velocity.x, 0f, parSys[ii].velocity.z);
                }
                else
                {
                    float rangeDis = Mathf.Sqrt(localPositionX * localPositionX + localPositionZ * localPositionZ);
                    float radXZ = Math3D.XYToRad(localPositionX, localPositionZ);
                    // Finds the first segment whose height range contains y. A y outside every
                    // segment gets no wall clamp.
                    for (int level = 0; level < rongQi.HRCount - 1; level++)
                    {
                        if (localPositionY >= rongQi.HRStep[level, 0] && localPositionY < rongQi.HRStep[level + 1, 0])
                        {
                            // The fraction 1 - (h1 - y)/(h1 - h0) equals (y - h0)/(h1 - h0). With
                            // this file's table at y = 0.1145, that is 0.5, so the radius is 0.002
                            // + 0.5 × 0.0413 - 0.0025 = 0.02015.
                            float radius = rongQi.HRStep[level, 1] + (1f - (rongQi.HRStep[level + 1, 0] - localPositionY) / (rongQi.HRStep[level + 1, 0] - rongQi.HRStep[level, 0])) * (rongQi.HRStep[level + 1, 1] - rongQi.HRStep[level, 1]) - additional;
                            if (rangeDis > radius)
                            {
                                parSys[ii].position = trans.TransformPoint(new Vector3(radius * Mathf.Cos(radXZ), localPositionY, radius * Mathf.Sin(radXZ)));
                                isFixed = true;
                            }
                            break;
                        }
                    }
                }

                // Particles that were not clamped still get the radial push applied.
                if (!isFixed)
                    parSys[ii].position = trans.TransformPoint(new Vector3(localPositionX, localPositionY, localPositionZ));
            }
        }
        else
        {
            // The particle's (x, y) is projected onto the normal (sin θ, cos θ) and compared with
            // the cut point's projection minus the margin. At θ = 0 the test reduces to y > cut.y
            // - 0.0025.
            float radQingDao = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int ii = 0; ii < particleCount; ii++)
            {
                Vector3 localPosition = trans.InverseTransformPoint(parSys[ii].position);
                float localPositionY = localPosition.y;
                float additional = 0.0025f;
                float dx = localPosition.x - localPositionPS.x;
                float dz = localPosition.z - localPositionPS.z;
                float len = Mathf.Sqrt(dx * dx + dz * dz);
                float rad = Math3D.XYToRad(dx, dz);
                len += 0.01f * Time.deltaTime;
                float localPositionX = localPositionPS.x + len * Mathf.Cos(rad);
                float localPositionZ = localPositionPS.z + len * Mathf.Sin(rad);
                bool isFixed = false;

                if (localPositionX * Mathf.Sin(radQingDao) + localPositionY * Mathf.Cos(radQingDao) > -additional + rongQi.cutPlanePosition.y * Mathf.Cos(radQingDao) + rongQi.cutPlanePosition.x * Mathf.Sin(radQingDao))
                {
                    parSys[ii].position = new Vector3(0f, 1e+30f, 0f);
                    parSys[ii].remainingLifetime = 0f;
                    isFixed = true;
                }
                else if (localPositionY < rongQi.HRStep[0, 0] + additional)
                {
                    float rangeDis = Mathf.Sqrt(localPositionX * localPositionX + localPositionZ * localPositionZ);
                    float radXZ = Math3D.XYToRad(localPositionX, localPositionZ);
                    float radius = rongQi.HRStep[0, 1] - additional;
                    Vector3 target;
                    if (rangeDis > radius)
                        target = new Vector3(radius * Mathf.Cos(radXZ), rongQi.HRStep[0, 0] + additional, radius * Mathf.Sin(radXZ));
                    else
                        target = new Vector3(localPositionX, rongQi.HRStep[0, 0] + additional, localPositionZ);
                    parSys[ii].position = trans.TransformPoint(target);
                    isFixed = true;
                    parSys[ii].velocity = new Vector3(parSys[ii].velocity.x, 0f, parSys[ii].velocity.z);
                }
                else
                {
                    float rangeDis = Mathf.Sqrt(localPositionX * localPositionX + localPositionZ * localPositionZ);
                    float radXZ = Math3D.XYToRad(localPositionX, localPositionZ);
                    for (int level = 0; level < rongQi.HRCount - 1; level++)
                    {
                        if (localPositionY >= rongQi.HRStep[level, 0] && localPositionY < rongQi.HRStep[level + 1, 0])
                        {
                            float radius = rongQi.HRStep[level, 1] + (1f - (rongQi.HRStep[level + 1, 0] - localPositionY) / (rongQi.HRStep[level + 1, 0] - rongQi.HRStep[level, 0])) * (rongQi.HRStep[level + 1, 1] - rongQi.HRStep[level, 1]) - additional;
                            if (rangeDis > radius)
                            {
                                parSys[ii].position = trans.TransformPoint(new Vector3(radius * Mathf.Cos(radXZ), localPositionY, radius * Mathf.Sin(radXZ)));
                                isFixed = true;
                            }
                            break;
                        }
                    }
                }

                if (!isFixed)
                    parSys[ii].position = trans.TransformPoint(new Vector3(localPositionX, localPositionY, localPositionZ));
            }
        }

        ps.SetParticles(parSys, particleCount);
    }

    void LateUpdate()
    {
        // Applies PSXiuZheng to this object's own bubble and precipitate systems, using each
        // node's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

        // Three early exits: with no surrounding liquid, or 0.1 or less of it, bubbles are stopped
        // and cleared. Outside edit station 1 they are only paused, so existing particles freeze
        // in place.
        LabObjectChem waterLabObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
        ParticleSystem ps = psQiPaoTypeC1;
        ParticleSystem.EmissionModule emission = emQiPaoTypeC1;
        if (waterLabObj == null)
        {
            ps.Stop();
            ps.Clear();
            return;
        }
        if (Lab3D.iEditStation != 1)
        {
            ps.Pause();
            return;
        }
        if (!(waterLabObj.chemContainer.all_yeti_tiji > 0.1f))
        {
            ps.Stop();
            ps.Clear();
            return;
        }

        float gasV = labObj.floatDates[0];
        // Scales the stored gas volume by (T / standard T) / (P / standard P). At standard
        // temperature and pressure, gasV is unchanged.
        gasV = gasV * (waterLabObj.chemContainer.wenduK / Lab3D.standardT) / (waterLabObj.chemContainer.fPa / Lab3D.standardAP);
        float bubbleV = 0.06544985f;
        float count = gasV / bubbleV;
        int emitCount = (int)count;
        // With gasV = 0.2, count ≈ 3.056 and 3 bubbles are emitted, leaving floatDates[0] × 0.056
        // / 3.056 stored. At count ≤ 1 nothing is emitted and gas keeps accumulating. The cap of 6
        // applies after the remainder is computed, so gas beyond 6 bubbles is not carried over.
        if (count > 1f)
        {
            labObj.floatDates[0] = labObj.floatDates[0] * (count - emitCount) / count;
            if (emitCount > 6)
                emitCount = 6;
            // Adds the emitted bubbles to the shared counter Math3D.intVar1.
            Math3D.intVar1 += emitCount;
            ps.Emit(emitCount);
        }
        // The rate is set to 0 so particles come only from Emit, while Play keeps existing bubbles
        // moving and lets them be clamped by QiPaoXiuZhengDG.
        emission.rate = new ParticleSystem.MinMaxCurve(0f);
        ps.Play();
        QiPaoXiuZhengDG(ps, waterLabObj);
    }

    void Update()
    {
        // isMiFeng is cleared each frame before drawing.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // The flag is read a second time, so if DealQingDao clears isQingDao, the non-pouring
        // branch runs in the same frame.
        if (labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealQingDao(labObj, 0f);
        if (!labObj.labRongQi.isQingDao)
        {
            // In one scene, one substance's molar amount is multiplied by 0.1 every non-pouring
            // frame, so after 3 frames 0.001 of it remains.
            if (Lab3D.currentSceneName == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63414))
            {
                int a = labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95454));
                if (a != -1)
                    labObj.chemContainer.yp_mol[a] *= 0.1f;
            }
            // Filters at 0.005 per call, unless a trigger collider with the checked prefix
            // currently blocks it.
            if (canGuoLv)
                labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1);
        }
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from the base each frame: 0.05 + all_zhi_liang × 0.001 - all_fuli, plus
        // the masses of attached objects. For all_zhi_liang 20 and no buoyancy this gives 0.07.
        // Attached objects being dragged are skipped.
        labObj.mass = 0.05f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy link in labObj.linkedBys)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(link.linkByGuid);
            if (Lab3D.mouseState == 1 && linkByObj.gmeObj.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
                continue;
            labObj.mass += linkByObj.mass;
        }

        // While this object is dragged, gravity is off, it sleeps and its velocity is zeroed.
        // Otherwise the configured flags are restored and only the vertical velocity is kept.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
        }

        // Sends solidV of material to labLvZhi.
        if (labObj.labRongQi.solidV > 0f)
            LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39554), labObj.chemContainer, labLvZhi.chemContainer, labObj.labRongQi.solidV);

        // Link points are synced before UpdateLinkTos so it sees current positions, and synced
        // again after the position fix so the stored points match the final transform.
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
    /// Copies linkByCenter's world position into the single link-by entry.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// Writes entries 0 to 3, so labObj.linkToPropertys must hold at least four entries or this
    /// throws.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Skipped while this object is dragged. For most link types, the object is placed so the
    /// attach point lands at the partner's link point plus the stored offset. For the one compared
    /// type, only z is copied from the partner, and only while dragged or when this is the sole
    /// link. With several links the last one wins.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            if (linkTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition - linkToCenter.transform.localPosition;
            }
            else if (labObj.gmeObj.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                GameObject linkObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Only colliders whose name starts with the checked prefix count. Filtering is blocked and a
    /// hint is shown unless the warning panel is already up, which stops it being re-shown on every
    /// physics step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620)) == false)
        {
            return;
        }
        canGuoLv = false;
        if (WaringMessage._instance.waringPanel.activeSelf)
            return;
        WaringMessage._instance.ShowMessageTiShi(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110192));
    }

    /// <summary>
    /// Filtering is re-enabled and the warning panel is hidden if it is showing.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620)) == false)
        {
            return;
        }
        canGuoLv = true;
        if (WaringMessage._instance.waringPanel.activeSelf == false)
            return;
        WaringMessage._instance.waringPanel.SetActive(false);
    }
}
